/*
 * Design-time support for NTabControl. It limits children to NTabPage, and lets mouse presses on
 * the tab strip's tabs and buttons reach the control instead of being taken as a click on the
 * designer surface. It turns a press on a tab into selection of that tab's page, and keeps
 * m_arrTabPages in step with pages the designer host adds or removes. Initialize wires a MouseDown
 * handler on the inner strip plus the host-wide add and remove handlers; Dispose takes off the add
 * and remove handlers. Removing the tab control destroys every page it holds.
 */
using System;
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
	#region NTabControlDesigner

	internal class NTabControlDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		internal NTabControl m_TabControl ;

		//==================================================================
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			m_TabControl = component as NTabControl ;

			// Hooks the inner strip so that a press on a tab at design time selects the matching
			// page. GetHitTest below is what lets the press reach the strip at all.
			m_TabControl.m_TabStrip.m_Strip.MouseDown += new MouseEventHandler(TabStrip_MouseDown);

			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			componentChangeSvc.ComponentAdding += new ComponentEventHandler(this.ComponentAdding);
			componentChangeSvc.ComponentRemoving += new ComponentEventHandler(this.ComponentRemoving);
		}
		//==================================================================
		protected override bool DrawGrid
		{
			// The getter always reports no grid and the setter ignores every assignment, so the
			// grid cannot be switched on for the tab control.
			get{return false ;}
			set{}
		}
		//==================================================================
		public override bool CanParent(Control control) 
		{
			if(control is NTabPage)
				return true ;
			return false ;
		}
		//==================================================================
		protected override bool GetHitTest(Point point)
		{
			// GetHitTest receives a point in screen coordinates, so each tab's m_Bounds is
			// converted through the strip with RectangleToScreen before the test. Returning true
			// passes the mouse to the control, so tabs respond to clicks as at run time.
			Rectangle rectTab ;
			foreach(NTab tab in m_TabControl.m_TabStrip.m_Strip.m_arrTabs)
			{
				rectTab = m_TabControl.m_TabStrip.m_Strip.RectangleToScreen (tab.m_Bounds);
				if(rectTab.Contains (point))
					return true ;
			}

			Rectangle rectBtn ;
			// The close and scroll buttons sit on m_ButtonsPanel, so their Bounds are converted
			// through that panel rather than through the strip.
			rectBtn = m_TabControl.m_TabStrip.m_ButtonsPanel.RectangleToScreen (m_TabControl.m_TabStrip.m_ButtonClose.Bounds);
			if(rectBtn.Contains (point))
				return true ;

			rectBtn = m_TabControl.m_TabStrip.m_ButtonsPanel.RectangleToScreen (m_TabControl.m_TabStrip.m_ButtonScrollLeft.Bounds);
			if(rectBtn.Contains (point))
				return true ;

			rectBtn = m_TabControl.m_TabStrip.m_ButtonsPanel.RectangleToScreen (m_TabControl.m_TabStrip.m_ButtonScrollRight.Bounds);
			if(rectBtn.Contains (point))
				return true ;

			// A point on no tab and no button falls back to the base result.
			return base.GetHitTest (point);
		}
		//==================================================================
		protected override void Dispose( bool disposing )
		{
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			componentChangeSvc.ComponentAdding -= new ComponentEventHandler(this.ComponentAdding);
			componentChangeSvc.ComponentRemoving -= new ComponentEventHandler(this.ComponentRemoving);
			base.Dispose(disposing);
		}
		//==================================================================
		protected override void PreFilterProperties(IDictionary props)
		{
			props.Remove("BackgroundImage");
			props.Remove("DockPadding");
			props.Remove("RightToleft");
			props.Remove("AutoScroll");
			props.Remove("AutoScrollMinSize");
			props.Remove("AutoScrollMargin");
			base.PreFilterProperties(props);
		}
		//==================================================================
		private void ComponentAdding(object sender, ComponentEventArgs e)
		{
			// A host-wide event: the page is taken only by the tab control that is selected, whose
			// TabPages are being edited.
			ISelectionService selectionSvc = (ISelectionService)GetService(typeof(ISelectionService));
			if(e.Component is NTabPage && selectionSvc.PrimarySelection == m_TabControl)
			{
				NTabPage page = e.Component as NTabPage;

				IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
				IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
				componentChangeSvc.OnComponentChanging(m_TabControl, null);
				// The page is added straight into m_arrTabPages inside the changing/changed pair
				// that marks the tab control as modified. No designer transaction is opened, so
				// the add is not grouped into a named undo unit of its own.
				m_TabControl.m_arrTabPages.Add (page);
				componentChangeSvc.OnComponentChanged(m_TabControl, null, null, null);
			}			
		}
		//==================================================================
		private void ComponentRemoving(object sender, ComponentEventArgs e)
		{
			IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if(e.Component is NTabPage)
			{
				NTabPage page = e.Component as NTabPage ;
				// Pages that are not in this control's list, such as pages of another tab control,
				// are ignored.
				if(m_TabControl.m_arrTabPages.Contains(page))
				{
					componentChangeSvc.OnComponentChanging(m_TabControl, null);
					m_TabControl.m_arrTabPages.Remove (page);
					componentChangeSvc.OnComponentChanged(m_TabControl, null, null, null);
				}
			}

			if(e.Component == m_TabControl)
			{
				// Walks from the last page to the first so a removal never shifts a page still to
				// be visited. Each DestroyComponent re-enters this handler for that page, which by
				// then is gone from m_arrTabPages and is skipped.
				for(int i = m_TabControl.m_arrTabPages.Count - 1; i >=0 ; i--)
				{
					NTabPage page = m_TabControl.m_arrTabPages[i];
					componentChangeSvc.OnComponentChanging(m_TabControl, null);
					m_TabControl.m_arrTabPages.Remove(page);
					host.DestroyComponent (page);
					componentChangeSvc.OnComponentChanged(m_TabControl, null, null, null);
				}
			}
		}
		//==================================================================
		private void TabStrip_MouseDown(object sender, MouseEventArgs e)
		{
			// Reads the strip's m_SelectedTab. Passing a one-item list to SetSelectedComponents
			// replaces the current selection with that tab's page, so the property grid shows the
			// page rather than the tab control.
			NTab tab = (sender as NTabStrip).m_SelectedTab ;
			ISelectionService selectionService = (ISelectionService)this.GetService(typeof(ISelectionService));
			ArrayList components = new ArrayList() ;
			components.Add (tab.m_TabPage);
			selectionService.SetSelectedComponents (components);
		}
		//==================================================================
	}
	#endregion
}
