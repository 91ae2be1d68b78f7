/*
 * Builds a color picker from a tab control with three pages. The custom page gets a color band
 * selector added in the constructor, while the web and system pages hold color list boxes set up
 * by the designer code. The constructor must call InitializeComponent first, because that call
 * creates the tab control and the custom page that the later lines use. Once the tab control's
 * Load event fires, its padding and colors are adjusted again.
 */
namespace ZenlaRen.UIControls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ZenlaRen.UIControls.TabControl;
	using ZenlaRen.UIControls.ListBoxes;
	using ZenlaRen.UIControls.PanelBar;
	using System.Windows.Forms.Design;

	/// <summary>
	/// Color picker with custom, web and system color pages.
	/// </summary>
	[ToolboxItem(false)]
	internal class NInnerColorPicker : System.Windows.Forms.UserControl
	{
		#region Data members
		/// <summary>
		/// The color band selector control class instance.
		/// </summary>
		internal NColorBandItemSelector m_Selector;
		/// <summary>
		/// Represents the tab control.
		/// </summary>
		internal ZenlaRen.UIControls.TabControl.NTabControl tabControl1;
		/// <summary>
		/// Represent the web listbox.
		/// </summary>
		internal ZenlaRen.UIControls.ListBoxes.NColorListBox nColorListBox1;
		/// <summary>
		/// Represents the system listbox control.
		/// </summary>
		internal ZenlaRen.UIControls.ListBoxes.NColorListBox nColorListBox2;
		/// <summary>
		/// Represents the custom page.
		/// </summary>
		internal ZenlaRen.UIControls.TabControl.NTabPage m_CustomPage;
		/// <summary>
		/// Represents the web page.
		/// </summary>
		internal ZenlaRen.UIControls.TabControl.NTabPage m_WebPage;
		/// <summary>
		/// Represents the system page.
		/// </summary>
		internal ZenlaRen.UIControls.TabControl.NTabPage m_SystemPage;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="ZenlaRen.UIControls.NInnerColorPicker"/> class.
		/// </summary>
		internal NInnerColorPicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Items are 20 by 20 and laid out with the HorizontalMaxCol strategy; docking to fill
			// lets the selector cover the whole custom page.
			m_Selector = new NColorBandItemSelector(new Size(20,20),new Size(1,1),LayoutStrategy.HorizontalMaxCol);
			m_Selector.Dock = DockStyle.Fill;
			m_CustomPage.Controls.Add(m_Selector);
			// Padding and color changes are deferred to the tab control's Load event rather than
			// made here.
			tabControl1.Load += new EventHandler(tabControl1_Load);
			tabControl1.m_TabStrip.m_Strip.Selectable = false;
		}
		#endregion

		#region Functions

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when disposing is true; the base call runs in
			// both cases.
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
		private void tabControl1_Load(object sender, EventArgs e)
		{
			tabControl1.DockPadding.Left = 1;
			tabControl1.DockPadding.Right = 1;
			tabControl1.DockPadding.Bottom = 1;
			// Left, Right and Bottom are set to a fixed 1 pixel, but Top is lowered by 3 from its
			// current value.
			tabControl1.DockPadding.Top -= 3;
			tabControl1.m_TabStrip.BackColor = SystemColors.Window;
			tabControl1.TabColor = SystemColors.Window;
			// Both border colors become ControlDarkDark, as in InitializeComponent, so the frame
			// is drawn in one color.
			tabControl1.LightBorder = SystemColors.ControlDarkDark;
			tabControl1.DarkBorder = SystemColors.ControlDarkDark;
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new ZenlaRen.UIControls.TabControl.NTabControl();
			this.m_CustomPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.m_WebPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.nColorListBox1 = new ZenlaRen.UIControls.ListBoxes.NColorListBox();
			this.m_SystemPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.nColorListBox2 = new ZenlaRen.UIControls.ListBoxes.NColorListBox();
			this.tabControl1.SuspendLayout();
			this.m_WebPage.SuspendLayout();
			this.m_SystemPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Border = ZenlaRen.UIControls.Border.None;
			this.tabControl1.Controls.Add(this.m_CustomPage);
			this.tabControl1.Controls.Add(this.m_WebPage);
			this.tabControl1.Controls.Add(this.m_SystemPage);
			this.tabControl1.DarkBorder = System.Drawing.SystemColors.ControlDarkDark;
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.HasArrows = false;
			this.tabControl1.LightBorder = System.Drawing.SystemColors.ControlDarkDark;
			this.tabControl1.Location = new System.Drawing.Point(1, 1);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.SelectedTab = this.m_CustomPage;
			this.tabControl1.Size = new System.Drawing.Size(179, 158);
			this.tabControl1.TabIndex = 0;
			// 
			// m_CustomPage
			// 
			this.m_CustomPage.Caption = "Custom";
			this.m_CustomPage.Name = "m_CustomPage";
			this.m_CustomPage.TabIndex = 2;
			// 
			// m_WebPage
			// 
			this.m_WebPage.Caption = "Web";
			this.m_WebPage.Controls.Add(this.nColorListBox1);
			this.m_WebPage.Name = "m_WebPage";
			this.m_WebPage.TabIndex = 0;
			// 
			// nColorListBox1
			// 
			this.nColorListBox1.BackColor = System.Drawing.SystemColors.Control;
			this.nColorListBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.nColorListBox1.ColorType = ZenlaRen.UIControls.ColorListBoxType.Web;
			this.nColorListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nColorListBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.nColorListBox1.ItemHeight = 17;
			this.nColorListBox1.Location = new System.Drawing.Point(0, 0);
			this.nColorListBox1.Name = "nColorListBox1";
			this.nColorListBox1.Size = new System.Drawing.Size(176, 119);
			this.nColorListBox1.TabIndex = 0;
			this.nColorListBox1.TabStop = false;
			// 
			// m_SystemPage
			// 
			this.m_SystemPage.Caption = "System";
			this.m_SystemPage.Controls.Add(this.nColorListBox2);
			this.m_SystemPage.Name = "m_SystemPage";
			this.m_SystemPage.TabIndex = 1;
			// 
			// nColorListBox2
			// 
			this.nColorListBox2.BackColor = System.Drawing.SystemColors.Control;
			this.nColorListBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.nColorListBox2.ColorType = ZenlaRen.UIControls.ColorListBoxType.System;
			this.nColorListBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nColorListBox2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.nColorListBox2.ItemHeight = 17;
			this.nColorListBox2.Location = new System.Drawing.Point(0, 0);
			this.nColorListBox2.Name = "nColorListBox2";
			this.nColorListBox2.Size = new System.Drawing.Size(176, 119);
			this.nColorListBox2.TabIndex = 0;
			this.nColorListBox2.TabStop = false;
			// 
			// NInnerColorPicker
			// 
			this.Controls.Add(this.tabControl1);
			this.DockPadding.All = 1;
			this.Name = "NInnerColorPicker";
			this.Size = new System.Drawing.Size(181, 160);
			this.tabControl1.ResumeLayout(false);
			this.m_WebPage.ResumeLayout(false);
			this.m_SystemPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
