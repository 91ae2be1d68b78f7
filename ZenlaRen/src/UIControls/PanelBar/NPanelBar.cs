using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.UIControls.PanelBar
{
	/// <summary>
	/// UserControl - a window like user interface element.
	/// </summary>
	/// <remarks>
	/// <para>
	/// NPanelBar is a container of NBand objects. At runtime 
	/// you can dynamicly add or remove NBands.
	/// </para>
	/// 
	/// <para mergetype="concat">
	/// <b>Common Members</b>
	/// To build a NPanelBar you need to:
	/// <list type="number">
	/// <item>
	/// Set the BorderStyle using the <see cref="BorderStyle"/> property.
	/// </item>
	/// <item>
	/// Create NBand objects and add them to the NPanelBar.
	/// You can do this at design time or at run time - 
	/// (use the <see cref="Bands"/> property).
	/// </item>
	/// <item>
	/// Add controls to the NBand containers. You can do this 
	/// at design time or at run time (use the 
	/// <see cref="NBand.ContainerPanel"/> property).
	/// </item>
	/// </list>
	/// </para>
	/// 
	/// <para mergetype="concat"><b>Visualization Elements</b>
	/// 
	/// <list type="bullet">
	/// <item>
	/// NBand. The NBand objects are containers organizing 
	/// NBandItemSelector objects in columns or line.
	/// </item>
	/// </list>
	/// </para>
	/// 
	/// <para mergetype="concat">
	/// <b>Tips</b>
	/// 
	/// At the moment NPanelBar recognizes only two types of 
	/// NBand containers - the Super Hidden Band and
	/// the OutlookBand. 
	/// 
	/// To create a Super Hidden Band create a NBand
	/// object add it to the panel bar. Select it and set its 
	/// BandType property to 
	/// <see cref="BandType.SuperHidden"/>.
	/// This band will be docked automatically and
	/// will expand/collapse when the mouse is over it.
	/// 
	/// To create an Outlook band create a NBand
	/// object add it to the panel bar. Select it and set its 
	/// BandType property to 
	/// <see cref="BandType.Outlook"/>.
	/// This band can contain NBandItemSelector objects layouted 
	/// in a line at the bottom of the band
	/// 
	/// For a real world example of these two bands open the 
	/// Outlook application - the panel on the left hand side is 
	/// a Super Hidden Band,  the panel on the right hand side 
	/// (list bands of icons and controls) is an Outlook Band.
	/// 
	/// </para>
	/// </remarks>
	[ToolboxItem(false)]
	[Designer(typeof(ZenlaRen.UIControls.Designers.NPanelBarDesigner))]
	[DefaultProperty("Bands")]
	public class NPanelBar : System.Windows.Forms.UserControl
	{
		/// <exclude/>	
        internal NBandCollection m_arrBands		= null;
		/// <exclude/>
		internal Border			 m_Border		= Border.Flat;		
		/// <exclude/>
		internal Color			 m_LightColor;			
		/// <exclude/>
		internal Color			 m_DarkColor;			
		/// <exclude/>
		internal int			 m_iBorderOffset = 2;
        /// <exclude/>
        internal ImageList       m_ImageList     = null;

		/// <summary>
		/// Creates an instance of this class
		/// </summary>
		public NPanelBar()
		{
			// Double buffering, painting only in WM_PAINT and user painting together stop the
			// border from flickering while bands resize.
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.UserPaint,true);
			m_LightColor = SystemColors.ControlLightLight;
			m_DarkColor	= SystemColors.ControlDarkDark;
			m_Border = Border.Flat;	
			m_iBorderOffset = 2;
			// With ResizeRedraw set, the whole border is repainted on every resize rather than
			// only the newly exposed strip.
			ResizeRedraw = true;
			m_arrBands = new NBandCollection(this);
			
		}

		
		protected override void OnLoad(EventArgs e)
		{
			
			//Rearrange the bands
			ArrangeBands();			

			base.OnLoad (e);
		}



		protected override void OnPaint(PaintEventArgs e)
		{
			// The rectangle is one pixel smaller than the control so that the right and bottom
			// border lines fall inside the client area.
			Rectangle rect = new Rectangle(0,0,Width-1,Height-1);
			Pen penLight = new Pen(m_LightColor);
			Pen penDark = new Pen(m_DarkColor);
			
			//Draw the border selected by the user
			NDrawHelper.DrawBorder(e.Graphics,rect,m_Border,penLight,penDark);

			penLight.Dispose();
			penDark.Dispose();
		}

		protected override void OnResize(EventArgs e)
		{			
			// The bands are laid out before base.OnResize raises Resize, so handlers already see
			// the new band positions.
			ArrangeBands();						
			base.OnResize (e);
		}

		/// <summary>
		/// Only NBand children are kept; anything else is removed at once. ArrangeBands relies on
		/// this because it casts every child to NBand.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);
			if(!( e.Control is NBand ))
			{
				Controls.Remove(e.Control);
				return;
			}
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			base.OnSystemColorsChanged (e);
			// The light and dark pens come from system colours, so the two colours are re-read
			// when the theme changes.
			NDrawHelper.ReInitSystemColor(ref m_LightColor);
			NDrawHelper.ReInitSystemColor(ref m_DarkColor);
		}

	

		internal bool HasExpandedBand()
		{
			foreach ( NBand band in Controls )
			{
				if ( band.State == BandState.Expanded )
					return true;
			}
			return false;
		}

		/// <summary>
		/// The bands are stacked top to bottom in Controls order. An expanded band takes its full
		/// height and a collapsed one only its caption. A band that follows a collapsed band moves
		/// up by 1 so the two captions share one border line. For example, with offset 2 and two
		/// collapsed 20 px captions, the tops are at 2 and 21.
		/// </summary>
		internal void ArrangeBands()
		{
			/*If there are no bands return;*/
			if( Controls.Count == 0 )
				return;

			for( int i=0;i<Controls.Count;i++)
			{
				NBand band = (NBand)Controls[i];
				band.SuspendLayout();
				if( !DesignMode )
				{
					// AutoScroll is turned off while the band height changes so scrollbars do not
					// flash mid-layout. It is turned back on below only for an expanded band.
					band.ContainerPanel.AutoScroll = false;
				}
				if( band.m_State == BandState.Expanded )
				{
					band.Height = band.GetExpandHeight();
				}
				else
				{
					band.Height = band.m_iCaptionHeight;
				}				
				if( i == 0 )
				{
					band.Location = new Point(m_iBorderOffset,m_iBorderOffset);
				}
				else
				{
					NBand oldBand = (NBand)Controls[i-1];
					if( oldBand.m_State == BandState.Expanded )			
						band.Location = new Point(m_iBorderOffset,oldBand.Bottom);
					else
						band.Location = new Point(m_iBorderOffset,oldBand.Bottom-1);
					
				}
				// The band width leaves the border offset on both sides.
				band.Width = this.Width-2*m_iBorderOffset;
				band.ResumeLayout();
				if( !DesignMode && band.m_State == BandState.Expanded )
				{
					band.ContainerPanel.AutoScroll = true;
				}
			}
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool GetDesignMode()
		{
			return DesignMode;
		}

		public NBand GetExpandedBand()
		{
			foreach ( NBand band in Controls)
			{
				if( band.m_State == BandState.Expanded )
					return band;
			}
			return null;
		}

		/// <summary>
		/// Contains the NBand objects.
		/// </summary>
		/// <remarks>
		/// For code examples for how to use Bands please see 
		///<see cref="ZenlaRen.UIControls.PanelBar.NPanelBar"/> class.
		/// </remarks>
		[Category("Nevron NPanelBar")]
		[Description("Use this property to add bands to the panel bar.")]
		public NBandCollection Bands
		{
			get{
				return m_arrBands;
			}
		}

		/// <summary>
		/// The border of the panel bar.
		/// </summary>
		[Category("Nevron NPanelBar"),
		Description("The border style for the panel bar"),
		DefaultValue(Border.Flat)]
		public Border	BorderStyle
		{
			get {
				return m_Border;
			}
			set {
				// Each border style sets how far the bands are inset. For example, ModalFrame
				// gives 5, so a 200 px wide bar gives bands 190 px wide.
				if(m_Border == value )
					return;
				m_Border = value;
				switch(m_Border)
				{
					case Border.None:
						m_iBorderOffset = 0;
						break;
					case Border.ModalFrame:
						m_iBorderOffset = 5;
						break;
					case Border.Flat:
					case Border.Raised:
					case Border.Sunken:
						m_iBorderOffset = 2;
						break;
					case Border.Etched:
						m_iBorderOffset = 3;
						break;
				}
				ArrangeBands();
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the image list for the panel bar.
		/// </summary>
		[Category("Nevron NPanelBar"),
		Description("Gets or sets the image list for the panel bar."),
		DefaultValue(null)]
		public ImageList ImageList
		{
			get { return m_ImageList; }
			set 
			{ 
				m_ImageList = value;
				// Setting the list to null does not repaint.
				if( m_ImageList != null )
					Refresh();
			}
		}

	}
}
