/*
 * Design-time support for NTabPage: the page shows a snap grid for placing its child controls, can
 * be moved or sized only from its left edge, and keeps its docking, position, size and visibility
 * out of the property grid.
 */
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Design;
using ZenlaRen.UIControls.TabControl;

namespace ZenlaRen.UIControls.Designers
{
	#region NTabPageDesigner

	internal class NTabPageDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		internal NTabPage m_Page ;

		//==================================================================
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			m_Page = component as NTabPage ;
			// Turns the grid on for the page surface, unlike the tab control, whose DrawGrid
			// always reads false.
			this.DrawGrid = true ;
		}
		//==================================================================
		public override SelectionRules SelectionRules
		{
			get
			{
				// Only Moveable and LeftSizeable are returned, so no sizing handles appear on the
				// top, bottom or right edges.
				return SelectionRules.Moveable | SelectionRules.LeftSizeable;
			}
		}
		//==================================================================
		protected override bool DrawGrid
		{
			get {
					return base.DrawGrid;
				}
			set {
					base.DrawGrid = value;
				}
		}
		//==================================================================
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments (pe);
		}
		//==================================================================
		protected override void PreFilterProperties(IDictionary props)
		{
			// Removing these entries hides the page's placement properties from the property grid;
			// the base filtering then runs on what remains.
			props.Remove("Dock");
			props.Remove("Location");
			props.Remove("Size");
			props.Remove("Visible");
			props.Remove("Anchor");
			base.PreFilterProperties(props);
		}
		//==================================================================
	}
	#endregion 
}
