using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// <c>NDocumentEditor</c> is internal ZenlaRen class. 
	/// </summary>
	/// <remarks>
	/// Not for external use.
	/// </remarks>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NDocumentEditor :  UITypeEditor
	{
		/// <summary>
		/// Constructor.
		/// </summary>	
		public NDocumentEditor() : base()
		{
		}

/// <summary>
/// Override property.
/// </summary>	
/// <param name="context">The IServiceProvide instance that can be used to obtain additional component information.</param>
/// <returns>UITypeEditorEditStyle.Modal.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			// Modal style makes the property grid show an ellipsis button that opens EditValue's
			// dialog, instead of a drop-down.
			return UITypeEditorEditStyle.Modal;
		}

/// <summary>
/// Override base <c>EditValue</c> method, used to ask non-serializable document properties.
/// </summary>	
/// <param name="context">The IServiceProvide instance that can be used to obtain additional component information.</param>
/// <param name="provider">The IServiceProvide instance that object can query for additional services.</param>
/// <param name="inObj">The non-serializable document property.</param>
/// <returns>Return result of document editing.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj) 
		{
			ZenlaRen.Utility.NObjectForm frmObjectProps = new ZenlaRen.Utility.NObjectForm(true);
			frmObjectProps.Text = "Document Editor";
			frmObjectProps.m_ObjectIn = inObj;
			// Only Cancel keeps the incoming value; every other dialog result hands back whatever
			// the form left in m_ObjectOut as the new property value.
			if (frmObjectProps.ShowDialog() == DialogResult.Cancel)
				return inObj;
			return frmObjectProps.m_ObjectOut;
		}
	}
}
