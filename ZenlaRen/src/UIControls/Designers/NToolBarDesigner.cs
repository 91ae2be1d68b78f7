/*
 * Design-time support for NToolBar. Its buttons are separate components in the designer host: the
 * "Add Button" verb creates them, they are drawn over the bar as adornments, and they take mouse
 * hits so they can be clicked. Initialize hooks the Buttons collection's ObjectAdded event plus
 * the host's selection and component-change events; Dispose unhooks the host events. An added
 * button gets its m_Parent set and the bar re-arranges its buttons. A removed button is taken out
 * of Buttons, and removing the bar destroys every one of its buttons. The bar may be moved but not
 * resized from any edge.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;

using System.Design;
using ZenlaRen.UIControls.CommandBars ;

namespace ZenlaRen.UIControls.Designers
{
	#region NToolBarDesigner
	internal class NToolBarDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		internal NToolBar m_ToolBar ;
		//====================================================================================
		public NToolBarDesigner()
		{
		}	
		//====================================================================================
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			// A direct cast, so attaching this designer to any other component type throws here
			// instead of leaving m_ToolBar null.
			m_ToolBar = (NToolBar)component ;
			
			// Buttons_ObjectAdded treats the event's sender as the added button and re-arranges
			// the bar after each one.
			m_ToolBar.Buttons.ObjectAdded += new EventHandler(Buttons_ObjectAdded);

			ISelectionService selectionService = (ISelectionService)GetService(typeof(ISelectionService));
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));

			selectionService.SelectionChanged += new EventHandler(this.OnSelectionChanged);
			componentChangeSvc.ComponentAdded += new ComponentEventHandler(this.OnComponentAdded);
			componentChangeSvc.ComponentRemoving += new ComponentEventHandler(this.OnComponentRemoving);
		}
		//====================================================================================
		protected override void PreFilterProperties(IDictionary props)
		{
			props.Remove("Dock");
			props.Remove("Anchor");
			props.Remove("BackColor");
			props.Remove("Anchor");
			props.Remove("ContextMenu");
			base.PreFilterProperties (props);
		}
		//====================================================================================
		public override ICollection AssociatedComponents
		{		
			get
			{
				// Returning Buttons ties the buttons to the bar in the designer, so copying or
				// dragging the bar carries its buttons with it.
				if(m_ToolBar.Buttons != null)
					return m_ToolBar.Buttons ;
				return base.AssociatedComponents ;
			}
		}
		//====================================================================================
		public override DesignerVerbCollection Verbs
		{
			get
			{
				// A new collection is built on every read, holding the single verb that adds a
				// button.
				DesignerVerbCollection collection = new DesignerVerbCollection() ;
				collection.Add (new DesignerVerb("&Add Button", new EventHandler(OnAddButton)));
				return collection ;
			}
		}
		//====================================================================================
		public override SelectionRules SelectionRules
		{
			get
			{
				// Clears all four sizing flags and keeps whatever else the base grants; for
				// example, Moveable | AllSizeable | Visible becomes Moveable | Visible.
				SelectionRules result = base.SelectionRules ;
				result = result & ~SelectionRules.LeftSizeable ;
				result = result & ~SelectionRules.RightSizeable ;
				result = result & ~SelectionRules.TopSizeable	 ;
				result = result & ~SelectionRules.BottomSizeable	 ;
				return result;
			}
		}
		//====================================================================================
		 protected override bool GetHitTest( Point point )
		{
			// The screen point is converted into toolbar client coordinates before each button's
			// Rectangle is tested. A hit returns true so the click reaches the bar; a miss returns
			// false and the designer handles the click as usual. The Disposing check skips the
			// test while the bar is being torn down.
			if(m_ToolBar != null && !m_ToolBar.Disposing)
			{
				foreach(NToolBarButton button in m_ToolBar.Buttons)
					if(button.Rectangle.Contains (m_ToolBar.PointToClient(point)))
						return true ;
			}
			return false ;
		}
		//====================================================================================
		protected override void OnPaintAdornments( PaintEventArgs pe )
		{
			// Buttons are drawn after the base adornments, so they appear on top of them.
			base.OnPaintAdornments (pe);
			if(m_ToolBar != null)
			{
				foreach(NToolBarButton button in m_ToolBar.Buttons)
					button.DrawButton (pe.Graphics);
				
			}
		}
		//====================================================================================
		protected override void Dispose( bool disposing )
		{ 
			ISelectionService selectionService = (ISelectionService)GetService(typeof(ISelectionService));
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));

			selectionService.SelectionChanged -= new EventHandler(this.OnSelectionChanged);
			componentChangeSvc.ComponentRemoving -= new ComponentEventHandler(this.OnComponentRemoving);
			componentChangeSvc.ComponentAdded -= new ComponentEventHandler(this.OnComponentAdded);

			base.Dispose(disposing);
		}
		//====================================================================================
		private void Buttons_ObjectAdded(object sender, EventArgs e)
		{
			(sender as NToolBarButton).m_Parent = m_ToolBar;
			// Re-lays out the buttons so positions take the newly added one into account.
			this.m_ToolBar.ArrangeButtons();
		}
		//==================================================================
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// Runs on every selection change on the design surface, not only on changes involving
			// this bar's buttons.
			if(m_ToolBar != null && !m_ToolBar.Disposing)
				m_ToolBar.SelectedButtonChanged() ;
		}
		//==================================================================
		private void OnComponentAdded(object sender, ComponentEventArgs e)
		{
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
			if(e.Component is NToolBarButton)
			{
				NToolBarButton button = (NToolBarButton)e.Component;
				// The parent link is set before the membership test. The re-layout inside the
				// changing/changed pair happens only once Buttons already holds the button.
				button.m_Parent = m_ToolBar;
				if(m_ToolBar.Buttons.Contains(button))
				{
					componentChangeSvc.OnComponentChanging(m_ToolBar, null);

					m_ToolBar.ArrangeButtons();
					componentChangeSvc.OnComponentChanged(m_ToolBar, null, null, null);
				}
			}
		}
		//==================================================================
		private void OnComponentRemoving(object sender, ComponentEventArgs e)
		{
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			NToolBarButton button ;
			IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
			
			if(e.Component is NToolBarButton)
			{
				button  = (NToolBarButton)e.Component;
				// The membership test keeps buttons of other toolbars from touching this bar's
				// collection.
				if(m_ToolBar.Buttons.Contains(button))
				{
					componentChangeSvc.OnComponentChanging(m_ToolBar, null);
					
					m_ToolBar.Buttons.Remove (button);
					m_ToolBar.ArrangeButtons();
					componentChangeSvc.OnComponentChanged(m_ToolBar, null, null, null);
				}
			}
			
			if(e.Component == m_ToolBar)
			{
				if(m_ToolBar.Buttons != null && m_ToolBar.Buttons.Count > 0)
				{
					// Removes the bar's buttons from last to first so no index still to be visited
					// shifts. Each DestroyComponent raises ComponentRemoving for that button,
					// which by then is out of Buttons and is skipped.
					for(int i = m_ToolBar.Buttons.Count - 1; i >= 0 ; i-- )
					{
						button = m_ToolBar.Buttons[i];
						componentChangeSvc.OnComponentChanging(m_ToolBar, null);
						m_ToolBar.Buttons.Remove(button);
						host.DestroyComponent(button);
						componentChangeSvc.OnComponentChanged(m_ToolBar, null, null, null);
					}
				}
			}
		}
		//==================================================================
		private void OnAddButton(object sender, EventArgs e)
		{
			IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
			NToolBarButton button ;
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			DesignerTransaction transaction = host.CreateTransaction ("Add Button") ;
			// Creating the button through the host gives it a site and a name in the designer
			// container. CreateComponent raises ComponentAdded before the Add below, so
			// OnComponentAdded sets m_Parent but skips its re-layout, because the button is not in
			// Buttons yet.
			button = (NToolBarButton)host.CreateComponent(typeof(NToolBarButton));
			componentChangeSvc.OnComponentChanging(m_ToolBar, null);
			
			m_ToolBar.Buttons.Add (button);
			componentChangeSvc.OnComponentChanged(m_ToolBar, null, null, null);
			// Committing closes the "Add Button" transaction, so one undo step reverses the whole
			// add.
			transaction.Commit();
		}
	}	

	#endregion
}
