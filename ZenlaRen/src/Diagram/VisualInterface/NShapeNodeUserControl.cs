/*
 * Edits a shape node through the node that the preview panel returns for it. UpdateFromObject
 * stores that node in m_ShapePreview, binds it to a property grid filtered by category, and binds
 * it to the text box and the four margin spinners. Each handler writes its control's value into
 * that node and redraws the preview. UpdateObject then copies its fields onto a target node.
 * m_ShapePreview stays null until UpdateFromObject runs, so that call must come before any edit
 * handler fires or UpdateObject is called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.Utility;
using ZenlaRen.UIControls.TabControl;

namespace ZenlaRen.Diagram.VisualInterface
{
	/// <summary>
	/// Summary description for NShapeNodeUserControl.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NShapeNodeUserControl : NUserControlBase
	{
        #region Private designer defined members

        /// <summary>
        /// The node being edited. It is set only by UpdateFromObject, and every handler and
        /// UpdateObject read it.
        /// </summary>
        private NShapeNode m_ShapePreview;

        private NTabControl			MainTabControl;
        private NTabPage			GeneralTabPage;
        private NTabPage			TextTabPage;
        private System.Windows.Forms.Panel OutTabPanel;
        private System.Windows.Forms.Splitter  MainSplitter;
        private System.Windows.Forms.TextBox ShapeText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Not created by InitializeComponent. The constructor creates it once groupBox1 exists and
        /// places it inside that box.
        /// </summary>
        private ZenlaRenPreview PreviewPanel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown LeftMargin;
        private System.Windows.Forms.NumericUpDown RightMargin;
        private System.Windows.Forms.NumericUpDown BottomMargin;
        private System.Windows.Forms.NumericUpDown TopMargin;
        private System.Windows.Forms.Button buttonTextProperties;
        private System.Windows.Forms.PropertyGrid GeneralPropertyGrid;

		#endregion

        /// <summary>
        /// Runs InitializeComponent first, because every control used below, including groupBox1 as
        /// the preview's parent, is created there.
        /// </summary>
        public NShapeNodeUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
            //-- Initializing the properies grid
            GeneralPropertyGrid.ToolbarVisible = true;
            // These override the designer's settings, which hide the toolbar and the help pane.
            GeneralPropertyGrid.HelpVisible = true;
            PreviewPanel = null; 
            PreviewPanel = new ZenlaRenPreview();
            // Docked to fill the Preview group box, so the preview takes the group box's size.
            PreviewPanel.Parent = groupBox1;
            PreviewPanel.Dock = DockStyle.Fill;
            // The preview document's demo text properties are cleared so the preview draws only
            // the edited shape's own text.
            PreviewPanel.m_Document.m_DemoTextProps = null;
        }

		/// <summary>
		/// Updates an object with the changes made inside the visual control.
		/// </summary>
        public override void UpdateObject(ref object obj)
        {
            // A null object is left alone, and no fields are copied.
            if (obj == null)
                return;
            
            // The cast throws InvalidCastException if obj is not an NShapeNode.
            NShapeNode node = (NShapeNode)obj; 
            NReflectorReplicator refRepl = new NReflectorReplicator();
            // Copies every field from the edited preview onto the caller's node, so the node takes
            // all changes made in this control at once.
            refRepl.CopyFields(m_ShapePreview, node);
        }

		/// <summary>
		/// Updates the visual control from a given object. 
		/// This function should be called after the object has been set to the visual control.
		/// </summary>
        public override void UpdateFromObject(object obj)
        {
            // For null, the controls keep whatever they showed before.
            if (obj == null)
                return;
                        
            // All edits go to the node returned here, not to obj, and reach obj only when
            // UpdateObject copies the fields back.
            m_ShapePreview = PreviewPanel.StartShapePreview((NShapeNode)obj);

            // The General grid lists only properties in these three categories.
            // BrowsableAttributes is set before SelectedObject so the grid builds its list once,
            // already filtered.
            AttributeCollection collection = new AttributeCollection(
                new CategoryAttribute("Appearance"),
                new CategoryAttribute("Permissions"),
                new CategoryAttribute("Behaviour")
                );

            // The grid first drops properties marked as not browsable. CategoryFilterDescriptor
            // then keeps only the three categories from what is left.
            GeneralPropertyGrid.BrowsableAttributes = new AttributeCollection(BrowsableAttribute.Yes);
            // The grid shows the wrapper rather than the node, so only properties in the listed
            // categories appear. Each change raises PropertyValueChanged, which redraws the
            // preview.
            GeneralPropertyGrid.SelectedObject = new CategoryFilterDescriptor(m_ShapePreview, collection);

            // These assignments fire the TextChanged and ValueChanged handlers, which write the
            // values back into the preview and refresh it. The int casts drop fractions: a margin
            // of 12.7 shows as 12, and if that differs from the control's old value, the handler
            // stores 12 back into the preview.
            ShapeText.Text = m_ShapePreview.Text;
            // No Minimum or Maximum is set in the designer, so NumericUpDown keeps its 0 to 100
            // range, and a stored margin outside it makes this assignment throw.
            LeftMargin.Value = (int)m_ShapePreview.LeftTextMarginPercent;
            RightMargin.Value = (int)m_ShapePreview.RightTextMarginPercent;
            TopMargin.Value = (int)m_ShapePreview.TopTextMarginPercent;
            BottomMargin.Value = (int)m_ShapePreview.BottomTextMarginPercent;

            // One redraw after all fields are loaded, in addition to any redraws the handlers
            // above have already made.
            PreviewPanel.Refresh();
        }
        
        /// <summary>
        /// Lists the properties of an object that belong to any of the given categories.
        /// </summary>
        private class CategoryFilterDescriptor : CustomTypeDescriptor
        {
            /// <summary>
            /// The categories to keep. A property matches when its Category string equals one of
            /// theirs.
            /// </summary>
            private AttributeCollection m_Categories;

            /// <summary>
            /// The base takes the object's own type descriptor, so everything not overridden here
            /// comes from obj unchanged. Only the property list is filtered.
            /// </summary>
            public CategoryFilterDescriptor(object obj, AttributeCollection categories)
                : base(TypeDescriptor.GetProvider(obj).GetTypeDescriptor(obj))
            {
                m_Categories = categories;
            }

            /// <summary>
            /// The overload without arguments goes through the filtered one with null attributes,
            /// so both ways of asking for properties give the same filtered list.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection result = new PropertyDescriptorCollection(null);
                // The base list is already narrowed by the attributes the grid passes, such as
                // Browsable(Yes). A property in the "Layout" category, for example, matches none
                // of the three and is left out.
                foreach (PropertyDescriptor pd in base.GetProperties(attributes))
                {
                    // Contains would compare with the first category only, so each is checked.
                    foreach (CategoryAttribute category in m_Categories)
                        if (category.Category == pd.Category)
                            result.Add(pd);
                }
                return result;
            }
        }

        #region Getting visual caption of the control

        public override string GetCaption()
        {
            return "Shape Node Editor";
        }

        #endregion

		#region Auto-Generated Component Initialization Code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.GeneralPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.MainTabControl = new NTabControl();
            this.GeneralTabPage = new NTabPage();
            this.TextTabPage = new NTabPage();
            this.buttonTextProperties = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.TopMargin = new System.Windows.Forms.NumericUpDown();
            this.BottomMargin = new System.Windows.Forms.NumericUpDown();
            this.RightMargin = new System.Windows.Forms.NumericUpDown();
            this.LeftMargin = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ShapeText = new System.Windows.Forms.TextBox();
            this.MainSplitter = new System.Windows.Forms.Splitter();
            this.OutTabPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.MainTabControl.SuspendLayout();
            this.GeneralTabPage.SuspendLayout();
            this.TextTabPage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TopMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftMargin)).BeginInit();
            this.OutTabPanel.SuspendLayout();
            this.SuspendLayout();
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
            this.GeneralPropertyGrid.Size = new System.Drawing.Size(200, 100);
            this.GeneralPropertyGrid.TabIndex = 3;
            this.GeneralPropertyGrid.Text = "PropertyGrid";
            this.GeneralPropertyGrid.ToolbarVisible = false;
            this.GeneralPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.GeneralPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.GeneralPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.GeneralPropertyGrid_PropertyValueChanged);
            // 
            // MainTabControl
            // 
            this.MainTabControl.AllowTabReorder = false;
            this.MainTabControl.Controls.Add(this.GeneralTabPage);
            this.MainTabControl.Controls.Add(this.TextTabPage);
            this.MainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTabControl.Location = new System.Drawing.Point(0, 0);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 1;
            this.MainTabControl.SelectedTab = this.TextTabPage;
            this.MainTabControl.Size = new System.Drawing.Size(272, 348);
            this.MainTabControl.TabIndex = 5;
            // 
            // GeneralTabPage
            // 
            this.GeneralTabPage.Caption = "General";
            this.GeneralTabPage.Controls.Add(this.GeneralPropertyGrid);
            this.GeneralTabPage.Name = "GeneralTabPage";
            this.GeneralTabPage.TabIndex = 0;
            this.GeneralTabPage.Text = "General";
            // 
            // TextTabPage
            // 
            this.TextTabPage.Caption = "Text";
            this.TextTabPage.Controls.Add(this.buttonTextProperties);
            this.TextTabPage.Controls.Add(this.groupBox2);
            this.TextTabPage.Controls.Add(this.label1);
            this.TextTabPage.Controls.Add(this.ShapeText);
            this.TextTabPage.Name = "TextTabPage";
            this.TextTabPage.TabIndex = 0;
            this.TextTabPage.Text = "Text";
            // 
            // buttonTextProperties
            // 
            this.buttonTextProperties.Location = new System.Drawing.Point(12, 233);
            this.buttonTextProperties.Name = "buttonTextProperties";
            this.buttonTextProperties.Size = new System.Drawing.Size(102, 23);
            this.buttonTextProperties.TabIndex = 3;
            this.buttonTextProperties.Text = "Text Properties...";
            this.buttonTextProperties.Click += new System.EventHandler(this.buttonTextProperties_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.TopMargin);
            this.groupBox2.Controls.Add(this.BottomMargin);
            this.groupBox2.Controls.Add(this.RightMargin);
            this.groupBox2.Controls.Add(this.LeftMargin);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(12, 127);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(233, 91);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Margins (in percents)";
            // 
            // TopMargin
            // 
            this.TopMargin.Location = new System.Drawing.Point(155, 28);
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Size = new System.Drawing.Size(57, 20);
            this.TopMargin.TabIndex = 5;
            this.TopMargin.ValueChanged += new System.EventHandler(this.TopMargin_ValueChanged);
            // 
            // BottomMargin
            // 
            this.BottomMargin.Location = new System.Drawing.Point(155, 56);
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Size = new System.Drawing.Size(57, 20);
            this.BottomMargin.TabIndex = 7;
            this.BottomMargin.ValueChanged += new System.EventHandler(this.BottomMargin_ValueChanged);
            // 
            // RightMargin
            // 
            this.RightMargin.Location = new System.Drawing.Point(48, 56);
            this.RightMargin.Name = "RightMargin";
            this.RightMargin.Size = new System.Drawing.Size(57, 20);
            this.RightMargin.TabIndex = 3;
            this.RightMargin.ValueChanged += new System.EventHandler(this.RightMargin_ValueChanged);
            // 
            // LeftMargin
            // 
            this.LeftMargin.Location = new System.Drawing.Point(47, 28);
            this.LeftMargin.Name = "LeftMargin";
            this.LeftMargin.Size = new System.Drawing.Size(57, 20);
            this.LeftMargin.TabIndex = 1;
            this.LeftMargin.ValueChanged += new System.EventHandler(this.LeftMargin_ValueChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(111, 33);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "Top:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(111, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "Bottom:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "Right:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "Left:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Text:";
            // 
            // ShapeText
            // 
            this.ShapeText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ShapeText.Location = new System.Drawing.Point(12, 28);
            this.ShapeText.Multiline = true;
            this.ShapeText.Name = "ShapeText";
            this.ShapeText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ShapeText.Size = new System.Drawing.Size(233, 94);
            this.ShapeText.TabIndex = 1;
            this.ShapeText.Text = "ShapeText";
            this.ShapeText.TextChanged += new System.EventHandler(this.ShapeText_TextChanged);
            // 
            // MainSplitter
            // 
            this.MainSplitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.MainSplitter.Enabled = false;
            this.MainSplitter.Location = new System.Drawing.Point(272, 0);
            this.MainSplitter.Name = "MainSplitter";
            this.MainSplitter.Size = new System.Drawing.Size(3, 348);
            this.MainSplitter.TabIndex = 6;
            this.MainSplitter.TabStop = false;
            // 
            // OutTabPanel
            // 
            this.OutTabPanel.Controls.Add(this.groupBox1);
            this.OutTabPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.OutTabPanel.Location = new System.Drawing.Point(275, 0);
            this.OutTabPanel.Name = "OutTabPanel";
            this.OutTabPanel.Size = new System.Drawing.Size(153, 348);
            this.OutTabPanel.TabIndex = 7;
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
            // NShapeNodeUserControl
            // 
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.MainSplitter);
            this.Controls.Add(this.OutTabPanel);
            this.Name = "NShapeNodeUserControl";
            this.Size = new System.Drawing.Size(428, 348);
            this.Load += new System.EventHandler(this.NShapeUserControl_Load);
            this.MainTabControl.ResumeLayout(false);
            this.GeneralTabPage.ResumeLayout(false);
            this.TextTabPage.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TopMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftMargin)).EndInit();
            this.OutTabPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers

        private void NShapeUserControl_Load(object sender, System.EventArgs e)
        {         
            // The tab strip shows no scroll arrows.
            MainTabControl.HasArrows = false;
            // The designer leaves the Text tab selected, so the General tab is chosen here at
            // runtime.
            MainTabControl.SelectedIndex = 0;
        }

        private void GeneralPropertyGrid_PropertyValueChanged(object s, 
            System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            // The grid has already written the value into the preview node, so only a redraw is
            // needed.
            PreviewPanel.Refresh();
        }

        /// <summary>
        /// Every keystroke writes the whole text into the preview node and redraws it.
        /// </summary>
        private void ShapeText_TextChanged(object sender, System.EventArgs e)
        { 
            // This handler is attached after the designer sets the placeholder text, so it only
            // runs once UpdateFromObject has set m_ShapePreview.
            m_ShapePreview.Text = ShapeText.Text;
            PreviewPanel.Refresh();
        }

        private void LeftMargin_ValueChanged(object sender, System.EventArgs e)
        {
            // If the preview rejects the value, the control is reset to the margin the preview
            // still holds. That reset fires this handler again with a value that is already
            // accepted.
            try
            {
                // The decimal spinner value becomes the float margin, so 25 becomes 25.0.
                m_ShapePreview.LeftTextMarginPercent = (float)LeftMargin.Value;
                PreviewPanel.Refresh();
            }
            catch
            {
                // The cast drops any fraction of the stored margin, so 12.7 is shown as 12.
                LeftMargin.Value = (int)m_ShapePreview.LeftTextMarginPercent;
            }
        }

        /// <summary>
        /// Same pattern as LeftMargin_ValueChanged, for the right margin.
        /// </summary>
        private void RightMargin_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                m_ShapePreview.RightTextMarginPercent = (float)RightMargin.Value;
                PreviewPanel.Refresh();
            }
            catch
            {
                RightMargin.Value = (int)m_ShapePreview.RightTextMarginPercent;
            }
        }

        /// <summary>
        /// Same pattern as LeftMargin_ValueChanged, for the top margin.
        /// </summary>
        private void TopMargin_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                m_ShapePreview.TopTextMarginPercent = (float)TopMargin.Value;
                PreviewPanel.Refresh();
            }
            catch
            {
                TopMargin.Value = (int)m_ShapePreview.TopTextMarginPercent;
            }        
        }

        /// <summary>
        /// Same pattern as LeftMargin_ValueChanged, for the bottom margin.
        /// </summary>
        private void BottomMargin_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                m_ShapePreview.BottomTextMarginPercent = (float)BottomMargin.Value;
                PreviewPanel.Refresh();
            }
            catch
            {
                BottomMargin.Value = (int)m_ShapePreview.BottomTextMarginPercent;
            }
        }

        /// <summary>
        /// The editor works on the preview node's TextProperties, so those changes reach the
        /// caller's node only through UpdateObject.
        /// </summary>
        private void buttonTextProperties_Click(object sender, System.EventArgs e)
        {
            // The preview is redrawn only when the text properties editor reports a change.
            if(m_ShapePreview.TextProperties.ShowEditor())
            {
                PreviewPanel.Refresh();
            }
        }

        #endregion
    }
}
