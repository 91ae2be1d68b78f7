/*
 * A print preview dialog edits the page and printer settings held by an NPrintManager and shows a
 * bitmap that the manager renders. The constructor builds the controls and fills the printer, fit
 * strategy and alignment lists. The Load handler copies the manager's settings into the controls,
 * selects its printer along with that printer's paper lists, then writes the controls back and
 * draws the first preview. After that, each control's change handler either calls a Select method
 * or SaveToPrintManager, and usually then UpdatePreview. The shared counter m_nSuspendUIUpdates
 * keeps values set by code from looping back into the manager: while it is above zero, saving,
 * rendering and the printer and paper handlers do nothing.
 */
namespace ZenlaRen.Diagram.VisualInterface
{
    internal class NPrintPreviewForm : System.Windows.Forms.Form
    {
        #region Variables

        /// <summary>
        /// Holds every setting the form shows and renders the preview; it is set in the
        /// constructor.
        /// </summary>
        internal NPrintManager m_Manager;
        /// <summary>
        /// The manager's document, read in the constructor for its measurement unit and for its
        /// page's fit strategy and alignment.
        /// </summary>
        internal NDocument m_Document;
        /// <summary>
        /// A nesting counter, not a flag: each block that sets controls from code adds one at its
        /// start and removes one at its end. Nested blocks, such as LoadFromPrintManager inside the
        /// Load handler, therefore keep updates off until the outermost block ends. Any nonzero
        /// value makes SaveToPrintManager, UpdatePreview and the printer and paper handlers return.
        /// </summary>
        internal int m_nSuspendUIUpdates;
        private System.Windows.Forms.Panel controlsPanel;
        private System.Windows.Forms.Panel previewPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private ZenlaRen.UIControls.NComboBox paperSource;
        private ZenlaRen.UIControls.NComboBox paperSizes;
        private ZenlaRen.UIControls.NComboBox fitStrategy;
        private ZenlaRen.UIControls.NComboBox docAlignCombo;
        private ZenlaRen.UIControls.NComboBox printType;
        private ZenlaRen.UIControls.NComboBox resolution;
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Panel printerPanel;
        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button print;
        private ZenlaRen.UIControls.NGroupBox PaperGroup;
        private ZenlaRen.UIControls.NGroupBox AdditionalEffectsGroup;
        private ZenlaRen.UIControls.NGroupBox MarginsGroup;
        private ZenlaRen.UIControls.NGroupBox OrientationGroup;
        private ZenlaRen.UIControls.NGroupBox DocumentPlacementGroup;
        private System.Windows.Forms.RadioButton LandscapeRadio;
        private System.Windows.Forms.RadioButton PortraitRadio;
        private ZenlaRen.UIControls.NNumericUpDown CopiesCount;
        private System.Windows.Forms.CheckBox GrayScale;
        private System.Windows.Forms.CheckBox UseAntialiasing;
        private System.Windows.Forms.ComboBox FitStrategyCombo;
        private System.Windows.Forms.ComboBox AlignmentCombo;
        private System.Windows.Forms.ComboBox PaperSourceCombo;
        private System.Windows.Forms.ComboBox PaperSizeCombo;
        private ZenlaRen.UIControls.NComboBox InstalledPrintersCombo;
        private ZenlaRen.UIControls.NMeasurementNumericUpDown BottomMargin;
        private ZenlaRen.UIControls.NMeasurementNumericUpDown TopMargin;
        private ZenlaRen.UIControls.NMeasurementNumericUpDown RightMargin;
        private ZenlaRen.UIControls.NMeasurementNumericUpDown LeftMargin;
        private ZenlaRen.UIControls.NMeasurementNumericUpDown PaperHeight;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private ZenlaRen.UIControls.NMeasurementNumericUpDown PaperWidth;
        private System.Windows.Forms.PictureBox PreviewPictureBox;
        #endregion

        #region Initialization

        /// <summary>
        /// Builds the layout: a printer row docked at the top, a Fill panel below it holding the
        /// settings column on the left, the Close and Print buttons at the bottom, and the preview
        /// picture filling the rest. Controls docked to the same edge stack in reverse of the order
        /// they are added, so OrientationGroup, added last, sits at the top of the column. Layout
        /// stays suspended and the spin boxes stay in BeginInit until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NPrintPreviewForm));
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.print = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.controlsPanel = new System.Windows.Forms.Panel();
            this.AdditionalEffectsGroup = new ZenlaRen.UIControls.NGroupBox();
            this.UseAntialiasing = new System.Windows.Forms.CheckBox();
            this.GrayScale = new System.Windows.Forms.CheckBox();
            this.DocumentPlacementGroup = new ZenlaRen.UIControls.NGroupBox();
            this.AlignmentCombo = new System.Windows.Forms.ComboBox();
            this.FitStrategyCombo = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.MarginsGroup = new ZenlaRen.UIControls.NGroupBox();
            this.BottomMargin = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
            this.TopMargin = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
            this.RightMargin = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
            this.LeftMargin = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.PaperGroup = new ZenlaRen.UIControls.NGroupBox();
            this.PaperHeight = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
            this.PaperWidth = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.PaperSizeCombo = new System.Windows.Forms.ComboBox();
            this.PaperSourceCombo = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.OrientationGroup = new ZenlaRen.UIControls.NGroupBox();
            this.LandscapeRadio = new System.Windows.Forms.RadioButton();
            this.PortraitRadio = new System.Windows.Forms.RadioButton();
            this.paperSizes = new ZenlaRen.UIControls.NComboBox();
            this.paperSource = new ZenlaRen.UIControls.NComboBox();
            this.printType = new ZenlaRen.UIControls.NComboBox();
            this.resolution = new ZenlaRen.UIControls.NComboBox();
            this.fitStrategy = new ZenlaRen.UIControls.NComboBox();
            this.docAlignCombo = new ZenlaRen.UIControls.NComboBox();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.PreviewPictureBox = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.InstalledPrintersCombo = new ZenlaRen.UIControls.NComboBox();
            this.CopiesCount = new ZenlaRen.UIControls.NNumericUpDown();
            this.printerPanel = new System.Windows.Forms.Panel();
            this.MainPanel = new System.Windows.Forms.Panel();
            this.buttonsPanel.SuspendLayout();
            this.controlsPanel.SuspendLayout();
            this.AdditionalEffectsGroup.SuspendLayout();
            this.DocumentPlacementGroup.SuspendLayout();
            this.MarginsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BottomMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftMargin)).BeginInit();
            this.PaperGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PaperHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PaperWidth)).BeginInit();
            this.OrientationGroup.SuspendLayout();
            this.previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CopiesCount)).BeginInit();
            this.printerPanel.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.button2);
            this.buttonsPanel.Controls.Add(this.print);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(0, 529);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(663, 42);
            this.buttonsPanel.TabIndex = 2;
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(579, 10);
            this.button2.Name = "button2";
            this.button2.TabIndex = 1;
            this.button2.Text = "&Close";
            // 
            // print
            // 
            this.print.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.print.Location = new System.Drawing.Point(496, 10);
            this.print.Name = "print";
            this.print.TabIndex = 0;
            this.print.Text = "&Print";
            this.print.Click += new System.EventHandler(this.print_Click);
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label7.Location = new System.Drawing.Point(533, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 16);
            this.label7.TabIndex = 2;
            this.label7.Text = "Copies:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // controlsPanel
            // 
            this.controlsPanel.Controls.Add(this.AdditionalEffectsGroup);
            this.controlsPanel.Controls.Add(this.DocumentPlacementGroup);
            this.controlsPanel.Controls.Add(this.MarginsGroup);
            this.controlsPanel.Controls.Add(this.PaperGroup);
            this.controlsPanel.Controls.Add(this.OrientationGroup);
            this.controlsPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.controlsPanel.DockPadding.All = 6;
            this.controlsPanel.Location = new System.Drawing.Point(0, 0);
            this.controlsPanel.Name = "controlsPanel";
            this.controlsPanel.Size = new System.Drawing.Size(220, 529);
            this.controlsPanel.TabIndex = 0;
            // 
            // AdditionalEffectsGroup
            // 
            this.AdditionalEffectsGroup.Controls.Add(this.UseAntialiasing);
            this.AdditionalEffectsGroup.Controls.Add(this.GrayScale);
            this.AdditionalEffectsGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.AdditionalEffectsGroup.Location = new System.Drawing.Point(6, 386);
            this.AdditionalEffectsGroup.Name = "AdditionalEffectsGroup";
            this.AdditionalEffectsGroup.Size = new System.Drawing.Size(208, 66);
            this.AdditionalEffectsGroup.TabIndex = 4;
            this.AdditionalEffectsGroup.TabStop = false;
            this.AdditionalEffectsGroup.Text = "Additional Effects";
            // 
            // UseAntialiasing
            // 
            this.UseAntialiasing.Location = new System.Drawing.Point(12, 44);
            this.UseAntialiasing.Name = "UseAntialiasing";
            this.UseAntialiasing.Size = new System.Drawing.Size(109, 16);
            this.UseAntialiasing.TabIndex = 1;
            this.UseAntialiasing.Text = "Use antialiasing";
            this.UseAntialiasing.CheckedChanged += new System.EventHandler(this.UseAntialiasing_CheckedChanged);
            // 
            // GrayScale
            // 
            this.GrayScale.Location = new System.Drawing.Point(12, 23);
            this.GrayScale.Name = "GrayScale";
            this.GrayScale.Size = new System.Drawing.Size(140, 16);
            this.GrayScale.TabIndex = 0;
            this.GrayScale.Text = "Render grayscale";
            this.GrayScale.CheckedChanged += new System.EventHandler(this.GrayScale_CheckedChanged);
            // 
            // DocumentPlacementGroup
            // 
            this.DocumentPlacementGroup.Controls.Add(this.AlignmentCombo);
            this.DocumentPlacementGroup.Controls.Add(this.FitStrategyCombo);
            this.DocumentPlacementGroup.Controls.Add(this.label9);
            this.DocumentPlacementGroup.Controls.Add(this.label5);
            this.DocumentPlacementGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.DocumentPlacementGroup.Location = new System.Drawing.Point(6, 308);
            this.DocumentPlacementGroup.Name = "DocumentPlacementGroup";
            this.DocumentPlacementGroup.Size = new System.Drawing.Size(208, 78);
            this.DocumentPlacementGroup.TabIndex = 3;
            this.DocumentPlacementGroup.TabStop = false;
            this.DocumentPlacementGroup.Text = "Document Placement";
            // 
            // AlignmentCombo
            // 
            this.AlignmentCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AlignmentCombo.Location = new System.Drawing.Point(84, 44);
            this.AlignmentCombo.Name = "AlignmentCombo";
            this.AlignmentCombo.Size = new System.Drawing.Size(121, 21);
            this.AlignmentCombo.TabIndex = 3;
            this.AlignmentCombo.SelectedIndexChanged += new System.EventHandler(this.AlignmentCombo_SelectedIndexChanged);
            // 
            // FitStrategyCombo
            // 
            this.FitStrategyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FitStrategyCombo.Location = new System.Drawing.Point(84, 19);
            this.FitStrategyCombo.Name = "FitStrategyCombo";
            this.FitStrategyCombo.Size = new System.Drawing.Size(121, 21);
            this.FitStrategyCombo.TabIndex = 1;
            this.FitStrategyCombo.SelectedIndexChanged += new System.EventHandler(this.FitStrategyCombo_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 46);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 16);
            this.label9.TabIndex = 2;
            this.label9.Text = "Alignment:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "Fit Strategy:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MarginsGroup
            // 
            this.MarginsGroup.Controls.Add(this.BottomMargin);
            this.MarginsGroup.Controls.Add(this.TopMargin);
            this.MarginsGroup.Controls.Add(this.RightMargin);
            this.MarginsGroup.Controls.Add(this.LeftMargin);
            this.MarginsGroup.Controls.Add(this.label3);
            this.MarginsGroup.Controls.Add(this.label4);
            this.MarginsGroup.Controls.Add(this.label2);
            this.MarginsGroup.Controls.Add(this.label1);
            this.MarginsGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.MarginsGroup.Location = new System.Drawing.Point(6, 188);
            this.MarginsGroup.Name = "MarginsGroup";
            this.MarginsGroup.Size = new System.Drawing.Size(208, 120);
            this.MarginsGroup.TabIndex = 2;
            this.MarginsGroup.TabStop = false;
            this.MarginsGroup.Text = "Margins";
            // 
            // BottomMargin
            // 
            this.BottomMargin.Location = new System.Drawing.Point(84, 96);
            this.BottomMargin.Maximum = new System.Decimal(new int[] {
                                                                        10000,
                                                                        0,
                                                                        0,
                                                                        0});
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Size = new System.Drawing.Size(86, 20);
            this.BottomMargin.TabIndex = 7;
            this.BottomMargin.ValueChanged += new System.EventHandler(this.BottomMargin_ValueChanged);
            // 
            // TopMargin
            // 
            this.TopMargin.Location = new System.Drawing.Point(84, 72);
            this.TopMargin.Maximum = new System.Decimal(new int[] {
                                                                     10000,
                                                                     0,
                                                                     0,
                                                                     0});
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Size = new System.Drawing.Size(86, 20);
            this.TopMargin.TabIndex = 5;
            this.TopMargin.ValueChanged += new System.EventHandler(this.TopMargin_ValueChanged);
            // 
            // RightMargin
            // 
            this.RightMargin.Location = new System.Drawing.Point(84, 48);
            this.RightMargin.Maximum = new System.Decimal(new int[] {
                                                                       10000,
                                                                       0,
                                                                       0,
                                                                       0});
            this.RightMargin.Name = "RightMargin";
            this.RightMargin.Size = new System.Drawing.Size(86, 20);
            this.RightMargin.TabIndex = 3;
            this.RightMargin.ValueChanged += new System.EventHandler(this.RightMargin_ValueChanged);
            // 
            // LeftMargin
            // 
            this.LeftMargin.Location = new System.Drawing.Point(84, 24);
            this.LeftMargin.Maximum = new System.Decimal(new int[] {
                                                                      10000,
                                                                      0,
                                                                      0,
                                                                      0});
            this.LeftMargin.Name = "LeftMargin";
            this.LeftMargin.Size = new System.Drawing.Size(86, 20);
            this.LeftMargin.TabIndex = 1;
            this.LeftMargin.ValueChanged += new System.EventHandler(this.LeftMargin_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Bottom:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Top:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Right:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Left:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PaperGroup
            // 
            this.PaperGroup.Controls.Add(this.PaperHeight);
            this.PaperGroup.Controls.Add(this.PaperWidth);
            this.PaperGroup.Controls.Add(this.label8);
            this.PaperGroup.Controls.Add(this.label10);
            this.PaperGroup.Controls.Add(this.PaperSizeCombo);
            this.PaperGroup.Controls.Add(this.PaperSourceCombo);
            this.PaperGroup.Controls.Add(this.label12);
            this.PaperGroup.Controls.Add(this.label11);
            this.PaperGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.PaperGroup.Location = new System.Drawing.Point(6, 69);
            this.PaperGroup.Name = "PaperGroup";
            this.PaperGroup.Size = new System.Drawing.Size(208, 119);
            this.PaperGroup.TabIndex = 1;
            this.PaperGroup.TabStop = false;
            this.PaperGroup.Text = "Paper";
            // 
            // PaperHeight
            // 
            this.PaperHeight.Location = new System.Drawing.Point(84, 92);
            this.PaperHeight.Maximum = new System.Decimal(new int[] {
                                                                       10000,
                                                                       0,
                                                                       0,
                                                                       0});
            this.PaperHeight.Name = "PaperHeight";
            this.PaperHeight.Size = new System.Drawing.Size(86, 20);
            this.PaperHeight.TabIndex = 7;
            this.PaperHeight.ValueChanged += new System.EventHandler(this.PaperHeight_ValueChanged);
            // 
            // PaperWidth
            // 
            this.PaperWidth.Location = new System.Drawing.Point(84, 69);
            this.PaperWidth.Maximum = new System.Decimal(new int[] {
                                                                      10000,
                                                                      0,
                                                                      0,
                                                                      0});
            this.PaperWidth.Name = "PaperWidth";
            this.PaperWidth.Size = new System.Drawing.Size(86, 20);
            this.PaperWidth.TabIndex = 5;
            this.PaperWidth.ValueChanged += new System.EventHandler(this.PaperWidth_ValueChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 94);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 16);
            this.label8.TabIndex = 6;
            this.label8.Text = "Height:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(12, 71);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(40, 16);
            this.label10.TabIndex = 4;
            this.label10.Text = "Width:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PaperSizeCombo
            // 
            this.PaperSizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PaperSizeCombo.Location = new System.Drawing.Point(84, 45);
            this.PaperSizeCombo.Name = "PaperSizeCombo";
            this.PaperSizeCombo.Size = new System.Drawing.Size(121, 21);
            this.PaperSizeCombo.TabIndex = 3;
            this.PaperSizeCombo.SelectedIndexChanged += new System.EventHandler(this.PaperSizeCombo_SelectedIndexChanged);
            // 
            // PaperSourceCombo
            // 
            this.PaperSourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PaperSourceCombo.Location = new System.Drawing.Point(84, 21);
            this.PaperSourceCombo.Name = "PaperSourceCombo";
            this.PaperSourceCombo.Size = new System.Drawing.Size(121, 21);
            this.PaperSourceCombo.TabIndex = 1;
            this.PaperSourceCombo.SelectedIndexChanged += new System.EventHandler(this.PaperSourceCombo_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(12, 23);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 16);
            this.label12.TabIndex = 0;
            this.label12.Text = "Source:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(12, 47);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 16);
            this.label11.TabIndex = 2;
            this.label11.Text = "Size:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OrientationGroup
            // 
            this.OrientationGroup.Controls.Add(this.LandscapeRadio);
            this.OrientationGroup.Controls.Add(this.PortraitRadio);
            this.OrientationGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.OrientationGroup.Location = new System.Drawing.Point(6, 6);
            this.OrientationGroup.Name = "OrientationGroup";
            this.OrientationGroup.Size = new System.Drawing.Size(208, 63);
            this.OrientationGroup.TabIndex = 0;
            this.OrientationGroup.TabStop = false;
            this.OrientationGroup.Text = "Orientation";
            // 
            // LandscapeRadio
            // 
            this.LandscapeRadio.Location = new System.Drawing.Point(12, 40);
            this.LandscapeRadio.Name = "LandscapeRadio";
            this.LandscapeRadio.Size = new System.Drawing.Size(191, 16);
            this.LandscapeRadio.TabIndex = 1;
            this.LandscapeRadio.Text = "Landscape";
            this.LandscapeRadio.CheckedChanged += new System.EventHandler(this.LandscapeRadio_CheckedChanged);
            // 
            // PortraitRadio
            // 
            this.PortraitRadio.Location = new System.Drawing.Point(12, 16);
            this.PortraitRadio.Name = "PortraitRadio";
            this.PortraitRadio.Size = new System.Drawing.Size(188, 24);
            this.PortraitRadio.TabIndex = 0;
            this.PortraitRadio.Text = "Portrait";
            this.PortraitRadio.CheckedChanged += new System.EventHandler(this.PortraitRadio_CheckedChanged);
            // 
            // paperSizes
            // 
            this.paperSizes.Command = null;
            this.paperSizes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paperSizes.Location = new System.Drawing.Point(64, 48);
            this.paperSizes.Name = "paperSizes";
            this.paperSizes.Size = new System.Drawing.Size(144, 21);
            this.paperSizes.TabIndex = 3;
            // 
            // paperSource
            // 
            this.paperSource.Command = null;
            this.paperSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paperSource.Location = new System.Drawing.Point(64, 24);
            this.paperSource.Name = "paperSource";
            this.paperSource.Size = new System.Drawing.Size(144, 21);
            this.paperSource.TabIndex = 1;
            // 
            // printType
            // 
            this.printType.Command = null;
            this.printType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printType.Location = new System.Drawing.Point(88, 24);
            this.printType.Name = "printType";
            this.printType.Size = new System.Drawing.Size(120, 21);
            this.printType.TabIndex = 1;
            // 
            // resolution
            // 
            this.resolution.Command = null;
            this.resolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resolution.Location = new System.Drawing.Point(88, 48);
            this.resolution.Name = "resolution";
            this.resolution.Size = new System.Drawing.Size(120, 21);
            this.resolution.TabIndex = 3;
            // 
            // fitStrategy
            // 
            this.fitStrategy.Command = null;
            this.fitStrategy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fitStrategy.Location = new System.Drawing.Point(88, 19);
            this.fitStrategy.Name = "fitStrategy";
            this.fitStrategy.Size = new System.Drawing.Size(120, 21);
            this.fitStrategy.TabIndex = 1;
            // 
            // docAlignCombo
            // 
            this.docAlignCombo.Command = null;
            this.docAlignCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.docAlignCombo.Location = new System.Drawing.Point(88, 43);
            this.docAlignCombo.MaxDropDownItems = 9;
            this.docAlignCombo.Name = "docAlignCombo";
            this.docAlignCombo.Size = new System.Drawing.Size(120, 21);
            this.docAlignCombo.TabIndex = 3;
            // 
            // previewPanel
            // 
            this.previewPanel.BackColor = System.Drawing.SystemColors.Control;
            this.previewPanel.Controls.Add(this.PreviewPictureBox);
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.DockPadding.All = 5;
            this.previewPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.previewPanel.Location = new System.Drawing.Point(220, 0);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(443, 529);
            this.previewPanel.TabIndex = 1;
            // 
            // PreviewPictureBox
            // 
            this.PreviewPictureBox.BackColor = System.Drawing.SystemColors.Control;
            this.PreviewPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviewPictureBox.Location = new System.Drawing.Point(5, 5);
            this.PreviewPictureBox.Name = "PreviewPictureBox";
            this.PreviewPictureBox.Size = new System.Drawing.Size(433, 519);
            this.PreviewPictureBox.TabIndex = 0;
            this.PreviewPictureBox.TabStop = false;
            this.PreviewPictureBox.Resize += new System.EventHandler(this.PreviewPictureBox_Resize);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 12);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 16);
            this.label6.TabIndex = 0;
            this.label6.Text = "Printer:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InstalledPrintersCombo
            // 
            this.InstalledPrintersCombo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.InstalledPrintersCombo.Command = null;
            this.InstalledPrintersCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstalledPrintersCombo.Location = new System.Drawing.Point(53, 10);
            this.InstalledPrintersCombo.Name = "InstalledPrintersCombo";
            this.InstalledPrintersCombo.Size = new System.Drawing.Size(461, 21);
            this.InstalledPrintersCombo.TabIndex = 1;
            this.InstalledPrintersCombo.SelectedIndexChanged += new System.EventHandler(this.InstalledPrintersCombo_SelectedIndexChanged);
            // 
            // CopiesCount
            // 
            this.CopiesCount.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CopiesCount.Location = new System.Drawing.Point(586, 10);
            this.CopiesCount.Minimum = new System.Decimal(new int[] {
                                                                       1,
                                                                       0,
                                                                       0,
                                                                       0});
            this.CopiesCount.Name = "CopiesCount";
            this.CopiesCount.Size = new System.Drawing.Size(68, 20);
            this.CopiesCount.TabIndex = 3;
            this.CopiesCount.Value = new System.Decimal(new int[] {
                                                                     1,
                                                                     0,
                                                                     0,
                                                                     0});
            this.CopiesCount.ValueChanged += new System.EventHandler(this.CopiesCount_ValueChanged);
            // 
            // printerPanel
            // 
            this.printerPanel.Controls.Add(this.InstalledPrintersCombo);
            this.printerPanel.Controls.Add(this.label6);
            this.printerPanel.Controls.Add(this.label7);
            this.printerPanel.Controls.Add(this.CopiesCount);
            this.printerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.printerPanel.Location = new System.Drawing.Point(0, 0);
            this.printerPanel.Name = "printerPanel";
            this.printerPanel.Size = new System.Drawing.Size(663, 39);
            this.printerPanel.TabIndex = 0;
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.previewPanel);
            this.MainPanel.Controls.Add(this.controlsPanel);
            this.MainPanel.Controls.Add(this.buttonsPanel);
            this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainPanel.Location = new System.Drawing.Point(0, 39);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(663, 571);
            this.MainPanel.TabIndex = 10;
            // 
            // NPrintPreviewForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(663, 610);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.printerPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(641, 590);
            this.Name = "NPrintPreviewForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Diagram Print Preview";
            this.Load += new System.EventHandler(this.NPrintPreviewForm_Load);
            this.buttonsPanel.ResumeLayout(false);
            this.controlsPanel.ResumeLayout(false);
            this.AdditionalEffectsGroup.ResumeLayout(false);
            this.DocumentPlacementGroup.ResumeLayout(false);
            this.MarginsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BottomMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftMargin)).EndInit();
            this.PaperGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PaperHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PaperWidth)).EndInit();
            this.OrientationGroup.ResumeLayout(false);
            this.previewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CopiesCount)).EndInit();
            this.printerPanel.ResumeLayout(false);
            this.MainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Shows a wait cursor while the controls are built and filled, then restores the previous
        /// cursor. The counter is raised after InitializeComponent, so events fired while setting
        /// units and filling combos neither save nor render.
        /// </summary>
        public NPrintPreviewForm(NPrintManager manager)
        {
            System.Windows.Forms.Cursor old = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            InitializeComponent();
            m_nSuspendUIUpdates++;
            m_Manager = manager;
            m_Document = m_Manager.m_Document;
            // Each margin and paper-size box takes the document's measurement unit. Values pass to
            // and from the manager with only a decimal or float cast, with no unit conversion in
            // this form.
            LeftMargin.MeasurementUnit = m_Document.m_MeasurementUnit;
            RightMargin.MeasurementUnit = m_Document.m_MeasurementUnit;
            TopMargin.MeasurementUnit = m_Document.m_MeasurementUnit;
            BottomMargin.MeasurementUnit = m_Document.m_MeasurementUnit;
            PaperWidth.MeasurementUnit = m_Document.m_MeasurementUnit;
            PaperHeight.MeasurementUnit = m_Document.m_MeasurementUnit;
            // Both combos are filled from their enums with the page's current value;
            // LoadFromPrintManager later sets the selection by index.
            ZenlaRen.Utility.NSystem.FillComboFromEnum(FitStrategyCombo, m_Document.Page.FitStrategy, typeof(FitStrategy), false);
            ZenlaRen.Utility.NSystem.FillComboFromEnum(AlignmentCombo, m_Document.Page.DocumentAlignment, typeof(System.Drawing.ContentAlignment), false);
            // Only printers are listed here; paper sizes and sources belong to the chosen printer
            // and are listed in SelectPrinter.
            ListInstalledPrinters();
            System.Windows.Forms.Cursor.Current = old;
            m_nSuspendUIUpdates--;
        }
        #endregion

        #region New Methods

        /// <summary>
        /// Rebuilds the combo in the manager's order, so a combo index equals an index in
        /// m_arrInstalledPrinters, which SelectPrinter relies on.
        /// </summary>
        private void ListInstalledPrinters()
        {
            InstalledPrintersCombo.Items.Clear();
            for (int n = 0; n < m_Manager.m_arrInstalledPrinters.Count; n++)
            {
                InstalledPrintersCombo.Items.Add((string)m_Manager.m_arrInstalledPrinters[n]);
            }
        }

        /// <summary>
        /// Lists paper names in the manager's order, so the index from GetPaperSizeIndex can be
        /// used directly as the combo index.
        /// </summary>
        private void ListPaperSizes()
        {
            PaperSizeCombo.Items.Clear();
            for (int n = 0; n < m_Manager.m_arrPaperSizes.Count; n++)
            {
                PaperSizeCombo.Items.Add(((System.Drawing.Printing.PaperSize)m_Manager.m_arrPaperSizes[n]).PaperName);
            }
        }

        /// <summary>
        /// Lists source names in the manager's order, matching the index that GetPaperSourceIndex
        /// returns.
        /// </summary>
        private void ListPaperSources()
        {
            PaperSourceCombo.Items.Clear();
            for (int n = 0; n < m_Manager.m_arrPaperSources.Count; n++)
            {
                PaperSourceCombo.Items.Add(((System.Drawing.Printing.PaperSource)m_Manager.m_arrPaperSources[n]).SourceName);
            }
        }

        /// <summary>
        /// Makes the named printer current in both the combo and the manager, then rebuilds the
        /// paper lists and reselects the manager's paper size and source.
        /// </summary>
        private void SelectPrinter(string sPrinterName)
        {
            int idx = m_Manager.m_arrInstalledPrinters.IndexOf(sPrinterName);
            // A name not in the manager's list calls ClearFormControls and returns without
            // changing the manager's printer.
            if (idx == -1)
            {
                ClearFormControls();
                return;
            }

            m_nSuspendUIUpdates++;
            // Setting SelectedIndex only when it differs avoids a needless change event; any event
            // that is raised returns at once because the counter is up.
            if (idx != InstalledPrintersCombo.SelectedIndex)
            {
                InstalledPrintersCombo.SelectedIndex = idx;
            }
            // The printer name is assigned before the paper lists are read from the manager. The
            // lists are rebuilt before the selections so that the indexes exist.
            m_Manager.PrinterName = sPrinterName;
            ListPaperSizes();
            ListPaperSources();
            SelectPaperSize(m_Manager.PaperSize);
            SelectPaperSource(m_Manager.PaperSource);
            m_nSuspendUIUpdates--;
        }

        /// <summary>
        /// Selects a paper size by name; an unknown name returns with nothing changed. Otherwise
        /// the manager takes the new size and the width and height boxes are reloaded from it, with
        /// the counter raised so their handlers do not write the values back or redraw.
        /// </summary>
        private void SelectPaperSize(string sPaperSize)
        {
            int idx = m_Manager.GetPaperSizeIndex(sPaperSize);
            if (idx == -1)
                return;

            m_nSuspendUIUpdates++;
            if (idx != PaperSizeCombo.SelectedIndex)
            {
                PaperSizeCombo.SelectedIndex = idx;
            }
            m_Manager.PaperSize = sPaperSize;
            PaperWidth.Value = (decimal)m_Manager.PaperWidth;
            PaperHeight.Value = (decimal)m_Manager.PaperHeight;
            m_nSuspendUIUpdates--;
        }

        /// <summary>
        /// Same pattern as SelectPaperSize, but a source has no dimensions, so only the combo and
        /// the manager change.
        /// </summary>
        private void SelectPaperSource(string sPaperSource)
        {
            int idx = m_Manager.GetPaperSourceIndex(sPaperSource);
            if (idx == -1)
                return;

            m_nSuspendUIUpdates++;
            if (idx != PaperSourceCombo.SelectedIndex)
            {
                PaperSourceCombo.SelectedIndex = idx;
            }
            m_Manager.PaperSource = sPaperSource;
            m_nSuspendUIUpdates--;
        }

        /// <summary>
        /// Copies the settings of the print manager to the dialog controls.
        /// </summary>
        private void LoadFromPrintManager()
        {
            // Raising the counter turns each control's change event into a no-op. Without it, the
            // first event would copy a mix of new and stale control values back into the manager.
            m_nSuspendUIUpdates++;
            GrayScale.Checked = m_Manager.GrayScale;
            UseAntialiasing.Checked = m_Manager.UseAntialiasing;
            LeftMargin.Value = (decimal)m_Manager.LeftMargin;
            RightMargin.Value = (decimal)m_Manager.RightMargin;
            TopMargin.Value = (decimal)m_Manager.TopMargin;
            BottomMargin.Value = (decimal)m_Manager.BottomMargin;
            PaperWidth.Value = (decimal)m_Manager.PaperWidth;
            PaperHeight.Value = (decimal)m_Manager.PaperHeight;
            // The combo index is the enum's integer value, so the combo must list the values in
            // enum order; SaveToPrintManager casts the index straight back.
            FitStrategyCombo.SelectedIndex = (int)m_Manager.FitStrategy;
            // Indexes run row by row over the nine alignments: 0 to 2 are top, 3 to 5 middle and 6
            // to 8 bottom, left to right in each row; for example, MiddleRight maps to 5. An
            // alignment that matches no case keeps index 0.
            int alignmentIndex = 0;
            switch (m_Manager.DocumentAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                    alignmentIndex = 0;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                    alignmentIndex = 1;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                    alignmentIndex = 2;
                    break;
                case System.Drawing.ContentAlignment.MiddleLeft:
                    alignmentIndex = 3;
                    break;
                case System.Drawing.ContentAlignment.MiddleCenter:
                    alignmentIndex = 4;
                    break;
                case System.Drawing.ContentAlignment.MiddleRight:
                    alignmentIndex = 5;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                    alignmentIndex = 6;
                    break;
                case System.Drawing.ContentAlignment.BottomCenter:
                    alignmentIndex = 7;
                    break;
                case System.Drawing.ContentAlignment.BottomRight:
                    alignmentIndex = 8;
                    break;
            }
            AlignmentCombo.SelectedIndex = alignmentIndex;
            // Both radios are set explicitly so that exactly one ends up checked.
            LandscapeRadio.Checked = m_Manager.Landscape;
            PortraitRadio.Checked = !m_Manager.Landscape;
            CopiesCount.Value = (decimal)m_Manager.Copies;
            m_nSuspendUIUpdates--;
        }

        /// <summary>
        /// Saves the changes in the form to the print manager, unless UI updates are suspended.
        /// </summary>
        private void SaveToPrintManager()
        {
            // While any load or select block is running, this returns, so partly set controls are
            // not copied back.
            if (m_nSuspendUIUpdates != 0)
                return;

            m_Manager.GrayScale = GrayScale.Checked;
            m_Manager.UseAntialiasing = UseAntialiasing.Checked;
            m_Manager.LeftMargin = (float)LeftMargin.Value;
            m_Manager.RightMargin = (float)RightMargin.Value;
            m_Manager.TopMargin = (float)TopMargin.Value;
            m_Manager.BottomMargin = (float)BottomMargin.Value;
            m_Manager.FitStrategy = (FitStrategy)FitStrategyCombo.SelectedIndex;
            System.Drawing.ContentAlignment alignment = System.Drawing.ContentAlignment.TopLeft;
            // The inverse of the mapping in LoadFromPrintManager. An index outside 0 to 8, such as
            // -1 when nothing is selected, leaves TopLeft.
            switch (AlignmentCombo.SelectedIndex)
            {
                case 0:
                    alignment = System.Drawing.ContentAlignment.TopLeft;
                    break;
                case 1:
                    alignment = System.Drawing.ContentAlignment.TopCenter;
                    break;
                case 2:
                    alignment = System.Drawing.ContentAlignment.TopRight;
                    break;
                case 3:
                    alignment = System.Drawing.ContentAlignment.MiddleLeft;
                    break;
                case 4:
                    alignment = System.Drawing.ContentAlignment.MiddleCenter;
                    break;
                case 5:
                    alignment = System.Drawing.ContentAlignment.MiddleRight;
                    break;
                case 6:
                    alignment = System.Drawing.ContentAlignment.BottomLeft;
                    break;
                case 7:
                    alignment = System.Drawing.ContentAlignment.BottomCenter;
                    break;
                case 8:
                    alignment = System.Drawing.ContentAlignment.BottomRight;
                    break;
            }
            m_Manager.DocumentAlignment = alignment;
            // Only the landscape radio is read; portrait is taken as its complement.
            m_Manager.Landscape = LandscapeRadio.Checked;
            // CopiesCount has a minimum of 1; its decimal value is converted to a short.
            m_Manager.Copies = (short)CopiesCount.Value;
        }
        #endregion

        #region UI

        /// <summary>
        /// Keeps the counter raised across loading and printer selection, then drops it before
        /// SaveToPrintManager. That pushes the state the controls ended in back to the manager, and
        /// UpdatePreview draws the first bitmap.
        /// </summary>
        private void NPrintPreviewForm_Load(object sender, System.EventArgs e)
        {
            m_nSuspendUIUpdates++;
            System.Windows.Forms.Cursor old = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            LoadFromPrintManager();
            // Selecting the printer after the other settings lets it rebuild the paper lists and
            // reset the width and height boxes from the manager's chosen paper.
            SelectPrinter(m_Manager.PrinterName);
            m_nSuspendUIUpdates--;
            SaveToPrintManager();
            UpdatePreview();
            System.Windows.Forms.Cursor.Current = old;
        }

        private void ClearFormControls()
        {
        }

        /// <summary>
        /// Asks the manager for a bitmap, passing the picture box, and shows the result; it does
        /// nothing while the counter is nonzero. Each resize of the picture box renders again.
        /// </summary>
        private void UpdatePreview()
        {
            if (m_nSuspendUIUpdates != 0)
                return;
            PreviewPictureBox.Image = m_Manager.RenderPreviewBitmap(PreviewPictureBox);
        }

        /// <summary>
        /// Reacts only to changes made while the counter is zero; a selection made by code inside
        /// SelectPrinter is ignored.
        /// </summary>
        private void InstalledPrintersCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_nSuspendUIUpdates != 0)
                return;
            string printerName = (string)InstalledPrintersCombo.SelectedItem;
            SelectPrinter(printerName);
            UpdatePreview();
        }

        /// <summary>
        /// SelectPaperSize updates the manager and the width and height boxes before the redraw.
        /// </summary>
        private void PaperSizeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_nSuspendUIUpdates != 0)
                return;
            string paperSize = (string)PaperSizeCombo.SelectedItem;
            SelectPaperSize(paperSize);
            UpdatePreview();
        }

        /// <summary>
        /// A new paper source updates the manager without a redraw.
        /// </summary>
        private void PaperSourceCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_nSuspendUIUpdates != 0)
                return;
            string paperSourceName = (string)PaperSourceCombo.SelectedItem;
            SelectPaperSource(paperSourceName);
        }

        /// <summary>
        /// A typed width changes the manager's paper directly, and the combo then shows whatever
        /// size name the manager now reports. The counter is raised around that step so the size
        /// combo's handler does not call SelectPaperSize and reset width and height from the named
        /// size.
        /// </summary>
        private void PaperWidth_ValueChanged(object sender, System.EventArgs e)
        {
            if (m_nSuspendUIUpdates != 0)
                return;
            m_Manager.PaperWidth = (float)PaperWidth.Value;
            m_nSuspendUIUpdates++;
            PaperSizeCombo.SelectedItem = m_Manager.PaperSize;
            m_nSuspendUIUpdates--;
            UpdatePreview();
        }

        /// <summary>
        /// Mirrors the width handler for the height.
        /// </summary>
        private void PaperHeight_ValueChanged(object sender, System.EventArgs e)
        {
            if (m_nSuspendUIUpdates != 0)
                return;
            m_Manager.PaperHeight = (float)PaperHeight.Value;
            m_nSuspendUIUpdates++;
            PaperSizeCombo.SelectedItem = m_Manager.PaperSize;
            m_nSuspendUIUpdates--;
            UpdatePreview();
        }

        /// <summary>
        /// Handlers like this have no counter check of their own: SaveToPrintManager and
        /// UpdatePreview each return while the counter is nonzero, so changes made by code do
        /// nothing here.
        /// </summary>
        private void GrayScale_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        private void UseAntialiasing_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        private void PreviewPictureBox_Resize(object sender, System.EventArgs e)
        {
            UpdatePreview();
        }

        /// <summary>
        /// A margin change copies every control to the manager, not just this margin, then redraws.
        /// </summary>
        private void LeftMargin_ValueChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        private void RightMargin_ValueChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        private void TopMargin_ValueChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        private void BottomMargin_ValueChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        private void FitStrategyCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        private void AlignmentCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        /// <summary>
        /// Switching orientation raises CheckedChanged on both radios, so the save and redraw run
        /// twice for one click; only LandscapeRadio.Checked is read.
        /// </summary>
        private void PortraitRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        private void LandscapeRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
            UpdatePreview();
        }

        /// <summary>
        /// Prints with the manager's current settings and leaves the form open. Close carries
        /// DialogResult Cancel and is the CancelButton, so it or Escape ends the dialog.
        /// </summary>
        private void print_Click(object sender, System.EventArgs e)
        {
            m_Manager.Print();
        }

        /// <summary>
        /// The copy count is saved without a redraw.
        /// </summary>
        private void CopiesCount_ValueChanged(object sender, System.EventArgs e)
        {
            SaveToPrintManager();
        }
        #endregion
    }
}
