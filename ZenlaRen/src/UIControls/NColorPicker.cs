/*
 * Provides a color chooser with three tabs: a custom page (a grid of color panels, red/green/blue
 * bars, up/down boxes and an HTML label), a web color list and a system color list. Each user edit
 * ends in UpdateColor, which stores the color, copies its R, G and B into the bars and up/down
 * boxes, refreshes the HTML text and then raises ColorChanged. The m_bUpdating flag is set while
 * those controls are written, so that their own change handlers return early instead of calling
 * UpdateColor again. InitColor syncs the same controls and chooses the tab to show, but does not
 * call OnColorChanged itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using ZenlaRen.Utility;
using ZenlaRen.UIControls.TabControl;
using ZenlaRen.UIControls.ListBoxes;
using ZenlaRen.UIControls.PanelBar;

namespace ZenlaRen.UIControls
{
	/// <summary>
	/// Summary description for NColorPicker.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItem(false)]
	public class NColorPicker : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Selected color
		/// </summary>
		internal Color m_Color;
		/// <summary>
		/// Flag that notes that we are currently updating the governing controls.
		/// </summary>
		internal bool m_bUpdating;

		#region Member Controls.
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label htmlValue;
		private NTabControl tabControl1;
		private NTabPage tabPage1;
		private NTabPage tabPage2;
		private NColorListBox webColors;
		private NColorListBox sysColors;
		private NColorBandItemSelector colorBand;
		private NTabPage tabPage3;
		private CheckBox sorted;
		/// <summary>
		/// The three bars and the three up/down boxes show the same R, G and B values; UpdateColor
		/// writes to both sets so they stay equal.
		/// </summary>
		private NColorBar red;
		private NColorBar green;
		private NColorBar blue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown blueUpDown;
		private System.Windows.Forms.NumericUpDown greenUpDown;
		private System.Windows.Forms.NumericUpDown redUpDown;
		#endregion
		
		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NColorPicker()
		{
			// Standard init
			InitializeComponent();
		}
		#endregion
		#region Events
		/// <summary>
		/// Occurs when the selected color changed.
		/// </summary>
		public event EventHandler ColorChanged;
		#endregion
		#region Public Methods
		/// <summary>
		/// Sets an initial color, and updates the controls to reflect that color.
		/// </summary>
		/// <param name="c">
		/// The color.
		/// </param>
		public void InitColor(Color c)
		{
			// Rebuilding from the ARGB parts stores a plain color, without any known-color name
			// that c may carry.
			this.m_Color = Color.FromArgb(c.A, c.R, c.G, c.B);
			
			//
			// Update the governing controls to display this color.
			//
			m_bUpdating = true;

			// Byte components are always within the bar's 0..255 range, and the bar's Value setter
			// only moves the thumb and repaints; it does not raise ValueChanged.
			this.red.Value = c.R;
			this.green.Value = c.G;
			this.blue.Value = c.B;

			// Any ValueChanged that this raises reaches redUpDown_ValueChanged, which returns
			// early while m_bUpdating is set.
			this.redUpDown.Text = this.red.Value.ToString();
			this.greenUpDown.Text = this.green.Value.ToString();
			this.blueUpDown.Text = this.blue.Value.ToString();

			// Check if it was a web color
			if (this.webColors.SetSelectedColor(c))
				this.tabControl1.SelectedTab = this.tabPage2;

			// Otherwise check if it was a system color
			else if (this.sysColors.SetSelectedColor(c))
				this.tabControl1.SelectedTab = this.tabPage3;

			// If not, we must check the color band panels
			else
			{
				// Neither list matched, so the custom page is shown and the panel grid is asked to
				// select the color.
				this.tabControl1.SelectedTab = this.tabPage1;
				this.colorBand.SetSelectedColor(c);
			}

			this.m_bUpdating = false;

			// The rebuilt color carries no name, so ToHtml gives hex text; for example, (255, 128,
			// 0) becomes "#FF8000".
			this.htmlValue.Text = ColorTranslator.ToHtml(Color.FromArgb(c.A, c.R, c.G, c.B));
		}

		/// <summary>
		/// Updates the controls to display the given color.
		/// </summary>
		/// <param name="c">
		/// Color to display.
		/// </param>
		/// <param name="updateListbox">
		/// Flag that governs whether or not a corresponding web color item is selected.
		/// </param>
		public void UpdateColor(Color c, bool updateListbox)
		{
			this.m_Color = Color.FromArgb(c.A, c.R, c.G, c.B);
			
			//
			// Update the governing controls.
			//
			m_bUpdating = true;

			this.red.Value = c.R;
			this.green.Value = c.G;
			this.blue.Value = c.B;

			this.redUpDown.Text = this.red.Value.ToString();
			this.greenUpDown.Text = this.green.Value.ToString();
			this.blueUpDown.Text = this.blue.Value.ToString();

			// Check if it was a web color
			if (updateListbox)
				this.webColors.SetSelectedColor(c);

			// The flag must be cleared before OnColorChanged, which returns without raising the
			// event while it is set.
			m_bUpdating = false;

			this.htmlValue.Text = ColorTranslator.ToHtml(Color.FromArgb(c.A, c.R, c.G, c.B));

			this.OnColorChanged();
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// Fires the ColorChanged event.
		/// </summary>
		protected void OnColorChanged()
		{
			// This suppresses the event for changes made while the controls are being synced.
			if (this.m_bUpdating)
				return;

			if (this.ColorChanged != null)
				this.ColorChanged(
					this,
					new EventArgs()
					);
		}
		#endregion
		#region Overrides
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Check the sorted checkbox.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// The checkbox starts unchecked, so setting it here raises CheckedChanged, and the web
			// list is shown sorted once loaded.
			this.sorted.Checked = true;
		}
		#endregion
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.htmlValue = new System.Windows.Forms.Label();
			this.tabControl1 = new ZenlaRen.UIControls.TabControl.NTabControl();
			this.tabPage1 = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.label4 = new System.Windows.Forms.Label();
			this.blueUpDown = new System.Windows.Forms.NumericUpDown();
			this.greenUpDown = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.redUpDown = new System.Windows.Forms.NumericUpDown();
			this.blue = new ZenlaRen.UIControls.NColorBar();
			this.green = new ZenlaRen.UIControls.NColorBar();
			this.red = new ZenlaRen.UIControls.NColorBar();
			this.colorBand = new ZenlaRen.UIControls.PanelBar.NColorBandItemSelector();
			this.tabPage2 = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.webColors = new ZenlaRen.UIControls.ListBoxes.NColorListBox();
			this.sorted = new System.Windows.Forms.CheckBox();
			this.tabPage3 = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.sysColors = new ZenlaRen.UIControls.ListBoxes.NColorListBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.blueUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.greenUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.redUpDown)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// htmlValue
			// 
			this.htmlValue.Location = new System.Drawing.Point(56, 208);
			this.htmlValue.Name = "htmlValue";
			this.htmlValue.Size = new System.Drawing.Size(64, 16);
			this.htmlValue.TabIndex = 20;
			this.htmlValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.HasArrows = false;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.SelectedTab = this.tabPage1;
			this.tabControl1.Size = new System.Drawing.Size(310, 256);
			this.tabControl1.TabHeight = 20;
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Caption = "Custom";
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.blueUpDown);
			this.tabPage1.Controls.Add(this.greenUpDown);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.redUpDown);
			this.tabPage1.Controls.Add(this.blue);
			this.tabPage1.Controls.Add(this.green);
			this.tabPage1.Controls.Add(this.red);
			this.tabPage1.Controls.Add(this.colorBand);
			this.tabPage1.Controls.Add(this.htmlValue);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 208);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 16);
			this.label4.TabIndex = 31;
			this.label4.Text = "HTML:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// blueUpDown
			// 
			this.blueUpDown.Location = new System.Drawing.Point(56, 176);
			this.blueUpDown.Maximum = new System.Decimal(new int[] {
																	   255,
																	   0,
																	   0,
																	   0});
			this.blueUpDown.Name = "blueUpDown";
			this.blueUpDown.Size = new System.Drawing.Size(64, 20);
			this.blueUpDown.TabIndex = 30;
			this.blueUpDown.ValueChanged += new System.EventHandler(this.redUpDown_ValueChanged);
			// 
			// greenUpDown
			// 
			this.greenUpDown.Location = new System.Drawing.Point(56, 144);
			this.greenUpDown.Maximum = new System.Decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.greenUpDown.Name = "greenUpDown";
			this.greenUpDown.Size = new System.Drawing.Size(64, 20);
			this.greenUpDown.TabIndex = 29;
			this.greenUpDown.ValueChanged += new System.EventHandler(this.redUpDown_ValueChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 176);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 16);
			this.label3.TabIndex = 28;
			this.label3.Text = "Blue:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 27;
			this.label2.Text = "Green:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 26;
			this.label1.Text = "Red:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// redUpDown
			// 
			this.redUpDown.Location = new System.Drawing.Point(56, 112);
			this.redUpDown.Maximum = new System.Decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.redUpDown.Name = "redUpDown";
			this.redUpDown.Size = new System.Drawing.Size(64, 20);
			this.redUpDown.TabIndex = 1;
			this.redUpDown.ValueChanged += new System.EventHandler(this.redUpDown_ValueChanged);
			// 
			// blue
			// 
			this.blue.Location = new System.Drawing.Point(128, 176);
			this.blue.Mode = ZenlaRen.UIControls.ColorBarMode.Blue;
			this.blue.Name = "blue";
			this.blue.Size = new System.Drawing.Size(168, 25);
			this.blue.TabIndex = 24;
			this.blue.ValueChanged += new System.EventHandler(this.red_ValueChanged);
			// 
			// green
			// 
			this.green.Location = new System.Drawing.Point(128, 144);
			this.green.Mode = ZenlaRen.UIControls.ColorBarMode.Green;
			this.green.Name = "green";
			this.green.Size = new System.Drawing.Size(168, 25);
			this.green.TabIndex = 23;
			this.green.ValueChanged += new System.EventHandler(this.red_ValueChanged);
			// 
			// red
			// 
			this.red.Location = new System.Drawing.Point(128, 112);
			this.red.Name = "red";
			this.red.Size = new System.Drawing.Size(168, 25);
			this.red.TabIndex = 2;
			this.red.ValueChanged += new System.EventHandler(this.red_ValueChanged);
			// 
			// colorBand
			// 
			this.colorBand.AcceptDeleteButton = false;
			this.colorBand.AcceptEnterKey = false;
			this.colorBand.AllowMultipleSelection = false;
			this.colorBand.Dock = System.Windows.Forms.DockStyle.Top;
			this.colorBand.LayoutStrategy = ZenlaRen.UIControls.PanelBar.LayoutStrategy.HorizontalOverflow;
			this.colorBand.Location = new System.Drawing.Point(0, 0);
			this.colorBand.LockInvalidate = false;
			this.colorBand.MaxColCount = 8;
			this.colorBand.MaxRowCount = 4;
			this.colorBand.Name = "colorBand";
			this.colorBand.PanelDistance = new System.Drawing.Size(1, 2);
			this.colorBand.PanelSize = new System.Drawing.Size(24, 23);
			this.colorBand.RespondToKeyboardEvents = true;
			this.colorBand.RespondToMouseEvents = true;
			this.colorBand.SelectedPanel = null;
			this.colorBand.SelectedPanelIndex = -1;
			this.colorBand.Size = new System.Drawing.Size(305, 104);
			this.colorBand.TabIndex = 0;
			this.colorBand.TabStop = false;
			this.colorBand.SelectedItemChanged += new System.EventHandler(this.colorBand_SelectedItemChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Caption = "Web";
			this.tabPage2.Controls.Add(this.webColors);
			this.tabPage2.Controls.Add(this.sorted);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.TabIndex = 1;
			// 
			// webColors
			// 
			this.webColors.BackColor = System.Drawing.SystemColors.Control;
			this.webColors.ColorType = ColorListBoxType.Web;
			this.webColors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.webColors.HasLeftColumn = false;
			this.webColors.ItemHeight = 17;
			this.webColors.Location = new System.Drawing.Point(0, 0);
			this.webColors.Name = "webColors";
			this.webColors.Size = new System.Drawing.Size(305, 208);
			this.webColors.TabIndex = 0;
			this.webColors.SelectedIndexChanged += new System.EventHandler(this.webColors_SelectedIndexChanged);
			// 
			// sorted
			// 
			this.sorted.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.sorted.Location = new System.Drawing.Point(0, 213);
			this.sorted.Name = "sorted";
			this.sorted.Size = new System.Drawing.Size(305, 16);
			this.sorted.TabIndex = 4;
			this.sorted.Text = "Sort by HSL";
			this.sorted.CheckedChanged += new System.EventHandler(this.sorted_CheckedChanged);
			// 
			// tabPage3
			// 
			this.tabPage3.Caption = "System";
			this.tabPage3.Controls.Add(this.sysColors);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.TabIndex = 2;
			// 
			// sysColors
			// 
			this.sysColors.BackColor = System.Drawing.SystemColors.Control;
			this.sysColors.ColorType = ColorListBoxType.System;
			this.sysColors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sysColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.sysColors.HasLeftColumn = false;
			this.sysColors.ItemHeight = 17;
			this.sysColors.Location = new System.Drawing.Point(0, 0);
			this.sysColors.Name = "sysColors";
			this.sysColors.Size = new System.Drawing.Size(305, 225);
			this.sysColors.TabIndex = 0;
			this.sysColors.SelectedIndexChanged += new System.EventHandler(this.sysColors_SelectedIndexChanged);
			// 
			// NColorPicker
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "NColorPicker";
			this.Size = new System.Drawing.Size(310, 256);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.blueUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.greenUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.redUpDown)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Event handlers
		/// <summary>
		/// Event handler for when the color is changed in the color bars.
		/// </summary>
		private void red_ValueChanged(object sender, System.EventArgs e)
		{
			// The bars' ValueChanged fires only on a mouse drag, but the check stays as a guard
			// during syncing.
			if (this.m_bUpdating)
				return;
			
			// The three-argument FromArgb makes the color opaque. For example, bars at 200, 10 and
			// 0 give ARGB (255, 200, 10, 0), and any earlier alpha is dropped.
			Color c = Color.FromArgb(
				this.red.Value,
				this.green.Value,
				this.blue.Value
				);

			this.UpdateColor(c, false);
		}

		/// <summary>
		/// Event handler for when user selects another color in the web color listbox.
		/// </summary>
		private void webColors_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateColor(this.webColors.GetSelectedColor(), false);
		}

		/// <summary>
		/// Event handler for when user selects another color in the custom color panels.
		/// </summary>
		private void colorBand_SelectedItemChanged(object sender, System.EventArgs e)
		{
			NColorBandItem colorBandItem = this.colorBand.SelectedPanel as NColorBandItem;

			// Reset selection in the system and web color listboxes.
			this.sysColors.SelectedIndex = -1;
			// A panel color may not be in either list, so both selections are cleared first;
			// UpdateColor is then passed true to re-select a matching web color.
			this.webColors.SelectedIndex = -1;

			this.UpdateColor(colorBandItem.m_Color, true);
		}

		/// <summary>
		/// Event handler for when user selects another color in the system color listbox.
		/// </summary>
		private void sysColors_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateColor(this.sysColors.GetSelectedColor(), false);
		}

		/// <summary>
		/// Event handler for when user checks or unchecks the sort web colors checkbox.
		/// </summary>
		private void sorted_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking reloads the list in its initial item order.
			if (this.sorted.Checked)
				this.webColors.SortColors();
			else this.webColors.InitItems();
		}

		/// <summary>
		/// Event handler for when the color is changed in the up/down controls.
		/// </summary>
		private void redUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			if (this.m_bUpdating)
				return;
			
			// The up/down boxes hold decimals limited to 0..255, so the int casts stay within
			// FromArgb's range.
			Color c = Color.FromArgb(
				(int)this.redUpDown.Value,
				(int)this.greenUpDown.Value,
				(int)this.blueUpDown.Value
				);

			this.UpdateColor(c, false);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the selected color.
		/// </summary>
		public Color Color
		{
			// Read-only; the value changes only through InitColor and UpdateColor.
			get {return this.m_Color; }
		}
		#endregion
	}
}
