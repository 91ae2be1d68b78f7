/*
 * Supports the diagram control at design time. While it is attached it registers itself as a
 * serialization provider, so the Document and Settings values are serialized with the serializer
 * for an empty placeholder type instead of their own. It hides the scrolling, background and
 * padding properties from the property grid. A "Clear Diagram Control" verb resets and repaints
 * the control.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using ZenlaRen.Diagram;
using System.ComponentModel.Design.Serialization;

namespace ZenlaRen.Diagram.WinForm
{
	internal class ZenlaRenControlDesigner : ControlDesigner , IDesignerSerializationProvider
	{
		// Initialization
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			// Add designer serialization provider
			// to the editor services
			IDesignerSerializationManager dm = (IDesignerSerializationManager)GetService( 
																typeof(IDesignerSerializationManager));
			// The serialization manager may be unavailable, in which case the provider is simply
			// not added.
			if(dm != null)
			{
				dm.AddSerializationProvider(this);
			}
		}
        
		// Dispose
		protected override void Dispose( bool disposing )
		{
			// Remove serialization provider
			IDesignerSerializationManager dm = (IDesignerSerializationManager)GetService( 
				typeof(IDesignerSerializationManager));
			// The same service lookup as in Initialize, so the provider is removed from the
			// manager it was added to.
			if( dm != null )
			{
				dm.RemoveSerializationProvider( this );
			}

			base.Dispose( disposing );
		}

		// Filter Properties
		protected override void PreFilterProperties(IDictionary props)
		{
			// DockPadding is driven by the control's Border setter and scrolling by the inner
			// container, so these are removed before the base class sees them.
			props.Remove("AutoScroll");
			props.Remove("BackColor");
            props.Remove("BackgroundImage");
            props.Remove("AutoScrollMinSize");
            props.Remove("AutoScrollMargin");
			props.Remove("DockPadding");
            
			base.PreFilterProperties (props);
		}
		
		// Verbs
		public override DesignerVerbCollection Verbs
		{
			get
			{
				// A new collection is built each time Verbs is read.
				DesignerVerbCollection collection = new DesignerVerbCollection();
				
				DesignerVerb dvItem;
				EventHandler eh;

				// Clear Verb
				eh = new EventHandler( OnClearVerb );
				dvItem = new DesignerVerb("Clear Diagram Control", eh );
				collection.Add(dvItem);

				return collection;
			}
		}

		// Serialization Provider
		public object GetSerializer(IDesignerSerializationManager manager, 
									object currentSerializer, 
									Type objectType, 
									Type serializerType)
		{
			// Only these two property types are redirected; every other type keeps the serializer
			// the manager already chose.
			if( objectType == typeof(NWinFormDocument) ||
				objectType == typeof(NSettings) )
			{
				return manager.GetSerializer( typeof(DummySerializableType), serializerType ); 
			}
			return currentSerializer;
		}
		
		// Component Change Handling
		public void OnComponentChanged(Object sender, ComponentChangedEventArgs ce)
		{			
			// The cast assumes this designer is attached only to an ZenlaRenControl, as the
			// Designer attribute sets up.
			ZenlaRenControl ctrl = (ZenlaRenControl)this.Control;
			ctrl.Refresh();
		}
		
		// Clear Verb Handling
		public void OnClearVerb( Object sender, EventArgs e )
		{
			ZenlaRenControl ctrl = (ZenlaRenControl)this.Control;
			// Reset goes through the diagram panel, and Refresh repaints the control afterwards.
			ctrl.Reset();
			ctrl.Refresh();
		}				

		// Dummy Serializable Class
		[Serializable]
		public class DummySerializableType
		{}
	}
}
