using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	///<summary>
	///<para>An NImageFrameBase describes a picture frame drawn around an area: its type, the tube
	///(side) and corner sizes, the rounding of the outer and inner edges, the fill, border, shadow
	///and the light (bevel) effect. The Graphics2D image frame drawer renders it.
	///<see cref="NStandardFrameBase"/></para>
	///</summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NImageFrameBase : NFrame
	{
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ImageFrameType m_nType;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NShadowBase m_Shadow;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NFillEffectBase m_FillEffect;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NLinePropertiesBase m_BorderDark;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NLinePropertiesBase m_BorderLight;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_BackgroundColor;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_LightColor;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_ShadowColor;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int m_nLightEffectSize;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fOuterEdgePercent;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fInnerEdgePercent;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fLeftTubeSize;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fTopTubeSize;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fRightTubeSize;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fBottomTubeSize;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fLeftCornersWidth;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fRightCornersWidth;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fTopCornersHeight;
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fBottomCornersHeight;

		/// <exclude/>
		public NImageFrameBase()
		{
			m_nType = ImageFrameType.Rectangle;
			m_Shadow = new NShadowBase();
			m_FillEffect = new NFillEffectBase();
			m_Border = new NLinePropertiesBase();
			m_BorderDark = new NLinePropertiesBase(1, Color.Gray);
			m_BorderLight = new NLinePropertiesBase(1, Color.LightGray);
			m_BackgroundColor = Color.FromKnownColor(KnownColor.Control);
			m_LightColor = Color.FromArgb(125, 255, 255, 255);
			m_ShadowColor = Color.FromArgb(125, 0, 0, 0);
			m_nLightEffectSize = 5;
			m_fOuterEdgePercent = 50;
			m_fInnerEdgePercent = 50;
			m_fLeftTubeSize = 15;
			m_fTopTubeSize = 20;
			m_fRightTubeSize = 15;
			m_fBottomTubeSize = 20;
			m_fLeftCornersWidth = 30;
			m_fRightCornersWidth = 30;
			m_fTopCornersHeight = 30;
			m_fBottomCornersHeight = 30;
		}

		/// <summary>
		/// Take the properties of a frame; the shadow, fill and borders are copied into this
		/// frame's own objects, so the two frames share none of them.
		/// </summary>
		/// <param name="frame">frame to initialize this one with</param>
		public void InitFromFrameProperties(NImageFrameBase frame)
		{
			m_nType = frame.m_nType;
			m_Shadow.InitFromShadow(frame.m_Shadow);
			m_FillEffect.InitFromFillEffect(frame.m_FillEffect);
			m_Border.InitFromLineProperties(frame.m_Border);
			m_BorderDark.InitFromLineProperties(frame.m_BorderDark);
			m_BorderLight.InitFromLineProperties(frame.m_BorderLight);
			m_BackgroundColor = frame.m_BackgroundColor;
			m_LightColor = frame.m_LightColor;
			m_ShadowColor = frame.m_ShadowColor;
			m_nLightEffectSize = frame.m_nLightEffectSize;
			m_fOuterEdgePercent = frame.m_fOuterEdgePercent;
			m_fInnerEdgePercent = frame.m_fInnerEdgePercent;
			m_fLeftTubeSize = frame.m_fLeftTubeSize;
			m_fTopTubeSize = frame.m_fTopTubeSize;
			m_fRightTubeSize = frame.m_fRightTubeSize;
			m_fBottomTubeSize = frame.m_fBottomTubeSize;
			m_fLeftCornersWidth = frame.m_fLeftCornersWidth;
			m_fRightCornersWidth = frame.m_fRightCornersWidth;
			m_fTopCornersHeight = frame.m_fTopCornersHeight;
			m_fBottomCornersHeight = frame.m_fBottomCornersHeight;
		}

		/// <summary>
		/// A copy that shares no shadow, fill or border object with this frame.
		/// </summary>
		public override object Clone()
		{
			NImageFrameBase frame = (NImageFrameBase)MemberwiseClone();
			frame.m_Shadow = (NShadowBase)m_Shadow.Clone();
			frame.m_FillEffect = (NFillEffectBase)m_FillEffect.Clone();
			frame.m_Border = (NLinePropertiesBase)m_Border.Clone();
			frame.m_BorderDark = (NLinePropertiesBase)m_BorderDark.Clone();
			frame.m_BorderLight = (NLinePropertiesBase)m_BorderLight.Clone();
			return frame;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float GetLeftTubeSize()
		{
			return m_fLeftTubeSize;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float GetTopTubeSize()
		{
			return m_fTopTubeSize;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float GetRightTubeSize()
		{
			return m_fRightTubeSize;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float GetBottomTubeSize()
		{
			return m_fBottomTubeSize;
		}

		/// <summary>
		/// A corner is never narrower than the tube it joins.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float GetLeftCornersWidth()
		{
			return Math.Max(m_fLeftCornersWidth, m_fLeftTubeSize);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float GetRightCornersWidth()
		{
			return Math.Max(m_fRightCornersWidth, m_fRightTubeSize);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float GetTopCornersHeight()
		{
			return Math.Max(m_fTopCornersHeight, m_fTopTubeSize);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float GetBottomCornersHeight()
		{
			return Math.Max(m_fBottomCornersHeight, m_fBottomTubeSize);
		}

		/// <summary>
		/// The filters that make the light effect: an inner bevel as deep as the light effect,
		/// in the light and shadow colours, without the original image.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NImageFiltersCollection GetImageFiltersCollection()
		{
			NImageFiltersCollection collection = new NImageFiltersCollection();
			collection.Add(new NBevelAndEmbossFilter(BevelType.Inner, 45.0f, m_nLightEffectSize, m_nLightEffectSize,
				BlurType.Linear, 0, m_LightColor, m_ShadowColor));
			return collection;
		}

		/// <summary>
		/// Adds every size that changes the frame outline: tubes, corners and edge rounding.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void AddSizesToKey(NKeyCreator key)
		{
			key.AddFloat(GetLeftTubeSize());
			key.AddFloat(GetTopTubeSize());
			key.AddFloat(GetRightTubeSize());
			key.AddFloat(GetBottomTubeSize());
			key.AddFloat(GetLeftCornersWidth());
			key.AddFloat(GetTopCornersHeight());
			key.AddFloat(GetRightCornersWidth());
			key.AddFloat(GetBottomCornersHeight());
			key.AddFloat(m_fOuterEdgePercent);
			key.AddFloat(m_fInnerEdgePercent);
		}

		/// <summary>
		/// Every frame but a Border frame is drawn before the content.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool SupportsBackgroundFramePass()
		{
			return m_nType != ImageFrameType.None && m_nType != ImageFrameType.Border;
		}

		/// <summary>
		/// A Border frame is drawn over the content, so it covers the content's edge.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool SupportsForegroundFramePass()
		{
			return m_nType == ImageFrameType.Border;
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string GetKey()
		{
			NKeyCreator creator = new NKeyCreator(0);
			creator.AddString("IF");
			creator.AddInt((int)m_nType);
			AddSizesToKey(creator);
			creator.AddKey(m_Border.GetKey());
			creator.AddKey(m_BorderDark.GetKey());
			creator.AddKey(m_BorderLight.GetKey());
			creator.AddKey(m_Shadow.GetKey());
			creator.AddKey(m_FillEffect.GetKey(false));
			creator.AddColor(m_BackgroundColor);
			creator.AddColor(m_LightColor);
			creator.AddColor(m_ShadowColor);
			creator.AddInt(m_nLightEffectSize);
			return creator.GetKeyString();
		}

		/// <summary>
		/// The content keeps clear of the frame: the margin on each side is the room the shadow
		/// takes there plus the tube of that side.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ConfigureViewportSettings(NGraphicsDeviceBase device, Rectangle rcSurface)
		{
			if (m_nType == ImageFrameType.None)
			{
				device.SetCameraViewportMargin(new RectangleF(0, 0, 0, 0));
				return;
			}

			RectangleF rcInner = m_Shadow.GetInnerDrawRectangle(rcSurface);

			float fLeft = rcInner.Left - rcSurface.Left + GetLeftTubeSize();
			float fTop = rcInner.Top - rcSurface.Top + GetTopTubeSize();
			float fRight = rcSurface.Right - rcInner.Right + GetRightTubeSize();
			float fBottom = rcSurface.Bottom - rcInner.Bottom + GetBottomTubeSize();

			// Right and Bottom of the margin rectangle are the right and bottom margins.
			device.SetCameraViewportMargin(new RectangleF(fLeft, fTop, fRight - fLeft, fBottom - fTop));
		}
	}
}
