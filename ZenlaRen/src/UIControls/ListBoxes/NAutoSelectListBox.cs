/*
 * Lets the user pick a count by hovering: the items from the first one down to the one under the
 * pointer stay selected. A click inside an NPopupWindow hides that popup and passes the selected
 * count to its command. Clicks don't activate the window, and scrolling extends the selection to
 * the visible bottom item.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ZenlaRen.UIControls.ListBoxes
{
	/// <exclude/><summary>
	/// Summary description for NAutoSelectListBox.
	/// </summary>
	[ToolboxItem(false),EditorBrowsable(EditorBrowsableState.Never)]
	public class NAutoSelectListBox : ListBox
	{
		public NAutoSelectListBox()
		{			
			SelectionMode = SelectionMode.MultiSimple;
			BorderStyle = BorderStyle.None;
			SetStyle(ControlStyles.Selectable, false);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			int index = IndexFromPoint(e.X,e.Y);
			SelectItems(0,index);
			// With 5 items, hovering index 2 selects 0 to 2 and clears 3 to 4; at index 4 the test
			// 4 <= 3 fails, since no item follows.
			if( index <= Items.Count - 2 )
			{
				DeselectItems(index+1,Items.Count-1);
			}
			base.OnMouseMove (e);
		}


		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(Parent is ZenlaRen.UIControls.CommandBars.NPopupWindow )
			{
				ZenlaRen.UIControls.CommandBars.NPopupWindow popup = (ZenlaRen.UIControls.CommandBars.NPopupWindow) Parent;
				
				/*Get the selected items count*/
				int nSelectedItemsCount = SelectedItems.Count;
				/*Hide the popup*/
				popup.HidePopupWindow();

				if(popup.Command != null)
					popup.Command.Execute(nSelectedItemsCount);
			}
			base.OnMouseDown (e);
		}


		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case 0x21/*WM_MOUSEACTIVATE*/:
					m.Result = (System.IntPtr)3;//MA_NOACTIVATE
					break;
				// After base scrolls, the item at the bottom edge of the visible area bounds the
				// selection.
				case 0x115/*WM_VSCROLL*/:
					base.WndProc (ref m);
					Point p = new Point(DisplayRectangle.Left+1,DisplayRectangle.Bottom-2);
					int index = IndexFromPoint(p);
					SelectItems(0,index);
					break;
				default:
					base.WndProc (ref m);
					break;
			}		
		}

		/// <summary>
		/// The range is inclusive, and only items whose state differs are changed.
		/// </summary>
		internal void SelectItems(int start,int end)
		{
			for( int i=start;i<=end;i++)
			{
				if(!GetSelected(i))
				{
					SetSelected(i,true);					
				}
			}
		}

		internal void DeselectItems(int start,int end)
		{
			for( int i=start;i<=end;i++)
			{
				if(GetSelected(i))
				{
					SetSelected(i,false);					
				}
			}
		}
	}
}
