using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ZenlaRen.GraphicsCore
{
	#region NShadowBase type definition

	///<summary>
	///<para>
	/// The NShadowBase class encapsulates all shadow information such as shadow type, scale, offset etc.
	///</para>
	///<remarks>Shadows are used to draw simple text and frames.</remarks>
	///<example>
	///<code>
	///NText nText = new NText();
	///nText.TextProperties.m_Shadow.m_nType = ShadowType.LinearBlur; 
	///nText.TextProperties.m_Shadow.m_ShadowArea = new SizeF(30.0f, 2.0f);
	///nText.TextProperties.m_Shadow.m_Color = Color.Blue; 
	///</code>
	///</example>
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NShadowBase : ICloneable
	{
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ShadowType m_nType;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_Color;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public PointF m_Offset;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF m_Scale;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF m_ShadowArea;

		/// <summary>
		/// construction defaults: no shadow, black color, scale 1.0, show drop distance 3,0 pixels, drop offset (2,2) pixels
		/// </summary>
		public NShadowBase()
		{
			m_nType =  ShadowType.None;
			// Half transparent black, alpha 125.
			m_Color =  Color.FromArgb(125, 0, 0, 0);
			m_Offset = new PointF(2.0f, 2.0f); // offset from hotspot position.
			m_Scale =  new SizeF(1.0f, 1.0f); // relative to center of border rectangle.
			m_ShadowArea = new SizeF(3.0f, 3.0f); // show shadow as a blur as far from the border in X and Y direction
		}

		/// <summary>
		/// Makes this shadow be the same like the passed one. You may use it for 
		/// instance for initializing the standard shadow.
		///</summary>
		/// <param name='shadow'>The shadow to make this object be the same as.</param>
		public void InitFromShadow(NShadowBase shadow)
		{
			// A null source leaves this shadow unchanged.
			if (shadow == null) return;
			m_nType		= shadow.m_nType;
			m_Color		= shadow.m_Color;
			m_Offset		= shadow.m_Offset;
			m_Scale		= shadow.m_Scale;
			m_ShadowArea = shadow.m_ShadowArea;
		}

		#region ICloneable methods
		///<summary>
		/// Creates a copy of this object.
		///</summary>
		public object Clone()
		{
			// The copy is made by NReflectorReplicator, so how deep it goes depends on that class.
			return new ZenlaRen.Utility.NReflectorReplicator().Replicate(this);
		}
		#endregion

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Equals(NShadowBase shadow)
		{
			// this is never null inside an instance method, so a null argument always returns
			// false.
			if (shadow == null && this == null)
				return true;
			if (shadow == null)
				return false;
			return (m_nType == shadow.m_nType && 
				m_Color == shadow.m_Color && 
				m_Offset == shadow.m_Offset &&
				m_Scale == shadow.m_Scale && 
				m_ShadowArea == shadow.m_ShadowArea);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public RectangleF GetInvalidRect(RectangleF rect, NGraphicsDeviceBase device)
		{
			RectangleF rcInvalid = rect;

			float f2DScale = (device == null)?1.0f:device.Scale2DObjects;

			// The offset is in unscaled units and is multiplied by the device 2D scale; with no
			// device a scale of 1 is used.
			rcInvalid.Offset(m_Offset.X * f2DScale, m_Offset.Y * f2DScale);
			// Scaling is about the centre, so each side grows by half the extra size; a width of
			// 100 at scale 1.2 grows by 10 on each side.
			float width = rcInvalid.Width * (m_Scale.Width - 1.0f) / 2.0f;
			float height = rcInvalid.Height * (m_Scale.Height - 1.0f) / 2.0f;
			rcInvalid.Inflate(width, height);
			// The blur band is added after the scale growth and is not multiplied by the device
			// scale.
			rcInvalid.Inflate(m_ShadowArea);
			return rcInvalid;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsSolid()
		{
			// A blur type with an empty blur area draws the same as a solid shadow.
			return m_nType == ShadowType.Solid || m_ShadowArea.IsEmpty;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetKey()
		{
			// Every field that changes the rendered shadow goes into the key; the leading "S"
			// tells shadow keys apart from other keys.
			ZenlaRen.Utility.NKeyCreator creator = new ZenlaRen.Utility.NKeyCreator(0);
			creator.AddString("S");
			creator.AddInt((int)m_nType);
			creator.AddColor(m_Color);
			creator.AddPointF(m_Offset);
			creator.AddSizeF(m_Scale);
			creator.AddSizeF(m_ShadowArea);
			return creator.GetKeyString();
		}


		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public PointF GetShadowAreaPercent(SizeF pathSize)
		{
			PointF dimensions = new PointF(pathSize.Width * m_Scale.Width, pathSize.Height * m_Scale.Height);
			float x, y;
			// A zero scaled dimension would divide by zero, so that axis gets focus 0.
			if (dimensions.X != 0.0f)
			{
				// The focus is the part of the scaled path left at full colour after a blur band
				// of m_ShadowArea on each side; a 100 wide path with area 3 gives 1 - 6/100 =
				// 0.94.
				x = 1.0f - 2.0f * m_ShadowArea.Width / dimensions.X;
				// FocusScales must stay in 0..1, so a blur band wider than half the path gives 0
				// and a negative area gives at most 1.
				if (x < 0.0f)
					x = 0.0f;
				else if (x > 1.0f)
					x = 1.0f;
			}
			else 
				x = 0.0f;
			if (dimensions.Y != 0.0f)
			{
				y = 1.0f - 2.0f * m_ShadowArea.Height / dimensions.Y;
				if (y < 0.0f)
					y = 0.0f;
				else if (y > 1.0f)
					y = 1.0f;
			}
			else 
				y = 0.0f;
			return new PointF (x, y);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetBufferSizeNoOffset(SizeF pathSize)
		{
			if (m_nType == ShadowType.None) 
				return pathSize;
			float fScaleX = m_Scale.Width;
			float fScaleY = m_Scale.Height;
			// A scale below 1 still needs the full path in the buffer, so the scale is clamped up
			// to 1.
			if (fScaleX < 1.0f) fScaleX = 1.0f;
			if (fScaleY < 1.0f) fScaleY = 1.0f;
			// A path of 100x50 with scale 1.2 and area 3 needs 126x66.
			float fWidth = pathSize.Width * fScaleX + 2 * m_ShadowArea.Width;
			float fHeight = pathSize.Height * fScaleY + 2 * m_ShadowArea.Height;
			if (fWidth < 0.0f) fWidth = 0.0f;
			if (fHeight < 0.0f) fHeight = 0.0f;
			return new SizeF(fWidth, fHeight);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetBufferSize(SizeF pathSize, int fAdditionalBufferSize)
		{
			// Without a shadow only the extra margin is added to the path size.
			if (m_nType == ShadowType.None) 
				return new SizeF(pathSize.Width + fAdditionalBufferSize, pathSize.Height + fAdditionalBufferSize);
			float fScaleX = m_Scale.Width;
			float fScaleY = m_Scale.Height;
			if (fScaleX < 1.0f) fScaleX = 1.0f;
			if (fScaleY < 1.0f) fScaleY = 1.0f;
			// The absolute offset is added because the shadow may drop to either side of the
			// shape.
			float fWidth = pathSize.Width * fScaleX + 2 * m_ShadowArea.Width + Math.Abs(m_Offset.X) + fAdditionalBufferSize;
			float fHeight = pathSize.Height * fScaleY + 2 * m_ShadowArea.Height + Math.Abs(m_Offset.Y) + fAdditionalBufferSize;
			if (fWidth < 0.0f) fWidth = 0.0f;
			if (fHeight < 0.0f) fHeight = 0.0f;
			return new SizeF(fWidth, fHeight);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Brush GetBrush(System.Drawing.Drawing2D.GraphicsPath path, SizeF pathSize)
		{
			ShadowType nType = m_nType;
			switch (nType)
			{
				case ShadowType.Solid:
					return new SolidBrush(m_Color);
				case ShadowType.LinearBlur:
					System.Drawing.Drawing2D.PathGradientBrush pathGradientBrush =	new System.Drawing.Drawing2D.PathGradientBrush(path);
					float[] afPositions = new float[2];
					// Transparent at the path edge (position 0) to the full shadow colour at the
					// centre (position 1), giving a blur that fades outward.
					Color[] colorsArray = new Color[2] {Color.FromArgb(0, m_Color), m_Color};
					afPositions[0] = 0.0f;
					afPositions[1] = 1.0f;
					System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend(1);
					colorBlend.Colors	= colorsArray;
					colorBlend.Positions = afPositions;
					pathGradientBrush.InterpolationColors = colorBlend;
					pathGradientBrush.CenterColor = m_Color;
					pathGradientBrush.FocusScales = GetShadowAreaPercent(pathSize);
					return pathGradientBrush;
				// Radial and Gaussian blur fall back to a plain solid brush here.
				case ShadowType.RadialBlur:		
					return new SolidBrush(m_Color);
				case ShadowType.GaussianBlur:	
					return new SolidBrush(m_Color);
				// Unknown types, including None, return null, so callers must check before
				// drawing.
				default:
					return null;
			}
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetScaledPathSize(SizeF pathSize)
		{ 
			return new SizeF(pathSize.Width*m_Scale.Width, pathSize.Height*m_Scale.Height);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF GetInnerDrawRectangle(RectangleF rcRect)
		{
			// With no shadow or an empty rect, the input is returned unchanged.
			if (m_nType == ShadowType.None || rcRect.IsEmpty)
				return rcRect;

			SizeF pathSize = new SizeF(rcRect.Width, rcRect.Height);
			PointF scaledDimensions = new PointF(pathSize.Width * m_Scale.Width, pathSize.Height * m_Scale.Height);
			SizeF olderSize = new SizeF(0.0f, 0.0f);
			// A solid shadow has no blur margin, so only scale and offset move the inner
			// rectangle.
			if (m_nType != ShadowType.Solid)
				olderSize = m_ShadowArea;

			// x-direction
			float fOffsetX = (scaledDimensions.X - pathSize.Width) / 2.0f;
			float fOffsetY = (scaledDimensions.Y - pathSize.Height) / 2.0f;
			float fInnerLeft2Right;
			float fInnerRight2Left;
			// Each side's inset is how far the shadow and scale growth reach past that edge, less
			// the drop offset on that side; a side whose offset exceeds the growth gets 0.
			if (m_Offset.X >= 0.0f)
			{
				if (olderSize.Width + fOffsetX > m_Offset.X)
					fInnerLeft2Right = olderSize.Width + fOffsetX - m_Offset.X;
				else
					fInnerLeft2Right = 0.0f;
				fInnerRight2Left = m_Offset.X + olderSize.Width + fOffsetX;
			}
			else
			{
				if (olderSize.Width + fOffsetX > -m_Offset.X)
					fInnerRight2Left = olderSize.Width + fOffsetX + m_Offset.X;
				else
					fInnerRight2Left = 0.0f;
				fInnerLeft2Right = - m_Offset.X + olderSize.Width + fOffsetX;
			}

			// y-direction
			float fInnerTop2Bottom;
			float fInnerBottom2Top;
			if (m_Offset.Y >= 0.0f)
			{
				if (olderSize.Height + fOffsetY > m_Offset.Y)
					fInnerTop2Bottom = olderSize.Height + fOffsetY - m_Offset.Y;
				else
					fInnerTop2Bottom = 0.0f;
				fInnerBottom2Top = m_Offset.Y + olderSize.Height + fOffsetY;
			}
			else
			{
				if (olderSize.Height + fOffsetY > -m_Offset.Y)
					fInnerBottom2Top = olderSize.Height + m_Offset.Y + fOffsetY;
				else
					fInnerBottom2Top = 0.0f;
				fInnerTop2Bottom = - m_Offset.Y + olderSize.Height + fOffsetY;
			}

			// make a rectangle of the sum of the inner parts
			float fSumInnerX = fInnerLeft2Right + fInnerRight2Left;
			// When the two insets together exceed the rect size, both are cut in proportion to
			// their share, so the returned width never goes negative.
			if (fSumInnerX > pathSize.Width)
			{
				fInnerLeft2Right -= ( fInnerLeft2Right / fSumInnerX) * (fSumInnerX - pathSize.Width);
				fInnerRight2Left -= ( fInnerRight2Left / fSumInnerX) * (fSumInnerX - pathSize.Width);
			}
			float fSumInnerY = fInnerTop2Bottom + fInnerBottom2Top;
			if (fSumInnerY > pathSize.Height)
			{
				fInnerTop2Bottom -= ( fInnerTop2Bottom / fSumInnerY) * (fSumInnerY - pathSize.Height);
				fInnerBottom2Top -= ( fInnerBottom2Top / fSumInnerY) * (fSumInnerY - pathSize.Height);
			}
			// With a blurred shadow of 3 and scale 1, offset (2,2) on a 100x50 rect gives insets
			// left 1, right 5, top 1, bottom 5, so the result is (1,1,94,44) from the rect origin.
			return new RectangleF(rcRect.Left + fInnerLeft2Right, rcRect.Top + fInnerTop2Bottom, 
				pathSize.Width - fInnerLeft2Right - fInnerRight2Left, 
				pathSize.Height - fInnerTop2Bottom - fInnerBottom2Top);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Drawing.Drawing2D.PathGradientBrush GetLinearPathBrush(System.Drawing.Drawing2D.GraphicsPath path, SizeF pathSize)
		{
			System.Drawing.Drawing2D.PathGradientBrush pathGradientBrush =	new System.Drawing.Drawing2D.PathGradientBrush(path);
			float[] afPositions = new float[2];
			Color[] colorsArray = new Color[2] {Color.FromArgb(0, m_Color), m_Color};
			afPositions[0] = 0.0f;
			afPositions[1] = 1.0f;
			System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend(1);
			colorBlend.Colors	= colorsArray;
			colorBlend.Positions = afPositions;
			pathGradientBrush.InterpolationColors = colorBlend;
			pathGradientBrush.CenterColor = m_Color;
			pathGradientBrush.FocusScales = GetShadowAreaPercent(pathSize);
			return pathGradientBrush;
		}
	} // class NShadowBase

	#endregion NShadowBase type definition


	#region NStandardFrameBase type definition

	///<summary>
	///<para>An NStandardFrameBase is used to draw simple text with one or more pixel wide frames 
	///around. <see cref="NText.TextProperties"/> <see cref="NStandardFrame"/></para>
	///<example>
	///<code>
	/// NText text = new NText();
	/// text.TextProperties.m_Frame.m_nBevelWidth = 2;
	/// text.TextProperties.m_Frame.m_nInnerStyle = FrameBevelStyle.Raised;
	/// text.TextProperties.m_Frame.m_nOuterStyle = FrameBevelStyle.Raised;
	///</code>
	///</example>
	///</summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NStandardFrameBase : NFrame
	{
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FrameBevelStyle m_nOuterStyle;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FrameBevelStyle m_nInnerStyle; // only if m_nBevelWidth is not 0
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int m_nBevelWidth; //< The width of the beveled areas.
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int m_nBevelDistance; //< The flat distance between the beveled areas.
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_BevelDistanceColor;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_InnerLight;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_OuterLight;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_InnerDark;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_OuterDark;

		/// <exclude/>
		public NStandardFrameBase()
		{
			m_nOuterStyle = FrameBevelStyle.None;	
			m_nInnerStyle = FrameBevelStyle.None;
			m_nBevelWidth = 1;
			m_nBevelDistance = 0;
			m_BevelDistanceColor = Color.FromKnownColor(KnownColor.ControlDark);
			m_InnerLight = Color.FromKnownColor(KnownColor.Control);
			m_OuterLight = Color.FromKnownColor(KnownColor.ControlLightLight);
			m_InnerDark = Color.FromKnownColor(KnownColor.ControlDarkDark);
			m_OuterDark = Color.FromKnownColor(KnownColor.ControlDark);
		}

		/// <summary>
		/// Take the properties of a frame not its name.
		/// </summary>
		/// <param name="frame">frame to initialize this one with</param>
		public void InitFromFrameProperties(NStandardFrameBase frame)
		{
			// shouldn't copy the name
			m_nOuterStyle = frame.m_nOuterStyle;
			m_nInnerStyle = frame.m_nInnerStyle;
			m_nBevelWidth = frame.m_nBevelWidth;
			m_nBevelDistance = frame.m_nBevelDistance;
			m_BevelDistanceColor = frame.m_BevelDistanceColor;
			m_InnerLight = frame.m_InnerLight;
			m_OuterLight = frame.m_OuterLight;
			m_InnerDark = frame.m_InnerDark;
			m_OuterDark = frame.m_OuterDark;
			// The border is copied through its own method rather than by reference, so the two
			// frames do not share one border object.
			m_Border.InitFromLineProperties(frame.m_Border);
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string GetKey()
		{
			ZenlaRen.Utility.NKeyCreator creator = new ZenlaRen.Utility.NKeyCreator(0);
			// The border key is part of the frame key, so a change of border also gives a new
			// cache key.
			creator.AddKey( m_Border.GetKey());
			creator.AddInt((int)m_nOuterStyle);
			creator.AddInt((int)m_nInnerStyle);
			creator.AddInt(m_nBevelWidth);
			creator.AddInt(m_nBevelDistance);
			creator.AddColor(m_BevelDistanceColor);
			creator.AddColor(m_InnerLight);
			creator.AddColor(m_OuterLight);
			creator.AddColor(m_InnerDark);
			creator.AddColor(m_OuterDark);
			return creator.GetKeyString();
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ConfigureViewportSettings(NGraphicsDeviceBase device, Rectangle rcSurface)
		{
			// The margin covers the flat gap, the border width and one bevel width for each bevel
			// that is drawn.
			int nMarginSize = m_nBevelDistance + m_Border.m_nWidth;
			if (m_nOuterStyle != FrameBevelStyle.None)
				nMarginSize += m_nBevelWidth;
			if (m_nInnerStyle != FrameBevelStyle.None)
				nMarginSize += m_nBevelWidth;
			// Only left and top get the margin here; width and height are 0.
			device.SetCameraViewportMargin(new RectangleF(nMarginSize, nMarginSize, 0,0));
		}


		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GetColorsFromOuterStyle(ref Color ColorDark, ref Color ColorLight)
		{	
			// Every style other than Raised swaps the light and dark colours, which turns the
			// bevel into a sunken look.
			if (m_nOuterStyle == FrameBevelStyle.Raised)
			{
				ColorLight = m_OuterLight;
				ColorDark = m_OuterDark;
			}
			else
			{
				ColorDark = m_OuterLight;
				ColorLight = m_OuterDark;
			}
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GetColorsFromInnerStyle(ref Color ColorDark, ref Color ColorLight)
		{	
			// Same swap rule as the outer bevel, using the inner colours.
			if (m_nInnerStyle == FrameBevelStyle.Raised)
			{
				ColorLight = m_InnerLight;
				ColorDark = m_InnerDark;
			}
			else
			{
				ColorDark = m_InnerLight;
				ColorLight = m_InnerDark;
			}
		}

	} // class NStandardFrameBase

	#endregion NStandardFrameBase type definition


	#region NTextBase type definition

	///<summary>
	/// An NTextBase combines the text type with the Font and StringFormat .NET data.
	///</summary>
	/// <example>
	///<code>
	/// NText text = new NText();
	/// text.TextProperties.m_Font = new Font(new FontFamily("Arial"), 20.0f);
	/// NText text2 = new NText();
	/// text2.TextProperties.m_StringFormat.Alignment = StringAlignment.Center;
	/// text2.TextProperties.m_StringFormat.LineAlignment = StringAlignment.Center;
	/// </code>
	/// </example>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NTextBase : ICloneable
	{
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public TextType m_nTextType;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Drawing.Font m_Font;/* font of the text*/ 
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Drawing.StringFormat m_StringFormat;/* text string... - not graphic specific*/ 
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fOrientation;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public PointF m_Offset;// for rotation purposes (currently not supported)
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NFillEffectBase m_FillEffect;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NShadowBase m_Shadow;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NLinePropertiesBase m_Border; /* supports no drag points - just an outline*/ 
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int m_nTabSizeInSpaces;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool m_bReplaceTabsWithSpaces;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NBackplaneBase m_Backplane;

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool m_bTextOverlapsImage;

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NonSerialized]
		public long m_nFastKey;

		///<summary>
		/// construction defaults: font Arial 9 points, no orientation, center alignment, tabs replaced by 3 spaces
		///</summary>
		public NTextBase()
		{
			m_nTextType = TextType.Simple;
			m_Font = new System.Drawing.Font("Arial", 9.0f);
			m_fOrientation = 0;
			// A clone of the shared GenericTypographic instance is taken, so changing the
			// alignment does not alter the global format.
			m_StringFormat = (System.Drawing.StringFormat)System.Drawing.StringFormat.GenericTypographic.Clone();
			m_StringFormat.Alignment = System.Drawing.StringAlignment.Center;
			m_StringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
			m_nTabSizeInSpaces = 3;
			m_bReplaceTabsWithSpaces = true;
			m_bTextOverlapsImage = true;
			// The fast key is not serialized, so it is 0 again after loading.
			m_nFastKey = 0;
		}

		#region ICloneable methods
		///<summary>Returns a copy of this object.</summary>
		public object Clone()
		{
			return new ZenlaRen.Utility.NReflectorReplicator().Replicate(this);
		}
		#endregion

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetKey()
		{
			ZenlaRen.Utility.NKeyCreator creator = new ZenlaRen.Utility.NKeyCreator(0);
			creator.AddInt((int)m_nTextType);
			// Font and format go in by their ToString text plus the font style and the
			// alignments, which that text does not show.
			creator.AddString(m_Font.ToString());
			creator.AddInt((int)m_Font.Style);
			creator.AddString(m_StringFormat.ToString());
			creator.AddInt((int)m_StringFormat.Alignment);
			creator.AddInt((int)m_StringFormat.LineAlignment);
			creator.AddInt(m_nTabSizeInSpaces);
			creator.AddBool(m_bReplaceTabsWithSpaces);
			// following parameters are not important for simple text
			creator.AddKey(m_FillEffect.GetKey(false));
			creator.AddKey(m_Shadow.GetKey());
			creator.AddKey(m_Border.GetKey());
			return creator.GetKeyString();
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsSimpleText()
		{
			// Simple text has no backplane, no fill, no image filters, no shadow and no border.
			if (m_nTextType == TextType.Simple && 
				m_Backplane.m_bVisible == false &&
				m_FillEffect.m_nType == FillEffectType.None &&
				m_FillEffect.HasImageFilters() == false &&
				m_Shadow.m_nType == ShadowType.None &&
				m_Border.m_nWidth == 0)
				return true;
			return false;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsSimpleTextForRectangleDrawing()
		{
			// Unlike IsSimpleText, a visible backplane is allowed here.
			if (m_nTextType == TextType.Simple &&
				m_FillEffect.m_nType == FillEffectType.None && // if fill type is not none then it wouldn't be simple
				m_FillEffect.HasImageFilters() == false &&
				m_Shadow.m_nType == ShadowType.None && //if shadow type is not none then it wouldn't be simple
				m_Border.m_nWidth == 0)	//only if m_Border.m_nWidth is 0 you can draw it with rectangle method
				return true;
			return false;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsOpenGLSimpleText()
		{
			if (m_nTextType == TextType.Simple &&
				m_FillEffect.m_nType == FillEffectType.None && // if fill type is not none then it wouldn't be simple
				m_FillEffect.HasImageFilters() == false &&
				m_Shadow.m_nType == ShadowType.None && //if shadow type is not none then it wouldn't be simple
				m_Border.m_nWidth == 0)	//only if m_Border.m_nWidth is 0 you can draw it with rectangle method
				return true;
			return false;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void TextDimensions2BackplaneDimensions(ref System.Drawing.SizeF TextDimensions, ref NVector vecDimensions)
		{
			//make backplane dimensions a multiple of 2 so that 
			//the backplane can be shifted by 1 voxel
			vecDimensions.x = ((int)TextDimensions.Width / 2 + (int)TextDimensions.Width % 2)*2;
			vecDimensions.y = ((int)TextDimensions.Height / 2 + (int)TextDimensions.Height % 2)*2;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetOriginOffset(ref SizeF szDimensions)
		{	// this method is used for drawing text
			SizeF offset = new SizeF();
			switch (m_StringFormat.Alignment)
			{
				case StringAlignment.Center:
					offset.Width = 0;
					break;
				case StringAlignment.Near:
					// Near and Far shift by the full size, rounded to whole pixels; Center gives
					// no shift.
					offset.Width = (int)(szDimensions.Width+0.5f);
					break;
				case StringAlignment.Far:
					// Far uses the negated size plus 0.5 before truncation, so 10.4 gives -10.
					offset.Width = (int)((-1.0f)*(szDimensions.Width +0.5f));
					break;
			}
			switch (m_StringFormat.LineAlignment)
			{
				case StringAlignment.Center:
					offset.Height = 0;
					break;
				case StringAlignment.Near:
					offset.Height = (int)(szDimensions.Height+0.5f);
					break;
				case StringAlignment.Far:
					offset.Height = (int)((-1.0f)*(szDimensions.Height +0.5f));
					break;
			}
			return offset;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetBackplaneOffset(ref SizeF szDimensions)
		{	// this method is used for drawing text
			SizeF offset = new SizeF();
			switch (m_StringFormat.Alignment)
			{
				case StringAlignment.Center:
					offset.Width = 0;
					break;
				case StringAlignment.Near:
					// The backplane moves by half the size, so it stays centred on the text; a
					// width of 21 gives 11.
					offset.Width = (int)(szDimensions.Width/2.0f +0.5f);
					break;
				case StringAlignment.Far:
					offset.Width = (int)((-1.0f)*(szDimensions.Width /2.0f+0.5f));
					break;
			}
			switch (m_StringFormat.LineAlignment)
			{
				case StringAlignment.Center:
					offset.Height = 0;
					break;
				case StringAlignment.Near:
					offset.Height = (int)(szDimensions.Height/2.0f+0.5f);
					break;
				case StringAlignment.Far:
					offset.Height = (int)((-1.0f)*(szDimensions.Height/2.0f +0.5f));
					break;
			}
			return offset;
		}
	} // class NTextBase

	#endregion NTextBase type definition

} // namespace ZenlaRen.GraphicsCore
