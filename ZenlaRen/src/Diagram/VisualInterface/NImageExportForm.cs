/*
 * Implements a dialog where the user sets up a diagram image export on an NImageExport object,
 * previews the result, and then copies it to the clipboard or saves it to a file. Control values
 * move one way at load time: UpdateFromImageExporter copies the exporter's fields into the
 * controls. After that, every change runs UpdateImagePreview, which writes all control values back
 * through the exporter's properties and re-renders a preview bitmap. The m_bSuspendUpdate flag
 * holds that write-back off until Load has filled every control. The image file format is kept
 * only in this form and is passed to the exporter at save time.
 */
#region --- Using directives ---

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using ZenlaRen.Diagram;
using ZenlaRen.Utility;
using ZenlaRen.UIControls;

#endregion

namespace ZenlaRen.Diagram.VisualInterface
{
  /// <summary>
  /// Modal-style window built around one NImageExport instance passed to the constructor; the form
  /// reads and writes that instance directly and never copies it.
  /// </summary>
  internal class NImageExportForm : System.Windows.Forms.Form
  {
    private ZenlaRen.UIControls.NGroupBox groupBox1;

    private System.Windows.Forms.Label label1;

    private System.Windows.Forms.Label label2;

    private ZenlaRen.UIControls.NGroupBox nGroupBox1;

    private System.Windows.Forms.Label label3;

    private System.Windows.Forms.Button CopyToClipboard;

    private System.Windows.Forms.Button SaveToFile;

    private System.Windows.Forms.Panel panel1;

    private System.Windows.Forms.Panel panel2;

    private System.Windows.Forms.Splitter splitter1;

    private System.Windows.Forms.GroupBox groupBox2;

    private System.Windows.Forms.PictureBox PreviewPictureBox;

    private System.Windows.Forms.ComboBox ExportedContentCombo;

    private System.Windows.Forms.ComboBox PixelFormatCombo;

    private System.Windows.Forms.ComboBox ImageFormatCombo;

    private System.Windows.Forms.CheckBox GrayScale;

    private System.Windows.Forms.Button CloseButton;

    private System.Windows.Forms.Label ImageInfo;

    private System.Windows.Forms.CheckBox UseAntialiasing;

    private System.Windows.Forms.Label DpiXLabel;

    private System.Windows.Forms.Label DpiYLabel;

    private System.Windows.Forms.Label label4;

    private ZenlaRen.UIControls.NMeasurementNumericUpDown InflateY;

    private ZenlaRen.UIControls.NMeasurementNumericUpDown InflateX;

    private System.Windows.Forms.Panel panel3;

    private System.Windows.Forms.Panel SelectedObjectsPanel;

    private System.Windows.Forms.Label label6;

    private System.Windows.Forms.Panel CustomRectPanel;

    private System.Windows.Forms.Label label7;

    private ZenlaRen.UIControls.NMeasurementNumericUpDown BeginX;

    private System.Windows.Forms.Label label8;

    private ZenlaRen.UIControls.NMeasurementNumericUpDown BeginY;

    private System.Windows.Forms.Label label9;

    private ZenlaRen.UIControls.NMeasurementNumericUpDown Width;

    private System.Windows.Forms.Label label10;

    private ZenlaRen.UIControls.NMeasurementNumericUpDown Height;

    private System.Windows.Forms.NumericUpDown DpiX;

    private System.Windows.Forms.NumericUpDown DpiY;

    private System.Windows.Forms.SaveFileDialog saveFileDialog;

    private System.Windows.Forms.Panel panel4;

    private System.Windows.Forms.CheckBox UpdatePreviewCheck;

    /// <summary>
    /// The exporter being edited; its fields are read on load and its properties are set on every
    /// preview refresh.
    /// </summary>
    private NImageExport  m_ImageExport;
    /// <summary>
    /// True from construction until the end of the Load handler, so the ValueChanged and
    /// SelectedIndexChanged events raised while controls are being filled return early from
    /// UpdateImagePreview instead of writing half-initialized values into the exporter.
    /// </summary>
    private bool          m_bSuspendUpdate;
    /// <summary>
    /// Save dialog filter string chosen in ImageFormatCombo_SelectedIndexChanged; it is set when
    /// Load selects index 0, before the user can press Save.
    /// </summary>
    private string        m_sImageFileFilter;
    /// <summary>
    /// Format handed to SaveToImageFile; kept in step with m_sImageFileFilter by the same switch.
    /// </summary>
    private ImageFormat   m_ImageFormat;
    private	System.ComponentModel.Container	components;

  #region   --- NImageExportForm() ---
    public NImageExportForm(NImageExport imageExport)
    {
      // Set before InitializeComponent and before any control value is assigned, so no handler can
      // reach the exporter during construction.
      m_bSuspendUpdate = true;

      m_ImageExport = imageExport;

      // Creates the controls and wires their events. The Dpi controls and combos used below exist
      // only after this call.
      this.InitializeComponent();

      // show/hide Dpi controls based on diagram units
      if (m_ImageExport.m_Document.m_MeasurementUnit == MeasurementUnit.Pixel)
      {
        // In pixel units DPI has no effect on the exported size, so the four DPI controls are
        // hidden. Their values are still read and written to the exporter.
        DpiXLabel.Visible = false;
        DpiYLabel.Visible = false;
        DpiX.Visible      = false;
        DpiY.Visible      = false;
      }

      // fill combo with the enum values
      NSystem.FillComboFromEnum(ExportedContentCombo, ExportedDocumentContent.EntireDocument, 
                                            typeof(ExportedDocumentContent), true);

      // Both combos are filled here, before Load runs, because UpdateFromImageExporter and the
      // Load defaults select items by index or value and need the lists to be present.
      this.PopulateImageFormats();
      this.PopulatePixelFormats();
    }
  #endregion

  #region   --- Dispose() ---
    /// <summary>
    /// Standard dispose pattern: managed components are released only when disposing is true, and
    /// the base Form then releases its controls.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose( disposing );
    }
  #endregion
    #region Windows Form Designer generated code
  #region   --- InitializeComponent() ---
    /// <summary>
    /// Designer layout: panel2 is docked to the top and holds the option groups (panel1, docked
    /// left) and the preview group (filling the rest). The three buttons are anchored to the bottom
    /// corners. DpiX and DpiY are limited to 30–100000, and InflateX and InflateY cannot go below
    /// zero. Every option control's change event leads to UpdateImagePreview.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NImageExportForm));
      this.groupBox1 = new ZenlaRen.UIControls.NGroupBox();
      this.DpiYLabel = new System.Windows.Forms.Label();
      this.DpiXLabel = new System.Windows.Forms.Label();
      this.DpiY = new System.Windows.Forms.NumericUpDown();
      this.DpiX = new System.Windows.Forms.NumericUpDown();
      this.UseAntialiasing = new System.Windows.Forms.CheckBox();
      this.PixelFormatCombo = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.ImageFormatCombo = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.GrayScale = new System.Windows.Forms.CheckBox();
      this.nGroupBox1 = new ZenlaRen.UIControls.NGroupBox();
      this.CustomRectPanel = new System.Windows.Forms.Panel();
      this.label9 = new System.Windows.Forms.Label();
      this.Width = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
      this.label10 = new System.Windows.Forms.Label();
      this.Height = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this.BeginX = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
      this.label8 = new System.Windows.Forms.Label();
      this.BeginY = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
      this.SelectedObjectsPanel = new System.Windows.Forms.Panel();
      this.label6 = new System.Windows.Forms.Label();
      this.InflateX = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
      this.label4 = new System.Windows.Forms.Label();
      this.InflateY = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
      this.panel3 = new System.Windows.Forms.Panel();
      this.label3 = new System.Windows.Forms.Label();
      this.ExportedContentCombo = new System.Windows.Forms.ComboBox();
      this.CloseButton = new System.Windows.Forms.Button();
      this.CopyToClipboard = new System.Windows.Forms.Button();
      this.SaveToFile = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.panel4 = new System.Windows.Forms.Panel();
      this.ImageInfo = new System.Windows.Forms.Label();
      this.PreviewPictureBox = new System.Windows.Forms.PictureBox();
      this.UpdatePreviewCheck = new System.Windows.Forms.CheckBox();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.DpiY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DpiX)).BeginInit();
      this.nGroupBox1.SuspendLayout();
      this.CustomRectPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Width)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Height)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BeginX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BeginY)).BeginInit();
      this.SelectedObjectsPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.InflateX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.InflateY)).BeginInit();
      this.panel3.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.panel4.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.DpiYLabel);
      this.groupBox1.Controls.Add(this.DpiXLabel);
      this.groupBox1.Controls.Add(this.DpiY);
      this.groupBox1.Controls.Add(this.DpiX);
      this.groupBox1.Controls.Add(this.UseAntialiasing);
      this.groupBox1.Controls.Add(this.PixelFormatCombo);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.ImageFormatCombo);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.GrayScale);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(0, 100);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(323, 114);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Image Options";
      // 
      // DpiYLabel
      // 
      this.DpiYLabel.Location = new System.Drawing.Point(199, 95);
      this.DpiYLabel.Name = "DpiYLabel";
      this.DpiYLabel.Size = new System.Drawing.Size(37, 15);
      this.DpiYLabel.TabIndex = 8;
      this.DpiYLabel.Text = "Dpi Y:";
      this.DpiYLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // DpiXLabel
      // 
      this.DpiXLabel.Location = new System.Drawing.Point(199, 71);
      this.DpiXLabel.Name = "DpiXLabel";
      this.DpiXLabel.Size = new System.Drawing.Size(37, 15);
      this.DpiXLabel.TabIndex = 6;
      this.DpiXLabel.Text = "Dpi X:";
      this.DpiXLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // DpiY
      // 
      this.DpiY.Location = new System.Drawing.Point(242, 92);
      this.DpiY.Maximum = new decimal(new int[] {
                                                  100000,
                                                  0,
                                                  0,
                                                  0});
      this.DpiY.Minimum = new decimal(new int[] {
                                                  30,
                                                  0,
                                                  0,
                                                  0});
      this.DpiY.Name = "DpiY";
      this.DpiY.Size = new System.Drawing.Size(65, 20);
      this.DpiY.TabIndex = 9;
      this.DpiY.Value = new decimal(new int[] {
                                                30,
                                                0,
                                                0,
                                                0});
      this.DpiY.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DpiY_KeyUp);
      this.DpiY.ValueChanged += new System.EventHandler(this.DpiY_ValueChanged);
      // 
      // DpiX
      // 
      this.DpiX.Location = new System.Drawing.Point(242, 68);
      this.DpiX.Maximum = new decimal(new int[] {
                                                  100000,
                                                  0,
                                                  0,
                                                  0});
      this.DpiX.Minimum = new decimal(new int[] {
                                                  30,
                                                  0,
                                                  0,
                                                  0});
      this.DpiX.Name = "DpiX";
      this.DpiX.Size = new System.Drawing.Size(65, 20);
      this.DpiX.TabIndex = 7;
      this.DpiX.Value = new decimal(new int[] {
                                                30,
                                                0,
                                                0,
                                                0});
      this.DpiX.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DpiX_KeyUp);
      this.DpiX.ValueChanged += new System.EventHandler(this.DpiX_ValueChanged);
      // 
      // UseAntialiasing
      // 
      this.UseAntialiasing.Location = new System.Drawing.Point(8, 94);
      this.UseAntialiasing.Name = "UseAntialiasing";
      this.UseAntialiasing.Size = new System.Drawing.Size(118, 16);
      this.UseAntialiasing.TabIndex = 5;
      this.UseAntialiasing.Text = "Use Antialiasing";
      this.UseAntialiasing.CheckedChanged += new System.EventHandler(this.UseAntialiasing_CheckedChanged);
      // 
      // PixelFormatCombo
      // 
      this.PixelFormatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PixelFormatCombo.Location = new System.Drawing.Point(105, 43);
      this.PixelFormatCombo.Name = "PixelFormatCombo";
      this.PixelFormatCombo.Size = new System.Drawing.Size(202, 21);
      this.PixelFormatCombo.TabIndex = 3;
      this.PixelFormatCombo.SelectedIndexChanged += new System.EventHandler(this.PixelFormatCombo_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 45);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(95, 16);
      this.label1.TabIndex = 2;
      this.label1.Text = "Bits per pixel:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // ImageFormatCombo
      // 
      this.ImageFormatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ImageFormatCombo.Location = new System.Drawing.Point(105, 18);
      this.ImageFormatCombo.MaxDropDownItems = 9;
      this.ImageFormatCombo.Name = "ImageFormatCombo";
      this.ImageFormatCombo.Size = new System.Drawing.Size(202, 21);
      this.ImageFormatCombo.TabIndex = 1;
      this.ImageFormatCombo.SelectedIndexChanged += new System.EventHandler(this.ImageFormatCombo_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(8, 20);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(95, 16);
      this.label2.TabIndex = 0;
      this.label2.Text = "Format:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // GrayScale
      // 
      this.GrayScale.Location = new System.Drawing.Point(8, 70);
      this.GrayScale.Name = "GrayScale";
      this.GrayScale.Size = new System.Drawing.Size(118, 16);
      this.GrayScale.TabIndex = 4;
      this.GrayScale.Text = "Render grayscale";
      this.GrayScale.CheckedChanged += new System.EventHandler(this.GrayScale_CheckedChanged);
      // 
      // nGroupBox1
      // 
      this.nGroupBox1.Controls.Add(this.CustomRectPanel);
      this.nGroupBox1.Controls.Add(this.SelectedObjectsPanel);
      this.nGroupBox1.Controls.Add(this.panel3);
      this.nGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.nGroupBox1.Location = new System.Drawing.Point(0, 0);
      this.nGroupBox1.Name = "nGroupBox1";
      this.nGroupBox1.Size = new System.Drawing.Size(323, 100);
      this.nGroupBox1.TabIndex = 1;
      this.nGroupBox1.TabStop = false;
      this.nGroupBox1.Text = "Exported Content Options";
      // 
      // CustomRectPanel
      // 
      this.CustomRectPanel.Controls.Add(this.label9);
      this.CustomRectPanel.Controls.Add(this.Width);
      this.CustomRectPanel.Controls.Add(this.label10);
      this.CustomRectPanel.Controls.Add(this.Height);
      this.CustomRectPanel.Controls.Add(this.label7);
      this.CustomRectPanel.Controls.Add(this.BeginX);
      this.CustomRectPanel.Controls.Add(this.label8);
      this.CustomRectPanel.Controls.Add(this.BeginY);
      this.CustomRectPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.CustomRectPanel.Location = new System.Drawing.Point(3, 104);
      this.CustomRectPanel.Name = "CustomRectPanel";
      this.CustomRectPanel.Size = new System.Drawing.Size(317, 61);
      this.CustomRectPanel.TabIndex = 3;
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(183, 33);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(53, 14);
      this.label9.TabIndex = 6;
      this.label9.Text = "Height:";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // Width
      // 
      this.Width.Location = new System.Drawing.Point(242, 7);
      this.Width.Maximum = new decimal(new int[] {
                                                   1316134912,
                                                   2328,
                                                   0,
                                                   0});
      this.Width.Minimum = new decimal(new int[] {
                                                   1,
                                                   0,
                                                   0,
                                                   393216});
      this.Width.Name = "Width";
      this.Width.Size = new System.Drawing.Size(65, 20);
      this.Width.TabIndex = 5;
      this.Width.Value = new decimal(new int[] {
                                                 1,
                                                 0,
                                                 0,
                                                 0});
      this.Width.ValueChanged += new System.EventHandler(this.Width_ValueChanged);
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(183, 10);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(53, 14);
      this.label10.TabIndex = 4;
      this.label10.Text = "Width:";
      this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // Height
      // 
      this.Height.Location = new System.Drawing.Point(242, 30);
      this.Height.Maximum = new decimal(new int[] {
                                                    -727379968,
                                                    232,
                                                    0,
                                                    0});
      this.Height.Minimum = new decimal(new int[] {
                                                    1,
                                                    0,
                                                    0,
                                                    327680});
      this.Height.Name = "Height";
      this.Height.Size = new System.Drawing.Size(65, 20);
      this.Height.TabIndex = 7;
      this.Height.Value = new decimal(new int[] {
                                                  1,
                                                  0,
                                                  0,
                                                  0});
      this.Height.ValueChanged += new System.EventHandler(this.Height_ValueChanged);
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(50, 33);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(53, 14);
      this.label7.TabIndex = 2;
      this.label7.Text = "Begin Y:";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BeginX
      // 
      this.BeginX.Location = new System.Drawing.Point(105, 7);
      this.BeginX.Maximum = new decimal(new int[] {
                                                    1000000,
                                                    0,
                                                    0,
                                                    0});
      this.BeginX.Minimum = new decimal(new int[] {
                                                    1000000,
                                                    0,
                                                    0,
                                                    -2147483648});
      this.BeginX.Name = "BeginX";
      this.BeginX.Size = new System.Drawing.Size(65, 20);
      this.BeginX.TabIndex = 1;
      this.BeginX.ValueChanged += new System.EventHandler(this.BeginX_ValueChanged);
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(50, 10);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(53, 14);
      this.label8.TabIndex = 0;
      this.label8.Text = "Begin X:";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BeginY
      // 
      this.BeginY.Location = new System.Drawing.Point(105, 30);
      this.BeginY.Maximum = new decimal(new int[] {
                                                    1000000,
                                                    0,
                                                    0,
                                                    0});
      this.BeginY.Minimum = new decimal(new int[] {
                                                    1000000,
                                                    0,
                                                    0,
                                                    -2147483648});
      this.BeginY.Name = "BeginY";
      this.BeginY.Size = new System.Drawing.Size(65, 20);
      this.BeginY.TabIndex = 3;
      this.BeginY.ValueChanged += new System.EventHandler(this.BeginY_ValueChanged);
      // 
      // SelectedObjectsPanel
      // 
      this.SelectedObjectsPanel.Controls.Add(this.label6);
      this.SelectedObjectsPanel.Controls.Add(this.InflateX);
      this.SelectedObjectsPanel.Controls.Add(this.label4);
      this.SelectedObjectsPanel.Controls.Add(this.InflateY);
      this.SelectedObjectsPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.SelectedObjectsPanel.Location = new System.Drawing.Point(3, 48);
      this.SelectedObjectsPanel.Name = "SelectedObjectsPanel";
      this.SelectedObjectsPanel.Size = new System.Drawing.Size(317, 56);
      this.SelectedObjectsPanel.TabIndex = 2;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(50, 33);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(53, 14);
      this.label6.TabIndex = 2;
      this.label6.Text = "Inflate Y:";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // InflateX
      // 
      this.InflateX.Location = new System.Drawing.Point(105, 7);
      this.InflateX.Maximum = new decimal(new int[] {
                                                      1000000,
                                                      0,
                                                      0,
                                                      0});
      this.InflateX.Name = "InflateX";
      this.InflateX.Size = new System.Drawing.Size(65, 20);
      this.InflateX.TabIndex = 1;
      this.InflateX.Value = new decimal(new int[] {
                                                    1,
                                                    0,
                                                    0,
                                                    0});
      this.InflateX.ValueChanged += new System.EventHandler(this.InflateX_ValueChanged);
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(50, 10);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(53, 14);
      this.label4.TabIndex = 0;
      this.label4.Text = "Inflate X:";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // InflateY
      // 
      this.InflateY.Location = new System.Drawing.Point(105, 30);
      this.InflateY.Maximum = new decimal(new int[] {
                                                      1000000,
                                                      0,
                                                      0,
                                                      0});
      this.InflateY.Name = "InflateY";
      this.InflateY.Size = new System.Drawing.Size(65, 20);
      this.InflateY.TabIndex = 3;
      this.InflateY.Value = new decimal(new int[] {
                                                    1,
                                                    0,
                                                    0,
                                                    0});
      this.InflateY.ValueChanged += new System.EventHandler(this.InflateY_ValueChanged);
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.label3);
      this.panel3.Controls.Add(this.ExportedContentCombo);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel3.Location = new System.Drawing.Point(3, 16);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(317, 32);
      this.panel3.TabIndex = 0;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(8, 10);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(95, 16);
      this.label3.TabIndex = 0;
      this.label3.Text = "Exported Content:";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // ExportedContentCombo
      // 
      this.ExportedContentCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ExportedContentCombo.Location = new System.Drawing.Point(105, 8);
      this.ExportedContentCombo.Name = "ExportedContentCombo";
      this.ExportedContentCombo.Size = new System.Drawing.Size(202, 21);
      this.ExportedContentCombo.TabIndex = 1;
      this.ExportedContentCombo.SelectedIndexChanged += new System.EventHandler(this.ExportedContentCombo_SelectedIndexChanged);
      // 
      // CloseButton
      // 
      this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CloseButton.Location = new System.Drawing.Point(362, 232);
      this.CloseButton.Name = "CloseButton";
      this.CloseButton.Size = new System.Drawing.Size(112, 23);
      this.CloseButton.TabIndex = 2;
      this.CloseButton.Text = "Close";
      this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
      // 
      // CopyToClipboard
      // 
      this.CopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.CopyToClipboard.Location = new System.Drawing.Point(8, 232);
      this.CopyToClipboard.Name = "CopyToClipboard";
      this.CopyToClipboard.Size = new System.Drawing.Size(112, 23);
      this.CopyToClipboard.TabIndex = 0;
      this.CopyToClipboard.Text = "Copy To Clipboard";
      this.CopyToClipboard.Click += new System.EventHandler(this.CopyToClipboard_Click);
      // 
      // SaveToFile
      // 
      this.SaveToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.SaveToFile.Location = new System.Drawing.Point(128, 232);
      this.SaveToFile.Name = "SaveToFile";
      this.SaveToFile.Size = new System.Drawing.Size(112, 23);
      this.SaveToFile.TabIndex = 1;
      this.SaveToFile.Text = "Save To File...";
      this.SaveToFile.Click += new System.EventHandler(this.SaveToFile_Click);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.groupBox1);
      this.panel1.Controls.Add(this.nGroupBox1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
      this.panel1.Location = new System.Drawing.Point(5, 5);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(323, 214);
      this.panel1.TabIndex = 10;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.groupBox2);
      this.panel2.Controls.Add(this.splitter1);
      this.panel2.Controls.Add(this.panel1);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.DockPadding.All = 5;
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(479, 224);
      this.panel2.TabIndex = 11;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.panel4);
      this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox2.Location = new System.Drawing.Point(333, 5);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(141, 214);
      this.groupBox2.TabIndex = 0;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Preview";
      // 
      // panel4
      // 
      this.panel4.Controls.Add(this.ImageInfo);
      this.panel4.Controls.Add(this.PreviewPictureBox);
      this.panel4.Controls.Add(this.UpdatePreviewCheck);
      this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel4.DockPadding.All = 5;
      this.panel4.Location = new System.Drawing.Point(3, 16);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(135, 195);
      this.panel4.TabIndex = 1;
      // 
      // ImageInfo
      // 
      this.ImageInfo.BackColor = System.Drawing.SystemColors.Info;
      this.ImageInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.ImageInfo.Location = new System.Drawing.Point(2, 158);
      this.ImageInfo.Name = "ImageInfo";
      this.ImageInfo.Size = new System.Drawing.Size(131, 30);
      this.ImageInfo.TabIndex = 0;
      // 
      // PreviewPictureBox
      // 
      this.PreviewPictureBox.BackColor = System.Drawing.SystemColors.Control;
      this.PreviewPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
      this.PreviewPictureBox.Location = new System.Drawing.Point(5, 25);
      this.PreviewPictureBox.Name = "PreviewPictureBox";
      this.PreviewPictureBox.Size = new System.Drawing.Size(125, 131);
      this.PreviewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.PreviewPictureBox.TabIndex = 0;
      this.PreviewPictureBox.TabStop = false;
      // 
      // UpdatePreviewCheck
      // 
      this.UpdatePreviewCheck.Checked = true;
      this.UpdatePreviewCheck.CheckState = System.Windows.Forms.CheckState.Checked;
      this.UpdatePreviewCheck.Dock = System.Windows.Forms.DockStyle.Top;
      this.UpdatePreviewCheck.Location = new System.Drawing.Point(5, 5);
      this.UpdatePreviewCheck.Name = "UpdatePreviewCheck";
      this.UpdatePreviewCheck.Size = new System.Drawing.Size(125, 20);
      this.UpdatePreviewCheck.TabIndex = 1;
      this.UpdatePreviewCheck.Text = "Update Preview";
      this.UpdatePreviewCheck.CheckedChanged += new System.EventHandler(this.UpdatePreviewCheck_CheckedChanged);
      // 
      // splitter1
      // 
      this.splitter1.Enabled = false;
      this.splitter1.Location = new System.Drawing.Point(328, 5);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(5, 214);
      this.splitter1.TabIndex = 11;
      this.splitter1.TabStop = false;
      // 
      // saveFileDialog
      // 
      this.saveFileDialog.Title = "Save Diagram Image to File";
      // 
      // NImageExportForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(479, 264);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.CloseButton);
      this.Controls.Add(this.CopyToClipboard);
      this.Controls.Add(this.SaveToFile);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "NImageExportForm";
      this.Text = "Diagram Image Export";
      this.Load += new System.EventHandler(this.NImageExportForm_Load);
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.DpiY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DpiX)).EndInit();
      this.nGroupBox1.ResumeLayout(false);
      this.CustomRectPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.Width)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Height)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BeginX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BeginY)).EndInit();
      this.SelectedObjectsPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.InflateX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.InflateY)).EndInit();
      this.panel3.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.panel4.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  #endregion
    #endregion
    #region private methods

  #region   --- NImageExportForm_Load() ---
    /// <summary>
    /// Order matters here: controls are filled first, then the default format is chosen, then units
    /// are set, and only then are updates enabled and one preview rendered.
    /// </summary>
    private void NImageExportForm_Load(object sender, System.EventArgs e)
    {
      // Runs while m_bSuspendUpdate is still true, so the many change events it raises do not
      // trigger rendering.
      this.UpdateFromImageExporter();

      // set defaults
      this.ImageFormatCombo.SelectedIndex = 0;

      // Gives each measurement spinner the document's unit, so the numbers the user sees and types
      // are in the same unit that the exporter's rectangle and inflate values use.
      MeasurementUnit measurementUnit = m_ImageExport.m_Document.m_MeasurementUnit;
      this.BeginX.MeasurementUnit  = measurementUnit;
      this.BeginY.MeasurementUnit  = measurementUnit;
      this.Width.MeasurementUnit   = measurementUnit;
      this.Height.MeasurementUnit  = measurementUnit;
      this.InflateX.MeasurementUnit= measurementUnit;
      this.InflateY.MeasurementUnit= measurementUnit;
     
      // From here on every control event pushes values into the exporter and refreshes the
      // preview.
      m_bSuspendUpdate = false;

      // One explicit refresh, because the change events raised earlier were all suppressed.
      this.UpdateImagePreview();
    }
  #endregion

  #region   --- UpdateFromImageExporter() ---
    /// <summary>
    /// Copies exporter state into the controls. NumericUpDown throws if a value lies outside its
    /// Minimum/Maximum, so exporter values must already fit those ranges, for example a DPI of at
    /// least 30.
    /// </summary>
    private void UpdateFromImageExporter()
    {
      this.BeginX.Value  = (decimal)m_ImageExport.m_CustomRect.X;
      this.BeginY.Value  = (decimal)m_ImageExport.m_CustomRect.Y;
      this.Width.Value   = (decimal)m_ImageExport.m_CustomRect.Width;
      this.Height.Value  = (decimal)m_ImageExport.m_CustomRect.Height;

      this.InflateX.Value= (decimal)m_ImageExport.m_SelectedObjectsInflate.Width;
      this.InflateY.Value= (decimal)m_ImageExport.m_SelectedObjectsInflate.Height;

      this.DpiX.Value    = (decimal)m_ImageExport.m_fDpiX;
      this.DpiY.Value    = (decimal)m_ImageExport.m_fDpiY;

      // Treats the enum's numeric value as the combo index. This depends on the combo items being
      // in the enum's declaration order, and UpdateImageExporter casts the index back the same
      // way.
      this.ExportedContentCombo.SelectedIndex = (int)m_ImageExport.m_ExportedContent;
      this.GrayScale.Checked                  = m_ImageExport.m_bGrayScale;
      this.UseAntialiasing.Checked            = m_ImageExport.m_bUseAntialiasing;
      this.PixelFormatCombo.SelectedItem      = m_ImageExport.m_PixelFormat;
    }
  #endregion

  #region   --- UpdateImageExporter() ---
    /// <summary>
    /// Reverse of UpdateFromImageExporter: builds the custom rectangle from
    /// BeginX/BeginY/Width/Height and the inflate size from InflateX/InflateY. Each value goes
    /// through the exporter's property setters rather than its fields.
    /// </summary>
    private void UpdateImageExporter()
    {
      m_ImageExport.CustomRectangle = new RectangleF((float)this.BeginX.Value, (float)this.BeginY.Value, 
                                                   (float)this.Width.Value,  (float)this.Height.Value);
      m_ImageExport.SelectedObjectsInflate = new SizeF((float)this.InflateX.Value, 
                                                       (float)this.InflateY.Value);
      m_ImageExport.DpiX    = (float)this.DpiX.Value;
      m_ImageExport.DpiY    = (float)this.DpiY.Value;

      m_ImageExport.ExportedContent = (ExportedDocumentContent)this.ExportedContentCombo.SelectedIndex;
      m_ImageExport.GrayScale       = this.GrayScale.Checked;
      m_ImageExport.UseAntialiasing = this.UseAntialiasing.Checked;
      // Unboxes the selected PixelFormat, so the combo must have a selection when this runs. That
      // is one reason updates stay suspended until Load has set it from the exporter.
      m_ImageExport.PixelFormat     = (PixelFormat)this.PixelFormatCombo.SelectedItem;
    }
  #endregion

  #region   --- UpdateImagePreview() ---
    /// <summary>
    /// Central refresh used by nearly every handler. Button enabling follows CanExportImage even
    /// when preview updating is switched off.
    /// </summary>
    private void UpdateImagePreview()
    {
      if (m_bSuspendUpdate)
        return;

      // The exporter is updated on every call, before the early return for a disabled preview.
      // Export settings therefore stay current even when no preview is drawn.
      this.UpdateImageExporter();

      bool b = m_ImageExport.CanExportImage();
      this.SaveToFile.Enabled     = b;
      this.CopyToClipboard.Enabled= b;

      // don't update if preview disabled
      if (!this.UpdatePreviewCheck.Checked)
        return;

      // Stays null when CanExportImage is false, which sends control to the "Image not available"
      // branch below.
      Bitmap bmImage = null;

      if (b)
      {
        bmImage = m_ImageExport.RenderToBitmap();
      }

      // update preview image and info
      if (bmImage != null)
      {
        // Shows the rendered bitmap's pixel size. For example, an 800×600 render gives "Width: 800
        // pixels" and "Height: 600 pixels" on two lines.
        this.ImageInfo.Text = "Width: " + bmImage.Width.ToString()  + " pixels" + "\r\n" +
                              "Height: "+ bmImage.Height.ToString() + " pixels";
      }
      else
      {
        this.ImageInfo.Text     = "Image not available";
        // Rendering can return null even after CanExportImage succeeded, so both export buttons
        // are disabled again here.
        this.SaveToFile.Enabled     =false;
        this.CopyToClipboard.Enabled=false;
      }

      // Assigning null clears the preview. Otherwise StretchImage scales the full bitmap into the
      // fixed picture box.
      this.PreviewPictureBox.Image = bmImage;
    }
  #endregion

  #region   --- CopyToClipboard_Click() ---
    private void CopyToClipboard_Click(object sender, System.EventArgs e)
    {
      // The exporter renders and copies using the settings last pushed by UpdateImagePreview.
      m_ImageExport.CopyToClipboard();
    }
  #endregion

  #region   --- SaveToFile_Click() ---
    private void SaveToFile_Click(object sender, System.EventArgs e)
    {
      // The filter follows the currently selected image format, so the dialog offers only that
      // format's extension.
      saveFileDialog.Filter = m_sImageFileFilter;
      DialogResult res      = saveFileDialog.ShowDialog();

      // Only Cancel aborts; any other result goes on to save under the chosen file name.
      if (res == DialogResult.Cancel)
        return;

      m_ImageExport.SaveToImageFile(saveFileDialog.FileName, m_ImageFormat);
    }
  #endregion

  #region   --- PopulatePixelFormats() ---
    /// <summary>
    /// Offers six fixed pixel formats. UpdateFromImageExporter selects among these by value, not by
    /// index.
    /// </summary>
    private void PopulatePixelFormats()
    {
      this.PixelFormatCombo.Items.Clear();
      this.PixelFormatCombo.Items.Add( PixelFormat.Format16bppRgb565 );
      this.PixelFormatCombo.Items.Add( PixelFormat.Format24bppRgb    );
      this.PixelFormatCombo.Items.Add( PixelFormat.Format32bppRgb    );
      this.PixelFormatCombo.Items.Add( PixelFormat.Format32bppArgb   );
      this.PixelFormatCombo.Items.Add( PixelFormat.Format32bppPArgb  );
      this.PixelFormatCombo.Items.Add( PixelFormat.Format48bppRgb    );
    }
  #endregion

  #region   --- PopulateImageFormats() ---
    /// <summary>
    /// Item order is significant: positions 0–8 must match the cases in
    /// ImageFormatCombo_SelectedIndexChanged.
    /// </summary>
    private void PopulateImageFormats()
    {
      this.ImageFormatCombo.Items.Clear();
      string s = "Bmp - Windows Bitmap";
      this.ImageFormatCombo.Items.Add(s);
      s = "Emf - Enhanced Windows Metafile";
      this.ImageFormatCombo.Items.Add(s);
      s = "Exif - Exchangeable Image File";
      this.ImageFormatCombo.Items.Add(s);
      s = "Gif - Graphics Interchange Format";
      this.ImageFormatCombo.Items.Add(s);
      s = "Icon - Windows Icon Image";
      this.ImageFormatCombo.Items.Add(s);
      s = "Jpeg - Joint Photographic Experts Group";
      this.ImageFormatCombo.Items.Add(s);
      s = "Png - W3C Portable Network Graphics";
      this.ImageFormatCombo.Items.Add(s);
      s = "Tiff - Tag Image File Format";
      this.ImageFormatCombo.Items.Add(s);
      s = "Wmf - Windows Metafile";
      this.ImageFormatCombo.Items.Add(s);
    }
  #endregion


    #endregion

  #region   --- ExportedContentCombo_SelectedIndexChanged() ---
    /// <summary>
    /// Shows the option panel that matches the chosen content. Entire document needs neither panel,
    /// selected objects uses the inflate inputs, and custom rectangle uses the origin and size
    /// inputs. A value outside these three cases leaves visibility unchanged.
    /// </summary>
    private void ExportedContentCombo_SelectedIndexChanged(object sender, 
                                                               System.EventArgs e)
    {
      ExportedDocumentContent selected = 
                (ExportedDocumentContent)this.ExportedContentCombo.SelectedIndex;
      switch(selected)
      { 
       case ExportedDocumentContent.EntireDocument:
        this.SelectedObjectsPanel.Visible = false;
        this.CustomRectPanel.Visible      = false;
        break;
       case ExportedDocumentContent.SelectedObjects:
        this.SelectedObjectsPanel.Visible = true;
        this.CustomRectPanel.Visible      = false;
        break;
       case ExportedDocumentContent.CustomRectangle:
        this.SelectedObjectsPanel.Visible = false;
        this.CustomRectPanel.Visible      = true;
        break;
      }

      // Content choice changes what is rendered, so the preview is refreshed after the panels are
      // switched.
      this.UpdateImagePreview();
    }
  #endregion


  #region   --- UseCurrentScaling_CheckedChanged() ---
    private void UseCurrentScaling_CheckedChanged(object sender, 
                                                            System.EventArgs e)
    {
    }
  #endregion

  #region   --- ImageFormatCombo_SelectedIndexChanged() ---
    /// <summary>
    /// Maps the combo position to a GDI+ ImageFormat and a matching save dialog filter. For
    /// example, index 5 selects Jpeg with both .jpg and .jpeg patterns. Index -1 (no selection)
    /// hits default and keeps the previous choice.
    /// </summary>
    private void ImageFormatCombo_SelectedIndexChanged(object sender, 
                                                              System.EventArgs e)
    {
      switch (this.ImageFormatCombo.SelectedIndex)
      {
       // This handler does not refresh the preview. The file format is used only when saving.
       default:
        break;

       case 0:    // Bmp
        m_ImageFormat       = ImageFormat.Bmp;
        m_sImageFileFilter  = "Bmp Files (*.bmp)|*.bmp";
        break;

       case 1:    // Emf
        m_ImageFormat       = ImageFormat.Emf;
        m_sImageFileFilter  = "Emf Files (*.emf)|*.emf";
        break;

       case 2:    // Exif
        m_ImageFormat       = ImageFormat.Exif;
        m_sImageFileFilter  = "Exif Files (*.exif)|*.exif";
        break;

       case 3:    // Gif
        m_ImageFormat       = ImageFormat.Gif;
        m_sImageFileFilter  = "Gif Files (*.gif)|*.gif";
        break;

       case 4:    // Icon
        m_ImageFormat       = ImageFormat.Icon;
        m_sImageFileFilter  = "Icon Files (*.ico)|*.ico";
        break;

       case 5:    // Jpeg
        m_ImageFormat       = ImageFormat.Jpeg;
        m_sImageFileFilter  = "Jpg Files (*.jpg; *.jpeg)|*.jpg; *.jpeg";
        break;

       case 6:    // Png
        m_ImageFormat       = ImageFormat.Png;
        m_sImageFileFilter  = "Png Files (*.png)|*.png";
        break;

       case 7:    // Tiff
        m_ImageFormat       = ImageFormat.Tiff;
        m_sImageFileFilter  = "Tiff Files (*.tiff)|*.tiff";
        break;

       case 8:    // Wmf
        m_ImageFormat       = ImageFormat.Wmf;
        m_sImageFileFilter  = "Wmf Files (*.wmf)|*.wmf";
        break;
      }
    }
  #endregion


  #region   --- PixelFormatCombo_SelectedIndexChanged() ---
    /// <summary>
    /// Does not refresh the preview. The chosen pixel format reaches the exporter the next time
    /// another control triggers UpdateImageExporter.
    /// </summary>
    private void PixelFormatCombo_SelectedIndexChanged(object sender, 
                                                              System.EventArgs e)
    {
    }
  #endregion

  #region   --- GrayScale_CheckedChanged() ---
    private void GrayScale_CheckedChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion


  #region   --- CloseButton_Click() ---
    private void CloseButton_Click(object sender, System.EventArgs e)
    {
      // CloseButton also has DialogResult Cancel, so the form ends with that result when shown
      // modally.
      this.Close();
    }
  #endregion

  #region   --- UseAntialiasing_CheckedChanged() ---
    private void UseAntialiasing_CheckedChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- InflateX_ValueChanged() ---
    private void InflateX_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- InflateY_ValueChanged() ---
    private void InflateY_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- BeginX_ValueChanged() ---
    private void BeginX_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- BeginY_ValueChanged() ---
    private void BeginY_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- Width_ValueChanged() ---
    private void Width_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- Height_ValueChanged() ---
    private void Height_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- DpiX_ValueChanged() ---
    private void DpiX_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- DpiY_ValueChanged() ---
    private void DpiY_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- DpiX_KeyUp() ---
    /// <summary>
    /// Refreshes on every key release as well as on ValueChanged, so editing the DPI by keyboard
    /// also leads to a refresh.
    /// </summary>
    private void DpiX_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- DpiY_KeyUp() ---
    private void DpiY_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      UpdateImagePreview();
    }
  #endregion

  #region   --- UpdatePreviewCheck_CheckedChanged() --- 
    private void UpdatePreviewCheck_CheckedChanged(object sender, 
                                                           System.EventArgs e)
    {
      // Turning preview updating back on renders at once. Turning it off leaves the last preview
      // image on screen.
      if(this.UpdatePreviewCheck.Checked)
      {
        this.UpdateImagePreview();
      }
    }
  #endregion
  }
}
