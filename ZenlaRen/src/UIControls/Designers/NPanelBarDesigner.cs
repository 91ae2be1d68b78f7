/*
 * Design-time support for NPanelBar. The designer lets only NBand controls be parented on the bar,
 * hides several appearance and scrolling properties from the property grid, and keeps the bar's
 * Bands collection in step with bands that the designer host adds or removes. Initialize
 * subscribes both component-change handlers and Dispose unsubscribes them. An add is wrapped in a
 * designer transaction with changing/changed notices around the collection edit. Removing the bar
 * itself destroys each of its bands in turn.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;



using System.Design;
using ZenlaRen.UIControls.PanelBar;

namespace ZenlaRen.UIControls.Designers
{
	#region NPanelBarDesigner

	internal class NPanelBarDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		/// <summary>
		/// Set by Initialize with an `as` cast, so it holds null if the designer is attached to
		/// something other than an NPanelBar.
		/// </summary>
		internal NPanelBar m_Bar ;

		//==================================================================
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			m_Bar = component as NPanelBar ;

			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			// These are host-wide events, so the handlers see every component added or removed on
			// the design surface. The type checks in the handlers filter them, and an added band is
			// taken only by the bar that is selected, whose Bands are being edited.
			componentChangeSvc.ComponentAdding += new ComponentEventHandler(this.ComponentAdding);
			componentChangeSvc.ComponentRemoving += new ComponentEventHandler(this.ComponentRemoving);

			// Turns off the snap grid over the bar; bands accept only DockStyle.Top, so free
			// placement on a grid has no use here.
			this.DrawGrid = false ;
		}
		//==================================================================
		public override bool CanParent(Control control) 
		{
			// Any other control dropped on the bar is refused at design time, so the bar's direct
			// children are bands; NBand.GetExpandHeight casts every child of the bar to NBand.
			if(control is NBand)
				return true ;
			return false ;
		}
		//==================================================================
		protected override bool GetHitTest(Point point)
		{
			return base.GetHitTest (point);
		}
		//==================================================================
		protected override void PreFilterProperties(IDictionary props)
		{
			// Removing an entry hides that property from the property grid for this control; the
			// base call then runs its own filtering on the reduced set.
			props.Remove("BackColor");
			props.Remove("BackgroundImage");
			props.Remove("DockPadding");
			props.Remove("RightToleft");
			props.Remove("AutoScroll");
			props.Remove("AutoScrollMinSize");
			props.Remove("AutoScrollMargin");
			base.PreFilterProperties(props);
		}
		//==================================================================
		protected override void Dispose( bool disposing )
		{ 
			// A new delegate for the same method and target compares equal to the one added in
			// Initialize, so `-=` removes the original subscription.
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			componentChangeSvc.ComponentAdding -= new ComponentEventHandler(this.ComponentAdding);
			componentChangeSvc.ComponentRemoving -= new ComponentEventHandler(this.ComponentRemoving);
			base.Dispose(disposing);
		}
		//==================================================================
		private void ComponentAdding(object sender, ComponentEventArgs e)
		{
			ISelectionService selectionSvc = (ISelectionService)GetService(typeof(ISelectionService));
			if(e.Component is NBand && selectionSvc.PrimarySelection == m_Bar)
			{
				NBand band = e.Component as NBand ;
				
				IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
				IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
				// The transaction groups the changing notice, the collection add and the changed
				// notice into one undo unit named "Add Band". The changing/changed pair marks the
				// bar as modified so its Bands are serialized again.
				DesignerTransaction transaction = host.CreateTransaction("Add Band");
				componentChangeSvc.OnComponentChanging(m_Bar, null);
				m_Bar.Bands.Add (band);
				componentChangeSvc.OnComponentChanged(m_Bar, null, null, null);
				transaction.Commit();

				this.UnhookChildControls (band);
			}
		}
		//==================================================================
		private void ComponentRemoving(object sender, ComponentEventArgs e)
		{
			IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
			IComponentChangeService componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if(e.Component is NBand)
			{
				NBand band = e.Component as NBand ;
				// The Contains test means a band belonging to another bar, or never added, leaves
				// this bar untouched.
				if(m_Bar.Bands.Contains (band))
				{
					componentChangeSvc.OnComponentChanging(m_Bar, null);
					m_Bar.Bands.Remove (band);
					componentChangeSvc.OnComponentChanged(m_Bar, null, null, null);
				}
			}

			if(e.Component == m_Bar)
			{
				// When the bar itself is being removed, its bands go from last to first, so a
				// removal never shifts the index of a band still to be visited; with 3 bands the
				// loop visits 2, 1, 0.
				for(int i = m_Bar.Bands.Count - 1 ; i >= 0 ; i--)
				{
					NBand band = m_Bar.Bands [i];
					componentChangeSvc.OnComponentChanging(m_Bar, null);
					m_Bar.Bands.Remove(band);
					// DestroyComponent raises ComponentRemoving again for the band. By then it is
					// already out of Bands and is not the bar, so neither branch does anything on
					// that second call.
					host.DestroyComponent (band);
					componentChangeSvc.OnComponentChanged(m_Bar, null, null, null);
				}
			}
		}
		//==================================================================
	}
	#endregion
}
