using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using ZenlaRen.UIControls.PanelBar;

namespace ZenlaRen.UIControls.Designers
{
	/// <summary>
	/// Designer for panel bands. Bands are locked so they cannot be moved or resized, and the grid
	/// is turned off.
	/// </summary>
	internal class NBandDesigner: ParentControlDesigner
	{
		internal NBand m_Band;

		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			m_Band = component as NBand;

			m_Band.ControlAdded +=new ControlEventHandler(ControlAdded);
			m_Band.ControlRemoved +=new ControlEventHandler(ControlRemoved);
			
			DrawGrid = false;
		}

		public override SelectionRules SelectionRules
		{
			get
			{
				return SelectionRules.Locked;
			}
		}
		
		///<summary>
		/// Used to remove unwanted properties from the designer
		///</summary>
		protected override void PreFilterProperties(System.Collections.IDictionary props)
		{
			// These layout properties are removed so the designer cannot change position or size.
			// "RightToleft" matches only a property of exactly that name.
			props.Remove("BackgroundImage");
			props.Remove("Location");
			props.Remove("Anchor");
			props.Remove("CausesValidation");
			props.Remove("Size");
			props.Remove("DockPadding");
			props.Remove("Dock");
			props.Remove("RightToleft");
			props.Remove("AutoScroll");
			props.Remove("AutoScrollMinSize");
			props.Remove("AutoScrollMargin");
			base.PreFilterProperties(props);
		}

		/// <summary>
		/// Gets the hit-test status of the mouse for the control this
		/// designer is associated with
		/// </summary>
		protected override bool GetHitTest(Point point)
		{
			if( this.Control is NBand )
			{
				NBand band = this.Control as NBand;

				// Clicks on the caption go to the band itself, so it can collapse or expand at
				// design time. Point is in screen coordinates, so the caption bounds are
				// converted.
				if(band.RectangleToScreen(band.m_Caption.Bounds).Contains(point))
					return true;
			}

			return base.GetHitTest(point);
		}

		/// <summary>
		/// We use this to paint extra visual enhancements to the control that this
		/// designer is associated with
		/// </summary>
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments (pe);

			if( Control == m_Band )
			{
				ISelectionService selectionService = ((ISelectionService)GetService(typeof(ISelectionService)));
				if( selectionService.GetComponentSelected(m_Band))
				{
 
					// The selection frame covers the band except its caption height. For example,
					// a 200x150 band with a 20-pixel caption gets an outer frame of 197x127 at
					// 1,1.
					Rectangle outside = new Rectangle(1, 1,
						m_Band.Width - 3,
						m_Band.Height - m_Band.m_iCaptionHeight - 3);

					Rectangle inside = outside;
					inside.Inflate(-4, -4);
					
					ControlPaint.DrawSelectionFrame(pe.Graphics, true, outside, inside, SystemColors.ControlDark);
				}
			}
		}

		/// <summary>
		/// Called whenever the Designer of the parent control determines
		/// if this control can be "reparented"
		/// </summary>
		public override bool CanParent(Control control)
		{	
			// Controls cannot be dropped into a collapsed band, since its contents are hidden.
			if( Control is NBand && ((NBand)Control).m_State == BandState.Collapsed )
				return false;

			return base.CanParent(control);
		}

		/// <summary>
		/// Do your own cleanup...but remember to call the base
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The handlers are unhooked using new delegate instances. This works because delegates
			// compare equal by target and method.
			if(Control == m_Band)
			{
				m_Band.ControlAdded -=new ControlEventHandler(ControlAdded);
				m_Band.ControlRemoved -=new ControlEventHandler(ControlRemoved);
				
			}
			base.Dispose (disposing);
		}

		private void ControlAdded(object sender, ControlEventArgs e)
		{
		}

		private void ControlRemoved(object sender, ControlEventArgs e)
		{
		}

	}
}
