/*
 * Supplies the modal design-time editor for NLabelCollection properties. EditValue opens an
 * NLabelCollectionForm seeded with the current collection and returns the form's output
 * collection. The form, built on NCollectionForm, creates plain NLabel items and empty
 * NLabelCollections and names each item by its index. It also adds two toolbar buttons that append
 * a header or a footer label and then select it.
 */
namespace ZenlaRen.Standard
{
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;

/// <summary>
///	UI Editor for NLabelCollection
/// </summary>
/// <remarks>
/// </remarks>

internal class NLabelCollectionEditor : System.Drawing.Design.UITypeEditor
{
	public NLabelCollectionEditor()
	{
	}

	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		return UITypeEditorEditStyle.Modal;
	}

	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
	{
		
		NLabelCollectionForm form = new NLabelCollectionForm(true);
		form.m_CollectionIn = (NLabelCollection) inObj;

		// On Cancel the input object is returned unchanged and the dialog's edits are dropped;
		// otherwise m_CollectionOut replaces it.
		if (form.ShowDialog() == DialogResult.Cancel)
			return inObj;
		
		return form.m_CollectionOut;
	}
}

[ToolboxItem(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public class NLabelCollectionForm : NCollectionForm
{
	private System.Windows.Forms.ToolBarButton AddHeaderButton;
	private System.Windows.Forms.ToolBarButton AddFooterButton;

	public NLabelCollectionForm(bool bTopLevel) : base("Label Collection Editor", bTopLevel)
	{
		m_sAddButtonTooltip = "Add Label";
		m_sDeleteButtonTooltip = "Delete Label";

		//Components initialization
		AddHeaderButton = new System.Windows.Forms.ToolBarButton();
		AddFooterButton = new System.Windows.Forms.ToolBarButton();

		//Assign the image indices to the custom buttons
		AddHeaderButton.ImageIndex = 2;
		AddHeaderButton.ToolTipText = "Add Header";

		AddFooterButton.ImageIndex = 3;
		AddFooterButton.ToolTipText = "Add Footer";

	}

	protected override object OnAddButtonClicked()
	{
		return new NLabel();
	}

	protected override object CreateCollection() 
	{
		return new NLabelCollection();
	}

	protected override string GetObjectName(object obj, int index) 
	{
		return "Label - " + index.ToString();
	}

	protected override int GetImageIndex(object obj, int index) 
	{
		return 1;
	}

	/// <summary>
	/// Matches the two buttons added in AddCustomButtonsToToolbar.
	/// </summary>
	protected override int GetCustomButtonCount()
	{
		return 2;
	}

	protected override void AddCustomButtonsToToolbar()
	{

		ToolBar.Buttons.AddRange(new ToolBarButton[] {AddHeaderButton});
		ToolBar.Buttons.AddRange(new ToolBarButton[] {AddFooterButton});
	}


	protected override void OnCustomButtonClicked(object sender, ToolBarButtonClickEventArgs e)
	{		
		// Both buttons append to the end of the collection, so after RebuildView the new label
		// sits at index Count - 1.
		if (e.Button == AddHeaderButton)
		{
			((NLabelCollection)m_Collection).AddHeader("Header");
		}
		
		else if (e.Button == AddFooterButton)
		{
			((NLabelCollection)m_Collection).AddFooter("Footer");
		}	

		RebuildView();
		
		SelectObject(m_Collection.Count - 1); // select the last added object in the collection

	}
}

} // namespace
