using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// Property grid editor of an NArrayList: edits a copy of the list in a modal NArrayListForm.
	/// Cancel returns the original list unchanged.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NArrayListEditor : System.Drawing.Design.UITypeEditor
	{
		public NArrayListEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			NArrayList list = value as NArrayList;
			if (list == null)
				return value;

			NArrayListForm dlg = new NArrayListForm();
			dlg.m_ArrayList = (NArrayList)list.Clone();

			System.Windows.Forms.DialogResult ret = dlg.ShowDialog();
			dlg.Dispose();

			if (ret == System.Windows.Forms.DialogResult.Cancel)
				return value;

			return dlg.m_ArrayList;
		}
	}
}
