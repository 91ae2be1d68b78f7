/*
 * Property-grid editor for NView values: opens a modal object form titled "View Editor" on the
 * incoming value and returns the form's output object, or the original value if the dialog is
 * cancelled.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NViewEditor : UITypeEditor
	{			
		public NViewEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
		{
			NObjectForm locForm = new NObjectForm(true);

			locForm.Text = "View Editor";
			locForm.m_ObjectIn = inObj;
			
			if(locForm.ShowDialog() == DialogResult.Cancel)
				return inObj;
						
			return locForm.m_ObjectOut;			
		}		
	}
}
