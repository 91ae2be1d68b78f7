/*
 * Edits a line link through a preview copy. UpdateFromObject passes the link to the preview
 * panel's StartLinkPreview, and every grid, text box, check box and combo box then changes that
 * returned preview object rather than the caller's link, refreshing the preview after each change.
 * UpdateObject copies the preview's fields, and those of its from and to connectors, onto a target
 * link. The text, combo and check box handlers skip the link while m_LinkPreview is null, so they
 * can run before UpdateFromObject; the grid handlers and the text-properties button do not check.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.VisualInterface
{
	/// <summary>
	/// Summary description for NLineLinkUserControl.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NLineLinkUserControl : NUserControlBase
	{
		// Fields ******************************************** 

		private NLineLink m_LinkPreview;
		private System.Windows.Forms.Splitter MainSplitter;
		private System.Windows.Forms.Panel OutTabPanel;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Not created by InitializeComponent; the constructor builds it and docks it inside the
		/// "Preview" group box.
		/// </summary>
		private ZenlaRenPreview PreviewPanel;
		private ZenlaRen.UIControls.TabControl.NTabControl MainTabControl;
		private ZenlaRen.UIControls.TabControl.NTabPage TextTabPage;
		private System.Windows.Forms.Label label1;
		private ZenlaRen.UIControls.TabControl.NTabPage FromConnectorPage;
		private ZenlaRen.UIControls.TabControl.NTabPage ToConnectorPage;
		private System.Windows.Forms.PropertyGrid FromConPropertyGrid;
		private System.Windows.Forms.PropertyGrid ToConPropertyGrid;
		private ZenlaRen.UIControls.TabControl.NTabPage GeneralPage;
		private System.Windows.Forms.TextBox TextProps;
		private System.Windows.Forms.CheckBox checkBoxSynchronizeTextOrientation;
		private System.Windows.Forms.CheckBox checkBoxAllowTextFlip;
		private System.Windows.Forms.Button buttonTextProps;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxTextPosition;
		private System.Windows.Forms.PropertyGrid GeneralPropertyGrid;
		#region Designer generated code

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainSplitter = new System.Windows.Forms.Splitter();
			this.OutTabPanel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.MainTabControl = new ZenlaRen.UIControls.TabControl.NTabControl();
			this.GeneralPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.GeneralPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.TextTabPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.comboBoxTextPosition = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonTextProps = new System.Windows.Forms.Button();
			this.checkBoxAllowTextFlip = new System.Windows.Forms.CheckBox();
			this.checkBoxSynchronizeTextOrientation = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TextProps = new System.Windows.Forms.TextBox();
			this.FromConnectorPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.FromConPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.ToConnectorPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.ToConPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.OutTabPanel.SuspendLayout();
			this.MainTabControl.SuspendLayout();
			this.GeneralPage.SuspendLayout();
			this.TextTabPage.SuspendLayout();
			this.FromConnectorPage.SuspendLayout();
			this.ToConnectorPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainSplitter
			// 
			this.MainSplitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.MainSplitter.Enabled = false;
			this.MainSplitter.Location = new System.Drawing.Point(272, 0);
			this.MainSplitter.Name = "MainSplitter";
			this.MainSplitter.Size = new System.Drawing.Size(3, 348);
			this.MainSplitter.TabIndex = 9;
			this.MainSplitter.TabStop = false;
			// 
			// OutTabPanel
			// 
			this.OutTabPanel.Controls.Add(this.groupBox1);
			this.OutTabPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.OutTabPanel.Location = new System.Drawing.Point(275, 0);
			this.OutTabPanel.Name = "OutTabPanel";
			this.OutTabPanel.Size = new System.Drawing.Size(153, 348);
			this.OutTabPanel.TabIndex = 10;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(139, 147);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Preview";
			// 
			// MainTabControl
			// 
			this.MainTabControl.AllowTabReorder = false;
			this.MainTabControl.Controls.Add(this.GeneralPage);
			this.MainTabControl.Controls.Add(this.TextTabPage);
			this.MainTabControl.Controls.Add(this.FromConnectorPage);
			this.MainTabControl.Controls.Add(this.ToConnectorPage);
			this.MainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainTabControl.HasArrows = false;
			this.MainTabControl.Location = new System.Drawing.Point(0, 0);
			this.MainTabControl.Name = "MainTabControl";
			this.MainTabControl.SelectedIndex = 1;
			this.MainTabControl.SelectedTab = this.TextTabPage;
			this.MainTabControl.Size = new System.Drawing.Size(272, 348);
			this.MainTabControl.TabIndex = 8;
			// 
			// GeneralPage
			// 
			this.GeneralPage.Caption = "General";
			this.GeneralPage.Controls.Add(this.GeneralPropertyGrid);
			this.GeneralPage.Name = "GeneralPage";
			this.GeneralPage.TabIndex = 4;
			this.GeneralPage.Text = "General";
			// 
			// GeneralPropertyGrid
			// 
			this.GeneralPropertyGrid.CommandsVisibleIfAvailable = true;
			this.GeneralPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GeneralPropertyGrid.HelpVisible = false;
			this.GeneralPropertyGrid.LargeButtons = false;
			this.GeneralPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.GeneralPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.GeneralPropertyGrid.Name = "GeneralPropertyGrid";
			this.GeneralPropertyGrid.Size = new System.Drawing.Size(267, 321);
			this.GeneralPropertyGrid.TabIndex = 0;
			this.GeneralPropertyGrid.Text = "PropertyGrid";
			this.GeneralPropertyGrid.ToolbarVisible = false;
			this.GeneralPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.GeneralPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.GeneralPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.GeneralPropertyGrid_PropertyValueChanged);
			// 
			// TextTabPage
			// 
			this.TextTabPage.Caption = "Text";
			this.TextTabPage.Controls.Add(this.comboBoxTextPosition);
			this.TextTabPage.Controls.Add(this.label2);
			this.TextTabPage.Controls.Add(this.buttonTextProps);
			this.TextTabPage.Controls.Add(this.checkBoxAllowTextFlip);
			this.TextTabPage.Controls.Add(this.checkBoxSynchronizeTextOrientation);
			this.TextTabPage.Controls.Add(this.label1);
			this.TextTabPage.Controls.Add(this.TextProps);
			this.TextTabPage.Name = "TextTabPage";
			this.TextTabPage.TabIndex = 1;
			this.TextTabPage.Text = "Text";
			// 
			// comboBoxTextPosition
			// 
			this.comboBoxTextPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTextPosition.Location = new System.Drawing.Point(88, 144);
			this.comboBoxTextPosition.Name = "comboBoxTextPosition";
			this.comboBoxTextPosition.Size = new System.Drawing.Size(112, 21);
			this.comboBoxTextPosition.TabIndex = 6;
			this.comboBoxTextPosition.SelectedIndexChanged += new System.EventHandler(this.comboBoxTextPosition_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 21);
			this.label2.TabIndex = 5;
			this.label2.Text = "Text Position:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonTextProps
			// 
			this.buttonTextProps.Location = new System.Drawing.Point(16, 216);
			this.buttonTextProps.Name = "buttonTextProps";
			this.buttonTextProps.Size = new System.Drawing.Size(104, 24);
			this.buttonTextProps.TabIndex = 4;
			this.buttonTextProps.Text = "Text Properties...";
			this.buttonTextProps.Click += new System.EventHandler(this.buttonTextProps_Click);
			// 
			// checkBoxAllowTextFlip
			// 
			this.checkBoxAllowTextFlip.Enabled = false;
			this.checkBoxAllowTextFlip.Location = new System.Drawing.Point(16, 192);
			this.checkBoxAllowTextFlip.Name = "checkBoxAllowTextFlip";
			this.checkBoxAllowTextFlip.Size = new System.Drawing.Size(163, 21);
			this.checkBoxAllowTextFlip.TabIndex = 3;
			this.checkBoxAllowTextFlip.Text = "Allow Text Flip";
			this.checkBoxAllowTextFlip.CheckedChanged += new System.EventHandler(this.checkBoxAllowTextFlip_CheckedChanged);
			// 
			// checkBoxSynchronizeTextOrientation
			// 
			this.checkBoxSynchronizeTextOrientation.Location = new System.Drawing.Point(16, 168);
			this.checkBoxSynchronizeTextOrientation.Name = "checkBoxSynchronizeTextOrientation";
			this.checkBoxSynchronizeTextOrientation.Size = new System.Drawing.Size(176, 21);
			this.checkBoxSynchronizeTextOrientation.TabIndex = 2;
			this.checkBoxSynchronizeTextOrientation.Text = "Synchronize Text Orientation";
			this.checkBoxSynchronizeTextOrientation.CheckedChanged += new System.EventHandler(this.checkBoxSynchronizeTextOrientation_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 14);
			this.label1.TabIndex = 1;
			this.label1.Text = "Text:";
			// 
			// TextProps
			// 
			this.TextProps.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.TextProps.Location = new System.Drawing.Point(16, 24);
			this.TextProps.Multiline = true;
			this.TextProps.Name = "TextProps";
			this.TextProps.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TextProps.Size = new System.Drawing.Size(240, 104);
			this.TextProps.TabIndex = 0;
			this.TextProps.Text = "TextProps";
			this.TextProps.TextChanged += new System.EventHandler(this.TextProps_TextChanged);
			// 
			// FromConnectorPage
			// 
			this.FromConnectorPage.Caption = "From Connector";
			this.FromConnectorPage.Controls.Add(this.FromConPropertyGrid);
			this.FromConnectorPage.Name = "FromConnectorPage";
			this.FromConnectorPage.TabIndex = 2;
			this.FromConnectorPage.Text = "From Connector";
			// 
			// FromConPropertyGrid
			// 
			this.FromConPropertyGrid.CommandsVisibleIfAvailable = true;
			this.FromConPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FromConPropertyGrid.HelpVisible = false;
			this.FromConPropertyGrid.LargeButtons = false;
			this.FromConPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.FromConPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.FromConPropertyGrid.Name = "FromConPropertyGrid";
			this.FromConPropertyGrid.Size = new System.Drawing.Size(267, 321);
			this.FromConPropertyGrid.TabIndex = 4;
			this.FromConPropertyGrid.Text = "PropertyGrid";
			this.FromConPropertyGrid.ToolbarVisible = false;
			this.FromConPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.FromConPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.FromConPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.FromConPropertyGrid_PropertyValueChanged);
			// 
			// ToConnectorPage
			// 
			this.ToConnectorPage.Caption = "To Connector";
			this.ToConnectorPage.Controls.Add(this.ToConPropertyGrid);
			this.ToConnectorPage.Name = "ToConnectorPage";
			this.ToConnectorPage.TabIndex = 3;
			this.ToConnectorPage.Text = "To Connector";
			// 
			// ToConPropertyGrid
			// 
			this.ToConPropertyGrid.CommandsVisibleIfAvailable = true;
			this.ToConPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ToConPropertyGrid.HelpVisible = false;
			this.ToConPropertyGrid.LargeButtons = false;
			this.ToConPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.ToConPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.ToConPropertyGrid.Name = "ToConPropertyGrid";
			this.ToConPropertyGrid.Size = new System.Drawing.Size(267, 321);
			this.ToConPropertyGrid.TabIndex = 4;
			this.ToConPropertyGrid.Text = "PropertyGrid";
			this.ToConPropertyGrid.ToolbarVisible = false;
			this.ToConPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.ToConPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.ToConPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.ToConPropertyGrid_PropertyValueChanged);
			// 
			// NLineLinkUserControl
			// 
			this.Controls.Add(this.MainTabControl);
			this.Controls.Add(this.MainSplitter);
			this.Controls.Add(this.OutTabPanel);
			this.Name = "NLineLinkUserControl";
			this.Size = new System.Drawing.Size(428, 348);
			this.Load += new System.EventHandler(this.NLineLinkUserControl_Load);
			this.OutTabPanel.ResumeLayout(false);
			this.MainTabControl.ResumeLayout(false);
			this.GeneralPage.ResumeLayout(false);
			this.TextTabPage.ResumeLayout(false);
			this.FromConnectorPage.ResumeLayout(false);
			this.ToConnectorPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		public NLineLinkUserControl()
		{
			InitializeComponent();
			// Turns the toolbar and help pane back on for all three grids, which the designer code
			// switches off.
			GeneralPropertyGrid.ToolbarVisible = true;
			GeneralPropertyGrid.HelpVisible = true;

			FromConPropertyGrid.ToolbarVisible = true;
			FromConPropertyGrid.HelpVisible = true;

			ToConPropertyGrid.ToolbarVisible = true;
			ToConPropertyGrid.HelpVisible = true;

			PreviewPanel = new ZenlaRenPreview();
			PreviewPanel.Parent = groupBox1;
			PreviewPanel.Dock = DockStyle.Fill;

			PreviewPanel.m_Document.m_DemoTextProps = null;

			// The text-position handlers cast SelectedIndex straight to LineTextPosition, so the
			// combo's item order must match the enum's value order.
			NSystem.FillComboFromEnum(comboBoxTextPosition, LineTextPosition.MiddleSegment, typeof(LineTextPosition), true);
		}

		/// <summary>
		/// Does nothing for null; any non-null object that is not an NLineLink fails at the cast.
		/// </summary>
		public override void UpdateObject(ref object obj)
		{
			if (obj == null) return;
			NLineLink link = (NLineLink)obj;

			NReflectorReplicator replicator = new NReflectorReplicator();
			// Context fields are left out, so only the link's own values and its two connectors'
			// values reach the target.
			replicator.CopyContextFields = false;
			// Copy Link Fields to the NLineLink obj
			replicator.CopyFields(m_LinkPreview, link);
			// Copy From-Connector Fields
			replicator.CopyFields(m_LinkPreview.GetFromConnector(), link.GetFromConnector());
			// Copy To-Connector Fields
			replicator.CopyFields(m_LinkPreview.GetToConnector(), link.GetToConnector());
		}

		public override void UpdateFromObject(object obj)
		{
			if (obj == null) return;

			// From here on, all edits go to this preview object, and the passed link stays
			// unchanged until UpdateObject copies the preview back.
			m_LinkPreview = PreviewPanel.StartLinkPreview((NLineLink)obj);

			// Limits the general grid to properties filtered by these category attributes.
			AttributeCollection collection = new AttributeCollection(new Attribute[]{
																						 new CategoryAttribute("Appearance"),
																						 new CategoryAttribute("Permissions"),
																						 new CategoryAttribute("Behaviour"),
																						 new CategoryAttribute("Bridges")});

			GeneralPropertyGrid.BrowsableAttributes = collection;
			GeneralPropertyGrid.SelectedObject = m_LinkPreview;
			TextProps.Text = m_LinkPreview.Text;
			// Assigning these controls fires their change handlers, which write the same values
			// back to the preview now that m_LinkPreview is set.
			comboBoxTextPosition.SelectedIndex = (int)m_LinkPreview.TextPosition;
			checkBoxAllowTextFlip.Checked = m_LinkPreview.AllowTextFlip;
			checkBoxSynchronizeTextOrientation.Checked = m_LinkPreview.SynchronizeTextOrientation;

			FromConPropertyGrid.SelectedObject = m_LinkPreview.GetFromConnector();
			ToConPropertyGrid.SelectedObject = m_LinkPreview.GetToConnector();
		}

		public override string GetCaption()
		{
			return "Line Link Editor";
		}

		private void GeneralPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// For Polyline and Spline links, the link is rerouted and its style is set to Bezier
			// and then back again. This makes the style setter run twice even though the final
			// style is unchanged.
			if (m_LinkPreview.Style == LineLinkStyle.Polyline ||
				m_LinkPreview.Style == LineLinkStyle.Spline)
			{
				m_LinkPreview.Reroute();
				LineLinkStyle style = m_LinkPreview.Style;
				m_LinkPreview.Style = LineLinkStyle.Bezier;
				m_LinkPreview.Style = style;

			}

			PreviewPanel.Refresh();
		}

		private void TextProps_TextChanged(object sender, System.EventArgs e)
		{
			if (m_LinkPreview != null)
			{
				m_LinkPreview.Text = TextProps.Text;

				PreviewPanel.Refresh();
			}
		}

		private void FromConPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			PreviewPanel.Refresh();
		}

		private void ToConPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			PreviewPanel.Refresh();
		}

		private void NLineLinkUserControl_Load(object sender, System.EventArgs e)
		{
			// The designer selects the Text tab, so the General tab is chosen here when the
			// control loads.
			MainTabControl.SelectedIndex = 0;
		}

		private void buttonTextProps_Click(object sender, System.EventArgs e)
		{
			// The preview is redrawn only when the editor returns true.
			if (m_LinkPreview.TextProperties.ShowEditor())
			{
				PreviewPanel.Refresh();
			}
		}

		private void checkBoxSynchronizeTextOrientation_CheckedChanged(object sender, System.EventArgs e)
		{
			// Allow Text Flip can be changed only while Synchronize Text Orientation is checked.
			// It starts disabled in the designer code and follows the loaded value through this
			// handler.
			if (checkBoxSynchronizeTextOrientation.Checked)
			{
				checkBoxAllowTextFlip.Enabled = true;
			}
			else
			{
				checkBoxAllowTextFlip.Enabled = false;
			}
			
			if (m_LinkPreview != null)
			{
				m_LinkPreview.SynchronizeTextOrientation = checkBoxSynchronizeTextOrientation.Checked;

				PreviewPanel.Refresh();
			}
		}

		private void comboBoxTextPosition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_LinkPreview != null)
			{
				m_LinkPreview.TextPosition = (LineTextPosition)comboBoxTextPosition.SelectedIndex;

				PreviewPanel.Refresh();
			}
		}

		private void checkBoxAllowTextFlip_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_LinkPreview != null)
			{
				m_LinkPreview.AllowTextFlip = checkBoxAllowTextFlip.Checked;

				PreviewPanel.Refresh();
			}
		}
		

	}
}
