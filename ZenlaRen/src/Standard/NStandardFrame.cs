/*
 * Defines a frame built from an outer and an inner bevel, an optional gap between them and a
 * border line, with each setting exposed as a property-grid property. The setters only store
 * values. Clone and ShowEditor both copy state through InitFromFrameProperties, and
 * SetPredefinedFrameStyle fills in several settings at once from a named preset.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using ZenlaRen;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.UIControls;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor( typeof(NObjectEditor), typeof(UITypeEditor) )]
	public class NStandardFrame : NStandardFrameBase, INUserControlSupport
	{
		/// <summary>
		/// Replaces the base border with an NLineProperties instance, which the Border getter casts
		/// back to that type.
		/// </summary>
		public NStandardFrame()
		{
			m_Border = new NLineProperties();
		}


		/// <summary>
		/// Each call returns a new properties control; the attribute hides the method from
		/// code-completion listings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NUserControlBase GetUserControl()
		{
			return new NImageAndStandardFramePropertiesUC();
		}
		

		/// <summary>
		/// The DefaultValue attributes let the property grid tell which values differ from their
		/// defaults; the setters store values without checks or repainting.
		/// </summary>
		[Category("Appearance")]
		[System.ComponentModel.Description("Controls the outer style of the frame.")]
		[System.ComponentModel.DefaultValue(FrameBevelStyle.Flat)]
		public FrameBevelStyle OuterStyle
		{
			get
			{
				return m_nOuterStyle;
			}
			set
			{
				m_nOuterStyle = value;
			}
		}

		[Category("Appearance")]
		[System.ComponentModel.Description("Controls the inner style of the frame.")]
		[System.ComponentModel.DefaultValue(FrameBevelStyle.Flat)]
		public FrameBevelStyle InnerStyle
		{
			get
			{
				return m_nInnerStyle;
			}
			set
			{
				m_nInnerStyle = value;
			}
		}

		[Category("Size")]
		[System.ComponentModel.Description("Controls the width of the inner and the outer bevels.")]
		[System.ComponentModel.DefaultValue(1)]
		public int BevelWidth
		{
			get
			{
				return m_nBevelWidth;
			}
			set
			{
				m_nBevelWidth = value;
			}
		}

		[Category("Size")]
		[System.ComponentModel.Description("Controls the distance between the inner and the outer bevel.")]
		[System.ComponentModel.DefaultValue(0)]
		public int BevelDistance
		{
			get
			{
				return m_nBevelDistance;
			}
			set
			{
				m_nBevelDistance = value;
			}
		}

		[Category("Appearance")]
		[System.ComponentModel.Description("The color of the light inner bevel side.")]
		[System.ComponentModel.DefaultValue(typeof(Color),"Control")]
		public Color InnerLight
		{
			get
			{
				return m_InnerLight;
			}
			set
			{
				m_InnerLight = value;
			}
		}

		[Category("Appearance")]
		[System.ComponentModel.Description("The color of the dark inner bevel side.")]
		[System.ComponentModel.DefaultValue(typeof(Color),"ControlDarkDark")]
		public Color InnerDark
		{
			get
			{
				return m_InnerDark;
			}
			set
			{
				m_InnerDark = value;
			}
		}

		[Category("Appearance")]
		[System.ComponentModel.Description("The color of the light outer bevel side.")]
		[System.ComponentModel.DefaultValue(typeof(Color),"ControlLightLight")]
		public Color OuterLight
		{
			get
			{
				return m_OuterLight;
			}
			set
			{
				m_OuterLight = value;
			}
		}

		[Category("Appearance")]
		[System.ComponentModel.Description("The color of the dark outer bevel side.")]
		[System.ComponentModel.DefaultValue(typeof(Color),"ControlDark")]
		public Color OuterDark
		{
			get
			{
				return m_OuterDark;
			}
			set
			{
				m_OuterDark = value;
			}
		}

		[Category("Appearance")]
		[System.ComponentModel.Description("The color used to fill the gap between the inner and the outer bevel.")]
		[System.ComponentModel.DefaultValue(typeof(Color),"ControlDark")]
		public Color BevelDistanceColor
		{
			get
			{
				return m_BevelDistanceColor;
			}
			set
			{
				m_BevelDistanceColor = value;
			}
		}

		[Category("Appearance")]
		[System.ComponentModel.Description("Controls the line properties applied on the border of the frame.")]
		public NLineProperties Border
		{
			get
			{
				return (NLineProperties)m_Border;
			}
			set
			{
				m_Border = value;
			}
		}


		/// <summary>
		/// Starts from a fresh frame, then copies this frame's settings into it through
		/// InitFromFrameProperties.
		/// </summary>
		public override object Clone()
		{
			NStandardFrame clone;

			clone = new NStandardFrame();
			clone.InitFromFrameProperties( this );
			return clone;
		}

		/// <summary>
		/// Presets change only the fields they name. None and SingleFixed keep the current bevel
		/// width and distance, and only SingleFixed sets a border color. The four bevel presets
		/// zero the border width and the bevel distance, and an unlisted value changes nothing.
		/// </summary>
		public void SetPredefinedFrameStyle( PredefinedStandardFrame style )
		{
			switch( style )
			{
			case PredefinedStandardFrame.None:
				m_nOuterStyle = FrameBevelStyle.Flat;
				m_nInnerStyle = FrameBevelStyle.Flat;
				m_Border.m_nWidth = 0;
				break;
			case PredefinedStandardFrame.SingleFixed:
				m_nOuterStyle = FrameBevelStyle.Flat;
				m_nInnerStyle = FrameBevelStyle.Flat;
				m_Border.m_nWidth = 1;
				m_Border.m_Color = Color.Black;
				break;
			case PredefinedStandardFrame.Sunken:
				m_nOuterStyle = FrameBevelStyle.Sunken;
				m_nInnerStyle = FrameBevelStyle.Sunken;
				m_Border.m_nWidth = 0;
				m_nBevelWidth = 1;
				m_nBevelDistance = 0;
				break;
			case PredefinedStandardFrame.Raised:
				m_nOuterStyle = FrameBevelStyle.Raised;
				m_nInnerStyle = FrameBevelStyle.Raised;
				m_Border.m_nWidth = 0;
				m_nBevelWidth = 1;
				m_nBevelDistance = 0;
				break;
			case PredefinedStandardFrame.SunkenRaised:
				m_nOuterStyle = FrameBevelStyle.Sunken;
				m_nInnerStyle = FrameBevelStyle.Raised;
				m_Border.m_nWidth = 0;
				m_nBevelWidth = 2;
				m_nBevelDistance = 0;
				break;
			case PredefinedStandardFrame.RaisedSunken:
				m_nOuterStyle = FrameBevelStyle.Raised;
				m_nInnerStyle = FrameBevelStyle.Sunken;
				m_Border.m_nWidth = 0;
				m_nBevelWidth = 2;
				m_nBevelDistance = 0;
				break;
			}
		}

		/// <summary>
		/// With WindowsDefaultLocation the form ignores the given location, so the origin point
		/// passed here has no effect.
		/// </summary>
		public bool ShowEditor()
		{
			return ShowEditor( FormStartPosition.WindowsDefaultLocation, new Point(0,0) );
		}

		public bool ShowEditor( FormStartPosition startPosition, Point location )
		{
			NObjectForm of = new NObjectForm(true);

			// MemberwiseClone is a shallow copy, so reference fields such as the border object are
			// shared with this frame while the dialog works on the copy.
			of.m_ObjectIn = MemberwiseClone();
			of.StartPosition = startPosition;
			of.Location = location;
			// Cancel returns false without copying anything back; any other result copies the
			// returned object's settings into this frame and returns true.
			if( of.ShowDialog() == DialogResult.Cancel )
				return false;
			InitFromFrameProperties( (NStandardFrame)of.m_ObjectOut );
			return true;
		}
	}
}
