/*
 * Describes how a chart element's background is filled and framed, and turns that description into
 * GDI+ brushes, bitmaps and SVG text. NFillEffectBase stores one of five fill kinds (color,
 * gradient, image, pattern, advanced gradient) and turns it into an NFillType, such as NColorFill,
 * through GetFillType. The NFillType produces brushes, bitmaps or SVG fill text. GetKey and Equals
 * on the fill effect summarize its state through NKeyCreator. NBackplaneBase combines a fill
 * effect with a shadow and a frame, and works out how far the drawn backplane reaches. Each setter
 * on the fill effect resets m_nFastKey to 0.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Drawing.Imaging;
using ZenlaRen.Utility;
namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Holds backplane settings: style, inflate size, fill, shadow and frame. It computes a string
	/// key and the area the backplane covers on a device.
	/// </summary>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NBackplaneBase : ICloneable, INRebindable
	{
		public NBackplaneBase()
		{
		}
		/// <summary>
		/// The key is built only from style, edge percent, the fill key without border info, the
		/// shadow key and the standard frame key, so visibility, inflate and the image frame do not
		/// change it.
		/// </summary>
		public string GetKey()
		{
			NKeyCreator key = new NKeyCreator(0);
			key.AddInt((int)this.m_nStyle);
			key.AddInt(this.m_nEdgePercent);
			key.AddString(this.m_FillEffect.GetKey(false));
			key.AddString(this.m_Shadow.GetKey());
			key.AddString(this.m_StandardFrame.GetKey());
			return key.GetKeyString();
		}
		/// <summary>
		/// Returns an empty size when hidden; otherwise each inflate side is scaled and then
		/// rounded down to an even whole number.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetBackplaneInflate(NGraphicsDeviceBase device)
		{
			SizeF inflate = new SizeF();
			if (this.m_bVisible)
			{
				// Example: width 5 at scale 1.5 gives 7.5, which is cast to 7, halved to 3 by
				// integer division and doubled back to 6.
				inflate.Width = (int)(this.m_Inflate.Width * device.m_fScale2DObjects) / 2 * 2;
				inflate.Height = (int)(this.m_Inflate.Height * device.m_fScale2DObjects) / 2 * 2;
			}
			return inflate;
		}		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool HasImageFrame()
		{
			return false;
		}		
		/// <summary>
		/// &amp;&amp; binds tighter than ||, so this is true when the shadow is neither None nor
		/// Solid, or when the fill has at least one image filter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool RequiresTextureRendering()
		{
			return this.m_Shadow.m_nType != ShadowType.None && this.m_Shadow.m_nType != ShadowType.Solid || this.m_FillEffect.HasImageFilters();
		}
		/// <summary>
		/// Starts from rect grown by the scaled inflate, regardless of m_bVisible, and then widens
		/// it for circles, image filters and shadows, in that order.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF GetInvalidRect(RectangleF rect, NGraphicsDeviceBase device)
		{
			RectangleF invalidRect = rect;
			float scale = device.Scale2DObjects;
			invalidRect.Inflate(this.m_Inflate.Width * scale, this.m_Inflate.Height * scale);
			// A circle drawn through the corners of the rectangle has the diagonal as its
			// diameter, so both sides grow to the diagonal: 30 by 40 gives a diagonal of 50, so x
			// grows by 10 per side and y by 5, giving 50 by 50.
			if (this.m_nStyle == BackplaneStyle.Circle)
			{
				float max = (float)Math.Sqrt(Math.Pow(invalidRect.Width, 2) + Math.Pow(invalidRect.Height, 2));
				float inflateX = (max - invalidRect.Width) / 2;
				float inflateY = (max - invalidRect.Height) / 2;
				invalidRect.Inflate(inflateX, inflateY);
			}			
			// Each side grows by half the largest extra bitmap size the filters need, plus 2
			// pixels: an extra 10 by 6 grows the sides by 7 and 5.
			if (this.m_FillEffect.HasImageFilters())
			{
				SizeF filterOffsets = (SizeF)this.m_FillEffect.m_ImageFiltersCollection.GetMaxRequiredExtraBitmapSize();
				int c_nOverbloatInPixels = 2;
				invalidRect.Inflate(filterOffsets.Width / 2 + c_nOverbloatInPixels, filterOffsets.Height / 2 + c_nOverbloatInPixels);
			}
			// The shadow rect is derived from the already enlarged rect, and the union keeps both
			// areas.
			if (this.m_Shadow.m_nType != ShadowType.None)
			{
				invalidRect = RectangleF.Union(invalidRect, this.m_Shadow.GetInvalidRect(invalidRect, device));
			}
			return invalidRect;
		}		
		public object Clone()
		{
			return new NReflectorReplicator().Replicate(this);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return null;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
		}
		/// <summary>
		/// Of the code here, only GetBackplaneInflate reads this flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool m_bVisible;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int m_nEdgePercent;
		/// <summary>
		/// Used unscaled; both GetBackplaneInflate and GetInvalidRect multiply it by the device's
		/// 2D object scale.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF m_Inflate;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public BackplaneStyle m_nStyle;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NFillEffectBase m_FillEffect;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NShadowBase m_Shadow;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NStandardFrameBase m_StandardFrame;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NImageFrameBase m_ImageFrame;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FrameType m_FrameType;
	}

	/// <summary>
	/// Solid-color fill. It paints with a plain solid brush instead of a texture.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NColorFill : NFillType
	{		
		public NColorFill(Color color)
		{
			this.m_Color = color;
		}
		public override Bitmap GetBitmap(Size size, PixelFormat pixelFormat)
		{
			return base.GetBitmap(size, pixelFormat);
		}
		/// <summary>
		/// The size is ignored, because a solid brush looks the same at every size.
		/// </summary>
		public override Brush GetTextureBrush(Size size)
		{
			return new SolidBrush(this.m_Color);
		}
		/// <summary>
		/// Produces an SVG fill attribute from the RGB part of the color. An opacity attribute is
		/// added only when the color is not fully opaque.
		/// </summary>
		public override string GetSVGDefinition(string sId, NSVGRenderSettings svgRenderSettings)
		{
			string colorString = "fill = '#" + NSystem.FormatColorNoAlpha(this.m_Color) + "'";
			if (this.m_Color.A != 255)
				colorString += " opacity = '" + ((float)(this.m_Color.A / 255f)).ToString(CultureInfo.InvariantCulture) + "'";
			return colorString;
		}
		
		protected Color m_Color;		
	}

	/// <summary>
	/// Describes one fill, chosen by m_nType. Color and image fills take their color or alpha from
	/// m_Material's diffuse value, while gradient and pattern fills use m_Color1 and m_Color2.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NFillEffectBase : ICloneable, INRebindable
	{
		public NFillEffectBase()
		{
			this.m_nFastKey = 0;
			this.Init();
		}
		/// <summary>
		/// Init runs first, so specular, emissive and shininess defaults are set before the given
		/// color replaces ambient and diffuse.
		/// </summary>
		public NFillEffectBase(Color color)
		{
			this.m_nFastKey = 0;
			this.Init();

			this.m_Material.SetAmbientDiffuse(color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, color.A / 255.0f);
		}
        /// <summary>
        /// Creates and returns a deep clone of this instance. 
        /// </summary>
		public virtual object Clone()
		{
			return new NReflectorReplicator().Replicate(this);
		}	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
		}		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
		}		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
		}		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return null;
		}		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
		}		
		/// <summary>
		/// Copies another fill's settings into this one; a null argument leaves this instance
		/// unchanged. The mapping is copied through a memberwise clone; all of its fields are value
		/// types, so the copy stands apart from the source.
		/// </summary>
		public void InitFromFillEffect(NFillEffectBase fillEffect)
		{
			if(fillEffect == null)
				return;

			this.m_nFastKey = 0;

			// Assigned directly, not cloned like the mapping.
			this.m_Material = fillEffect.m_Material;
			this.m_Mapping = (NFillEffectMapping)fillEffect.m_Mapping.Clone();
			this.m_nHatchStyle = fillEffect.m_nHatchStyle;
			this.m_nGradientStyle = fillEffect.m_nGradientStyle;
			this.m_nGradientVariant = fillEffect.m_nGradientVariant;
			this.m_sImageFileName = fillEffect.m_sImageFileName;
			this.m_Color1 = fillEffect.m_Color1;
			this.m_Color2 = fillEffect.m_Color2;
			if(fillEffect.m_AdvancedGradient != null )	
				this.m_AdvancedGradient = (NAdvancedGradientFill)fillEffect.m_AdvancedGradient.Clone();
			else
				this.m_AdvancedGradient = null;
			// Any bitmap this instance already holds is disposed before the source's bitmap is
			// cloned in.
			if(this.m_Bitmap != null)
			{
				this.m_Bitmap.Dispose();
				this.m_Bitmap = null;
			}
			if(fillEffect.m_Bitmap != null)				
				this.m_Bitmap = (Bitmap)fillEffect.m_Bitmap.Clone();

			if(fillEffect.m_ImageFiltersCollection != null)				
				this.m_ImageFiltersCollection = (NImageFiltersCollection)((ArrayList)fillEffect.m_ImageFiltersCollection).Clone();
			else
				this.m_ImageFiltersCollection = null;

			this.m_nType = fillEffect.m_nType;
		}	
		/// <summary>
		/// Color and image fills compare the diffuse alpha, a float from 0 to 1. Gradient and
		/// pattern fills compare byte alphas below 255. Any other type returns false.
		/// </summary>
		public bool IsTransparent()
		{
			switch(this.m_nType)
			{
				case (FillEffectType.Color):
				case (FillEffectType.Image):
					return m_Material.Diffuse.A < 1.0f;
				case (FillEffectType.Gradient):
				case (FillEffectType.Pattern):
					return m_Color1.A < 255 || m_Color2.A < 255;
				case (FillEffectType.AdvancedGradient):
					// An advanced gradient counts as transparent when its background or any of its
					// points has alpha below 255; a missing gradient counts as opaque.
					if(null == m_AdvancedGradient)
					{
						return false;
					}
					else
					{
						if (this.m_AdvancedGradient.BackgroundColor.A < 255)
							return true;

						NAdvancedGradientPointArray arrPoints = this.m_AdvancedGradient.Points;
						for (int i = 0, count = arrPoints.Count; i < count; i++)
						{
							if (((NAdvancedGradientPoint)arrPoints[i]).m_Color.A < 255)
								return true;
						}
					}
					break;
			}

			return false;
		}					
		/// <summary>
		/// Switches to a solid color and also resets specular, emissive and shininess to the same
		/// values Init uses.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetSolidColorNH(Color color)
		{
			this.m_nType = FillEffectType.Color;
			this.m_Material.SetAmbientDiffuse(color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, color.A / 255.0f);
			this.m_Material.SetSpecular(1, 1, 1, 1);
			this.m_Material.SetEmissive(0, 0, 0, 1);
			this.m_Material.Shininess = 30;

			this.m_nFastKey = 0;
		}		
		/// <summary>
		/// The mapping is replaced with a default one (relative to object, stretched, scale 1), and
		/// the diffuse color is set to opaque white.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetGradientNH(GradientStyle gradientStyle, GradientVariant gradientVariant, Color beginColor, Color endColor)
		{
			this.m_nType = FillEffectType.Gradient;
			this.m_nGradientStyle = gradientStyle;
			this.m_nGradientVariant = gradientVariant;
			this.m_Color1 = beginColor;
			this.m_Color2 = endColor;
			this.m_Mapping = new NFillEffectMapping();
			this.m_Material.SetAmbientDiffuse(1, 1, 1, 1);

			this.m_nFastKey = 0;
		}		
		/// <summary>
		/// Clears m_Bitmap, so GetFillType and GetKey work from the file name instead of an
		/// in-memory bitmap.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetImageNH(string imageFileName)
		{
			this.m_nType = FillEffectType.Image;
			this.m_sImageFileName = imageFileName;
			this.m_Mapping = new NFillEffectMapping();
			this.m_Bitmap = null;
			this.m_Material.SetAmbientDiffuse(1, 1, 1, 1);

			this.m_nFastKey = 0;
		}		
		/// <summary>
		/// Patterns are given tiled mapping, unlike gradients and images, which start stretched.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetPatternNH(System.Drawing.Drawing2D.HatchStyle hatchStyle, Color beginColor, Color endColor)
		{
			this.m_nType = FillEffectType.Pattern;
			this.m_nHatchStyle = hatchStyle;
			this.m_Color1 = beginColor;
			this.m_Color2 = endColor;
			this.m_Mapping = new NFillEffectMapping();
			this.m_Mapping.MapLayout = MapLayout.Tiled;
			this.m_Material.SetAmbientDiffuse(1, 1, 1, 1);

			this.m_nFastKey = 0;
		}		
		/// <summary>
		/// Reads the material's diffuse color; for color fills this is the fill color itself.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color GetColor()
		{			
			return this.m_Material.Diffuse.Color;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected void Init()
		{
			this.m_Bitmap = null;
			this.m_AdvancedGradient = null;
			this.m_Mapping = new NFillEffectMapping();
			this.m_nType = FillEffectType.Color;
			this.m_Material = new NMaterial();
			this.m_Material.SetAmbientDiffuse(1, 1, 1, 1);
			this.m_Material.SetSpecular(1, 1, 1, 1);
			this.m_Material.SetEmissive(0, 0, 0, 1);
			this.m_Material.Shininess = 30;
			this.m_Color1 = Color.White;
			this.m_Color2 = Color.Black;
			this.m_sImageFileName = "";
		}
		/// <summary>
		/// True only when a filter collection exists and holds at least one filter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool HasImageFilters()
		{
			return this.m_ImageFiltersCollection != null && ((ArrayList)m_ImageFiltersCollection).Count > 0  ;
		}
        /// <summary>
        /// Creates and returns a texture brush instance that reflects the current fill effect.
        /// </summary>
        public Brush GetTextureBrush(Size size)
		{
			// A fresh fill type is built for each call and disposed once the brush exists. For an
			// advanced gradient, that fill type is the stored m_AdvancedGradient itself, so
			// Dispose runs on that instance.
			NFillType fillType = this.GetFillType();
			Brush brush = fillType.GetTextureBrush(size);

			fillType.Dispose();

			return brush;
		}		
        /// <summary>
        /// Creates and returns a native brush instance that reflects the current fill effect.
        /// </summary>
        public Brush GetNativeBrush(Size size)
		{
			NFillType fillType = this.GetFillType();
			Brush brush = fillType.GetNativeBrush(size);

			fillType.Dispose();

			return brush;
		}		
		/// <summary>
		/// Needs both conditions: mapping relative to the object, and a layout other than Tiled or
		/// None.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool NeedsBorderColor()
		{
			return m_Mapping.m_nMapMode == MapMode.RelativeToObject &&
				(m_Mapping.m_nMapLayout != MapLayout.Tiled && m_Mapping.m_nMapLayout != MapLayout.None);
		}		
		/// <summary>
		/// Starts with a one-letter tag for the type, followed by the fields that define it, so
		/// fills of different types never share a key prefix.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetKey(bool bAddTextureBorderInfo)
		{			
			NKeyCreator key = new NKeyCreator(0);
			switch (m_nType)
			{
				case FillEffectType.Color:
					key.AddString("C");
					key.AddColor(this.m_Material.Diffuse.Color);
					break;
				case FillEffectType.Gradient:
					key.AddString("G");
					key.AddInt((int)this.m_nGradientStyle);
					key.AddInt((int)this.m_nGradientVariant);
					key.AddColor(this.m_Color1);
					key.AddColor(this.m_Color2);
					break;
				case FillEffectType.Image:
					key.AddString("I");
					// A file-based image keys on its file name; a bitmap-based image gets a new
					// GUID, so two calls never return the same key for it.
					if(this.m_Bitmap == null)
						key.AddString(this.m_sImageFileName);
					else
						key.AddString(Guid.NewGuid().ToString());
					key.AddByte((byte)(this.m_Material.Diffuse.A*255));
					break;
				case FillEffectType.Pattern:
					key.AddString("P");
					key.AddInt((int)this.m_nHatchStyle);
					key.AddColor(this.m_Color1);
					key.AddColor(this.m_Color2);
					break;
				// Creates an empty advanced gradient when none is set, so this call can change the
				// instance.
				case FillEffectType.AdvancedGradient:		
					if(this.m_AdvancedGradient == null)
						this.m_AdvancedGradient = new NAdvancedGradientFill();
					key.AddString("A");
					key.AddColor(this.m_AdvancedGradient.BackgroundColor);
					foreach (NAdvancedGradientPoint gradientPoint in m_AdvancedGradient.Points)
					{
						key.AddKey(gradientPoint.GetKey());
					}
					break;
			}

			// Color fills never add border info. Tiled or None layouts add false; any other layout
			// adds true and the diffuse color.
			if (bAddTextureBorderInfo && m_nType != FillEffectType.Color)
			{
				if (m_Mapping.MapLayout == MapLayout.Tiled || m_Mapping.MapLayout == MapLayout.None)
				{
					key.AddBool(false);
				}
				else
				{
					key.AddBool(true);
					key.AddColor(this.m_Material.Diffuse.Color);
				}
			}
			return key.GetKeyString();
		}

		/// <summary>
		/// Compares type first, then the fields that type uses. For non-color fills it also
		/// compares the mapping, and the border color when the layout needs one. Finally, both
		/// fills must agree on whether they have image filters.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Equals(NFillEffectBase fe)
		{
			if (fe == null && this == null)
				return true;
			if (fe == null)
				return false;
			bool bRes = false;
			if (m_nType != fe.m_nType)
				return false;
			switch (m_nType)
			{
				case FillEffectType.Color:
					bRes = (this.m_Material.Diffuse.Color == fe.GetColor());
					break;
				case FillEffectType.Gradient:
					bRes =	this.m_nGradientStyle == fe.m_nGradientStyle &&
						this.m_nGradientVariant == fe.m_nGradientVariant && 
						this.m_Color1 == fe.m_Color1 && this.m_Color2 == fe.m_Color2;
					break;
				case FillEffectType.Image:
					// Two image fills can be equal only if both are file-based; a fill with a
					// bitmap never equals another.
					if (this.m_Bitmap == null && fe.m_Bitmap == null)
						bRes = m_sImageFileName == fe.m_sImageFileName && (GetColor().A == fe.GetColor().A);
					else
						bRes = false;
					break;
				case FillEffectType.Pattern:
					bRes = this.m_nHatchStyle == fe.m_nHatchStyle && this.m_Color1 == fe.m_Color1 && this.m_Color2 == fe.m_Color2;
					break;
				case FillEffectType.AdvancedGradient:
					if (this.m_AdvancedGradient != null && fe.m_AdvancedGradient != null)
					{
						bRes = this.m_AdvancedGradient.Equals(fe.m_AdvancedGradient);
					}
					else
						bRes = this.m_AdvancedGradient == fe.m_AdvancedGradient;
					break;
			}
			// Mirrors GetKey: when the layout is neither Tiled nor None, the diffuse color decides
			// equality as well.
			if (m_nType != FillEffectType.Color)
			{
				bRes = bRes && m_Mapping.Equals(fe.m_Mapping);
				if(bRes && (m_Mapping.MapLayout != MapLayout.Tiled && m_Mapping.MapLayout != MapLayout.None))
					bRes = (GetColor() == fe.GetColor());
			}
			// When both fills lack filters, the result stands as computed; when only one has
			// filters, they are unequal.
			if (bRes)
			{
				if (HasImageFilters() == fe.HasImageFilters())
				{
					if (this.m_ImageFiltersCollection != null)
						bRes = this.m_ImageFiltersCollection.Equals(fe.m_ImageFiltersCollection);
				}
				else
				{
					bRes = false;
				}
			}			
			return bRes;
		}
		/// <summary>
		/// Returns a new fill object for each call, except for advanced gradients, which return the
		/// stored instance (created here if missing). It returns null for types not listed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NFillType GetFillType()
		{
			NFillType fillType = null;
			switch (m_nType)
			{
				case (FillEffectType.Color):
					fillType = new NColorFill(m_Material.Diffuse.Color);
					break;
				case (FillEffectType.Gradient):
					fillType = new NGradientFill(m_nGradientStyle, m_nGradientVariant, m_Color1, m_Color2);
					break;
				case (FillEffectType.Image):
					// A file-based image takes its alpha byte from the diffuse alpha (0.5 becomes
					// 127); a bitmap-based image always uses 255.
					if (m_Bitmap == null)
						fillType = new NImageFill(m_sImageFileName, true, (byte)(m_Material.Diffuse.A*255));
					else
						fillType = new NImageFill(m_Bitmap, false, 255);
					break;
				case (FillEffectType.Pattern):
					fillType = new NPatternFill(m_nHatchStyle, m_Color1, m_Color2);
					break;
				case (FillEffectType.AdvancedGradient):
					if(this.m_AdvancedGradient == null)
						m_AdvancedGradient = new NAdvancedGradientFill();
					fillType = this.m_AdvancedGradient;
					break;
			}
			return fillType;
		}		
		/// <summary>
		/// Resets m_nFastKey only while the fill is an advanced gradient.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnReleaseAdvancedGradientSharedObject()
		{
			if (m_nType == FillEffectType.AdvancedGradient)
				m_nFastKey = 0;
		}		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NMaterial m_Material;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NFillEffectMapping m_Mapping;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Drawing.Drawing2D.HatchStyle m_nHatchStyle;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public GradientStyle m_nGradientStyle;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public GradientVariant m_nGradientVariant;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string m_sImageFileName;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_Color1;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_Color2;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NAdvancedGradientFill m_AdvancedGradient;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Bitmap m_Bitmap;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FillEffectType m_nType;		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NImageFiltersCollection m_ImageFiltersCollection;		
		/// <summary>
		/// Not serialized, so it is 0 after deserialization; every setter and InitFromFillEffect
		/// set it back to 0.
		/// </summary>
		[NonSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public long m_nFastKey;		
	}

	/// <summary>
	/// Controls how a texture is placed on a fill area. The defaults are relative to the object,
	/// stretched, with a scale of 1 on both axes.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NFillEffectMapping : ICloneable
	{
		public NFillEffectMapping()
		{
			this.m_nMapMode = MapMode.RelativeToObject;
			this.m_nMapLayout = MapLayout.Stretched;
			this.m_fHorizontalScale = 1.0f;
			this.m_fVerticalScale = 1.0f;
		}
        /// <summary>
        /// Creates and returns a shallow clone of this instance.
        /// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
        /// <summary>
        /// Specifies the layout the texture has over the fill area. 
        /// 
        /// @remarks@
        /// This property together with others determine how a texture is mapped 
        /// over a fill area.
        /// 
        /// This property determines how the texture is laid over the fill area. 
        /// &lt;see cref="MapLayout.Stretched"/&gt; simply scales the texture to 
        /// reach the extend of the fill area, while &lt;see cref="MapLayout.Tiled"/&gt; 
        /// tiles the texture so that the fill area is covered.
        /// </summary>
		public MapLayout MapLayout
		{
			get
			{
				return m_nMapLayout;
			}
			set
			{
				m_nMapLayout = value;
			}
		}
        /// <summary>
        /// Specifies the way the texture is mapped over the fill area. 
        /// 
        /// @remarks@
        /// This property together with others determine how a texture is mapped 
        /// over a fill area.
        /// 
        /// This property determines how the texture is to be mapped over the 
        /// fill area. A value of &lt;see cref="MapMode.RelativeToBoundingBox"/&gt; 
        /// makes the mapping relative to the bounding box of the stencil, while 
        /// &lt;see cref="MapMode.RelativeToObject"/&gt; maps the texture over 
        /// the stencil outline.
        /// </summary>
		public MapMode MapMode
		{
			get
			{
				return m_nMapMode;
			}
			set
			{
				m_nMapMode = value;
			}
		}
        /// <summary>
        /// Specifies the horizontal scale factor for the texture.
        /// 
        /// @remarks@
        /// A value of 1 draws the fill pattern using its default (native) scale, 
        /// while smaller and larger values would scale down/up the pattern.
        /// </summary>
		public float HorizontalScale
		{
			get
			{
				return m_fHorizontalScale;
			}
			set
			{
				m_fHorizontalScale = value;
			}
		}
        /// <summary>
        /// Specifies the vertical scale factor for the texture.
        /// 
        /// @remarks@
        /// A value of 1 draws the fill pattern using its default (native) scale, 
        /// while smaller and larger values would scale down/up the pattern.
        /// </summary>
		public float VerticalScale
		{
			get
			{
				return m_fVerticalScale;
			}
			set
			{
				m_fVerticalScale = value;
			}
		}		
		/// <summary>
		/// Exact comparison of all four fields, including both float scales.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Equals(NFillEffectMapping feMapping)
		{
			return m_nMapMode == feMapping.m_nMapMode &&
					m_nMapLayout == feMapping.m_nMapLayout &&
					m_fHorizontalScale == feMapping.m_fHorizontalScale &&
					m_fVerticalScale == feMapping.m_fVerticalScale;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public MapMode m_nMapMode;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public MapLayout m_nMapLayout;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fHorizontalScale;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fVerticalScale;

	}	

	/// <summary>
	/// Base class for fill kinds. GetBitmap and GetTextureBrush are each defined through the other,
	/// so a subclass overrides at least one of them.
	/// </summary>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NFillType : IDisposable
	{		
		/// <summary>
		/// GetBestSize returns the default size unless a subclass overrides it.
		/// </summary>
		public static Size c_szDefaultSize = new Size(256, 256);
		public static Size c_szPatternSize = new Size(32, 32);
		
		public NFillType()
		{
		}
		public virtual void Dispose()
		{
		}
		/// <summary>
		/// Paints the whole bitmap with this fill's texture brush, then disposes the brush and the
		/// graphics before returning the bitmap.
		/// </summary>
		public virtual Bitmap GetBitmap(Size size, PixelFormat pixelFormat)
		{
			Bitmap bitmap = new Bitmap(size.Width, size.Height, pixelFormat);

			Graphics graphics = Graphics.FromImage(bitmap);
			Brush textureBrush = this.GetTextureBrush(size);
			graphics.FillRectangle(textureBrush, 0, 0, size.Width, size.Height);
			textureBrush.Dispose();
			graphics.Dispose();

			return bitmap;
		}		
		/// <summary>
		/// Draws a gray and white checkerboard first, so translucent fills show it through them. It
		/// then renders the fill at its best size or at the requested size and scales it to the
		/// preview size.
		/// </summary>
		public Bitmap CreatePreviewBitmap(Size size, bool bUseBestSize)
		{
			Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
			Graphics graphics = Graphics.FromImage(bitmap);
			try
			{
				HatchBrush hatchBrush = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Gray, Color.White);
				graphics.FillRectangle(hatchBrush, 0, 0, size.Width, size.Height);
				hatchBrush.Dispose();

				Size bestSize;

				if(bUseBestSize)
					bestSize = GetBestSize();
				else
					bestSize = size;
				
				Bitmap fillBitmap = this.GetBitmap(bestSize, PixelFormat.Format32bppArgb);

				// Nearest-neighbor scaling keeps pattern pixels sharp when a small best-size
				// bitmap is stretched over the preview.
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
				graphics.DrawImage(fillBitmap, 0, 0, size.Width, size.Height);
				fillBitmap.Dispose();
			}
			finally
			{
				if (graphics != null)
					graphics.Dispose();
			}

			return bitmap;
		}		
		public virtual Brush GetTextureBrush(Size size)
		{
			return new TextureBrush(GetBitmap(size, PixelFormat.Format32bppArgb));
		}		
        /// <summary>
        /// Creates and returns an SVG definition for this fill type.
        /// 
        /// @remarks@ This method is used during SVG export to produce the SVG code for this fill type. 
        /// </summary>
		public virtual string GetSVGDefinition(string sId, NSVGRenderSettings settings)
		{
			return null;
		}		
		public virtual Brush GetNativeBrush(Size size)
		{
			return GetTextureBrush(size);
		}		
		public virtual Size GetBestSize()
		{
			return c_szDefaultSize;
		}		
		/// <summary>
		/// The base returns false for any argument.
		/// </summary>
		public virtual bool Compare(NFillType withObj)
		{
			return false;
		}		
		/// <summary>
		/// Wraps a texture brush rendered at the best size together with that size.
		/// </summary>
		public NSharedObject CreateCacheableObject()
		{
			Size szBest = GetBestSize();
			return new NSharedBrush(GetTextureBrush(szBest), szBest);
		}		
		/// <summary>
		/// Builds a data URI of the form data:&lt;mime type&gt;;base64,&lt;encoded bytes&gt;, using
		/// the image format from the render settings.
		/// </summary>
		internal string EncodeImage(NSVGRenderSettings svgRenderSettings, Bitmap bitmap)
		{
			NImageDescription imageDescription = svgRenderSettings.EmbeddedImageDescription;
			string s = "data:" + imageDescription.GetMimeType() + ";base64,";

			MemoryStream stream = new MemoryStream();
			imageDescription.StreamImage(bitmap, stream);
			byte[] data = stream.ToArray();
			stream.Close();

			return s + Convert.ToBase64String(data, 0, data.Length);
		}		
	}

	/// <summary>
	/// Base for frames that set up the device's viewport for a surface rectangle and provide a key
	/// describing themselves.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class NFrame : ICloneable
	{
		protected NFrame()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract void ConfigureViewportSettings(NGraphicsDeviceBase device, Rectangle rcSurface);
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract string GetKey();
		
		/// <summary>
		/// The base returns null.
		/// </summary>
		public virtual object Clone()
		{
			return null;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NLinePropertiesBase m_Border;
	}
}
