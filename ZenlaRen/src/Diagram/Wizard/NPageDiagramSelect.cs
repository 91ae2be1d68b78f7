/*
 * Lists the diagram templates in a category list box. On each selection it creates the matching
 * template, puts that category's settings page in place and hands off to the default settings
 * page. The four category names in FillListBox must equal the strings switched on in
 * UpdateDiagramFromPage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.UIControls;

namespace ZenlaRen.Diagram.Wizard
{
	/// <summary>
	/// Hidden from the designer toolbox; the wizard creates it in code.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class NPageDiagramSelect : NPageBase
	{
		internal ZenlaRen.UIControls.ListBoxes.NCategoryListBox	m_ListBox;
		/// <summary>
		/// A new template replaces this each time a sub item is picked, and other pages read it to
		/// apply their settings.
		/// </summary>
		internal ZenlaRen.Diagram.Templates.ZenlaRenTemplateBase m_DiagramTemplate;

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList m_Images;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(
				NPageDiagramSelect));
			this.m_Images = new System.Windows.Forms.ImageList(this.components);
			// 
			// m_Images
			// 
			this.m_Images.ImageSize = new System.Drawing.Size(16, 16);
			this.m_Images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(
				resources.GetObject("m_Images.ImageStream")));
			this.m_Images.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// NPageDiagramSelect
			// 
			this.Name = "NPageDiagramSelect";

		}
		#endregion

		#region Constructor and Initialization

		/// <summary>
		/// The position of the picked sub item within its category, passed to the settings page and
		/// to the template.
		/// </summary>
		internal	int		m_iSubIndex;
		private		string	m_sDescription;


		internal NPageDiagramSelect(ZenlaRenWizardForm form) : base(form)
		{
			InitializeComponent();

			m_sDescription = "";

			DockPadding.All = 5;
			Dock = DockStyle.Fill;

			m_ListBox = new ZenlaRen.UIControls.ListBoxes.NCategoryListBox();
			m_ListBox.ShowFocus = false;
			m_ListBox.Dock = DockStyle.Fill;
			m_ListBox.Parent = this;
			m_ListBox.ImageList = m_Images;
			m_ListBox.SelectedValueChanged += new EventHandler(ListBoxSelectedValueChanged);
			FillListBox();
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			m_ListBox.SelectSubIndex(0,0);
		}
		internal void FillListBox()
		{
			ZenlaRen.UIControls.ListBoxes.NCategoryListBoxItem item;

			item = new ZenlaRen.UIControls.ListBoxes.NCategoryListBoxItem("Family Tree");
			m_ListBox.AddCategory(item,new object[]{"Simple Family"});
            ((ZenlaRen.UIControls.ListBoxes.NListBoxItem)item.SubItems[0]).ImageIndex = 0;

			item = new ZenlaRen.UIControls.ListBoxes.NCategoryListBoxItem("Graph");
			m_ListBox.AddCategory(item,new object[]{"Circle","Circle With Center","Complete Graph","Rectangular Grid",
													   "Triangular Grid"});

			item = new ZenlaRen.UIControls.ListBoxes.NCategoryListBoxItem("Organization Chart");
			m_ListBox.AddCategory(item,new object[]{"Variable Persons At Level","Single Parent Horizontal","Single Parent Vertical"});

			item = new ZenlaRen.UIControls.ListBoxes.NCategoryListBoxItem("Tree");
			m_ListBox.AddCategory(item,new object[]{"Simple Tree","Containment Tree","Explorer Tree"});
		}

		#endregion
	
		#region Event methods

		/// <summary>
		/// Skips the update when no category is expanded, nothing is selected, or the selected
		/// item's Param is the expanded category item itself.
		/// </summary>
		private void ListBoxSelectedValueChanged(object sender, EventArgs e)
		{
			ZenlaRen.UIControls.ListBoxes.NCategoryListBoxItem item = m_ListBox.GetExpandedCategoryItem();
			if(item == null) return;
			if(m_ListBox.SelectedItem == null) return;
			if(((ZenlaRen.UIControls.ListBoxes.NListBoxItem)(m_ListBox.SelectedItem)).Param == item) return;
			UpdateDiagramFromPage();
		}

		#endregion

		#region Diagram Template's methods

		internal override void UpdateDiagramFromPage()
		{
			ZenlaRen.UIControls.ListBoxes.NCategoryListBoxItem item = m_ListBox.GetExpandedCategoryItem();
			int index = m_ListBox.GetExpandedIndex();
			// This is the offset of the selected row past the expanded category header. With the
			// header at index 1 and the selection at 4, subindex is 2, the third entry.
			int subindex = m_ListBox.SelectedIndex - index - 1;
			if ((item != null) && (subindex != -1))
			{
				m_sDescription = item.Description;
				m_iSubIndex = subindex;
				// A description that matches no case keeps the previous template.
				switch(m_sDescription)
				{
					case "Family Tree":
						m_DiagramTemplate = new Templates.NFamilyTreeTemplate();
						break;
					case "Graph":
						m_DiagramTemplate = new Templates.NGraphTemplate();
						break;
					case "Organization Chart":
						m_DiagramTemplate = new Templates.NOrganizationChartTemplate();
						break;
					case "Tree":
						m_DiagramTemplate = new Templates.NTreeTemplate();
						break;
				}
				
				// Settings pages are looked up by the expanded category's list index. The template
				// settings page is emptied and refilled with that one page before the page is
				// given the sub index.
				NPageOptionsBase tpage = (NPageOptionsBase)m_WizardForm.m_arrTemplateSettingsPages[index];
				m_WizardForm.TemplateSettingsPage.Controls.Clear();
				m_WizardForm.TemplateSettingsPage.Controls.Add(tpage);
				tpage.UpdateControls(m_iSubIndex);
				m_DiagramTemplate.SubTemplateIndex = m_iSubIndex;
			}
			// This runs whether or not a sub item was picked. The template selects all objects
			// only outside preview.
			m_DiagramTemplate.SelectAllObjects = !m_bPreview;
			((NPageBase)m_WizardForm.DefaultSettingsPage.Controls[0]).UpdateDiagramFromPage();
		}

		#endregion
	}
}
