using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Design;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(NObjectEditor), typeof(UITypeEditor))]
	public class NImageFrame : NImageFrameBase, INUserControlSupport
	{
		#region Fields

		/// <summary>
		/// These defaults must stay in step with the DefaultValue attributes below, or the designer
		/// will misreport which values are default.
		/// </summary>
		private const float defaultTopCornersHeight = 30;
		private const float defaultLeftCornersWidth = 30;
		private const float defaultRightCornersWidth = 30;
		private const float defaultBottomCornersHeight = 30;

		private const float defaultLeftTubeSize	= 15;
		private const float defaultTopTubeSize = 20;
		private const float defaultRightTubeSize = 15;
		private const float defaultBottomTubeSize = 20;

		private const float defaultOuterEdgePercent = 50;
		private const float defaultInnerEdgePercent = 50;
		private const int defaultLightEffectSize = 5;

		private const ImageFrameType defaultType = ImageFrameType.iftRectangular;
		#endregion
		#region Constructor and destructor
		public NImageFrame()
		{
			m_nType = ImageFrameType.iftRectangular;
			m_nLightEffectSize = NImageFrame.defaultLightEffectSize;
			m_fTopCornersHeight = NImageFrame.defaultTopCornersHeight;
			m_fLeftCornersWidth = NImageFrame.defaultLeftCornersWidth;
			m_fRightCornersWidth = NImageFrame.defaultRightCornersWidth;
			m_fBottomCornersHeight = NImageFrame.defaultBottomCornersHeight;
			m_fLeftTubeSize = NImageFrame.defaultLeftTubeSize;
			m_fTopTubeSize = NImageFrame.defaultTopTubeSize;
			m_fRightTubeSize = NImageFrame.defaultRightTubeSize;
			m_fBottomTubeSize = NImageFrame.defaultBottomTubeSize;
			m_fOuterEdgePercent = NImageFrame.defaultOuterEdgePercent;
			m_fInnerEdgePercent = NImageFrame.defaultInnerEdgePercent;
			// Half-transparent white and black light and shadow colors, matching the attribute
			// strings "125, 255, 255, 255" and "125, 0, 0, 0".
			m_LightColor = Color.FromArgb(125,255,255,255);
			m_ShadowColor = Color.FromArgb(125,0,0,0);
			m_BackgroundColor = Color.FromKnownColor(KnownColor.Control);

			// shadow properties
			m_Shadow = new NShadow();
			// Soft outer shadow: alpha 32, area and offset 7 by 7.
			m_Shadow.m_Color = Color.FromArgb(32, 0, 0, 0);
			m_Shadow.m_ShadowArea = new SizeF(7, 7);
			m_Shadow.m_Offset = new PointF(7, 7);
			m_Shadow.m_nType = ShadowType.stOuter;

			// fill effect
			m_FillEffect = new NFillEffect();

			// border
			m_Border = new NLineProperties();

			// dark edge border
			m_BorderDark = new NLineProperties();
			// Gray and light gray give the dark and light edge borders distinct tones.
			m_BorderDark.m_Color = Color.Gray;
			
			// light edge border
			m_BorderLight = new NLineProperties();
			m_BorderLight.m_Color = Color.LightGray;
		}
		#endregion
		#region Public methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public NUserControlBase GetUserControl()
		{
			return new NImageAndStandardFramePropertiesUC();
		}
        #endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the type of the image frame.
		/// </summary>
		[Category("Appearance")]
		[Description("The type of the image frame.")]
		[DefaultValue(defaultType)]
		public ImageFrameType Type
		{
			get
			{
				return m_nType;
			}
			set
			{
				m_nType = value;
			}
		}

		/// <summary>
		/// Gets or sets the background color of the frame.
		/// </summary>
		[Category("Appearance")]
		[Description("The background color of the frame.")]
		[DefaultValue(typeof(Color), "Control")]
		public Color BackgroundColor
		{
			get
			{
				return m_BackgroundColor;
			}
			set
			{
				m_BackgroundColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the fill effect applied on the frame.
		/// </summary>
		[Category("Appearance")]
		[Description("The fill effect applied on the frame.")]
		public NFillEffect FillEffect
		{
			get
			{
				return (NFillEffect)m_FillEffect;
			}

			set
			{
				m_FillEffect = value;
			}
		}

		/// <summary>
		/// Gets or sets the border of the Image frame.
		/// </summary>
		[Category("Appearance")]
		[Description("Controls the border of the image frame.")]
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
		/// Gets or sets the shadow properties of the image frame.
		/// </summary>
		[Category("Appearance")]
		[Description("Controls the shadow of the image frame.")]
		public NShadow Shadow
		{
			get
			{
				return (NShadow)m_Shadow;
			}
			set
			{
				m_Shadow = value;
			}
		}

		/// <summary>
		/// Gets or sets size of the light effect.
		/// </summary>
		[Category("Bevel Effect")]
		[Description("Controls the size of the light bevel.")]
		[DefaultValue(defaultLightEffectSize)]
		public int LightEffectSize
		{
			get
			{
				return m_nLightEffectSize;
			}
			set
			{
				m_nLightEffectSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the light color of the bevel effect applied on the frame.
		/// </summary>
		[Category("Bevel Effect")]
		[Description("The light color of the bevel effect applied on the frame.")]
		[DefaultValue(typeof(Color), "125, 255, 255, 255")]
		public Color LightColor
		{
			get
			{
				return m_LightColor;
			}
			set
			{
				m_LightColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the shadow color of the bevel effect applied on the frame.
		/// </summary>
		[Category("Bevel Effect")]
		[Description("The shadow color of the bevel effect applied on the frame.")]
		[DefaultValue(typeof(Color), "125, 0, 0, 0")]
		public Color ShadowColor
		{
			get
			{
				return m_ShadowColor;
			}
			set
			{
				m_ShadowColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the rounding value for the outer edges of the frame (from 0 to 100).
		/// </summary>
		[Category("Edge Rounding")]
		[Description("The amount of rounding when the image frame has round edges.")]
		[DefaultValue(defaultOuterEdgePercent)]
		public float OuterEdgePercent
		{
			get
			{
				return m_fOuterEdgePercent;
			}
			set
			{
				m_fOuterEdgePercent = value;
			}
		}

		/// <summary>
		/// Gets or sets the rounding value for the inner edges of the frame (from 0 to 100).
		/// </summary>
		[Category("Edge Rounding")]
		[Description("The amount of rounding of the outer edges relative to the corner and tube size.")]
		[DefaultValue(defaultInnerEdgePercent)]
		public float InnerEdgePercent
		{
			get
			{
				return m_fInnerEdgePercent;
			}
			set
			{
				m_fInnerEdgePercent = value;
			}
		}

		/// <summary>
		/// Gets or sets the height of the top image frame corners.
		/// </summary>
		[Category("Corners")]
		[Description("The height of the top corners of the image frame.")]
		[DefaultValue(defaultTopCornersHeight)]
		public float TopCornersHeight
		{
			get
			{
				return m_fTopCornersHeight;
			}
			set
			{
				m_fTopCornersHeight = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the width of the left image frame corners.
		/// </summary>
		[Category("Corners")]
		[Description("The width of the left corners of the image frame.")]
		[DefaultValue(defaultLeftCornersWidth)]
		public float LeftCornersWidth
		{
			get
			{
				return m_fLeftCornersWidth;
			}
			set
			{
				m_fLeftCornersWidth = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the width of the right image frame corners.
		/// </summary>
		[Category("Corners")]
		[Description("The width of the right corners of the image frame.")]
		[DefaultValue(defaultRightCornersWidth)]
		public float RightCornersWidth
		{
			get
			{
				return m_fRightCornersWidth;
			}
			set
			{
				m_fRightCornersWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the height of the bottom image frame corners.
		/// </summary>
		[Category("Corners")]
		[Description("The height of the bottom corners of the image frame.")]
		[DefaultValue(defaultBottomCornersHeight)]
		public float BottomCornersHeight
		{
			get
			{
				return m_fBottomCornersHeight;
			}
			set
			{
				m_fBottomCornersHeight = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the left image frame tube.
		/// </summary>
		[Category("Tube Sizes")]
		[Description("The width of the left tube of the image frame.")]
		[DefaultValue(defaultLeftTubeSize)]
		public float LeftTubeSize
		{
			get
			{
				return m_fLeftTubeSize;
			}
			set
			{
				m_fLeftTubeSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the height of the top image frame tube.
		/// </summary>
		[Category("Tube Sizes")]
		[Description("The height of the top tube of the image frame.")]
		[DefaultValue(defaultTopTubeSize)]
		public float TopTubeSize
		{
			get
			{
				return m_fTopTubeSize;
			}
			set
			{
				m_fTopTubeSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the right image frame tube.
		/// </summary>
		[Category("Tube Sizes")]
		[Description("The width of the right tube of the image frame.")]
		[DefaultValue(defaultRightTubeSize)]
		public float RightTubeSize
		{
			get
			{
				return m_fRightTubeSize;
			}
			set
			{
				m_fRightTubeSize = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the height of the bottom image frame tube.
		/// </summary>
		[Category("Tube Sizes")]
		[Description("The height of the bottom tube of the image frame.")]
		[DefaultValue(defaultBottomTubeSize)]
		public float BottomTubeSize
		{
			get
			{
				return m_fBottomTubeSize;
			}
			set
			{
				m_fBottomTubeSize = value;
			}
		}
		#endregion
		#region ICloneable Members
		/// <summary>
		/// Builds a new frame on default values, then copies this one's properties over it.
		/// </summary>
		public override object Clone()
		{
			NImageFrame frame = new NImageFrame();
			frame.InitFromFrameProperties(this);

			return frame;
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Every preset first resets shadow, tubes and corners, so earlier custom sizes never carry
		/// over.
		/// </summary>
		public void SetPredefinedFrameStyle(PredefinedImageFrame style)
		{			
			// set shadow
			m_Shadow.m_ShadowArea = new SizeF(5, 5);
			m_Shadow.m_Color = Color.FromArgb(90, 0, 0, 0);
			m_Shadow.m_Offset = new PointF(2, 2);

			// the default tube sizes
			m_fLeftTubeSize = 10;
			m_fTopTubeSize = 10;
			m_fRightTubeSize = 10;
			m_fBottomTubeSize = 10;

			// the default corners sizes
			m_fTopCornersHeight = defaultTopCornersHeight;
			m_fLeftCornersWidth = defaultLeftCornersWidth;
			m_fRightCornersWidth = defaultRightCornersWidth;
			m_fBottomCornersHeight = defaultBottomCornersHeight;

			switch (style)
			{
				case PredefinedImageFrame.Common:
					m_nType = ImageFrameType.iftRectangular;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					// Common is the only preset with no bevel.
					m_nLightEffectSize = 0;
					m_Border.m_nWidth = 0;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				case PredefinedImageFrame.Embed:
					m_nType = ImageFrameType.iftEmbed;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 4;
					m_Border.m_nWidth = 0;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				case PredefinedImageFrame.Emboss:
					m_nType = ImageFrameType.iftEmboss;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 4;
					m_Border.m_nWidth = 0;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				case PredefinedImageFrame.Rounded:
					m_nType = ImageFrameType.iftRectangular;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 4;
					m_Border.m_nWidth = 0;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				case PredefinedImageFrame.RoundedBorder:
					m_nType = ImageFrameType.iftRectangular;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 4;
					m_Border.m_nWidth = 1;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				case PredefinedImageFrame.Rectangular:
					// Rectangular uses the right-down frame type, not iftRectangular.
					m_nType = ImageFrameType.iftRightDown;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 4;
					m_Border.m_nWidth = 1;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				// Thin shrinks tubes to 5 and corners to 10 and rounds both edges at 40 percent.
				case PredefinedImageFrame.Thin:
					m_nType = ImageFrameType.iftRectangular;
					m_fLeftTubeSize = 5;
					m_fTopTubeSize = 5;
					m_fRightTubeSize = 5;
					m_fBottomTubeSize = 5;
					m_fTopCornersHeight = 10;
					m_fLeftCornersWidth = 10;
					m_fRightCornersWidth = 10;
					m_fBottomCornersHeight = 10;
					m_fOuterEdgePercent = 40;
					m_fInnerEdgePercent = 40;
					m_nLightEffectSize = 2;
					m_Border.m_nWidth = 0;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				// Thick widens tubes to 16, keeps corners at 30 and has the largest bevel, 6.
				case PredefinedImageFrame.Thick:
					m_nType = ImageFrameType.iftRectangular;
					m_fLeftTubeSize = 16;
					m_fTopTubeSize = 16;
					m_fRightTubeSize = 16;
					m_fBottomTubeSize = 16;
					m_fTopCornersHeight = 30;
					m_fLeftCornersWidth = 30;
					m_fRightCornersWidth = 30;
					m_fBottomCornersHeight = 30;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 6;
					m_Border.m_nWidth = 0;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				case PredefinedImageFrame.OuterRounded:
					m_nType = ImageFrameType.iftArcOut;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 4;
					m_Border.m_nWidth = 1;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				case PredefinedImageFrame.OpenLeft:
					// OpenLeft maps to the top-right type and OpenRight to top-left, so the open
					// side is opposite the named corner.
					m_nType = ImageFrameType.iftTopRight;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 4;
					m_Border.m_nWidth = 1;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
				case PredefinedImageFrame.OpenRight:
					m_nType = ImageFrameType.iftTopLeft;
					m_fOuterEdgePercent = 25;
					m_fInnerEdgePercent = 15;
					m_nLightEffectSize = 4;
					m_Border.m_nWidth = 1;
					m_Shadow.m_nType = ShadowType.stNone;
					break;
			}
		}

		/// <summary>
		/// Uses the Windows default position; the point passed is then ignored by the form.
		/// </summary>
		public bool ShowEditor()
		{
			return ShowEditor(FormStartPosition.WindowsDefaultLocation, new Point(0, 0));
		}

		/// <summary>
		/// Edits a shallow copy and applies the result back only when the dialog is not cancelled.
		/// </summary>
		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			NObjectForm objForm = new NObjectForm(true);

			// MemberwiseClone shares nested shadow, fill and border objects with this frame, so
			// the dialog can change them in place even before OK.
			objForm.m_ObjectIn = this.MemberwiseClone();

			objForm.StartPosition = startPosition;
			objForm.Location = location;

			if (objForm.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

			this.InitFromFrameProperties((NImageFrame)objForm.m_ObjectOut);

			return true;
		}
		#endregion
	}
}
