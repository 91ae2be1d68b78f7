/*
 * Report document for the host's IDocument contract: Load keeps only the connection of the data
 * source path as Url, and OpenDefaultView adds a ReportPage for it to the content panel. It never
 * reports modifications and offers no Save As.
 */
using System;
using Melleren.Common;

namespace Melleren.Documents {
	internal class UiReportDocument : IDocument {
		
		#region IDocument
		public string Title {
			get { return title; }
			// TitleChanged is raised only when the new title differs from the current one.
			set {
				if(title != value) {
					title = value;
					FireTitleChanged();
				}
			}
		}

		private void FireTitleChanged() {
			if(TitleChanged != null)
				TitleChanged(this, new EventArgs());
		}

		/// <summary>
		/// Key
		/// </summary>
		public Guid Key {
			// The key is a new Guid for each instance, so it is not kept across loads.
			get { return key; }
		}

		/// <summary>
		/// Save
		/// </summary>
		public void Save() {
			// Nothing to do
		}

		public bool Load(DataSourcePath path) {
			// Keeps only the connection string and always reports success.
			url = path.Connection;
			return true;
		}
		
		/// <summary>
		/// OpenDefaultView
		/// </summary>
		void IDocument.OpenDefaultView() {
			ReportPage page = new ReportPage(this);
			MellerenApplication.Current.Panels.ContentPanel.AddPage(page);
		}

		public string Url { get { return url; } }

		bool IDocument.IsModified {
			get { return false; }
		}

		#endregion //IDocument

		#region Member
		
		// Solution Key
		private Guid key = Guid.NewGuid();
		private string url = string.Empty;
		private string title = string.Empty;
		
		#endregion //Member
		public event EventHandler TitleChanged;
		bool IDocument.CanSaveAs {
			get { return false; }
		}
		void IDocument.SaveAs() {
		}
	}
}
