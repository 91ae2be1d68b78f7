using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ZenlaRen.UIControls.ListBoxes;
using ZenlaRen.UIControls.PanelBar;

namespace ZenlaRen.UIControls.CommandBars
{
	/// <summary>
	/// Represents a popup window for quick color selection.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItem(false)]
	public class NColorPopupWindow : NPopupWindow
	{
		#region Events

		/// <summary>
		/// Occurs when the color is changed.
		/// </summary>
		public event EventHandler ColorChanged;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructs an instance of NColorPopupWindow class.
		/// </summary>
		public NColorPopupWindow() :
			base()
		{
			// Mode starts as MenuItems so the constructor builds the swatch grid; the switch to
			// ColorPicker goes through ColorMode, which replaces the grid with the picker control.
			m_Mode				  =	ColorSelectMode.MenuItems;

			// Both button clicks and swatch clicks update m_Color and then raise ColorChanged.
			ButtonItemClicked += new EventHandler(This_ButtonItemClicked);
			MenuItemClicked   += new EventHandler(This_MenuItemClicked);

			// Set before InitItems, which assigns Button.Text at its end.
			HasButton						= true;
			InitItems();
		}
		#endregion Constructors

		#region Overrides

		/// <summary>
		/// Overrides RecalcSize. Will recalculate size of all Windows depending on the current mode.
		/// </summary>
		/// <returns></returns>
		protected override Size RecalcSize()
		{
			switch(m_Mode)
			{
				case ColorSelectMode.MenuItems:
					return base.RecalcSize();
				case ColorSelectMode.ColorPicker:
					// The picker sits at (1,1), so 2 pixels are added for the border and 29 for
					// the button row (2 above, 25 button, 2 below). For example, a 200x150 picker
					// gives a 202x179 popup with the button at (2,152), 198 wide.
					Size szPopupWindow		  = new Size(m_Picker.Width + 2, 
						                                 m_Picker.Height + 29);
					m_Button.SetBounds(new Rectangle(2, m_Picker.Height + 2, szPopupWindow.Width - 4, 25));
					m_Button.Text			  = "More Colors...";
					return szPopupWindow;
			}

			// Any other mode value falls back to the menu layout.
			return base.RecalcSize();
		}
		#endregion Overrides

		#region Public Methods
		/// <summary>
		/// Called to initialize the mode with the specified color.
		/// </summary>
		/// <param name="colorOrg">Color to initialize this window with.</param>
		public void InitColor(Color colorOrg)
		{
			// The alpha is forced to 255 so a translucent input is handled as opaque.
			Color color				  = Color.FromArgb(255, colorOrg);

			switch(m_Mode)
			{
				case ColorSelectMode.MenuItems:
					foreach(NPopupItem popupItem in MenuItems)
					{
						if(popupItem is NColorPopupItem)
							popupItem.Checked = (popupItem as NColorPopupItem).Color == color;
					}
					break;
				case ColorSelectMode.ColorPicker:
					// An already opaque color is kept as passed, because FromArgb returns an
					// unnamed color; the IsNamedColor and IsSystemColor tests below need the
					// original identity.
					if(colorOrg.A == 255)
						color					= colorOrg;
					// While m_bUpdating is set, the list and selector handlers return early, so
					// the selection made below neither raises ColorChanged nor hides the popup.
					m_bUpdating					= true;

					// Both lists are reset to their first entry; only the list on the chosen tab
					// is then set to the color.
					m_Picker.nColorListBox1.SelectedIndex = 0;
					m_Picker.nColorListBox2.SelectedIndex = 0;

					m_Picker.m_Selector.SetSelectedColor(color);

					// Known non-system colors go to the web tab and system colors to the system
					// tab. Everything else goes to the custom tab.
					if(!color.IsSystemColor && color.IsNamedColor)
					{
						m_Picker.tabControl1.SelectedTab	= m_Picker.m_WebPage;
						m_Picker.nColorListBox1.SetSelectedColor(color);
					}
					else if(color.IsSystemColor)
					{
						m_Picker.tabControl1.SelectedTab	= m_Picker.m_SystemPage;
						m_Picker.nColorListBox2.SetSelectedColor(color);
					}
					else
					{
						m_Picker.tabControl1.SelectedTab	= m_Picker.m_CustomPage;
						m_Picker.m_Selector.SetSelectedColor(color);
					}

					m_bUpdating					= false;
					break;
			}
		}
		#endregion Public Methods

		#region Event Handlers

		/// <summary>
		/// Occurs when the Color has been changed and fires the ColorChanged event.
		/// </summary>
		protected virtual void OnColorChanged()
		{
			// Changes made during InitColor are neither reported nor allowed to close the popup.
			if(m_bUpdating)
				return;

			// The popup is hidden before subscribers run.
			HidePopupWindow();

			if(ColorChanged != null)
				ColorChanged(this, new EventArgs());
		}
		#endregion Event Handlers

		#region Internal Methods

		/// <summary>
		/// Called to initialize the Color Menu Items.
		/// </summary>
		internal void InitItems()
		{
			// set up the first column of menu items
			NColorPopupItem popupItem		= new NColorPopupItem(Color.Black);
			// The grid has eight columns of five swatches, 40 items in all. The first item of
			// every column after the first sets Break.
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.DarkRed);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Red);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Pink);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.MistyRose);
			MenuItems.Add(popupItem);

			// set up the second column of menu items
			popupItem						= new NColorPopupItem(Color.Brown);
			// Break starts a new column at this item.
			popupItem.Break					= true;
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.DarkOrange);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Orange);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Gold);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Tan);
			MenuItems.Add(popupItem);

			// set up the tird column of menu items
			popupItem						= new NColorPopupItem(Color.DarkOliveGreen);
			popupItem.Break					= true;
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Olive);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Lime);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Yellow);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.LightYellow);
			MenuItems.Add(popupItem);

			// set up the fourth column of menu items
			popupItem						= new NColorPopupItem(Color.DarkGreen);
			popupItem.Break					= true;
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Green);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.SeaGreen);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.LawnGreen);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.LightGreen);
			MenuItems.Add(popupItem);

			// set up the fifth column of menu items
			popupItem						= new NColorPopupItem(Color.DarkSlateGray);
			popupItem.Break					= true;
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Teal);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Aqua);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Turquoise);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Aquamarine);
			MenuItems.Add(popupItem);

			// set up the sixth column of menu items
			popupItem						= new NColorPopupItem(Color.DarkBlue);
			popupItem.Break					= true;
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Blue);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.LightBlue);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.SkyBlue);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.PaleTurquoise);
			MenuItems.Add(popupItem);

			// set up the seventh column of menu items
			popupItem						= new NColorPopupItem(Color.Indigo);
			popupItem.Break					= true;
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.SlateGray);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Violet);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Plum);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Lavender);
			MenuItems.Add(popupItem);

			// set up the eighth column of menu items
			popupItem						= new NColorPopupItem(Color.Gray);
			popupItem.Break					= true;
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.DarkGray);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.Silver);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.LightGray);
			MenuItems.Add(popupItem);

			popupItem						= new NColorPopupItem(Color.White);
			MenuItems.Add(popupItem);

			Button.Text						= "More Colors...";
		}

		/// <summary>
		/// Initializes the new selection mode.
		/// </summary>
		internal void InitPicker()
		{
			// The picker is created once and reused across later mode switches.
			if(m_Picker == null)
				m_Picker								= new NInnerColorPicker();

			// Placed inside the 1-pixel border that RecalcSize assumes.
			m_Picker.Location						= new Point(1,1);

			m_Picker.nColorListBox1.m_bHasLeftColumn  = false;
			m_Picker.nColorListBox2.m_bHasLeftColumn  = false;

			// UninitPicker removes these same handlers when the window returns to menu mode.
			m_Picker.nColorListBox1.SelectedIndexChanged += new EventHandler(ColorListBox_SelectedIndexChanged);
			m_Picker.nColorListBox2.SelectedIndexChanged += new EventHandler(ColorListBox_SelectedIndexChanged);
			m_Picker.m_Selector.SelectedItemChanged      += new EventHandler(ColorSelectorItemChanged);

			Controls.Add(m_Picker);

			// In picker mode the swatches are dropped and only the button remains as an item,
			// which is the only item RecalcSize positions in that mode.
			m_arrMenuItems.Clear();

			m_arrMenuItems.Add(m_Button);
		}

		/// <summary>
		/// Uninitializes the color picker.
		/// </summary>
		internal void UninitPicker()
		{
			if(m_Picker == null)
				return;

			// m_Picker itself is kept so a later InitPicker can reuse it.
			Controls.Remove(m_Picker);

			m_Picker.nColorListBox1.SelectedIndexChanged -= new EventHandler(ColorListBox_SelectedIndexChanged);
			m_Picker.nColorListBox2.SelectedIndexChanged -= new EventHandler(ColorListBox_SelectedIndexChanged);
			m_Picker.m_Selector.SelectedItemChanged      -= new EventHandler(ColorSelectorItemChanged);

			// Rebuilds the swatch grid for menu mode.
			InitItems();
		}
		#endregion Internal Methods

		#region Event Delegates

		/// <summary>
		/// Called when the ButtonItem is clicked.
		/// </summary>
		private void This_ButtonItemClicked(object sender, EventArgs e)
		{
			// The dialog opens on the current color; m_Color changes only when the result is OK.
			ColorDialog dlg						= new ColorDialog();
			dlg.FullOpen						= true;
			dlg.ShowHelp						= false;
			dlg.Color							= m_Color;

			if(dlg.ShowDialog() == DialogResult.OK)
			{
				m_Color							= dlg.Color;
				OnColorChanged();
			}
		}

		/// <summary>
		/// Occurs when a menu item is clicked.
		/// </summary>
		private void This_MenuItemClicked(object sender, EventArgs e)
		{
			// A sender that is not an NColorPopupItem yields null here and throws on the next
			// line.
			NColorPopupItem colorMenu			= sender as NColorPopupItem;

			// Clicking the swatch of the current color raises nothing.
			if(m_Color != colorMenu.m_Color)
			{
				m_Color							= colorMenu.m_Color;
				OnColorChanged();
			}
		}

		/// <summary>
		/// Occurs when the inner colo selector's color has changed.
		/// </summary>
		private void ColorSelectorItemChanged(object sender, EventArgs e)
		{
			if(m_bUpdating)
				return;

			// A selected panel that is not an NColorBandItem, or no panel at all, is ignored.
			NColorBandItem colorPanel			= m_Picker.m_Selector.SelectedPanel as NColorBandItem;

			if(colorPanel == null)
				return;

			m_Color				= colorPanel.m_Color;
			OnColorChanged();
		}

		/// <summary>
		/// Occurs when the selected index changes in one of the menu listboxes.
		/// </summary>
		private void ColorListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(m_bUpdating)
				return;

			NColorListBox list				= sender as NColorListBox;

			Color color						= list.GetSelectedColor();

			// Color.Empty and the current color are ignored, so only a real change is reported.
			if(m_Color != color && color != Color.Empty)
			{
				m_Color					= color;
				OnColorChanged();
			}
		}

		/// <summary>
		/// Occurs when the button (More Colors... the link) is clicked.
		/// </summary>
		private void MoreColors_Click(object sender, EventArgs e)
		{
			ColorDialog dlg						= new ColorDialog();
			dlg.Color							= m_Color;
			dlg.FullOpen						= true;
			dlg.ShowHelp						= false;	

			HidePopupWindow();

			if(dlg.ShowDialog() == DialogResult.OK)
			{
				if(m_Color == dlg.Color)
					return;

				m_Color							= dlg.Color;

				OnColorChanged();
			}
		}
		#endregion Event Delegates

		#region Properties

		/// <summary>
		/// Gets or sets the Mode in which to use the ColorPicker.
		/// </summary>
		public ColorSelectMode ColorMode
		{
			get
			{
				return m_Mode;
			}
			set
			{
				// Setting the current mode again does nothing, so InitPicker and UninitPicker run
				// once per actual switch.
				if(m_Mode == value)
					return;

				m_Mode			= value;

				switch(m_Mode)
				{
					case ColorSelectMode.MenuItems:
						UninitPicker();
						break;
					case ColorSelectMode.ColorPicker:
						InitPicker();
						break;
				}
			}
		}

		/// <summary>
		/// Gets the current color.
		/// </summary>
		public Color Color
		{
			get
			{
				return m_Color;
			}
		}
		#endregion Properties

		#region Fields

		/// <summary>
		/// Color value managed by this color PopupWindow.
		/// </summary>
		internal Color m_Color;

		/// <summary>
		/// The ColorPicker used by the PopupWindow.
		/// </summary>
		internal NInnerColorPicker m_Picker;

		/// <summary>
		/// Mode in which this Window operates.
		/// </summary>
		internal ColorSelectMode m_Mode;

		/// <summary>
		/// Used internally to suspend color change notifications while the picker is updated.
		/// </summary>
		internal bool m_bUpdating;
		#endregion Fields
	}
}
