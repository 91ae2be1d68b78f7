using System.Windows.Forms;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram.WinForm {
	/// <summary>
	/// NTextEditBox is a multiline TextBox used for in-place editing of object text.
	/// </summary>
	internal class NTextEditBox : TextBox {
		internal NVisualObject		m_EditedObject;
		internal ZenlaRenPanel		m_DiagramPanel;

		public NTextEditBox(ZenlaRenPanel panel) {
			m_DiagramPanel	= panel;

			// Set as the control was a real TextBox
			Parent			= panel;
			Visible			= false;
			BorderStyle		= BorderStyle.None;
			Multiline		= true;
			TextAlign		= HorizontalAlignment.Center;
			AcceptsTab		= true;
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
		}

		/// <summary>
		/// When the control is hidden the edited object is released.
		/// </summary>
		protected override void OnVisibleChanged(System.EventArgs e) {
			base.OnVisibleChanged(e);
			// Any hide, whether by Escape or by the panel, drops the edited object.
			if (!Visible && m_EditedObject != null) {
				m_EditedObject = null;
			}
		}

		/// <summary>
		/// Treats the Delete key as an input key of the text box
		/// </summary>
		protected override bool IsInputKey(Keys keyData) {
			// Delete counts as an input key so the text box handles it itself instead of treating
			// it as a dialog key.
			if (keyData == Keys.Delete)
				return true;

			return base.IsInputKey (keyData);
		}

		protected override bool ProcessDialogKey(Keys keyData) {
			if (keyData == Keys.Escape) {
				m_DiagramPanel.HideTextBox(false);
				return true; // evaluate the Escape key
			}

			// Consumes Delete here so it is never passed up to the parent while editing.
			if (keyData == Keys.Delete)
				return true;

			// Propagate to the parent
			return base.ProcessDialogKey (keyData);
		}
	}
}
