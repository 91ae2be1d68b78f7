/*
 * Edits an NFillEffect in place through a WinForms user control, with one tab per fill type (solid
 * color, gradient, image, pattern, advanced gradient), a transparency scroll bar and a
 * single-panel preview. On Load, InitSelectors sizes the selectors and creates the file and
 * advanced gradient selectors. The controls are then seeded from the fill effect, and the tab
 * matching its Type is selected. Event handlers write many changes straight into m_FillEffect and
 * rebuild the preview through SetActivePreviewPanel, which shows a clone of the chosen panel.
 * UpdateFillEffectProperties pulls the visible control state back into the fill effect, and the
 * advanced and filter dialogs edit values that are kept only on OK.
 */
namespace ZenlaRen.Standard;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZenlaRen.GraphicsCore;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.TabControl;
using ZenlaRen.Utility;

/// <summary>
///     Summary description for NFillEffectUC.
/// </summary>
internal class NFillEffectUC : UserControl
{
    /// <summary>
    /// The designer sets Maximum to 110. With the default LargeChange of 10, dragging reaches at
    /// most 101, and TransparencyScrollBar_Scroll clamps the value it uses to 0..100.
    /// </summary>
    private HScrollBar TransparencyScrollBar;
    private Label TransparencyPercentLabel;
    private Label label4;
    private ImageList ToolbarImageList;
    private IContainer components;
    private Label label8;
    private NImageSelector nPreviewImageSelector1;

    /// <summary>
    /// Not created by InitializeComponent. InitSelectors builds it during Load and places it inside
    /// nScollableImageSelector1, so it is null before Load.
    /// </summary>
    private NFileImageSelector nFileImageSelector1;
    private Button AdvancedButton;
    /// <summary>
    /// Built in InitSelectors and hosted by nScollableImageSelector2. Its panel list is reloaded
    /// from the predefined-gradient combo box, so its panel indexes change whenever that selection
    /// changes.
    /// </summary>
    private NAdvancedGradientSelector nAdvancedGradientSelector1;
    private NTabPage SolidColorPage;
    private NTabPage PatternTabPage;
    private Label label6;
    private Label label5;
    private GroupBox groupBox1;
    private NPatternImageSelector nPatternImageSelector1;
    private Label PatternNameLabel;
    private NTabPage ImageTabPage;
    private CheckBox StoreInGalleryCheckBox;
    private TextBox AliasTextBox;
    private Label label7;
    private Button SelectImageButton;
    private TextBox ImageFileNameTextBox;
    private Label label3;
    private GroupBox ImagePreviewGroup;

    private NScollableImageSelector nScollableImageSelector1;
    private ToolBar ImageManagerToolBar;
    private ToolBarButton ZoomInButton;
    private ToolBarButton ZoomOutButton;
    private ToolBarButton DeleteImageButton;
    private NTabPage AdvancedGradientTabPage;
    private TextBox AGAliasTextBox;
    private Label label10;
    private GroupBox groupBox2;
    private ToolBar AGManagerToolBar;
    private ToolBarButton AGEditToolBarButton;
    private ToolBarButton AGDeleteToolBarButton;
    private ToolBarButton AGZoomInToolBarButton;
    private ToolBarButton AGZoomOutToolBarButton;
    private ToolBarButton AGAddToCustomToolBarButton;
    private NScollableImageSelector nScollableImageSelector2;

    private ComboBox PredefinedAGComboBox;

    private Label label9;
    private NTabPage GradientTabPage;
    private GroupBox VariantsgroupBox;
    private NGradientImageSelector nGradientImageSelector1;
    private GroupBox ShadingStylesGroupBox;
    private RadioButton FromCenterRadioButton;
    private RadioButton FromCornerRadioButton;
    private RadioButton DiagonalDownRadioButton;
    private RadioButton DiagonalUpRadioButton;
    private RadioButton VerticalRadioButton;
    private RadioButton HorizontalRadioButton;
    private Label label2;
    private Label label1;
    /// <summary>
    /// The code casts this control's SelectedIndex directly to FillEffectType. The order of the
    /// Controls.Add calls for the five pages therefore decides which fill type each page sets.
    /// </summary>
    private NTabControl fillEffectType;
    private NColorPicker nColorPicker1;
    private NColorButton nBeginGradientColorButton;
    private NColorButton nEndGradientColorButton;
    private NColorButton nBeginPatternColorButton;
    private NColorButton nEndPatternColorButton;
    private NButton ChooseColorButton;
    private Button ImageFiltersButton;

    /// <summary>
    /// Created only in NFillEffectUC_Load. UpdateFillEffectProperties and AdvancedButton_Click
    /// dereference it, so they must run after Load.
    /// </summary>
    private NFillEffectTypeDependentState m_FillEffectTypeDependentState;

    /// <summary>
    /// Lazily built by GetPatternName. The array is indexed by the integer value of a HatchStyle,
    /// and each entry holds that style's display text.
    /// </summary>
    private string[] m_mapHatchStyleToName;
    /// <summary>
    /// The caller's object, edited in place. The constructor stores the reference, so every change
    /// made by the handlers is visible through FillEffect and to whoever passed the object in.
    /// </summary>
    protected NFillEffect m_FillEffect;

    /// <summary>
    /// Binds the control to an existing fill effect. It does not copy it, so nothing here undoes
    /// edits if the caller later discards the control.
    /// </summary>
    public NFillEffectUC(NFillEffect fillEffect)
    {
        m_FillEffect = fillEffect;
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
    }

    /// <summary>
    /// Parameterless form used by the designer, starting from a fill effect built from black.
    /// </summary>
    public NFillEffectUC()
    {
        m_FillEffect = new NFillEffect(Color.Black);

        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
    }

    /// <summary>
    /// Copies the visible control state into m_FillEffect. Begin/end colors come from the button
    /// pair belonging to the selected type only, so the gradient and pattern buttons never
    /// overwrite each other. The image file name and any selected advanced gradient are copied
    /// whatever tab is shown. The matching Set* method is then re-run with those values, the scroll
    /// bar transparency is written, and the type-dependent state is applied last.
    /// </summary>
    public void UpdateFillEffectProperties()
    {
        // Tab index becomes the fill type, for example the third page (index 2) becomes whatever
        // FillEffectType has value 2.
        m_FillEffect.Type = (FillEffectType)fillEffectType.SelectedIndex;

        if (m_FillEffect.Type == FillEffectType.fetGradient)
        {
            m_FillEffect.BeginColor = nBeginGradientColorButton.Color;
            m_FillEffect.EndColor = nEndGradientColorButton.Color;
        }

        // Copied unconditionally, so switching to another type still keeps the last chosen image
        // file on the fill effect.
        m_FillEffect.ImageFileName = nFileImageSelector1.SelectedImageFile;

        if (m_FillEffect.Type == FillEffectType.fetPattern)
        {
            m_FillEffect.BeginColor = nBeginPatternColorButton.Color;
            m_FillEffect.EndColor = nEndPatternColorButton.Color;
        }

        // With no selected panel the fill effect keeps its previous advanced gradient.
        if (nAdvancedGradientSelector1.SelectedPanel != null)
        {
            var panel = (NAdvancedGradientPanel)nAdvancedGradientSelector1.SelectedPanel;
            m_FillEffect.AdvancedGradient = panel.AdvancedGradientDescription;
        }

        // Each setter receives values already held by the fill effect. GradientStyle,
        // GradientVariant, HatchStyle and Color were written earlier by the radio, selector and
        // picker handlers.
        switch (m_FillEffect.Type)
        {
            case FillEffectType.fetSolidColor:
                m_FillEffect.SetSolidColor(m_FillEffect.Color);
                break;
            case FillEffectType.fetGradient:
                m_FillEffect.SetGradient(m_FillEffect.GradientStyle,
                    m_FillEffect.GradientVariant,
                    m_FillEffect.BeginColor,
                    m_FillEffect.EndColor);
                break;
            case FillEffectType.fetBitmap:
                m_FillEffect.SetImage(m_FillEffect.ImageFileName);
                break;
            case FillEffectType.fetPattern:
                m_FillEffect.SetPattern(
                    m_FillEffect.HatchStyle,
                    m_FillEffect.BeginColor,
                    m_FillEffect.EndColor);
                break;
            case FillEffectType.fetAdvancedGradient:
                m_FillEffect.SetAdvancedGradient(m_FillEffect.AdvancedGradient);
                break;
        }

        m_FillEffect.SetTransparencyPercent(TransparencyScrollBar.Value);
        // Runs after the Set* call and transparency, so the type-dependent settings are the last
        // values written.
        m_FillEffectTypeDependentState.ApplyToFillEffect(m_FillEffect);
    }

    /// <summary>
    /// Reloads the advanced gradient selector for the chosen list. Item 0 loads the custom
    /// gradients, and item n loads AdvancedGradientScheme value n − 1; for example "Sunset" at
    /// index 8 loads scheme value 7. The previous selection index is kept where the new list
    /// allows, then the toolbar, alias box and preview are refreshed. Load also calls this with
    /// null arguments.
    /// </summary>
    private void PredefinedAGComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        var nSelectedPanelIndex = nAdvancedGradientSelector1.SelectedPanelIndex;
        var nItem = PredefinedAGComboBox.SelectedIndex;

        if (nItem == 0)
        {
            nAdvancedGradientSelector1.LoadGradientsInSelector(true, 0);
        }
        else
        {
            nAdvancedGradientSelector1.LoadGradientsInSelector(false, (AdvancedGradientScheme)(nItem - 1));
        }

        // Clamps the old index into the new list. If index 10 was selected and the new list holds
        // 6 panels, index 5 is selected.
        if (nSelectedPanelIndex >= nAdvancedGradientSelector1.Panels.Count)
        {
            nSelectedPanelIndex = nAdvancedGradientSelector1.Panels.Count - 1;
        }

        // An empty list gives Count − 1 = -1, and the previous index may itself be -1, so the
        // selection is left alone in those cases.
        if (nSelectedPanelIndex >= 0)
        {
            nAdvancedGradientSelector1.SelectedPanelIndex = nSelectedPanelIndex;
        }

        UpdateAGButtons();
        nAdvancedGradientSelector1.Invalidate();
        // Called directly so the fill effect's AdvancedGradient, the alias box and the preview
        // follow the reloaded list.
        nAdvancedGradientSelector1_SelectedItemChanged(null, null);
    }

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    ///     The Fill Effect
    /// </summary>
    public NFillEffect FillEffect => m_FillEffect;

    protected void UpdateUserControl()
    {
    }

    #region Component Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        var resources = new System.Resources.ResourceManager(typeof(NFillEffectUC));
        ToolbarImageList = new ImageList(components);
        TransparencyScrollBar = new HScrollBar();
        TransparencyPercentLabel = new Label();
        label4 = new Label();
        label8 = new Label();
        nPreviewImageSelector1 = new NImageSelector();
        AdvancedButton = new Button();
        SolidColorPage = new NTabPage();
        nColorPicker1 = new NColorPicker();
        ChooseColorButton = new NButton();
        PatternTabPage = new NTabPage();
        nEndPatternColorButton = new NColorButton();
        nBeginPatternColorButton = new NColorButton();
        label6 = new Label();
        label5 = new Label();
        groupBox1 = new GroupBox();
        nPatternImageSelector1 = new NPatternImageSelector();
        PatternNameLabel = new Label();
        ImageTabPage = new NTabPage();
        StoreInGalleryCheckBox = new CheckBox();
        AliasTextBox = new TextBox();
        label7 = new Label();
        SelectImageButton = new Button();
        ImageFileNameTextBox = new TextBox();
        label3 = new Label();
        ImagePreviewGroup = new GroupBox();
        nScollableImageSelector1 = new NScollableImageSelector();
        ImageManagerToolBar = new ToolBar();
        ZoomInButton = new ToolBarButton();
        ZoomOutButton = new ToolBarButton();
        DeleteImageButton = new ToolBarButton();
        AdvancedGradientTabPage = new NTabPage();
        AGAliasTextBox = new TextBox();
        label10 = new Label();
        groupBox2 = new GroupBox();
        AGManagerToolBar = new ToolBar();
        AGEditToolBarButton = new ToolBarButton();
        AGDeleteToolBarButton = new ToolBarButton();
        AGZoomInToolBarButton = new ToolBarButton();
        AGZoomOutToolBarButton = new ToolBarButton();
        AGAddToCustomToolBarButton = new ToolBarButton();
        nScollableImageSelector2 = new NScollableImageSelector();
        PredefinedAGComboBox = new ComboBox();
        label9 = new Label();
        GradientTabPage = new NTabPage();
        nEndGradientColorButton = new NColorButton();
        nBeginGradientColorButton = new NColorButton();
        VariantsgroupBox = new GroupBox();
        nGradientImageSelector1 = new NGradientImageSelector();
        ShadingStylesGroupBox = new GroupBox();
        FromCenterRadioButton = new RadioButton();
        FromCornerRadioButton = new RadioButton();
        DiagonalDownRadioButton = new RadioButton();
        DiagonalUpRadioButton = new RadioButton();
        VerticalRadioButton = new RadioButton();
        HorizontalRadioButton = new RadioButton();
        label2 = new Label();
        label1 = new Label();
        fillEffectType = new NTabControl();
        ImageFiltersButton = new Button();
        SolidColorPage.SuspendLayout();
        PatternTabPage.SuspendLayout();
        groupBox1.SuspendLayout();
        ImageTabPage.SuspendLayout();
        ImagePreviewGroup.SuspendLayout();
        AdvancedGradientTabPage.SuspendLayout();
        groupBox2.SuspendLayout();
        GradientTabPage.SuspendLayout();
        VariantsgroupBox.SuspendLayout();
        ShadingStylesGroupBox.SuspendLayout();
        fillEffectType.SuspendLayout();
        SuspendLayout();

        //
        // ToolbarImageList
        //
        ToolbarImageList.ImageSize = new Size(16, 16);
        ToolbarImageList.ImageStream = (ImageListStreamer)resources.GetObject("ToolbarImageList.ImageStream");
        ToolbarImageList.TransparentColor = Color.Transparent;

        //
        // TransparencyScrollBar
        //
        TransparencyScrollBar.Location = new Point(84, 317);
        TransparencyScrollBar.Maximum = 110;
        TransparencyScrollBar.Name = "TransparencyScrollBar";
        TransparencyScrollBar.Size = new Size(172, 16);
        TransparencyScrollBar.TabIndex = 4;
        TransparencyScrollBar.Scroll += TransparencyScrollBar_Scroll;

        //
        // TransparencyPercentLabel
        //
        TransparencyPercentLabel.Location = new Point(267, 318);
        TransparencyPercentLabel.Name = "TransparencyPercentLabel";
        TransparencyPercentLabel.Size = new Size(44, 15);
        TransparencyPercentLabel.TabIndex = 2;

        //
        // label4
        //
        label4.Location = new Point(2, 318);
        label4.Name = "label4";
        label4.Size = new Size(78, 15);
        label4.TabIndex = 3;
        label4.Text = "Transparency:";

        //
        // label8
        //
        label8.Location = new Point(327, 195);
        label8.Name = "label8";
        label8.Size = new Size(58, 14);
        label8.TabIndex = 5;
        label8.Text = "Preview:";

        //
        // nPreviewImageSelector1
        //
        nPreviewImageSelector1.AcceptDeleteButton = false;
        nPreviewImageSelector1.AcceptEnterKey = false;
        nPreviewImageSelector1.AllowMultipleSelection = false;
        nPreviewImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalOverflow;
        nPreviewImageSelector1.Location = new Point(327, 217);
        nPreviewImageSelector1.LockInvalidate = false;
        nPreviewImageSelector1.MaxColCount = 8;
        nPreviewImageSelector1.MaxRowCount = 8;
        nPreviewImageSelector1.Name = "nPreviewImageSelector1";
        nPreviewImageSelector1.PanelDistance = new Size(1, 1);
        nPreviewImageSelector1.PanelSize = new Size(10, 10);
        nPreviewImageSelector1.RespondToKeyboardEvents = true;
        nPreviewImageSelector1.RespondToMouseEvents = true;
        nPreviewImageSelector1.SelectedPanel = null;
        nPreviewImageSelector1.SelectedPanelIndex = -1;
        nPreviewImageSelector1.Size = new Size(90, 92);
        nPreviewImageSelector1.TabIndex = 6;

        //
        // AdvancedButton
        //
        AdvancedButton.Location = new Point(327, 162);
        AdvancedButton.Name = "AdvancedButton";
        AdvancedButton.Size = new Size(91, 23);
        AdvancedButton.TabIndex = 5;
        AdvancedButton.Text = "Advanced...";
        AdvancedButton.Click += AdvancedButton_Click;

        //
        // SolidColorPage
        //
        SolidColorPage.Caption = "Color";
        SolidColorPage.Controls.Add(nColorPicker1);
        SolidColorPage.Controls.Add(ChooseColorButton);
        SolidColorPage.Name = "SolidColorPage";
        SolidColorPage.TabIndex = 0;

        //
        // nColorPicker1
        //
        nColorPicker1.Dock = DockStyle.Top;
        nColorPicker1.Location = new Point(0, 0);
        nColorPicker1.Name = "nColorPicker1";
        nColorPicker1.Size = new Size(311, 252);
        nColorPicker1.TabIndex = 3;
        nColorPicker1.ColorChanged += nColorPicker1_ColorChanged;

        //
        // ChooseColorButton
        //
        ChooseColorButton.Dock = DockStyle.Bottom;
        ChooseColorButton.Location = new Point(0, 256);
        ChooseColorButton.Name = "ChooseColorButton";
        ChooseColorButton.Size = new Size(311, 25);
        ChooseColorButton.TabIndex = 8;
        ChooseColorButton.Text = "More Colors...";
        ChooseColorButton.Click += ChooseColorButton_Click;

        //
        // PatternTabPage
        //
        PatternTabPage.Caption = "Pattern";
        PatternTabPage.Controls.Add(nEndPatternColorButton);
        PatternTabPage.Controls.Add(nBeginPatternColorButton);
        PatternTabPage.Controls.Add(label6);
        PatternTabPage.Controls.Add(label5);
        PatternTabPage.Controls.Add(groupBox1);
        PatternTabPage.Name = "PatternTabPage";
        PatternTabPage.TabIndex = 3;

        //
        // nEndPatternColorButton
        //
        nEndPatternColorButton.ButtonImageType = ButtonImageType.Arrow;
        nEndPatternColorButton.DrawImageBoundRect = true;
        nEndPatternColorButton.Location = new Point(216, 8);
        nEndPatternColorButton.Name = "nEndPatternColorButton";
        nEndPatternColorButton.Size = new Size(80, 23);
        nEndPatternColorButton.TabIndex = 6;
        nEndPatternColorButton.ColorChanged += nEndPatternColorButton_ColorChanged;

        //
        // nBeginPatternColorButton
        //
        nBeginPatternColorButton.ButtonImageType = ButtonImageType.Arrow;
        nBeginPatternColorButton.DrawImageBoundRect = true;
        nBeginPatternColorButton.Location = new Point(72, 8);
        nBeginPatternColorButton.Name = "nBeginPatternColorButton";
        nBeginPatternColorButton.Size = new Size(80, 23);
        nBeginPatternColorButton.TabIndex = 5;
        nBeginPatternColorButton.ColorChanged += nBeginPatternColorButton_ColorChanged;

        //
        // label6
        //
        label6.Location = new Point(157, 13);
        label6.Name = "label6";
        label6.Size = new Size(62, 14);
        label6.TabIndex = 4;
        label6.Text = "End color:";

        //
        // label5
        //
        label5.Location = new Point(4, 13);
        label5.Name = "label5";
        label5.Size = new Size(64, 14);
        label5.TabIndex = 3;
        label5.Text = "Begin color:";

        //
        // groupBox1
        //
        groupBox1.Controls.Add(nPatternImageSelector1);
        groupBox1.Controls.Add(PatternNameLabel);
        groupBox1.Location = new Point(2, 38);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(307, 237);
        groupBox1.TabIndex = 0;
        groupBox1.TabStop = false;
        groupBox1.Text = "Patterns";

        //
        // nPatternImageSelector1
        //
        nPatternImageSelector1.AcceptDeleteButton = false;
        nPatternImageSelector1.AcceptEnterKey = false;
        nPatternImageSelector1.AllowMultipleSelection = false;
        nPatternImageSelector1.BeginColor = Color.White;
        nPatternImageSelector1.EndColor = Color.Black;
        nPatternImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalOverflow;
        nPatternImageSelector1.Location = new Point(9, 18);
        nPatternImageSelector1.LockInvalidate = false;
        nPatternImageSelector1.MaxColCount = 8;
        nPatternImageSelector1.MaxRowCount = 8;
        nPatternImageSelector1.Name = "nPatternImageSelector1";
        nPatternImageSelector1.PanelDistance = new Size(2, 2);
        nPatternImageSelector1.PanelSize = new Size(40, 40);
        nPatternImageSelector1.RespondToKeyboardEvents = true;
        nPatternImageSelector1.RespondToMouseEvents = true;
        nPatternImageSelector1.SelectedPanel = null;
        nPatternImageSelector1.SelectedPanelIndex = -1;
        nPatternImageSelector1.Size = new Size(289, 181);
        nPatternImageSelector1.TabIndex = 2;
        nPatternImageSelector1.SelectedItemChanged += nPatternImageSelector1_SelectedItemChanged;

        //
        // PatternNameLabel
        //
        PatternNameLabel.BorderStyle = BorderStyle.Fixed3D;
        PatternNameLabel.Location = new Point(9, 208);
        PatternNameLabel.Name = "PatternNameLabel";
        PatternNameLabel.Size = new Size(289, 23);
        PatternNameLabel.TabIndex = 1;
        PatternNameLabel.TextAlign = ContentAlignment.MiddleCenter;

        //
        // ImageTabPage
        //
        ImageTabPage.Caption = "Image";
        ImageTabPage.Controls.Add(StoreInGalleryCheckBox);
        ImageTabPage.Controls.Add(AliasTextBox);
        ImageTabPage.Controls.Add(label7);
        ImageTabPage.Controls.Add(SelectImageButton);
        ImageTabPage.Controls.Add(ImageFileNameTextBox);
        ImageTabPage.Controls.Add(label3);
        ImageTabPage.Controls.Add(ImagePreviewGroup);
        ImageTabPage.Name = "ImageTabPage";
        ImageTabPage.TabIndex = 2;

        //
        // StoreInGalleryCheckBox
        //
        StoreInGalleryCheckBox.Location = new Point(67, 257);
        StoreInGalleryCheckBox.Name = "StoreInGalleryCheckBox";
        StoreInGalleryCheckBox.Size = new Size(104, 18);
        StoreInGalleryCheckBox.TabIndex = 6;
        StoreInGalleryCheckBox.Text = "Store in gallery";
        StoreInGalleryCheckBox.CheckedChanged += StoreInGalleryCheckBox_CheckedChanged;

        //
        // AliasTextBox
        //
        AliasTextBox.Location = new Point(67, 234);
        AliasTextBox.Name = "AliasTextBox";
        AliasTextBox.Size = new Size(203, 20);
        AliasTextBox.TabIndex = 5;
        AliasTextBox.Text = "";
        AliasTextBox.TextChanged += AliasTextBox_TextChanged;

        //
        // label7
        //
        label7.Location = new Point(10, 236);
        label7.Name = "label7";
        label7.Size = new Size(62, 18);
        label7.TabIndex = 4;
        label7.Text = "Alias:";

        //
        // SelectImageButton
        //
        SelectImageButton.Location = new Point(274, 211);
        SelectImageButton.Name = "SelectImageButton";
        SelectImageButton.Size = new Size(24, 20);
        SelectImageButton.TabIndex = 3;
        SelectImageButton.Text = "&...";
        SelectImageButton.Click += SelectImageButton_Click;

        //
        // ImageFileNameTextBox
        //
        ImageFileNameTextBox.Enabled = false;
        ImageFileNameTextBox.Location = new Point(67, 211);
        ImageFileNameTextBox.Name = "ImageFileNameTextBox";
        ImageFileNameTextBox.ReadOnly = true;
        ImageFileNameTextBox.Size = new Size(203, 20);
        ImageFileNameTextBox.TabIndex = 2;
        ImageFileNameTextBox.Text = "";

        //
        // label3
        //
        label3.Location = new Point(10, 213);
        label3.Name = "label3";
        label3.Size = new Size(62, 18);
        label3.TabIndex = 1;
        label3.Text = "File name:";

        //
        // ImagePreviewGroup
        //
        ImagePreviewGroup.Controls.Add(nScollableImageSelector1);
        ImagePreviewGroup.Controls.Add(ImageManagerToolBar);
        ImagePreviewGroup.Location = new Point(4, 1);
        ImagePreviewGroup.Name = "ImagePreviewGroup";
        ImagePreviewGroup.Size = new Size(299, 205);
        ImagePreviewGroup.TabIndex = 0;
        ImagePreviewGroup.TabStop = false;
        ImagePreviewGroup.Text = "Preview";

        //
        // nScollableImageSelector1
        //
        nScollableImageSelector1.AutoScroll = true;
        nScollableImageSelector1.ImageSelector = null;
        nScollableImageSelector1.Location = new Point(5, 15);
        nScollableImageSelector1.Name = "nScollableImageSelector1";
        nScollableImageSelector1.Size = new Size(290, 158);
        nScollableImageSelector1.TabIndex = 2;

        //
        // ImageManagerToolBar
        //
        ImageManagerToolBar.Buttons.AddRange(new[]
            { ZoomInButton, ZoomOutButton, DeleteImageButton });
        ImageManagerToolBar.ButtonSize = new Size(23, 22);
        ImageManagerToolBar.Dock = DockStyle.Bottom;
        ImageManagerToolBar.DropDownArrows = true;
        ImageManagerToolBar.ImageList = ToolbarImageList;
        ImageManagerToolBar.Location = new Point(3, 174);
        ImageManagerToolBar.Name = "ImageManagerToolBar";
        ImageManagerToolBar.ShowToolTips = true;
        ImageManagerToolBar.Size = new Size(293, 28);
        ImageManagerToolBar.TabIndex = 1;
        ImageManagerToolBar.ButtonClick += ImageManagerToolBar_ButtonClick;

        //
        // ZoomInButton
        //
        ZoomInButton.ImageIndex = 0;
        ZoomInButton.ToolTipText = "Zoom in";

        //
        // ZoomOutButton
        //
        ZoomOutButton.Enabled = false;
        ZoomOutButton.ImageIndex = 1;
        ZoomOutButton.ToolTipText = "Zoom out";

        //
        // DeleteImageButton
        //
        DeleteImageButton.Enabled = false;
        DeleteImageButton.ImageIndex = 2;
        DeleteImageButton.ToolTipText = "Delete";

        //
        // AdvancedGradientTabPage
        //
        AdvancedGradientTabPage.Caption = "Advanced Gradient";
        AdvancedGradientTabPage.Controls.Add(AGAliasTextBox);
        AdvancedGradientTabPage.Controls.Add(label10);
        AdvancedGradientTabPage.Controls.Add(groupBox2);
        AdvancedGradientTabPage.Controls.Add(PredefinedAGComboBox);
        AdvancedGradientTabPage.Controls.Add(label9);
        AdvancedGradientTabPage.Name = "AdvancedGradientTabPage";
        AdvancedGradientTabPage.TabIndex = 4;

        //
        // AGAliasTextBox
        //
        AGAliasTextBox.Location = new Point(121, 228);
        AGAliasTextBox.Name = "AGAliasTextBox";
        AGAliasTextBox.Size = new Size(182, 20);
        AGAliasTextBox.TabIndex = 6;
        AGAliasTextBox.Text = "";
        AGAliasTextBox.TextChanged += AGAliasTextBox_TextChanged;

        //
        // label10
        //
        label10.Location = new Point(4, 231);
        label10.Name = "label10";
        label10.Size = new Size(113, 17);
        label10.TabIndex = 5;
        label10.Text = "Alias:";

        //
        // groupBox2
        //
        groupBox2.Controls.Add(AGManagerToolBar);
        groupBox2.Controls.Add(nScollableImageSelector2);
        groupBox2.Location = new Point(4, 1);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new Size(299, 216);
        groupBox2.TabIndex = 4;
        groupBox2.TabStop = false;
        groupBox2.Text = "Preview";

        //
        // AGManagerToolBar
        //
        AGManagerToolBar.Buttons.AddRange(new[]
        {
            AGEditToolBarButton, AGDeleteToolBarButton, AGZoomInToolBarButton, AGZoomOutToolBarButton,
            AGAddToCustomToolBarButton
        });
        AGManagerToolBar.Dock = DockStyle.Bottom;
        AGManagerToolBar.DropDownArrows = true;
        AGManagerToolBar.ImageList = ToolbarImageList;
        AGManagerToolBar.Location = new Point(3, 185);
        AGManagerToolBar.Name = "AGManagerToolBar";
        AGManagerToolBar.ShowToolTips = true;
        AGManagerToolBar.Size = new Size(293, 28);
        AGManagerToolBar.TabIndex = 4;
        AGManagerToolBar.ButtonClick += AGManagerToolBar_ButtonClick;

        //
        // AGEditToolBarButton
        //
        AGEditToolBarButton.ImageIndex = 3;
        AGEditToolBarButton.ToolTipText = "Edit";

        //
        // AGDeleteToolBarButton
        //
        AGDeleteToolBarButton.ImageIndex = 2;
        AGDeleteToolBarButton.ToolTipText = "Delete";

        //
        // AGZoomInToolBarButton
        //
        AGZoomInToolBarButton.ImageIndex = 0;
        AGZoomInToolBarButton.ToolTipText = "Zoom in";

        //
        // AGZoomOutToolBarButton
        //
        AGZoomOutToolBarButton.ImageIndex = 1;
        AGZoomOutToolBarButton.ToolTipText = "Zoom out";

        //
        // AGAddToCustomToolBarButton
        //
        AGAddToCustomToolBarButton.ImageIndex = 4;
        AGAddToCustomToolBarButton.ToolTipText = "Add to Custom";

        //
        // nScollableImageSelector2
        //
        nScollableImageSelector2.AutoScroll = true;
        nScollableImageSelector2.ImageSelector = null;
        nScollableImageSelector2.Location = new Point(5, 15);
        nScollableImageSelector2.Name = "nScollableImageSelector2";
        nScollableImageSelector2.Size = new Size(290, 171);
        nScollableImageSelector2.TabIndex = 3;

        //
        // PredefinedAGComboBox
        //
        PredefinedAGComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        PredefinedAGComboBox.Location = new Point(121, 252);
        PredefinedAGComboBox.Name = "PredefinedAGComboBox";
        PredefinedAGComboBox.Size = new Size(182, 21);
        PredefinedAGComboBox.TabIndex = 1;
        PredefinedAGComboBox.SelectedIndexChanged += PredefinedAGComboBox_SelectedIndexChanged;

        //
        // label9
        //
        label9.Location = new Point(4, 256);
        label9.Name = "label9";
        label9.Size = new Size(113, 17);
        label9.TabIndex = 0;
        label9.Text = "Predefined gradients:";

        //
        // GradientTabPage
        //
        GradientTabPage.Caption = "Gradient";
        GradientTabPage.Controls.Add(nEndGradientColorButton);
        GradientTabPage.Controls.Add(nBeginGradientColorButton);
        GradientTabPage.Controls.Add(VariantsgroupBox);
        GradientTabPage.Controls.Add(ShadingStylesGroupBox);
        GradientTabPage.Controls.Add(label2);
        GradientTabPage.Controls.Add(label1);
        GradientTabPage.Name = "GradientTabPage";
        GradientTabPage.TabIndex = 1;

        //
        // nEndGradientColorButton
        //
        nEndGradientColorButton.ButtonImageType = ButtonImageType.Arrow;
        nEndGradientColorButton.DrawImageBoundRect = true;
        nEndGradientColorButton.Location = new Point(136, 32);
        nEndGradientColorButton.Name = "nEndGradientColorButton";
        nEndGradientColorButton.Size = new Size(96, 23);
        nEndGradientColorButton.TabIndex = 7;
        nEndGradientColorButton.ColorChanged += nEndGradientColorButton_ColorChanged;

        //
        // nBeginGradientColorButton
        //
        nBeginGradientColorButton.ButtonImageType = ButtonImageType.Arrow;
        nBeginGradientColorButton.DrawImageBoundRect = true;
        nBeginGradientColorButton.Location = new Point(16, 32);
        nBeginGradientColorButton.Name = "nBeginGradientColorButton";
        nBeginGradientColorButton.Size = new Size(96, 23);
        nBeginGradientColorButton.TabIndex = 6;
        nBeginGradientColorButton.ColorChanged += nBeginGradientColorButton_ColorChanged;

        //
        // VariantsgroupBox
        //
        VariantsgroupBox.Controls.Add(nGradientImageSelector1);
        VariantsgroupBox.Location = new Point(132, 81);
        VariantsgroupBox.Name = "VariantsgroupBox";
        VariantsgroupBox.Size = new Size(166, 173);
        VariantsgroupBox.TabIndex = 5;
        VariantsgroupBox.TabStop = false;
        VariantsgroupBox.Text = "Variants";

        //
        // nGradientImageSelector1
        //
        nGradientImageSelector1.AcceptDeleteButton = false;
        nGradientImageSelector1.AcceptEnterKey = false;
        nGradientImageSelector1.AllowMultipleSelection = false;
        nGradientImageSelector1.BeginColor = Color.White;
        nGradientImageSelector1.EndColor = Color.Black;
        nGradientImageSelector1.GradientStyle = GradientStyle.gsHorizontal;
        nGradientImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalOverflow;
        nGradientImageSelector1.Location = new Point(3, 15);
        nGradientImageSelector1.LockInvalidate = false;
        nGradientImageSelector1.MaxColCount = 8;
        nGradientImageSelector1.MaxRowCount = 8;
        nGradientImageSelector1.Name = "nGradientImageSelector1";
        nGradientImageSelector1.PanelDistance = new Size(2, 2);
        nGradientImageSelector1.PanelSize = new Size(40, 40);
        nGradientImageSelector1.RespondToKeyboardEvents = true;
        nGradientImageSelector1.RespondToMouseEvents = true;
        nGradientImageSelector1.SelectedPanel = null;
        nGradientImageSelector1.SelectedPanelIndex = -1;
        nGradientImageSelector1.Size = new Size(155, 155);
        nGradientImageSelector1.TabIndex = 0;
        nGradientImageSelector1.SelectedItemChanged += nGradientImageSelector1_SelectedItemChanged;

        //
        // ShadingStylesGroupBox
        //
        ShadingStylesGroupBox.Controls.Add(FromCenterRadioButton);
        ShadingStylesGroupBox.Controls.Add(FromCornerRadioButton);
        ShadingStylesGroupBox.Controls.Add(DiagonalDownRadioButton);
        ShadingStylesGroupBox.Controls.Add(DiagonalUpRadioButton);
        ShadingStylesGroupBox.Controls.Add(VerticalRadioButton);
        ShadingStylesGroupBox.Controls.Add(HorizontalRadioButton);
        ShadingStylesGroupBox.Location = new Point(9, 81);
        ShadingStylesGroupBox.Name = "ShadingStylesGroupBox";
        ShadingStylesGroupBox.Size = new Size(115, 173);
        ShadingStylesGroupBox.TabIndex = 4;
        ShadingStylesGroupBox.TabStop = false;
        ShadingStylesGroupBox.Text = "Shading styles";

        //
        // FromCenterRadioButton
        //
        FromCenterRadioButton.Location = new Point(12, 147);
        FromCenterRadioButton.Name = "FromCenterRadioButton";
        FromCenterRadioButton.Size = new Size(99, 16);
        FromCenterRadioButton.TabIndex = 5;
        FromCenterRadioButton.Text = "From Center";
        FromCenterRadioButton.CheckedChanged += FromCenterRadioButton_CheckedChanged;

        //
        // FromCornerRadioButton
        //
        FromCornerRadioButton.Location = new Point(12, 121);
        FromCornerRadioButton.Name = "FromCornerRadioButton";
        FromCornerRadioButton.Size = new Size(99, 16);
        FromCornerRadioButton.TabIndex = 4;
        FromCornerRadioButton.Text = "From Corner";
        FromCornerRadioButton.CheckedChanged += FromCornerRadioButton_CheckedChanged;

        //
        // DiagonalDownRadioButton
        //
        DiagonalDownRadioButton.Location = new Point(12, 95);
        DiagonalDownRadioButton.Name = "DiagonalDownRadioButton";
        DiagonalDownRadioButton.Size = new Size(99, 16);
        DiagonalDownRadioButton.TabIndex = 3;
        DiagonalDownRadioButton.Text = "Diagonal Down";
        DiagonalDownRadioButton.CheckedChanged += DiagonalDownRadioButton_CheckedChanged;

        //
        // DiagonalUpRadioButton
        //
        DiagonalUpRadioButton.Location = new Point(12, 69);
        DiagonalUpRadioButton.Name = "DiagonalUpRadioButton";
        DiagonalUpRadioButton.Size = new Size(99, 16);
        DiagonalUpRadioButton.TabIndex = 2;
        DiagonalUpRadioButton.Text = "Diagonal Up";
        DiagonalUpRadioButton.CheckedChanged += DiagonalUpRadioButton_CheckedChanged;

        //
        // VerticalRadioButton
        //
        VerticalRadioButton.Location = new Point(12, 43);
        VerticalRadioButton.Name = "VerticalRadioButton";
        VerticalRadioButton.Size = new Size(99, 16);
        VerticalRadioButton.TabIndex = 1;
        VerticalRadioButton.Text = "Vertical";
        VerticalRadioButton.CheckedChanged += VerticalRadioButton_CheckedChanged;

        //
        // HorizontalRadioButton
        //
        HorizontalRadioButton.Location = new Point(12, 17);
        HorizontalRadioButton.Name = "HorizontalRadioButton";
        HorizontalRadioButton.Size = new Size(99, 16);
        HorizontalRadioButton.TabIndex = 0;
        HorizontalRadioButton.Text = "Horizontal";
        HorizontalRadioButton.CheckedChanged += HorizontalRadioButton_CheckedChanged;

        //
        // label2
        //
        label2.Location = new Point(136, 16);
        label2.Name = "label2";
        label2.Size = new Size(83, 16);
        label2.TabIndex = 3;
        label2.Text = "End color:";

        //
        // label1
        //
        label1.Location = new Point(16, 16);
        label1.Name = "label1";
        label1.Size = new Size(80, 16);
        label1.TabIndex = 2;
        label1.Text = "Begin color:";

        //
        // fillEffectType
        //
        fillEffectType.AllowTabReorder = false;
        fillEffectType.Controls.Add(SolidColorPage);
        fillEffectType.Controls.Add(GradientTabPage);
        fillEffectType.Controls.Add(ImageTabPage);
        fillEffectType.Controls.Add(PatternTabPage);
        fillEffectType.Controls.Add(AdvancedGradientTabPage);
        fillEffectType.HasArrows = false;
        fillEffectType.Location = new Point(1, 2);
        fillEffectType.Name = "fillEffectType";
        fillEffectType.SelectedIndex = 0;
        fillEffectType.SelectedTab = SolidColorPage;
        fillEffectType.Size = new Size(316, 308);
        fillEffectType.TabIndex = 0;

        //
        // ImageFiltersButton
        //
        ImageFiltersButton.Location = new Point(327, 128);
        ImageFiltersButton.Name = "ImageFiltersButton";
        ImageFiltersButton.Size = new Size(91, 23);
        ImageFiltersButton.TabIndex = 4;
        ImageFiltersButton.Text = "Image filters...";
        ImageFiltersButton.Click += ImageFiltersButton_Click;

        //
        // NFillEffectUC
        //
        Controls.Add(ImageFiltersButton);
        Controls.Add(AdvancedButton);
        Controls.Add(nPreviewImageSelector1);
        Controls.Add(label8);
        Controls.Add(label4);
        Controls.Add(TransparencyPercentLabel);
        Controls.Add(TransparencyScrollBar);
        Controls.Add(fillEffectType);
        Name = "NFillEffectUC";
        Size = new Size(435, 347);
        Load += NFillEffectUC_Load;
        SolidColorPage.ResumeLayout(false);
        PatternTabPage.ResumeLayout(false);
        groupBox1.ResumeLayout(false);
        ImageTabPage.ResumeLayout(false);
        ImagePreviewGroup.ResumeLayout(false);
        AdvancedGradientTabPage.ResumeLayout(false);
        groupBox2.ResumeLayout(false);
        GradientTabPage.ResumeLayout(false);
        VariantsgroupBox.ResumeLayout(false);
        ShadingStylesGroupBox.ResumeLayout(false);
        fillEffectType.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Called first in Load, when the selectors have their laid-out ClientRectangle sizes. It
    /// computes panel sizes from those sizes, creates the two selectors the designer does not, and
    /// wires the tab-change handler.
    /// </summary>
    private void InitSelectors()
    {
        //
        // Preview panel
        //
        nPreviewImageSelector1.PanelSize = new Size(
            nPreviewImageSelector1.Size.Width - 2,
            nPreviewImageSelector1.Size.Height - 2);
        // The preview is display-only, so disabling it stops clicks and keys from selecting or
        // changing its single panel.
        nPreviewImageSelector1.Enabled = false;

        //
        // Gradient panel
        //
        nGradientImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalMaxCol;
        // Two columns with a 2-pixel gap give (width − 8) / 2 per square panel. For example, a
        // 155-pixel client width gives (155 − 8) / 2 = 73.
        nGradientImageSelector1.MaxColCount = 2;
        var nDistanceFromBorder = 2;
        var nSize = (nGradientImageSelector1.ClientRectangle.Width - nDistanceFromBorder * 2 * 2) / 2;
        nGradientImageSelector1.PanelSize = new Size(nSize, nSize);
        nGradientImageSelector1.PanelDistance = new Size(nDistanceFromBorder, nDistanceFromBorder);
        nGradientImageSelector1.RearrangePanels();

        //
        // Image panel
        //
        nFileImageSelector1 = new NFileImageSelector();
        // Wired before the selector is placed in its scrollable host, so selection changes made
        // during Load already reach the image controls.
        nFileImageSelector1.SelectedItemChanged += nFileImageSelector1_SelectedItemChanged;
        nScollableImageSelector1.ImageSelector = nFileImageSelector1;

        //
        // Pattern panel
        //
        nPatternImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalMaxCol;
        // Nine columns by six rows with 1-pixel gaps: 10 gaps across and 7 down. A 289×181 client
        // area would give (289 − 10) / 9 = 31 by (181 − 7) / 6 = 29.
        nPatternImageSelector1.MaxColCount = 9;
        nDistanceFromBorder = 1;
        var width = (nPatternImageSelector1.ClientRectangle.Width - nDistanceFromBorder * 10) / 9;
        var height = (nPatternImageSelector1.ClientRectangle.Height - nDistanceFromBorder * 7) / 6;
        nPatternImageSelector1.PanelSize = new Size(width, height);
        nPatternImageSelector1.PanelDistance = new Size(nDistanceFromBorder, nDistanceFromBorder);
        nPatternImageSelector1.RearrangePanels();

        //
        // Advanced gradient panel
        //
        nAdvancedGradientSelector1 = new NAdvancedGradientSelector();
        nAdvancedGradientSelector1.SelectedItemChanged += nAdvancedGradientSelector1_SelectedItemChanged;
        nScollableImageSelector2.ImageSelector = nAdvancedGradientSelector1;

        // Wired here instead of in InitializeComponent because the handler reads SelectedPanel
        // from selectors that exist only after this method.
        fillEffectType.SelectedTabChanged += fillEffectType_SelectedIndexChanged;
    }

    /// <summary>
    /// Replaces the preview's content with one panel filling it. A null argument gives a panel in
    /// the system control color, used as the empty preview. Otherwise the panel is cloned and the
    /// clone reset with Clear, so the preview's alpha, position and state never alter the panel
    /// owned by its selector. The alpha comes from the current scroll bar value.
    /// </summary>
    private void SetActivePreviewPanel(NBasePanel previewPanel)
    {
        nPreviewImageSelector1.Panels.Clear();
        NBasePanel panel;
        if (previewPanel == null)
        {
            panel = new NColorPanel(nPreviewImageSelector1, SystemColors.Control, 0);
        }
        else
        {
            panel = (NBasePanel)previewPanel.Clone();
            panel.Clear();
        }

        panel.EnableAlphaChannel = true;
        panel.SetAlpha(
            ZenlaRen.Utility.NSystem.TransparencyToAlpha(TransparencyScrollBar.Value));

        panel.DistanceFromBorder = 0;
        panel.PanelState = PanelState.psNormal;
        panel.Position = new Rectangle(0, 0, nPreviewImageSelector1.Width, nPreviewImageSelector1.Height);
        nPreviewImageSelector1.AddPanel(panel);
    }

    /// <summary>
    /// Asks both the image selector and the advanced gradient selector to store their galleries.
    /// Both are created in InitSelectors, so this works only after Load.
    /// </summary>
    internal void UpdateRegistryCollections()
    {
        nFileImageSelector1.StoreGallery();
        nAdvancedGradientSelector1.StoreGallery();
    }

    /// <summary>
    /// Order matters here. InitSelectors must run before anything touches nFileImageSelector1 or
    /// nAdvancedGradientSelector1. The type-dependent state is captured after the other controls
    /// have pushed their values back into the fill effect. The tab is selected last so the preview
    /// is built from fully seeded selectors.
    /// </summary>
    private void NFillEffectUC_Load(object sender, EventArgs e)
    {
        InitSelectors();

        TransparencyScrollBar.Value = (int)
            ZenlaRen.Utility.NSystem.AlphaToTransparency(m_FillEffect.Color.A);
        // Called directly to fill the percent label and write the clamped transparency back into
        // the fill effect.
        TransparencyScrollBar_Scroll(null, null);

        //
        // Color panel
        //
        nColorPicker1.InitColor(m_FillEffect.Color);

        //
        // Gradient panel
        //
        switch (m_FillEffect.GradientStyle)
        {
            // Checking a radio button raises CheckedChanged, which runs ChangeGradientStyle and
            // writes the style back into m_FillEffect. Unknown styles fall back to horizontal.
            case GradientStyle.gsHorizontal:
                HorizontalRadioButton.Checked = true;
                break;
            case GradientStyle.gsVertical:
                VerticalRadioButton.Checked = true;
                break;
            case GradientStyle.gsDiagonalUp:
                DiagonalUpRadioButton.Checked = true;
                break;
            case GradientStyle.gsDiagonalDown:
                DiagonalDownRadioButton.Checked = true;
                break;
            case GradientStyle.gsFromCorner:
                FromCornerRadioButton.Checked = true;
                break;
            case GradientStyle.gsFromCenter:
                FromCenterRadioButton.Checked = true;
                break;
            default:
                HorizontalRadioButton.Checked = true;
                break;
        }

        nBeginGradientColorButton.Color = m_FillEffect.BeginColor;
        nEndGradientColorButton.Color = m_FillEffect.EndColor;
        nGradientImageSelector1.BeginColor = m_FillEffect.BeginColor;
        nGradientImageSelector1.EndColor = m_FillEffect.EndColor;
        // The variant's integer value is used as the panel index. It is set after the colors so
        // the selected panel is drawn with them.
        nGradientImageSelector1.SelectedPanelIndex = (int)m_FillEffect.GradientVariant;

        //
        // Image panel
        //
        nFileImageSelector1.SelectedImageFile = m_FillEffect.ImageFileName;
        nFileImageSelector1.RearrangePanels();
        // Called directly to fill the file name, alias and gallery controls and enable or disable
        // them for the current selection.
        nFileImageSelector1_SelectedItemChanged(null, null);

        //
        // Pattern
        //
        nBeginPatternColorButton.Color = m_FillEffect.BeginColor;
        nEndPatternColorButton.Color = m_FillEffect.EndColor;
        nPatternImageSelector1.BeginColor = m_FillEffect.BeginColor;
        nPatternImageSelector1.EndColor = m_FillEffect.EndColor;
        // Pattern panels are indexed by HatchStyle value, so the selected panel index and the fill
        // effect's HatchStyle stay interchangeable.
        nPatternImageSelector1.SelectedPanelIndex = (int)m_FillEffect.HatchStyle;
        PatternNameLabel.Text = GetPatternName(m_FillEffect.HatchStyle);

        // Index 0, "Custom", selects the user's gradients. Every later entry is mapped by position
        // to AdvancedGradientScheme (index − 1), so this list must follow that enum's order.
        var nModels = new[]
        {
            "Custom",
            "WhiteOnBlack",
            "WhiteOnRed",
            "WhiteOnGreen",
            "WhiteOnBlue",
            "Red",
            "Green",
            "Blue",
            "Sunset",
            "NightFall1",
            "NightFall2",
            "Ocean1",
            "Ocean2",
            "Ocean3",
            "Ocean4",
            "CalmWater1",
            "CalmWater2",
            "Desert1",
            "Desert2",
            "Fire1",
            "Fire2",
            "Fog1",
            "Fog2",
            "Mahogany1",
            "Mahogany2"
        };

        for (var i = 0; i < nModels.Length; i++)
        {
            PredefinedAGComboBox.Items.Add(nModels[i]);
        }

        PredefinedAGComboBox.SelectedIndex = 0;
        // Called explicitly so the custom list is loaded even if setting the index raised no
        // event.
        PredefinedAGComboBox_SelectedIndexChanged(null, null);

        nAdvancedGradientSelector1.SelectedAdvancedGradientDescription = m_FillEffect.AdvancedGradient;
        nAdvancedGradientSelector1_SelectedItemChanged(null, null);

        // Captures the fill effect's type-dependent settings as loaded. UpdateFillEffectProperties
        // later reapplies this object.
        m_FillEffectTypeDependentState = new NFillEffectTypeDependentState();
        m_FillEffectTypeDependentState.InitFromFillEffect(m_FillEffect);

        // In the designer the fill effect's type is not pushed into the tab control or preview.
        if (!DesignMode)
        {
            fillEffectType.SelectedIndex = (int)m_FillEffect.Type;
            fillEffectType_SelectedIndexChanged(null, null);
        }
    }

    /// <summary>
    /// Clamps the value to 0..100, so 105 shows "100%" and sets 100 percent. The fill effect is
    /// updated immediately. The preview's alpha is updated only when it holds exactly one panel,
    /// which is what SetActivePreviewPanel leaves after it has run.
    /// </summary>
    private void TransparencyScrollBar_Scroll(object sender, ScrollEventArgs e)
    {
        var i = TransparencyScrollBar.Value;
        if (i < 0)
        {
            i = 0;
        }

        if (i > 100)
        {
            i = 100;
        }

        TransparencyPercentLabel.Text = Convert.ToString(i) + "%";
        m_FillEffect.SetTransparencyPercent(i);
        if (nPreviewImageSelector1.Panels.Count == 1)
        {
            ((NBasePanel)nPreviewImageSelector1.Panels[0]).SetAlpha(ZenlaRen.Utility.NSystem.TransparencyToAlpha(i));
            nPreviewImageSelector1.SmartInvalidate();
        }
    }

    /// <summary>
    /// Opens the standard color dialog on the current color. Only OK changes the fill effect, the
    /// picker and the preview; Cancel leaves all three as they were.
    /// </summary>
    private void ChooseColorButton_Click(object sender, EventArgs e)
    {
        var cd = new ColorDialog
        {
            Color = m_FillEffect.Color,
            SolidColorOnly = false
        };

        if (cd.ShowDialog() == DialogResult.OK)
        {
            m_FillEffect.Color = cd.Color;
            nColorPicker1.UpdateColor(cd.Color, true);
            var oColorPanel = new NColorPanel(null, cd.Color, 0);
            SetActivePreviewPanel(oColorPanel);
        }
    }

    /// <summary>
    /// Only indexes 0 to fetAdvancedGradient change the fill type; -1 or a larger index keeps the
    /// previous type. The preview then shows the selected panel from that type's selector, or the
    /// blank control-colored panel if nothing is selected there.
    /// </summary>
    private void fillEffectType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (fillEffectType.SelectedIndex <= (int)FillEffectType.fetAdvancedGradient
            && fillEffectType.SelectedIndex >= 0)
        {
            m_FillEffect.Type = (FillEffectType)fillEffectType.SelectedIndex;
        }

        switch (m_FillEffect.Type)
        {
            case FillEffectType.fetSolidColor:
                SetActivePreviewPanel(new NColorPanel(null, m_FillEffect.Color, 0));
                break;
            case FillEffectType.fetGradient:
                SetActivePreviewPanel(nGradientImageSelector1.SelectedPanel);
                break;
            case FillEffectType.fetBitmap:
                SetActivePreviewPanel(nFileImageSelector1.SelectedPanel);
                break;
            case FillEffectType.fetPattern:
                SetActivePreviewPanel(nPatternImageSelector1.SelectedPanel);
                break;
            case FillEffectType.fetAdvancedGradient:
                SetActivePreviewPanel(nAdvancedGradientSelector1.SelectedPanel);
                break;
        }
    }

    /// <summary>
    /// Shared by all six shading radio buttons. Each change raises CheckedChanged on both the
    /// button being cleared and the one being checked, so unchecked senders return at once. The
    /// previous variant index is reused for the new style.
    /// </summary>
    protected void ChangeGradientStyle(object sender, GradientStyle nGradientStyle)
    {
        if (!((RadioButton)sender).Checked)
        {
            return;
        }

        m_FillEffect.GradientStyle = nGradientStyle;

        var nSelectedPanelIndex = nGradientImageSelector1.SelectedPanelIndex;

        nGradientImageSelector1.GradientStyle = nGradientStyle;

        if (nGradientStyle == GradientStyle.gsFromCenter
            && nSelectedPanelIndex > 1)
        {
            // For the from-center style an index above 1 is folded to 0 or 1, for example 3
            // becomes 1 and 2 becomes 0.
            nSelectedPanelIndex %= 2;
        }

        nGradientImageSelector1.SelectedPanelIndex = nSelectedPanelIndex;
        if (nGradientStyle == GradientStyle.gsFromCenter)
        {
            nGradientImageSelector1.Invalidate();
        }
        else
        {
            nGradientImageSelector1.SmartInvalidate();
        }

        // Refreshes the preview and writes the variant for the possibly changed index.
        nGradientImageSelector1_SelectedItemChanged(null, null);
    }

    private void HorizontalRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        ChangeGradientStyle(sender, GradientStyle.gsHorizontal);
    }

    private void VerticalRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        ChangeGradientStyle(sender, GradientStyle.gsVertical);
    }

    private void DiagonalUpRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        ChangeGradientStyle(sender, GradientStyle.gsDiagonalUp);
    }

    private void DiagonalDownRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        ChangeGradientStyle(sender, GradientStyle.gsDiagonalDown);
    }

    private void FromCornerRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        ChangeGradientStyle(sender, GradientStyle.gsFromCorner);
    }

    private void FromCenterRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        ChangeGradientStyle(sender, GradientStyle.gsFromCenter);
    }

    /// <summary>
    /// Rebuilds the preview from the selected variant. The variant is written to the fill effect
    /// only when a panel is selected, so an empty selection keeps the old value.
    /// </summary>
    private void nGradientImageSelector1_SelectedItemChanged(object sender, EventArgs e)
    {
        SetActivePreviewPanel(nGradientImageSelector1.SelectedPanel);

        if (nGradientImageSelector1.SelectedPanel != null)
        {
            m_FillEffect.GradientVariant = (GradientVariant)nGradientImageSelector1.SelectedPanelIndex;
        }
    }

    /// <summary>
    /// Changes only the selector's colors and the preview. The gradient begin/end colors reach
    /// m_FillEffect only in UpdateFillEffectProperties.
    /// </summary>
    private void nBeginGradientColorButton_ColorChanged(object sender, EventArgs e)
    {
        nGradientImageSelector1.BeginColor = nBeginGradientColorButton.Color;
        nGradientImageSelector1_SelectedItemChanged(null, null);
        nGradientImageSelector1.SmartInvalidate();
    }

    private void nEndGradientColorButton_ColorChanged(object sender, EventArgs e)
    {
        nGradientImageSelector1.EndColor = nEndGradientColorButton.Color;
        nGradientImageSelector1_SelectedItemChanged(null, null);
        nGradientImageSelector1.SmartInvalidate();
    }

    /// <summary>
    /// Recolors every pattern panel. Invalidation is locked while both colors are set and released
    /// before the single SmartInvalidate, then the preview is rebuilt from the recolored selection.
    /// The fill effect's colors are not changed here.
    /// </summary>
    private void UpdatePattern(Color beginColor, Color endColor)
    {
        nPatternImageSelector1.LockInvalidate = true;

        nPatternImageSelector1.BeginColor = beginColor;
        nPatternImageSelector1.EndColor = endColor;

        nPatternImageSelector1.LockInvalidate = false;
        nPatternImageSelector1.SmartInvalidate();

        SetActivePreviewPanel(nPatternImageSelector1.SelectedPanel);
    }

    private void nBeginPatternColorButton_ColorChanged(object sender, EventArgs e)
    {
        UpdatePattern(nBeginPatternColorButton.Color, nEndPatternColorButton.Color);
    }

    private void nEndPatternColorButton_ColorChanged(object sender, EventArgs e)
    {
        UpdatePattern(nBeginPatternColorButton.Color, nEndPatternColorButton.Color);
    }

    /// <summary>
    /// SelectedPanelIndex is -1 when nothing is selected. In that case the label, preview and fill
    /// effect HatchStyle are all left unchanged.
    /// </summary>
    private void nPatternImageSelector1_SelectedItemChanged(object sender, EventArgs e)
    {
        var nPatternStyle = (HatchStyle)nPatternImageSelector1.SelectedPanelIndex;
        if ((int)nPatternStyle != -1)
        {
            PatternNameLabel.Text = GetPatternName(nPatternStyle);
            SetActivePreviewPanel(nPatternImageSelector1.SelectedPanel);
            m_FillEffect.HatchStyle = nPatternStyle;
        }
    }

    /// <summary>
    /// Returns display text for a hatch style. The table is built on the first call, sized by the
    /// largest HatchStyle value plus one so every value is a valid index. Values without an
    /// assigned entry return null.
    /// </summary>
    private string GetPatternName(HatchStyle hatchStyle)
    {
        if (m_mapHatchStyleToName == null)
        {
            var nMaxValue = 0;
            var nValues = Enum.GetValues(typeof(HatchStyle));
            for (var i = 0; i < nValues.Length; i++)
            {
                if (nMaxValue < (int)nValues.GetValue(i))
                {
                    nMaxValue = (int)nValues.GetValue(i);
                }
            }

            m_mapHatchStyleToName = new string[nMaxValue + 1];
            //
            // Map [HatchStyle,name]
            //
            m_mapHatchStyleToName[(int)HatchStyle.Percent05] = "5%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent10] = "10%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent20] = "20%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent25] = "25%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent30] = "30%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent40] = "40%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent50] = "50%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent60] = "60%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent70] = "70%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent75] = "75%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent80] = "80%";
            m_mapHatchStyleToName[(int)HatchStyle.Percent90] = "90%";
            m_mapHatchStyleToName[(int)HatchStyle.LightDownwardDiagonal] = "Light Downward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.LightUpwardDiagonal] = "Light Upward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.DarkDownwardDiagonal] = "Dark Downward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.DarkUpwardDiagonal] = "Dark Upward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.WideDownwardDiagonal] = "Wide Downward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.WideUpwardDiagonal] = "Wide Upward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.LightVertical] = "Light Vertical";
            m_mapHatchStyleToName[(int)HatchStyle.LightHorizontal] = "Light Horizontal";
            m_mapHatchStyleToName[(int)HatchStyle.NarrowVertical] = "Narrow Vertical";
            m_mapHatchStyleToName[(int)HatchStyle.NarrowHorizontal] = "Narrow Horizontal";
            m_mapHatchStyleToName[(int)HatchStyle.DarkVertical] = "Dark Vertical";
            m_mapHatchStyleToName[(int)HatchStyle.DarkHorizontal] = "Dark Horizontal";
            m_mapHatchStyleToName[(int)HatchStyle.DashedDownwardDiagonal] = "Dashed Downward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.DashedUpwardDiagonal] = "Dashed Upward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.DashedHorizontal] = "Dashed Horizontal";
            m_mapHatchStyleToName[(int)HatchStyle.DashedVertical] = "Dashed Vertical";
            m_mapHatchStyleToName[(int)HatchStyle.SmallConfetti] = "Small Confetti";
            m_mapHatchStyleToName[(int)HatchStyle.LargeConfetti] = "Large Confetti";
            m_mapHatchStyleToName[(int)HatchStyle.ZigZag] = "Zig Zag";
            m_mapHatchStyleToName[(int)HatchStyle.Wave] = "Wave";
            m_mapHatchStyleToName[(int)HatchStyle.DiagonalBrick] = "Diagonal Brick";
            m_mapHatchStyleToName[(int)HatchStyle.HorizontalBrick] = "Horizontal Brick";
            m_mapHatchStyleToName[(int)HatchStyle.Weave] = "Weave";
            m_mapHatchStyleToName[(int)HatchStyle.Plaid] = "Plaid";
            m_mapHatchStyleToName[(int)HatchStyle.Divot] = "Divot";
            m_mapHatchStyleToName[(int)HatchStyle.DottedGrid] = "Dotted Grid";
            m_mapHatchStyleToName[(int)HatchStyle.DottedDiamond] = "Dotted Diamond";
            m_mapHatchStyleToName[(int)HatchStyle.Shingle] = "Shingle";
            m_mapHatchStyleToName[(int)HatchStyle.Trellis] = "Trellis";
            m_mapHatchStyleToName[(int)HatchStyle.Sphere] = "Sphere";
            m_mapHatchStyleToName[(int)HatchStyle.SmallGrid] = "Small Grid";
            m_mapHatchStyleToName[(int)HatchStyle.LargeGrid] = "Large Grid";
            m_mapHatchStyleToName[(int)HatchStyle.SmallCheckerBoard] = "Small Checker Board";
            m_mapHatchStyleToName[(int)HatchStyle.LargeCheckerBoard] = "Large Checker Board";
            m_mapHatchStyleToName[(int)HatchStyle.OutlinedDiamond] = "Outlined Diamond";
            m_mapHatchStyleToName[(int)HatchStyle.SolidDiamond] = "Solid Diamond";
            m_mapHatchStyleToName[(int)HatchStyle.Vertical] = "Vertical";
            m_mapHatchStyleToName[(int)HatchStyle.Horizontal] = "Horizontal";
            m_mapHatchStyleToName[(int)HatchStyle.ForwardDiagonal] = "Forward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.BackwardDiagonal] = "Backward Diagonal";
            m_mapHatchStyleToName[(int)HatchStyle.DiagonalCross] = "Diagonal Cross";
        }

        return m_mapHatchStyleToName[(int)hatchStyle];
    }

    /// <summary>
    /// Lets the user pick an image file and adds it to the image selector as a new panel with an
    /// empty alias. The handler is then called directly so the text boxes, buttons and preview
    /// follow the selector's selection.
    /// </summary>
    private void SelectImageButton_Click(object sender, EventArgs e)
    {
        var od = new OpenFileDialog();
        od.Filter =
            @"Image Files |*.bmp; *.jpg; *.png; *.gif; *.wmf; *.tif"
            + @"|Bitmap Files (*.bmp)|*.bmp"
            + @"|JPEG Files (*.jpg)|*.jpg"
            + @"|Tiff Files (*.tif)|*.tif"
            + @"|Targa Files (*.tga)|*.tga"
            + @"|Windows Metafiles (*.wmf)|*.wmf"
            + @"|Gif Files (.gif)|*.gif"
            + @"|PNG Files (.png)|*.png"
            + @"|All Files (*.*)|*.*";

        if (od.ShowDialog() == DialogResult.OK)
        {
            nFileImageSelector1.AddPanel(new NImagePanel(
                nFileImageSelector1,
                4,
                od.FileName,
                "",
                true));
            nFileImageSelector1_SelectedItemChanged(null, null);
        }
    }

    /// <summary>
    /// Toggles the file name, alias, gallery and all three toolbar buttons together. Zoom buttons
    /// are set to the same flag here; ImageManagerToolBar_ButtonClick recomputes them from the
    /// scrollable host after each zoom.
    /// </summary>
    private void EnableFileControls(bool bEnable)
    {
        ImageFileNameTextBox.Enabled = bEnable;
        AliasTextBox.Enabled = bEnable;
        StoreInGalleryCheckBox.Enabled = bEnable;

        DeleteImageButton.Enabled = bEnable;
        ZoomInButton.Enabled = bEnable;
        ZoomOutButton.Enabled = bEnable;
    }

    /// <summary>
    /// Syncs the image controls with the selected panel. Setting AliasTextBox.Text and the check
    /// box raises their change handlers. With a panel selected, those handlers write the panel's
    /// own values back into it; with none selected, they return without writing.
    /// </summary>
    private void nFileImageSelector1_SelectedItemChanged(object sender, EventArgs e)
    {
        var np = (NImagePanel)nFileImageSelector1.SelectedPanel;
        if (np == null)
        {
            ImageFileNameTextBox.Text = "";
            AliasTextBox.Text = "";
            StoreInGalleryCheckBox.Checked = false;
            EnableFileControls(false);
        }
        else
        {
            EnableFileControls(true);
            ImageFileNameTextBox.Text = np.FileName;
            AliasTextBox.Text = np.Alias;
            StoreInGalleryCheckBox.Checked = np.StoreInGallery;
        }

        SetActivePreviewPanel(np);
    }

    /// <summary>
    /// The alias is written to the selected panel on every keystroke; there is no separate commit
    /// step.
    /// </summary>
    private void AliasTextBox_TextChanged(object sender, EventArgs e)
    {
        var np = (NImagePanel)nFileImageSelector1.SelectedPanel;
        if (np == null)
        {
            return;
        }

        np.Alias = AliasTextBox.Text;
    }

    /// <summary>
    /// After a zoom, each zoom button is re-enabled only if the host can zoom further that way.
    /// Delete removes the selected panel only when one is selected (index not -1).
    /// </summary>
    private void ImageManagerToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        if (e.Button == ZoomInButton)
        {
            nScollableImageSelector1.ZoomIn();
            ZoomInButton.Enabled = nScollableImageSelector1.CanZoomIn();
            ZoomOutButton.Enabled = nScollableImageSelector1.CanZoomOut();
        }

        if (e.Button == ZoomOutButton)
        {
            nScollableImageSelector1.ZoomOut();
            ZoomInButton.Enabled = nScollableImageSelector1.CanZoomIn();
            ZoomOutButton.Enabled = nScollableImageSelector1.CanZoomOut();
        }

        if (e.Button == DeleteImageButton)
        {
            var nIndex = nFileImageSelector1.SelectedPanelIndex;
            if (nIndex != -1)
            {
                nFileImageSelector1.DeletePanel(nIndex);
            }
        }
    }

    private void StoreInGalleryCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        var np = (NImagePanel)nFileImageSelector1.SelectedPanel;
        if (np != null)
        {
            np.StoreInGallery = StoreInGalleryCheckBox.Checked;
        }
    }

    /// <summary>
    /// Edit, delete and alias are enabled only for a selected panel in the Custom list (combo index
    /// 0). Because &amp;&amp; binds tighter than ||, Add to Custom is enabled for a selected
    /// predefined gradient, or always on the Custom list. For example, index 3 with no selection
    /// disables it, while index 0 with no selection enables it.
    /// </summary>
    private void UpdateAGButtons()
    {
        var bEnableButtons = nAdvancedGradientSelector1.SelectedPanel != null;
        AGEditToolBarButton.Enabled = bEnableButtons && PredefinedAGComboBox.SelectedIndex == 0;
        AGDeleteToolBarButton.Enabled = bEnableButtons && PredefinedAGComboBox.SelectedIndex == 0;
        AGAliasTextBox.Enabled = bEnableButtons && PredefinedAGComboBox.SelectedIndex == 0;
        // Clearing the text raises AGAliasTextBox_TextChanged, which copies the empty text into
        // the selected panel's Alias if a panel is selected.
        if (!AGAliasTextBox.Enabled)
        {
            AGAliasTextBox.Text = "";
        }

        AGZoomInToolBarButton.Enabled = bEnableButtons && nScollableImageSelector2.CanZoomIn();
        AGZoomOutToolBarButton.Enabled = bEnableButtons && nScollableImageSelector2.CanZoomOut();
        AGAddToCustomToolBarButton.Enabled = bEnableButtons && PredefinedAGComboBox.SelectedIndex != 0
                                                            || PredefinedAGComboBox.SelectedIndex == 0;
    }

    /// <summary>
    /// Writes the selected gradient into the fill effect and shows its alias. Setting the alias
    /// text raises TextChanged, which writes the same alias back to the panel. UpdateAGButtons runs
    /// last and may disable and clear the alias box again when a predefined list is shown.
    /// </summary>
    private void nAdvancedGradientSelector1_SelectedItemChanged(object sender, EventArgs e)
    {
        var np = (NAdvancedGradientPanel)nAdvancedGradientSelector1.SelectedPanel;
        if (np != null)
        {
            m_FillEffect.AdvancedGradient = np.AdvancedGradientDescription;
            AGAliasTextBox.Enabled = true;
            AGAliasTextBox.Text = np.Alias;
        }
        else
        {
            AGAliasTextBox.Enabled = false;
            AGAliasTextBox.Text = "";
        }

        SetActivePreviewPanel(nAdvancedGradientSelector1.SelectedPanel);
        UpdateAGButtons();
    }

    /// <summary>
    /// Handles all five advanced-gradient toolbar buttons, then always refreshes their enabled
    /// state.
    /// </summary>
    private void AGManagerToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        if (e.Button == AGZoomInToolBarButton)
        {
            nScollableImageSelector2.ZoomIn();
        }

        if (e.Button == AGZoomOutToolBarButton)
        {
            nScollableImageSelector2.ZoomOut();
        }

        if (e.Button == AGDeleteToolBarButton)
        {
            var nIndex = nAdvancedGradientSelector1.SelectedPanelIndex;
            if (nIndex != -1)
            {
                // The same index is removed from the displayed panels and from
                // CustomAdvancedGradients. This keeps the two in step only while the Custom list
                // is shown, which is the only case where UpdateAGButtons enables Delete.
                nAdvancedGradientSelector1.DeletePanel(nIndex);
                nAdvancedGradientSelector1.CustomAdvancedGradients.RemoveAt(nIndex);
            }
        }

        if (e.Button == AGAddToCustomToolBarButton)
        {
            // From a predefined list, the selected gradient is wrapped in a new panel added to
            // CustomAdvancedGradients only, so it appears once the Custom list is reloaded. On the
            // Custom list, a blank gradient is added to both lists and selected as the last panel.
            if (PredefinedAGComboBox.SelectedIndex != 0)
            {
                //
                // We add a custom panel
                //
                var np = (NAdvancedGradientPanel)nAdvancedGradientSelector1.SelectedPanel;
                if (np != null)
                {
                    var npCustom = new NAdvancedGradientPanel(nAdvancedGradientSelector1, 4,
                        np.AdvancedGradientDescription);
                    npCustom.StoreInGallery = true;
                    nAdvancedGradientSelector1.CustomAdvancedGradients.Add(npCustom);
                }
            }
            else
            {
                //
                // We add a new custom panel
                //
                var npCustom = new NAdvancedGradientPanel(nAdvancedGradientSelector1, 4, new NAdvancedGradientFill());
                npCustom.StoreInGallery = true;
                nAdvancedGradientSelector1.CustomAdvancedGradients.Add(npCustom);
                nAdvancedGradientSelector1.Panels.Add(npCustom);
                nAdvancedGradientSelector1.RearrangePanels();
                nAdvancedGradientSelector1.SelectedPanelIndex = nAdvancedGradientSelector1.Panels.Count - 1;
                nAdvancedGradientSelector1_SelectedItemChanged(null, null);
                nAdvancedGradientSelector1.SmartInvalidate();
            }
        }

        if (e.Button == AGEditToolBarButton)
        {
            var form = new NAdvancedGradientEditor();

            var np = (NAdvancedGradientPanel)nAdvancedGradientSelector1.SelectedPanel;

            // The editor works on a clone, so Cancel leaves the panel's gradient untouched. np
            // must be non-null here; Edit is enabled only when a panel is selected.
            form.AdvancedGradientDescription = (NAdvancedGradientFill)np.AdvancedGradientDescription.Clone();
            form.StartPosition = FormStartPosition.CenterParent;
            form.Alias = np.Alias;
            form.StoreInGallery = np.StoreInGallery;

            if (form.ShowDialog() == DialogResult.OK)
            {
                //
                // The user has pressed the OK button, so we should apply the
                // gradient changes to the selected panel
                //
                np.AdvancedGradientDescription = form.AdvancedGradientDescription;
                np.Alias = form.Alias;
                np.StoreInGallery = form.StoreInGallery;
                // The panel is reset with Clear after its description changes, then the preview
                // and the fill effect are refreshed from it.
                np.Clear();
                AGAliasTextBox.Text = form.Alias;
                nAdvancedGradientSelector1_SelectedItemChanged(null, null);
                nAdvancedGradientSelector1.SmartInvalidate();
            }
        }

        UpdateAGButtons();
    }

    /// <summary>
    /// Commits the controls into the fill effect and refreshes the type-dependent state from it
    /// before the form opens, so the form starts from current values. The form edits a copy. On OK
    /// that copy replaces the state and is applied to the fill effect; on Cancel the fill effect
    /// keeps the committed values.
    /// </summary>
    private void AdvancedButton_Click(object sender, EventArgs e)
    {
        var form = new NAdvancedFillEffectPropsForm();
        UpdateFillEffectProperties();
        //
        // Update the FillEffectTypeDependentState object from the fill
        // effect.. Note that this is necessary since UpdateFillEffectProperties
        // doesn't update it. It only updates the fill effect
        //
        m_FillEffectTypeDependentState.InitFromFillEffect(m_FillEffect);

        form.m_FETypeDependentState = m_FillEffectTypeDependentState.Copy();
        form.StartPosition = FormStartPosition.CenterParent;

        if (form.ShowDialog() == DialogResult.OK)
        {
            //
            // The user has pressed OK so we should apply the changes..
            //
            m_FillEffectTypeDependentState = form.m_FETypeDependentState.Copy();
            //
            // Update the fill effect
            //
            m_FillEffectTypeDependentState.ApplyToFillEffect(m_FillEffect);
        }
    }

    /// <summary>
    /// The alias is written to the selected advanced gradient panel as it is typed.
    /// </summary>
    private void AGAliasTextBox_TextChanged(object sender, EventArgs e)
    {
        var np = (NAdvancedGradientPanel)nAdvancedGradientSelector1.SelectedPanel;
        if (np != null)
        {
            np.Alias = AGAliasTextBox.Text;
        }
    }

    /// <summary>
    /// Every color change in the picker is written into the fill effect immediately and shown in
    /// the preview.
    /// </summary>
    private void nColorPicker1_ColorChanged(object sender, EventArgs e)
    {
        m_FillEffect.Color = nColorPicker1.Color;
        var oColorPanel = new NColorPanel(nPreviewImageSelector1, nColorPicker1.Color, 0);
        SetActivePreviewPanel(oColorPanel);
    }

    /// <summary>
    /// Hands the fill effect's filter collection to the form. On OK an empty result is stored as
    /// null rather than as an empty collection; Cancel leaves the fill effect's reference as it
    /// was.
    /// </summary>
    private void ImageFiltersButton_Click(object sender, EventArgs e)
    {
        var form = new NFillEffectFiltersForm();

        form.m_FiltersCollection = m_FillEffect.m_ImageFiltersCollection;
        form.StartPosition = FormStartPosition.CenterParent;

        if (form.ShowDialog() == DialogResult.OK)
        {
            if (form.m_FiltersCollection.Count == 0)
            {
                m_FillEffect.m_ImageFiltersCollection = null;
                return;
            }

            m_FillEffect.m_ImageFiltersCollection = form.m_FiltersCollection;
        }
    }
}
