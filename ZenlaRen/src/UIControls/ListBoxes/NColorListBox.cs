using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;

namespace ZenlaRen.UIControls.ListBoxes
{
	/// <exclude/><summary>
	/// Color List Box class. Used for color selection.
	/// </summary>
	/// <remarks>
	/// To create a NColorListBox and use it follow these steps:
	/// <list type="number">
	/// <item>
	/// Use the <see cref="ColorType"/> property to set the 
	/// ListBox Color type.
	/// </item>
	/// <item>
	/// To get the selected color call <see cref="GetSelectedColor"/>
	/// and to set the selected color call <see cref="SetSelectedColor"/>.
	/// </item>
	/// </list>
	/// </remarks>
	[ToolboxItem(false),EditorBrowsable(EditorBrowsableState.Never)]
	public class NColorListBox : NListBox
	{
		internal ColorListBoxType m_Type = ColorListBoxType.All;

		public NColorListBox():base()
		{
			ItemHeight = 17;
			InitItems();
			// The colour list has no shaded left column.
			m_bHasLeftColumn = false;
		}

		internal void InitItems()
		{
			Items.Clear();
			/*Get the color values specific for each type*/
			Color c;
			ArrayList arr = new ArrayList();
			// Every KnownColor is listed, system colours included. The Web and System types then
			// filter on IsSystemColor.
			foreach(object o in Enum.GetValues(typeof(KnownColor)))
			{
				c = Color.FromKnownColor((KnownColor)o);
				arr.Add(c);
			}

			/*Fill List Box*/
			NListBoxItem item;
			switch( m_Type )
			{
				case ColorListBoxType.All:
					foreach(Color cl in arr)
					{
						item = new NListBoxItem(cl.Name);
						item.m_Param = cl;
						Items.Add(item);
					}
					break;
				case ColorListBoxType.Web:
					foreach(Color cl in arr)
					{
						if(!cl.IsSystemColor)
						{
							item = new NListBoxItem(cl.Name);
							item.m_Param = cl;
							Items.Add(item);
						}
					}
					break;
				case ColorListBoxType.System:
					foreach(Color cl in arr)
					{
						if(cl.IsSystemColor)
						{
							item = new NListBoxItem(cl.Name);
							item.m_Param = cl;
							Items.Add(item);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Gets the selected color.
		/// </summary>
		/// <returns>Color value of the selected item if none is selected returns Color.Empty.</returns>
		public Color GetSelectedColor()
		{
			if( SelectedIndex == -1 )
				return Color.Empty;
			return (Color)Items[SelectedIndex].m_Param;
		}

		/// <summary>
		/// Sets the selected color.
		/// </summary>
		/// <param name="c">Color to select in the list box.</param>
		/// <returns>If the color is found returns true otherwise false.</returns>
		public bool SetSelectedColor(Color c)
		{
			// Alpha is forced to 255 before comparing ARGB values, so a translucent colour matches
			// its opaque entry. The first match wins, even though colours with the same value
			// appear more than once.
			int color = Color.FromArgb(255,c).ToArgb();
			for( int i= 0;i<Items.Count;i++)
			{				
				int itemColor = ((Color)Items[i].m_Param).ToArgb();
				if(color == itemColor)
				{
					SelectedIndex = i;
					return true;
				}
			}
			return false;

		}
		
		/// <summary>
		/// Sorts the colors.
		/// </summary>
		public void SortColors()
		{
			NListBoxItem[] arr = new NListBoxItem[Items.Count];
			float[] brightness = new float[arr.Length];
			/*Save the items*/
			for(int i=0;i<Items.Count;i++)
			{
				arr[i] = Items[i];
				Color c = (Color)Items[i].m_Param;
				// The sort key is hue (0–360) plus saturation (0–1) plus brightness (0–1), so hue
				// mostly decides the order. Items with equal keys have no fixed order.
				brightness[i] = c.GetHue() + c.GetSaturation() + c.GetBrightness();
			}
			Items.Clear();
			Array.Sort(brightness,arr);
			foreach(NListBoxItem item in arr)
			{
				Items.Add(item);
			}
		}
		
		public bool ContainsColor(Color c)
		{
			// Win32 values carry no alpha, so this comparison ignores transparency.
			int color = ColorTranslator.ToWin32(c);
			for(int i=0;i<Items.Count;i++ )
			{
				int itemColor = ColorTranslator.ToWin32((Color)Items[i].m_Param);
				if(color == itemColor )
					return true;
			}
			return false;
		}
		
		protected override void DrawListItem(Graphics g, int index)
		{
			NListBoxItem item = Items[index];			
			if(item==null)
				return;

			bool bHot = item.m_BackColor == m_Highlight?true:false;
			
			/*Background rectangle*/
			Rectangle rect = GetItemRectangle(index);
			
			/*Image rectangle*/
			Rectangle rectImage = GetImageRect(rect);

			/*Arrow rectangle*/
			Rectangle rectArrow = new Rectangle(rectImage.Left-3,rect.Top,25,rect.Height);

			/*Item rectangle*/
			Rectangle rectItem = new Rectangle(rectArrow.Right,rect.Top,rect.Width - rectArrow.Right,rect.Height);
						
			/*Solid brush*/
			SolidBrush brush = new SolidBrush(item.m_BackColor);

			/*Fill the rectangle*/
			g.FillRectangle(brush,rect);

			/*Draw the selection rectangle*/
			if(bHot)			
			{
				DrawSelectionRectangle(g,rect);
			}
			else if(m_bHasLeftColumn)
			{
				/*Fill the left rectangle*/
				brush.Color = NDrawHelper.CalculateColor(SystemColors.Control,SystemColors.ControlLightLight,150);
				g.FillRectangle(brush,rectArrow);
			}

			/*Draw the image*/
			rectImage.Inflate(0,-3);
			brush.Color = (Color)item.m_Param;
			g.FillRectangle(brush,rectImage);
			g.DrawRectangle(Pens.Black,rectImage);
			
			/*Draw the text*/
			brush.Color = ForeColor;
			g.DrawString(item.ToString(),this.Font,brush,rectItem,m_StringFormat);

			/*Dispose all objects*/
			brush.Dispose();		
		}

		/// <summary>
		/// Gets or sets the type of colors to show - All(all known colors),
		/// Web(only the non-system colors) or System(only the system colors).
		/// </summary>
		[Category("Nevron NListBox"),
		Description("Gets or sets the type colors to be displayed, All - all colors, Web - only the web safe colors, System - only system colors."),
		DefaultValue(ColorListBoxType.All)]
		public ColorListBoxType ColorType
		{
			get { return m_Type;}
			set 
			{ 
				// Changing the type rebuilds the whole item list, so any earlier selection or sort
				// order is lost.
				if( m_Type == value ) 
					return;
				m_Type = value;
				InitItems();			
			}
		}
	}
}
