/*
 * Base tab page for document views that limits displayed titles to MaxTitleChars and treats a
 * trailing "*" as the modified marker. Page keys are expected to begin with the owning document's
 * Guid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Melleren.Framework;

namespace Melleren.Documents
{
	internal abstract class DocumentPageBase : Janus.Windows.UI.Tab.UITabPage
	{
		public const int MaxTitleChars = 60;

		protected DocumentPageBase()
		{
		}

		public override string Text
		{
			// Only the setter is overridden. When a title ends in "*", the suffix becomes "…*" so
			// that a shortened title keeps its marker.
			set
			{
				string dotts = "…";
				if (value.EndsWith("*")) dotts += "*";
				base.Text = Common.StringUtil.LimitLength(value, MaxTitleChars, dotts);
			}
		}

		public virtual void RemoveDocumentPage()
		{
			TabControl.TabPages.Remove(this);
			Dispose(true);
		}

		public abstract IDocumentView DocumentView
		{
			get;
		}

		public virtual bool IsDefaultDocumentView
		{
			get { return false; }
		}

		/// <summary>
		/// Adds or removes one trailing "*" only when the state differs, so repeated calls do not
		/// stack markers.
		/// </summary>
		public void SetDirtyState(bool dirty)
		{
			if (Text.EndsWith("*") != dirty)
			{
				if (dirty)
				{
					Text = Text + "*";
				}
				else
				{
					Text = Text.Remove(Text.Length - 1, 1);
				}
			}
		}

		/// <summary>
		/// Parses the text before the first ':' in Key, so "&lt;guid&gt;:x" yields that guid. An
		/// empty key or text that is not a Guid yields Guid.Empty, and parse failures are traced.
		/// </summary>
		public Guid GetDocumentGuid()
		{
			try
			{
				if (Key != null && Key != String.Empty)
				{
					string[] parts = Key.Split(new char[] { ':' }, 2);
					// The key has been set with the document guid.
					return new Guid(parts[0]);
				}
				return Guid.Empty;
			}
			catch (Exception ex)
			{
				FWTrace.TraceException(ex);
				return Guid.Empty;
			}
		}
	}
}
