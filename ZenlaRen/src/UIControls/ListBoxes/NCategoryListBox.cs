using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;

namespace ZenlaRen.UIControls.ListBoxes
{
	/// <summary>
	/// Implements List Box, where the subitems could be organized in 
	/// categories (in a collapsible tree).
	/// </summary>
	/// <remarks>
	/// <para>
	/// To build a category list box follow these steps:
	/// <list type="number">
	/// <item>
	/// Add a NCategoryListBoxItem with Items.Add(value2Add).
	/// </item>
	/// <item>
	/// Use NCategoryListBoxItem.SubItems.Add(value2Add) to 
	/// add sub items.
	/// </item>
	/// <item>
	/// To get the subitems you should handle the 
	/// SelectedIndexChanged event. Get the item from the 
	/// event handler.
	/// </item>
	/// <item>
	/// Because all subitems are Items as well you could get 
	/// their index with the Items property of this class
	/// (and the SelectedIndex too).
	/// </item>
	/// </list>
	/// </para>
	/// </remarks>
	/// <exclude/>
	[ToolboxItem(false),EditorBrowsable(EditorBrowsableState.Never)]
	public class NCategoryListBox : NListBox
	{
		/// <exclude/>
		internal int					m_iCategoryOffset	= 25;
		/// <exclude/>
		internal int					m_iExpanded			= 0;
		/// <exclude/>
		internal ImageList				m_PrivateImages;

		/// <summary>
		/// Creates an instance of the class.		
		/// </summary>
		public NCategoryListBox():base()
		{					
			// Only single selection is allowed. The new SelectionMode property below rejects every
			// other mode.
			m_iExpanded = 0;
			m_iCategoryOffset = 25;
			SelectionMode = SelectionMode.One;
			InitImageList();
			BackColor = SystemColors.Window;
		}
		
		protected override void DrawListItem(Graphics g, int index)
		{
			NListBoxItem item = this.Items[index];			
			// Category rows fill the full width. Sub-item rows are indented by m_iCategoryOffset,
			// and the indent is painted in the window colour.
			if(item==null)
				return;
			
			/*Determine the show type*/
			bool bHot = item.m_BackColor == m_Highlight?true:false;
			bool bCategory = item.m_Param is NCategoryListBoxItem?true:false;
			SolidBrush brush  = new SolidBrush(item.m_BackColor);
			
			/*NListBoxItem rectangle*/
			Rectangle rect = GetItemRectangle(index);

			/*Category Offset rectangle*/
			Rectangle rectCatOffset = new Rectangle(rect.Left,rect.Top,m_iCategoryOffset,rect.Height);
			if( bCategory == false )
			{
				brush.Color = SystemColors.Window;
				g.FillRectangle(brush,rectCatOffset);
				brush.Color = item.m_BackColor;
				rect.X += m_iCategoryOffset;
				rect.Width -= m_iCategoryOffset;
			}
			
			/*Image rectangle*/
			Rectangle rectImage = GetImageRect(rect);

			/*Arrow rectangle*/
			Rectangle rectArrow = new Rectangle(rectImage.Left-3,rect.Top,25,rect.Height);

			/*Item rectangle*/
			Rectangle rectItem = new Rectangle(rectArrow.Right + 3,rect.Top,Width - rectImage.Right,rect.Height);

			/*Fill the rectangle*/
			g.FillRectangle(brush,rect);
		
			/*Show Effects*/
			if(bHot)
			{
				/*Fill with the specific background*/
				DrawSelectionRectangle(g,rect);
				if( bCategory == false )
				{
					// The same image is drawn twice at opposite one-pixel offsets. It is drawn
					// only on hot sub-item rows.
					DrawImage(g,rectImage,1,1,true,false,this.m_PrivateImages.Images[5]);
					DrawImage(g,rectImage,-1,-1,false,false,this.m_PrivateImages.Images[5]);
				}
			}

			/*Draw category items*/
			if(bCategory)
			{
				// Image 2 marks an expanded category and image 1 a collapsed one. Both come from
				// the strip loaded in InitImageList.
				if(((NCategoryListBoxItem)item.m_Param).m_bExpanded)
				{
					/*Expanded item*/
					DrawImage(g,rectImage,0,0,false,false,this.m_PrivateImages.Images[2]);
				}
				else
				{
					/*Not expanded*/
					DrawImage(g,rectImage,0,0,false,false,this.m_PrivateImages.Images[1]);
				}

			}
			/*Draw the text*/
			brush.Color = this.ForeColor;
			g.DrawString(item.ToString(),Font,brush,rectItem,m_StringFormat);


			/*Dispose the brush*/
			brush.Dispose();

			/*Draw the focus rectangle*/
			if(bHot && Focused && m_bShowFocus )
			{
				rect.Width-=1;
				rect.Height-=1;
				rect.Inflate(-2,-2);
				Pen pen = new Pen(Color.FromArgb(155,SystemColors.ControlDarkDark));
				g.DrawRectangle(pen,rect);
				pen.Dispose();
			}
		}
		
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Clicking or selecting a category row does not raise SelectedIndexChanged. Only
			// sub-item rows reach handlers.
			if( SelectedIndex == - 1)
				return;
			if(Items[SelectedIndex].m_Param is NCategoryListBoxItem)
				return;
			base.OnSelectedIndexChanged (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
				return;

			/*Get the index*/
			Point p = new Point(e.X,e.Y);
			int index = IndexFromPoint(p);
			if(index == -1)
				return;

			/*Determine an item exists in point and its type*/
			if( Items[index].m_Param is NCategoryListBoxItem)
			{
				/*Toggle Expanded*/
				ToggleExpanded(index);
			}
			// The toggle happens before base.OnMouseUp, so MouseUp handlers see the list after the
			// expand or collapse.
			base.OnMouseUp (e);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if( keyData == Keys.Enter)
			{
				if(SelectedIndex != -1 )
				{
					// Enter toggles a selected category and consumes the key. Any other row passes
					// Enter on to the base.
					if( (SelectedItem as NListBoxItem).m_Param is NCategoryListBoxItem )
					{
						ToggleExpanded(SelectedIndex);
						return true;
					}						
				}
			}
			return base.ProcessDialogKey (keyData);
		}
		
		/// <summary>
		/// Adds a category with items to the listbox.
		/// </summary>
		public void AddCategory(NCategoryListBoxItem item,object[] subItems)
		{
			foreach(object obj in subItems )
			{
				item.m_arrItems.Add(obj);
			}
			Items.Add(item);
		}
		
		/// <summary>
		/// Selects subitem of category.
		/// </summary>
		public bool SelectSubIndex(int categoryIndex, int subIndex)
		{
			NListBoxItem lbi = Items[categoryIndex];
			if(lbi.m_Param is NCategoryListBoxItem)
			{				
				NCategoryListBoxItem item = lbi.m_Param as NCategoryListBoxItem;
				SelectedIndex = categoryIndex;
				// The sub-item rows sit right after their category. For example, category 3 with
				// subIndex 1 selects row 5. An out-of-range subIndex leaves the category row
				// selected and returns false.
				if(subIndex > -1 && subIndex < item.m_arrItems.Count )
				{
					int expandedIndex = GetExpandedIndex();
					if(expandedIndex != -1 && expandedIndex < categoryIndex)
					{
						NCategoryListBoxItem temp = (NCategoryListBoxItem)Items[expandedIndex].m_Param;
						categoryIndex -= temp.m_arrItems.Count;
						CollapseItem(temp,expandedIndex);
						SelectedIndex = categoryIndex;
					}
					ExpandItem(item);
					SelectedIndex = categoryIndex + subIndex + 1;
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Adds subitem to a category.
		/// </summary>
		public void AddSubItem(int categoryIndex,object subItem)
		{

			// An out-of-range index is ignored quietly. A collapsed category only records the new
			// sub-item. An expanded one also inserts the row after its last sub-item.
			if(	categoryIndex < 0 || categoryIndex > Items.Count - 1 )
				return;
			NListBoxItem lbi = Items[categoryIndex];
			if(lbi.m_Param is NCategoryListBoxItem)
			{
				NCategoryListBoxItem item = (NCategoryListBoxItem)lbi.m_Param;
				item.m_arrItems.Add(subItem);
				if(item.m_bExpanded)
				{
					Items.Insert(categoryIndex+item.m_arrItems.Count,subItem);					
				}
			}
		}


		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitTestItems()
		{
			/*Create category items*/
			NCategoryListBoxItem item = new NCategoryListBoxItem("Category Item 1");
			for(int i=1;i<11;i++)
			{
				item.m_arrItems.Add("Category 1 subitem " + i);		
			}
			Items.Add(item);

			item = new NCategoryListBoxItem("Category Item 2");
			for(int i=1;i<11;i++)
			{
				item.m_arrItems.Add("Category 2 subitem " + i);		
			}
			Items.Add(item);
		}
		
		/// <summary>
		/// Gets the index of the current expanded item.
		/// </summary>
		public int GetExpandedIndex()
		{
			int index = 0;
			foreach( NListBoxItem item in Items )
			{
				if(item.m_Param is NCategoryListBoxItem && ((NCategoryListBoxItem)item.m_Param).m_bExpanded)
					return index;
				index++;
			}
			return -1;
		}
		
		/// <summary>
		/// Gets the selected subindex.
		/// </summary>
		public int GetSelectedSubIndex()
		{
			if(SelectedIndex == -1 )
				return -1;
			int expandedIndex =  GetExpandedIndex();
			if(expandedIndex == -1 )
				return -1;
			// The sub-index is counted from the expanded category. For example, with the expansion
			// at row 2 and the selection at row 5, the sub-index is 2.
			int subIndex = SelectedIndex - expandedIndex - 1;
			if(subIndex < 0 || subIndex >= ((NCategoryListBoxItem)Items[expandedIndex].m_Param).m_arrItems.Count)
				return -1;
			return subIndex;
		}
		
		/// <summary>
		/// Gets the expanded category item.
		/// </summary>
		public NCategoryListBoxItem GetExpandedCategoryItem()
		{
			int index =  GetExpandedIndex();
			if(index == -1 )
				return null;
			return Items[index].m_Param as NCategoryListBoxItem;
		}

		internal void ToggleExpanded(int index)
		{				
			/*Get the item*/
			NCategoryListBoxItem item = Items[index].m_Param as NCategoryListBoxItem;
			if(item == null)
				return;
			/*Collapse or Expand the item*/
			if(item.m_bExpanded)
			{
				CollapseItem(item,index);
			}
			else
			{
				ExpandItem(item);
			}
		}
	
		/// <summary>
		/// The sub-item rows are removed from the last one back, so the indexes still to be removed
		/// stay valid.
		/// </summary>
		internal void CollapseItem(NCategoryListBoxItem item,int index)
		{
			/*Collapse the item*/
			for(int i = index + item.m_arrItems.Count;i>index;i--)
			{
				Items.RemoveAt(i);
			}
			
			item.m_bExpanded = false;
		}
		
		
		/// <summary>
		/// Any open category is collapsed first. The sub-items are inserted after SelectedIndex, so
		/// the caller must select the category row before calling this.
		/// </summary>
		internal void ExpandItem(NCategoryListBoxItem item)
		{
			/*Get the expanded index and collapse the item if necessary*/
			int expandedIndex = GetExpandedIndex();
			if(expandedIndex != -1)
			{
				NCategoryListBoxItem temp = Items[expandedIndex].m_Param as NCategoryListBoxItem;
				if(temp != null)
					CollapseItem(temp,expandedIndex);
			}

			/*Expand the item*/
			int index = SelectedIndex + 1;			
			/*Improve performance by suspending drawing while adding items*/
			BeginUpdate();
			foreach(object o in item.m_arrItems)
			{	
				Items.Insert(index,o);
				index++;
			}
			EndUpdate();
			item.m_bExpanded = true;
		}
		
		internal void InitImageList()
		{
			m_PrivateImages = new ImageList();
			m_PrivateImages.ImageSize = new Size(16,16);
			m_PrivateImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			// The strip is cut into 16×16 images and magenta becomes transparent. Image indexes 1,
			// 2 and 5 are used above.
			Bitmap bmp = new Bitmap(Assembly.GetAssembly(GetType()).GetManifestResourceStream("UIControls.Resources.private.bmp"));
			bmp.MakeTransparent(Color.Magenta);
			m_PrivateImages.Images.AddStrip(bmp);
		}

		public new SelectionMode SelectionMode
		{
			get { return base.SelectionMode; }
			set
			{
				if(value != SelectionMode.One)
					return;//Allow only single selection
				base.SelectionMode = value; 
			}
		}
	}

	/// <summary>
	/// Represents a Category item in the NCategoryListBox.
	/// </summary>
	/// <remarks>
	/// <see cref="NCategoryListBox"/> class for how to build a 
	/// category list box.	
	/// </remarks>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NCategoryListBoxItem : NListBoxItem
	{
		/// <exclude/>
		internal NSubItemCollection m_arrItems;
		/// <exclude/>
		internal bool m_bExpanded;

		public NCategoryListBoxItem(string desc):base(desc)
		{
			m_arrItems = new NSubItemCollection();
			m_bExpanded = false;
		}

		/// <summary>
		/// Collection of sub items.
		/// </summary>
		public NSubItemCollection SubItems
		{
			get{return m_arrItems;}
		}
	}
}
