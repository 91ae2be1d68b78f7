/*
 * Produces a bevel or emboss look from an image's alpha channel, both as raster pixels and as an
 * SVG filter chain. ApplyFilter blurs the source alpha in two passes, horizontal then vertical,
 * using the two kernels built by UpdateMatrices. It then hands the blurred alpha to one of four
 * per-pixel routines, picked by BevelType. Each routine reads the blurred alpha at two points
 * shifted opposite ways by GetOffsetSize and mixes the light colour, the shadow colour and the
 * original pixel into the destination. GetSVGDefinition builds a matching chain of SVG primitives
 * instead. The kernels are not serialized, so they are rebuilt on construction, when Soften,
 * BlurType or Angle is set, and in CreateNonSerializedObjects.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Runtime.InteropServices;

using ZenlaRen.Utility;

using ZenlaRen.GraphicsCore.SVG;

namespace ZenlaRen.GraphicsCore
{
	[
 	Serializable,
	ClassInterface(ClassInterfaceType.AutoDual)
	]
	public class NBevelAndEmbossFilter : NFilter
	{
		/// <summary>
		/// Chooses which pixel routine ApplyFilter runs and which composite steps GetSVGDefinition
		/// emits.
		/// </summary>
		protected BevelType m_nBevelType;
		/// <summary>
		/// Direction of the light and shadow offset, in degrees; GetOffsetSize converts it with
		/// Degree2Rad.
		/// </summary>
		protected float m_fAngle;
		/// <summary>
		/// Length of the offset vector in pixels; together with m_nSoften it also sets the margin
		/// that the pixel routines walk around the output rect.
		/// </summary>
		protected int m_nDepth;
		/// <summary>
		/// Blur radius. The raster kernels are 2*m_nSoften+1 taps wide, and the SVG blur uses
		/// m_nSoften/3 as its standard deviation.
		/// </summary>
		protected int m_nSoften;
		protected BlurType m_nBlurType;
		/// <summary>
		/// Percentage weight of the original pixel in the blend. The property setter clamps it to
		/// 0..100, but the constructor stores its argument as given.
		/// </summary>
		protected int m_nOriginalOpacity;
		protected Color m_LightColor;
		protected Color m_ShadowColor;
		

		/// <summary>
		/// Separable blur kernels built from m_nSoften and m_nBlurType. Because they are not
		/// serialized, they must be rebuilt after deserialization before ApplyFilter can use them.
		/// </summary>
		[NonSerialized()] protected NConvMatrix m_HorzConv;
		[NonSerialized()] protected NConvMatrix m_VertConv;
		
		/// <summary>
		/// Stores every argument without range checks, including originalOpacity, then builds the
		/// blur kernels so that ApplyFilter can run straight away.
		/// </summary>
		public NBevelAndEmbossFilter(BevelType bevelType,
		                             float angle,
		                             int depth,
		                             int soften,
		                             BlurType blurType,
		                             int originalOpacity,
		                             Color highlightColor,
		                             Color shadowColor)
		{
			this.m_nBevelType = bevelType;
			this.m_fAngle = angle;
			this.m_nDepth = depth;
			this.m_nSoften = soften;
			this.m_nBlurType = blurType;
			this.m_nOriginalOpacity = originalOpacity;
			this.m_LightColor = highlightColor;
			this.m_ShadowColor = shadowColor;
			
			UpdateMatrices();
		}
		
		/// <summary>
		/// Defaults: an inner bevel at 45 degrees, depth 5, soften 5, full original opacity, white
		/// light and black shadow.
		/// </summary>
		public NBevelAndEmbossFilter()
		{
			this.m_nBevelType = BevelType.Inner;
			this.m_fAngle = 45.0f;
			this.m_nDepth = 5;
			this.m_nSoften = 5;
			this.m_nBlurType = BlurType.Linear;
			this.m_nOriginalOpacity = 100;
			this.m_LightColor = Color.White;
			this.m_ShadowColor = Color.Black;
			
			UpdateMatrices();
		}
		
		[
		Category("Appearance"),
		Description("The type of bevel effect to generate.")
		]
		public BevelType BevelType
		{
			get
			{
				return this.m_nBevelType;
			}
			
			set
			{
				this.m_nBevelType = value;
			}
		}
		
		[
		Category("Size"),
		Description("The angle of offset.")
		]
        public float Angle
		{
            get
			{
				return this.m_fAngle;
			}
			
            set
			{
				this.m_fAngle = value;
				
				// Rebuilds the kernels on every angle change, although the offset itself is
				// recomputed from m_fAngle on each call through GetOffsetSize.
				UpdateMatrices();
			}
		}
		
		[
		Category("Size"),
		Description("The depth of the bevel effect, affects the distance between the highlight and shadow shapes offset across the direction specified in 'Angle'.")
		]
        public int Depth
		{
            get
			{
				return this.m_nDepth;
			}
			
            set
			{
				// No rebuild here, because the kernels depend only on Soften and BlurType; a new
				// depth takes effect on the next ApplyFilter through GetOffsetSize and the margin
				// sums.
				this.m_nDepth = value;
			}
		}
		
		[
		Category("Blur"),
		Description("Blur amount of the bevel shapes.")
		]
		public int Soften
		{
			get
			{
				return this.m_nSoften;
			}
			
			set
			{
				this.m_nSoften = value;
				
				// The kernel size follows from Soften, so a new value needs new matrices; a value
				// of zero or less gives the 1x1 pass-through kernels.
				UpdateMatrices();
			}
		}
		
		[
		Category("Blur"),
		Description("The type of the blur to use.")
		]
		public BlurType BlurType
		{
			get
			{
				return this.m_nBlurType;
			}
			
			set
			{
				this.m_nBlurType = value;
				// The blur type changes the kernel weights, so both matrices are rebuilt.
				UpdateMatrices();
			}
		}
		
		[
		Category("Appearance"),
		Description("Fades out the original image leaving only the bevel effect.")
		]
		public int OriginalOpacity
		{
			get
			{
				return this.m_nOriginalOpacity;
			}
			
			set
			{
				this.m_nOriginalOpacity = value;
				
				// Clamps to a percentage: setting 150 stores 100, and setting -5 stores 0.
				if(this.m_nOriginalOpacity > 100)
					this.m_nOriginalOpacity = 100;
				
				if(this.m_nOriginalOpacity < 0)
					this.m_nOriginalOpacity = 0;
			}
		}
		
		[
		Category("Appearance"),
		Description("The light color of the contour.")
		]
		public Color LightColor
		{
			get
			{
				return this.m_LightColor;
			}
			
			set
			{
				this.m_LightColor = value;
			}
		}
		
		[
		Category("Appearance"),
		Description("The shadow color of the contour.")
		]
		public Color ShadowColor
		{
			get
			{
				return this.m_ShadowColor;
			}
			
			set
			{
				this.m_ShadowColor = value;
			}
		}
		
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override void CreateNonSerializedObjects()
		{
			// Restores the non-serialized kernel fields, for example after the filter has been
			// deserialized, by running the same build as the constructors.
			UpdateMatrices();
		}

		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Size GetRequiredExtraBitmapSize()
		{
			// The extra room grows with both the offset length and the blur radius. For example,
			// depth 5 and soften 5 give 10, so the bitmap needs 10*4+2 = 42 more pixels in each
			// dimension.
			int depth = this.m_nDepth + this.m_nSoften;
			
			return new Size(depth * 4 + 2, depth * 4 + 2);
		}
		
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override void ApplyFilter(NFilterContext fc)
		{
			// Two alpha-only buffers of one byte per pixel, sized to the operational rect: the
			// first takes the horizontal pass and the second takes the vertical pass.
			byte[] pBlurBits = new byte[fc.OperationalRect.Width * fc.OperationalRect.Height];
			byte[] pIntBlurBits = new byte[fc.OperationalRect.Width * fc.OperationalRect.Height];
			
			// The horizontal pass reads the source alpha channel and writes pBlurBits; it must run
			// before the vertical pass, which reads that buffer.
			fc.SrcBitmap.ApplyHorzConvolutionToAlphaChannel(this.m_HorzConv, pBlurBits, ref fc.OperationalRect);

			// The vertical pass turns pBlurBits into the fully blurred alpha in pIntBlurBits. The
			// pixel routines index this buffer with a row stride of OperationalRect.Width.
			NBitmap.ApplyVertConvolutionToAlphaChannel(this.m_VertConv, pBlurBits, pIntBlurBits, ref fc.OperationalRect);
			
			// Each case reads the same blurred alpha and writes into DstBitmap. A value not listed
			// here writes nothing, but the Swap below still runs.
			switch(this.m_nBevelType)
			{
				case BevelType.Inner:			    ApplyInnerBevel(fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, pIntBlurBits);
					break;
				case BevelType.Outer:                   ApplyOuterBevel(fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, pIntBlurBits);
					break;
				case BevelType.Emboss:                  ApplyEmboss(fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, pIntBlurBits);
					break;
				case BevelType.PillowEmboss:            ApplyPillowEmboss(fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, pIntBlurBits);
					break;
			}
			
			fc.Swap();
		}
		
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override ImageFilterType GetFilterType()
		{
			return ImageFilterType.BevelAndEmboss;
		}
		
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override bool Equals(NFilter filter)
		{
			// Requires the exact runtime type, so an instance of a subclass never compares equal.
			// The angle is compared as an exact float.
			if(filter.GetType() != typeof(NBevelAndEmbossFilter))
				return false;
			
			NBevelAndEmbossFilter bef = (NBevelAndEmbossFilter)(filter);
			
			return this.m_nBevelType == bef.m_nBevelType && 
				this.m_fAngle == bef.m_fAngle && 
				this.m_nDepth == bef.m_nDepth &&
				this.m_nSoften == bef.m_nSoften &&
				this.m_nBlurType == bef.m_nBlurType &&
				this.m_nOriginalOpacity == bef.m_nOriginalOpacity &&
				this.m_LightColor == bef.m_LightColor &&
				this.m_ShadowColor == bef.m_ShadowColor;
		}
		
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string GetKey()
		{			
			// Adds the same eight settings that Equals compares, in a fixed order, so filters that
			// compare equal add identical values.
			NKeyCreator creator = new NKeyCreator(0);
			
			creator.AddInt((int)this.m_nBevelType);
			creator.AddFloat(this.m_fAngle);
			creator.AddInt(this.m_nDepth);
			creator.AddInt(this.m_nSoften);
			creator.AddInt((int)this.m_nBlurType);
			creator.AddInt(this.m_nOriginalOpacity);
			creator.AddColor(this.m_LightColor);
			creator.AddColor(this.m_ShadowColor);
			
			return creator.GetKeyString();
		}

		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string GetSVGDefinition(string sId, bool bNested)
		{
			// Blur, light and shadow results are named from sId with fixed suffixes, so each
			// filter instance needs a distinct sId to keep its intermediate names apart.
			string sResult = "";
			
			string sBlurredGraphicId = sId + "_BlurAlpha";
			string sLightGraphicId = sId + "_Light";
			string sShadowGraphicId = sId + "_Shadow";
			
			// A standalone filter gets its own filter element. Its region spans -10% to 120% of
			// the bounding box, so offset and blurred edges can extend a little past the shape.
			if(!bNested)
			{
				SVGFilter.OpenTag(ref sResult);
				SVGElement.AddIdAttribute(ref sResult, sId);
				SVGFilter.AddFilterUnitAttribute(ref sResult, SVGFilterUnits.objectBoundingBox);
				SVGElement.AddPercentDimensionsAttributes(ref sResult, -10.0f, -10.0f, 120.0f, 120.0f);
				SVGElement.CloseOpenTag(ref sResult);
			}
			
			// Blurs SourceGraphic with a standard deviation of Soften/3; for example, soften 6
			// gives 2.0.
			SVGFeGaussianBlur.OpenTag(ref sResult);
			SVGFilter.AddInAttribute(ref sResult, "SourceGraphic");
			SVGFilter.AddResultAttribute(ref sResult, sBlurredGraphicId);
			SVGFeGaussianBlur.AddStdDeviationAttribute(ref sResult, this.m_nSoften / 3.0f);
			SVGElement.CloseEndTag(ref sResult);
			
			// Adds the offset light and shadow images from the blurred result. After this call the
			// light id holds their xor, which the cases below composite.
			CreateLightAndShadowGraphicSVG(ref sResult, sBlurredGraphicId, sLightGraphicId, sShadowGraphicId, this.m_LightColor, this.m_ShadowColor);
			
			switch(this.m_nBevelType)
			{
				// Inner bevel: the light goes over the source, then "in" with SourceAlpha clips
				// the result to the original shape.
				case BevelType.Inner:			    
					SVGFeComposite.OpenTag(ref sResult);
					SVGFilter.AddInAttribute(ref sResult, sLightGraphicId);
					SVGFeComposite.AddIn2Attribute(ref sResult, "SourceGraphic");
					SVGFeComposite.AddOperatorAttribute(ref sResult, "over");
					SVGFilter.AddResultAttribute(ref sResult, sId + "_Result");
					SVGElement.CloseEndTag(ref sResult);
					
					SVGFeComposite.OpenTag(ref sResult);
					SVGFilter.AddInAttribute(ref sResult, sId + "_Result");
					SVGFeComposite.AddIn2Attribute(ref sResult, "SourceAlpha");
					SVGFeComposite.AddOperatorAttribute(ref sResult, "in");
					SVGFilter.AddResultAttribute(ref sResult, sId + "_Result");
					SVGElement.CloseEndTag(ref sResult);
					break;
					
				// Outer bevel: the source goes over the light, so the light shows only around the
				// shape.
				case BevelType.Outer:                   
					SVGFeComposite.OpenTag(ref sResult);
					SVGFilter.AddInAttribute(ref sResult, "SourceGraphic");
					SVGFeComposite.AddIn2Attribute(ref sResult, sLightGraphicId);
					SVGFeComposite.AddOperatorAttribute(ref sResult, "over");
					SVGFilter.AddResultAttribute(ref sResult, sId + "_Result");
					SVGElement.CloseEndTag(ref sResult);
					break;
					
				// Emboss: the light goes over the source with no clipping, so the effect appears
				// both inside and outside the edge.
				case BevelType.Emboss:                  
					SVGFeComposite.OpenTag(ref sResult);
					SVGFilter.AddInAttribute(ref sResult, sLightGraphicId);
					SVGFeComposite.AddIn2Attribute(ref sResult, "SourceGraphic");
					SVGFeComposite.AddOperatorAttribute(ref sResult, "over");
					SVGFilter.AddResultAttribute(ref sResult, sId + "_Result");
					SVGElement.CloseEndTag(ref sResult);
					break;
					
				// Pillow emboss builds a second light and shadow pair from the same blur with the
				// colours passed in reverse order. It then clips an inner light to the shape and
				// adds the outer light on top.
				case BevelType.PillowEmboss:            
					string sOuterLightGraphicId = sId + "_OuterLight";
					string sOuterShadowGraphicId = sId + "_OuterShadow";
					
					//just swap the values of the colors of the outer shadow and light
					CreateLightAndShadowGraphicSVG(ref sResult, sBlurredGraphicId, sOuterLightGraphicId, sOuterShadowGraphicId, this.m_ShadowColor, this.m_LightColor);
					
					//add the inner light
					SVGFeComposite.OpenTag(ref sResult);
					SVGFilter.AddInAttribute(ref sResult, sLightGraphicId);
					SVGFeComposite.AddIn2Attribute(ref sResult, "SourceGraphic");
					SVGFeComposite.AddOperatorAttribute(ref sResult, "over");
					SVGFilter.AddResultAttribute(ref sResult, sId + "_Result");
					SVGElement.CloseEndTag(ref sResult);
					
					
					// Reuses the name sId_Result as both input and output. An SVG reference to a
					// result name resolves to the latest earlier primitive that produced that
					// name, so each step reads the one before it.
					SVGFeComposite.OpenTag(ref sResult);
					SVGFilter.AddInAttribute(ref sResult, sId + "_Result");
					SVGFeComposite.AddIn2Attribute(ref sResult, "SourceAlpha");
					SVGFeComposite.AddOperatorAttribute(ref sResult, "in");
					SVGFilter.AddResultAttribute(ref sResult, sId + "_Result");
					SVGElement.CloseEndTag(ref sResult);
				
					SVGFeComposite.OpenTag(ref sResult);
					SVGFilter.AddInAttribute(ref sResult, sId + "_Result");
					SVGFeComposite.AddIn2Attribute(ref sResult, sOuterLightGraphicId);
					SVGFeComposite.AddOperatorAttribute(ref sResult, "arithmetic");
					
					// With k1=0, k2=1, k3=1 and k4=0 the arithmetic composite gives in + in2 for
					// each channel, with no product term and no constant.
					sResult += "k1='0' k2='1' k3='1' k4='0' ";
					
					SVGFilter.AddResultAttribute(ref sResult, sId + "_Result");
					
					SVGElement.CloseEndTag(ref sResult);
					break;
			}
			
			if(!bNested)
			{
				// Only a standalone filter merges the final result and closes the element. A
				// nested caller gets the bare primitives and must use sId_Result itself.
				SVGFeMerge.OpenTag(ref sResult);
				SVGFeMerge.AddMergeNode(ref sResult, sId + "_Result");
				SVGFeMerge.CloseTag(ref sResult);
	
				SVGFilter.CloseTag(ref sResult);
			}
			
			return sResult;
		}
		
		/// <summary>
		/// Walks a window made of the output rect grown by Depth+Soften on each side. Each
		/// destination pixel gets a weighted average of the source colour, the light colour and the
		/// shadow colour, with the summed weight as its alpha. Light and shadow appear only inside
		/// the shape, because both are scaled by the pixel's own alpha.
		/// </summary>
		protected unsafe void ApplyInnerBevel(NBitmap srcBitmap, NBitmap dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur)
		{
			Size offsetSize = GetOffsetSize();
			
			fixed (byte* psb = &pSrcBlur[0])
			{
				// The source and destination are addressed with the source stride, so both bitmaps
				// are expected to share one row layout of 4 bytes per pixel, with alpha at index
				// 3.
				int nRightMemWidth = srcBitmap.m_BitmapData.Stride; //memory size of a line in bytes
				
				byte* pDstBits = (byte*)dstBitmap.m_BitmapData.Scan0.ToPointer();
				byte* pSrcBits = (byte*)srcBitmap.m_BitmapData.Scan0.ToPointer();
				
				byte* pSrcShadow, pSrcOffShadow; //positions where to start the reading of the bits of the shadow bitmap image
				
				int nBoundsMemWidth = rectBounds.Width; //memory size of a line in bytes
				int nBitsOffset = m_nDepth + m_nSoften;
				int nRectWidth = rectOutputRect.Width + nBitsOffset*2;
				int nRectHeight = rectOutputRect.Height + nBitsOffset*2;
				
				byte* pPoint, pBits, pShadow, pImgBits;
				int x, y;
				int value, shadowValue, shadowValue2;
				int scanStride;
				int pixelCollectStride; //  offset to collect the following pixel of an image
				
				if(pSrcBlur == null)
				{
					scanStride = nRightMemWidth;
					
					pSrcShadow = pSrcBits;
					pixelCollectStride = 4;   //set if we are dealing with bitmap data (chars with alpha information included)
					
					pSrcOffShadow = pSrcBits;
				}
				else
				{
					// The blurred buffer has one byte per pixel, so a row is rectBounds.Width
					// bytes and each pixel step is 1.
					scanStride = nBoundsMemWidth;
					
                    pSrcShadow = psb; //if we are dealing with the extracted alpha channel of an image, adjust the offset of the rect to the offset of the extracted channel
					pSrcOffShadow = psb;
				
					pixelCollectStride = 1;  //set if we are dealing with an alphachannel
				}
				
				// The light sample starts offsetSize before the window origin and the shadow
				// sample offsetSize after it, so at each pixel the two samples come from opposite
				// sides along the angle.
				pSrcShadow += (rectOutputRect.Top - (m_nDepth + offsetSize.Height) - m_nSoften) * scanStride + (rectOutputRect.Left - (m_nDepth + offsetSize.Width) - m_nSoften);
				pSrcOffShadow += (rectOutputRect.Top - (m_nDepth - offsetSize.Height) - m_nSoften) * scanStride + (rectOutputRect.Left - (m_nDepth - offsetSize.Width) - m_nSoften);
				
				
				// Moves both bitmap pointers to the top-left of the grown window, Depth+Soften
				// pixels up and left of the output rect.
				pSrcBits += (rectOutputRect.Top - nBitsOffset) * nRightMemWidth + (rectOutputRect.Left - nBitsOffset)*4;
				pDstBits += (rectOutputRect.Top - nBitsOffset) * nRightMemWidth + (rectOutputRect.Left - nBitsOffset)*4;
				
				int lightA = (int)this.m_LightColor.A;
				int lightR = (int)this.m_LightColor.R;
				int lightG = (int)this.m_LightColor.G;
				int lightB = (int)this.m_LightColor.B;
								
				int shadowA = (int)this.m_ShadowColor.A;
				int shadowR = (int)this.m_ShadowColor.R;
				int shadowG = (int)this.m_ShadowColor.G;
				int shadowB = (int)this.m_ShadowColor.B;
								
				for(y=0 ; y<nRectHeight ; y++)
				{
					pPoint = pDstBits;
					
					pImgBits = pSrcBits;
					
					pShadow = pSrcOffShadow;
					pBits = pSrcShadow;
										
					for(x=0 ; x<nRectWidth ; x++)
					{
						//we want the highlight and the shadow to be complements
						shadowValue2 = 255 - *pBits;
						shadowValue = 255 - *pShadow;
					
						//calculate the difference between the width and the highlight/shadow color
						value = (int)pImgBits[3] - shadowValue2 - shadowValue;
						
						if(value < 0)
							value = 0;
						
							float fRatioX = pImgBits[3]/255.0f;
							
							// Worked case: alpha 255, *pBits 155, *pShadow 255 and light alpha 255
							// give a light weight of 100, a shadow weight of 0 and a value of 155,
							// so the blue channel becomes (155*B + 100*lightB)/255.
							shadowValue2 = (int)(fRatioX * ((255 - *pBits) * lightA)/255.0f);
							shadowValue = (int)(fRatioX * ((255 - *pShadow) * shadowA)/255.0f);
							
							value = (int)(value * this.m_nOriginalOpacity/100.0f);
							
							
							// The total doubles as the weight divisor and the output alpha.
							// Dividing by the unclamped total keeps each colour channel within
							// 0..255 even when the alpha must be clamped.
							int total = shadowValue2 + shadowValue + value;
							
							if(total != 0)
							{
								*pPoint = (byte)((value * *pImgBits + shadowValue2 * lightB + shadowValue * shadowB )/total);
								pPoint[1] = (byte)((value *  pImgBits[1] + shadowValue2 * lightG + shadowValue * shadowG)/total);
								pPoint[2] = (byte)((value * pImgBits[2] + shadowValue2 * lightR + shadowValue * shadowR)/total);
								
								// The three weights can add up past 255; for example, 200+100+0
								// gives alpha 255 while the colours are still divided by 300.
								if(total > 255)
									total = 255;
							
								pPoint[3] = (byte)total;
							}
							else
							{
								// Zero total weight marks the pixel fully transparent and leaves
								// its colour bytes as they were.
								pPoint[3] = 0;
							}
						
						
						pImgBits += 4;
						pPoint += 4;
										
						pShadow += pixelCollectStride;
						pBits += pixelCollectStride;
					}
					
					pSrcBits += nRightMemWidth;
					pDstBits += nRightMemWidth;
					
					pSrcShadow += scanStride;
					pSrcOffShadow += scanStride;
				}
			}
			
		}
		
		/// <summary>
		/// Same layout as the inner bevel, but the light and shadow weights use 255 minus the
		/// pixel's alpha. The effect therefore falls where the source is transparent, around the
		/// shape.
		/// </summary>
		protected unsafe void ApplyOuterBevel(NBitmap srcBitmap, NBitmap dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur)
		{
			Size offsetSize = GetOffsetSize();
			
			fixed (byte* psb = &pSrcBlur[0])
			{
				int nRightMemWidth = srcBitmap.m_BitmapData.Stride; //memory size of a line in bytes
				
				byte* pDstBits = (byte*)dstBitmap.m_BitmapData.Scan0.ToPointer();
				byte* pSrcBits = (byte*)srcBitmap.m_BitmapData.Scan0.ToPointer();
				
				byte* pSrcShadow, pSrcOffShadow; //positions where to start the reading of the bits of the shadow bitmap image
				
				int nBoundsMemWidth = rectBounds.Width; //memory size of a line in bytes
				int nBitsOffset = m_nDepth + m_nSoften;
				int nRectWidth = rectOutputRect.Width + nBitsOffset*2;
				int nRectHeight = rectOutputRect.Height + nBitsOffset*2;
				
				byte* pPoint, pBits, pShadow, pImgBits;
				int x, y;
				int value, shadowValue, shadowValue2;
				
				int scanStride;
				int pixelCollectStride; //  offset to collect the following pixel of an image
				
				if(pSrcBlur == null)
				{
					scanStride = nRightMemWidth;
					
					pSrcShadow = pSrcBits;
					pixelCollectStride = 4;   //set if we are dealing with bitmap data (chars with alpha information included)
					
					pSrcOffShadow = pSrcBits;
				}
				else
				{
					scanStride = nBoundsMemWidth;
					
					pSrcShadow = psb; //if we are dealing with the extracted alpha channel of an image, adjust the offset of the rect to the offset of the extracted channel
					pSrcOffShadow = psb;
				
					pixelCollectStride = 1;  //set if we are dealing with an alphachannel
				}				
				
				// The sample signs are the reverse of the inner bevel: the light is read
				// offsetSize after the window origin and the shadow offsetSize before it.
				pSrcShadow += (rectOutputRect.Top - (m_nDepth - offsetSize.Height) - m_nSoften) * scanStride + (rectOutputRect.Left - (m_nDepth - offsetSize.Width) - m_nSoften);
				pSrcOffShadow += (rectOutputRect.Top - (m_nDepth + offsetSize.Height) - m_nSoften) * scanStride + (rectOutputRect.Left - (m_nDepth + offsetSize.Width) - m_nSoften);
				
				
				pSrcBits += (rectOutputRect.Top - nBitsOffset) * nRightMemWidth + (rectOutputRect.Left - nBitsOffset)*4;
				pDstBits += (rectOutputRect.Top - nBitsOffset) * nRightMemWidth + (rectOutputRect.Left - nBitsOffset)*4;
				
				int lightA = (int)this.m_LightColor.A;
				int lightR = (int)this.m_LightColor.R;
				int lightG = (int)this.m_LightColor.G;
				int lightB = (int)this.m_LightColor.B;
							
				int shadowA = (int)this.m_ShadowColor.A;
				int shadowR = (int)this.m_ShadowColor.R;
				int shadowG = (int)this.m_ShadowColor.G;
				int shadowB = (int)this.m_ShadowColor.B;
				
				for(y=0 ; y<nRectHeight ; y++)
				{
					pPoint = pDstBits;
					
					pImgBits = pSrcBits;
					
					pShadow = pSrcOffShadow;
					pBits = pSrcShadow;
										
					for(x=0 ; x<nRectWidth ; x++)
					{
						float fRatioX = (255 - pImgBits[3])/255.0f;
						
						// Worked case: a transparent pixel with *pBits 200 and light alpha 255
						// gets a light weight of 200 and a value of 0, so it becomes the pure
						// light colour at alpha 200.
						shadowValue2 = (int)(fRatioX * (*pBits * lightA)/255.0f);
						shadowValue = (int)(fRatioX * (*pShadow * shadowA)/255.0f);
						
						// Integer arithmetic: alpha 255 at 50% opacity gives 127.
						value = pImgBits[3] * this.m_nOriginalOpacity/100;
						
						int total = shadowValue2 + shadowValue + value;
						
						if(total != 0)
						{
							*pPoint = (byte)((value * *pImgBits + shadowValue2 * lightB + shadowValue * shadowB )/total);
							pPoint[1] = (byte)((value *  pImgBits[1] + shadowValue2 * lightG + shadowValue * shadowG)/total);
							pPoint[2] = (byte)((value * pImgBits[2] + shadowValue2 * lightR + shadowValue * shadowR)/total);
							
							if(total > 255)
								total = 255;
							
							pPoint[3] = (byte)total;
						}
						else
						{
							pPoint[3] = 0;
						}
						
												
						pImgBits += 4;
						pPoint += 4;
										
						pShadow += pixelCollectStride;
						pBits += pixelCollectStride;
					}
					
					pSrcBits += nRightMemWidth;
					pDstBits += nRightMemWidth;
					
					pSrcShadow += scanStride;
					pSrcOffShadow += scanStride;
				}
			}
			
		}
		
		/// <summary>
		/// The original pixel's weight falls where the two shifted blur samples differ, that is,
		/// along the edges. Light and shadow fill the weight removed from the original, each in
		/// proportion to its own blurred sample.
		/// </summary>
		protected unsafe void ApplyEmboss(NBitmap srcBitmap, NBitmap dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur)
		{
			Size offsetSize = GetOffsetSize();
			
			fixed (byte* psb = &pSrcBlur[0])
			{
				int nRightMemWidth = srcBitmap.m_BitmapData.Stride; //memory size of a line in bytes
				
				byte* pDstBits = (byte*)dstBitmap.m_BitmapData.Scan0.ToPointer();
				byte* pSrcBits = (byte*)srcBitmap.m_BitmapData.Scan0.ToPointer();
				
				byte* pSrcShadow, pSrcOffShadow; //positions where to start the reading of the bits of the shadow bitmap image
				
				int nBoundsMemWidth = rectBounds.Width; //memory size of a line in bytes
				int nBitsOffset = m_nDepth + m_nSoften;
				int nRectWidth = rectOutputRect.Width + nBitsOffset*2;
				int nRectHeight = rectOutputRect.Height + nBitsOffset*2;
				
				byte* pPoint, pBits, pShadow, pImgBits;
				int x, y;
				int value, shadowValue, shadowValue2;
				
				int scanStride;
				int pixelCollectStride; //  offset to collect the following pixel of an image
				
				if(pSrcBlur == null)
				{
					scanStride = nRightMemWidth;
					
					pSrcShadow = pSrcBits;
					pixelCollectStride = 4;   //set if we are dealing with bitmap data (chars with alpha information included)
					
					pSrcOffShadow = pSrcBits;
				}
				else
				{
					scanStride = nBoundsMemWidth;
					
					pSrcShadow = psb; //if we are dealing with the extracted alpha channel of an image, adjust the offset of the rect to the offset of the extracted channel
					pSrcOffShadow = psb;
				
					pixelCollectStride = 1;  //set if we are dealing with an alphachannel
				}				
				
				pSrcShadow += (rectOutputRect.Top - (m_nDepth - offsetSize.Height) - m_nSoften) * scanStride + (rectOutputRect.Left - (m_nDepth - offsetSize.Width) - m_nSoften);
				pSrcOffShadow += (rectOutputRect.Top - (m_nDepth + offsetSize.Height) - m_nSoften) * scanStride + (rectOutputRect.Left - (m_nDepth + offsetSize.Width) - m_nSoften);
				
				
				pSrcBits += (rectOutputRect.Top - nBitsOffset) * nRightMemWidth + (rectOutputRect.Left - nBitsOffset)*4;
				pDstBits += (rectOutputRect.Top - nBitsOffset) * nRightMemWidth + (rectOutputRect.Left - nBitsOffset)*4;
				
				int lightA = (int)this.m_LightColor.A;
				int lightR = (int)this.m_LightColor.R;
				int lightG = (int)this.m_LightColor.G;
				int lightB = (int)this.m_LightColor.B;
				
				int shadowA = (int)this.m_ShadowColor.A;
				int shadowR = (int)this.m_ShadowColor.R;
				int shadowG = (int)this.m_ShadowColor.G;
				int shadowB = (int)this.m_ShadowColor.B;
				
				for(y=0 ; y<nRectHeight ; y++)
				{
					pPoint = pDstBits;
					
					pImgBits = pSrcBits;
					
					pShadow = pSrcOffShadow;
					pBits = pSrcShadow;
					
					for(x=0 ; x<nRectWidth ; x++)
					{
						float fRatioX;
						
						
						// Gives 1 - |difference|/255 whichever sample is larger; equal samples
						// give 1 and leave the pixel's alpha at full weight.
						if(*pBits > *pShadow)
						{
							fRatioX = (255 - (*pBits - *pShadow))/255.0f;
						}
						else
						{
							fRatioX = (255 - (*pShadow - *pBits))/255.0f;
						}
						
						value = (int)(fRatioX * pImgBits[3]);
						
						// Worked case: alpha 255, *pBits 255 and *pShadow 55 differ by 200, so
						// value is 55. This ratio is then 200/255, giving a light weight of 200
						// and a shadow weight of 43, for a total of 298 and an output alpha of
						// 255.
						fRatioX = (255 - value)/255.0f;
						
						shadowValue2 = (int)(fRatioX * (*pBits * lightA/255.0f));
						shadowValue = (int)(fRatioX * (*pShadow * shadowA/255.0f));
						
						value = (int)(value * this.m_nOriginalOpacity/100.0f);
						
						int total = shadowValue2 + shadowValue + value;
						
						if(total != 0)
						{
							*pPoint = (byte)((value * *pImgBits + shadowValue2 * lightB + shadowValue * shadowB )/total);
							pPoint[1] = (byte)((value *  pImgBits[1] + shadowValue2 * lightG + shadowValue * shadowG)/total);
							pPoint[2] = (byte)((value * pImgBits[2] + shadowValue2 * lightR + shadowValue * shadowR)/total);
							
							if(total > 255)
								total = 255;
							
							pPoint[3] = (byte)total;
						}
						else
						{
							pPoint[3] = 0;
						}
						
												
						pImgBits += 4;
						pPoint += 4;
										
						pShadow += pixelCollectStride;
						pBits += pixelCollectStride;
					}
					
					pSrcBits += nRightMemWidth;
					pDstBits += nRightMemWidth;
					
					pSrcShadow += scanStride;
					pSrcOffShadow += scanStride;
				}
			}
			
		}
		
		/// <summary>
		/// Inside the shape, the light and shadow weights come from the complements of the blurred
		/// samples, scaled by the pixel's alpha. Outside, they come from the raw blurred samples,
		/// scaled by the pixel's transparency, so the bevel runs along both sides of the edge.
		/// </summary>
		protected unsafe void ApplyPillowEmboss(NBitmap srcBitmap, NBitmap dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur)
		{
			Size offsetSize = GetOffsetSize();
			
			fixed (byte* psb = &pSrcBlur[0])
			{
				int nRightMemWidth = srcBitmap.m_BitmapData.Stride; //memory size of a line in bytes
				
				byte* pDstBits = (byte*)dstBitmap.m_BitmapData.Scan0.ToPointer();
				byte* pSrcBits = (byte*)srcBitmap.m_BitmapData.Scan0.ToPointer();
				
				byte* pSrcShadow, pSrcOffShadow; //positions where to start the reading of the bits of the shadow bitmap image
				
				int nBoundsMemWidth = rectBounds.Width; //memory size of a line in bytes
				int nBitsOffset = m_nDepth + m_nSoften;
				int nRectWidth = rectOutputRect.Width + nBitsOffset*2;
				int nRectHeight = rectOutputRect.Height + nBitsOffset*2;
				
				byte* pPoint, pBits, pShadow, pImgBits;
				int x, y;
				int value, shadowValue, shadowValue2;
				
				int scanStride;
				int pixelCollectStride; //  offset to collect the following pixel of an image
				
				if(pSrcBlur == null)
				{
					scanStride = nRightMemWidth;
					
					pSrcShadow = pSrcBits;
					pixelCollectStride = 4;   //set if we are dealing with bitmap data (chars with alpha information included)
					
					pSrcOffShadow = pSrcBits;
				}
				else
				{
					scanStride = nBoundsMemWidth;
					
					pSrcShadow = psb; //if we are dealing with the extracted alpha channel of an image, adjust the offset of the rect to the offset of the extracted channel
					pSrcOffShadow = psb;
				
					pixelCollectStride = 1;  //set if we are dealing with an alphachannel
				}				
				
				pSrcShadow += (rectOutputRect.Top - (m_nDepth - offsetSize.Height) - m_nSoften) * scanStride + (rectOutputRect.Left - (m_nDepth - offsetSize.Width) - m_nSoften);
				pSrcOffShadow += (rectOutputRect.Top - (m_nDepth + offsetSize.Height) - m_nSoften) * scanStride + (rectOutputRect.Left - (m_nDepth + offsetSize.Width) - m_nSoften);
				
				
				pSrcBits += (rectOutputRect.Top - nBitsOffset) * nRightMemWidth + (rectOutputRect.Left - nBitsOffset)*4;
				pDstBits += (rectOutputRect.Top - nBitsOffset) * nRightMemWidth + (rectOutputRect.Left - nBitsOffset)*4;
				
				int lightA = (int)this.m_LightColor.A;
				int lightR = (int)this.m_LightColor.R;
				int lightG = (int)this.m_LightColor.G;
				int lightB = (int)this.m_LightColor.B;
								
				int shadowA = (int)this.m_ShadowColor.A;
				int shadowR = (int)this.m_ShadowColor.R;
				int shadowG = (int)this.m_ShadowColor.G;
				int shadowB = (int)this.m_ShadowColor.B;
				
				for(y=0 ; y<nRectHeight ; y++)
				{
					pPoint = pDstBits;
					
					pImgBits = pSrcBits;
					
					pShadow = pSrcOffShadow;
					pBits = pSrcShadow;
					
					for(x=0 ; x<nRectWidth ; x++)
					{
						//we want the highlight and the shadow to be complements
						shadowValue2 = 255 - *pBits;
						shadowValue = 255 - *pShadow;
						
						//calculate the difference between the width and the highlight/shadow color
						value = (int)pImgBits[3] - shadowValue2 - shadowValue;
						
						if(value < 0)
							value = 0;
						
						float fRatioX = pImgBits[3]/255.0f;
						float fRatioXInv = 1.0f - fRatioX;
						
						// Mixes the two regimes linearly: for a transparent pixel with *pBits 200
						// and light alpha 255, the ratio is 0 and the weight becomes 200*255/255 =
						// 200.
						shadowValue2 = (int)((fRatioX * (shadowValue2 * lightA) + fRatioXInv * (*pBits * lightA))/255.0f);
						shadowValue = (int)((fRatioX * (shadowValue * shadowA) + fRatioXInv * (*pShadow * shadowA))/255.0f);
						
							value = (int)(value * this.m_nOriginalOpacity/100.0f);
							
							int total = shadowValue2 + shadowValue + value;
							
							if(total != 0)
							{
								*pPoint = (byte)((value * *pImgBits + shadowValue * lightB + shadowValue2 * shadowB )/total);
								pPoint[1] = (byte)((value *  pImgBits[1] + shadowValue * lightG + shadowValue2 * shadowG)/total);
								pPoint[2] = (byte)((value * pImgBits[2] + shadowValue * lightR + shadowValue2 * shadowR)/total);
								
								if(total > 255)
									total = 255;
							
								pPoint[3] = (byte)total;
							}
							else
							{
								pPoint[3] = 0;
							}
												
						pImgBits += 4;
						pPoint += 4;
										
						pShadow += pixelCollectStride;
						pBits += pixelCollectStride;
					}
					
					pSrcBits += nRightMemWidth;
					pDstBits += nRightMemWidth;
					
					pSrcShadow += scanStride;
					pSrcOffShadow += scanStride;
				}
			}
			
		}
		
		/// <summary>
		/// A square size whose sides both equal the blur radius.
		/// </summary>
		protected Size GetBlurSize()
		{
			return new Size(this.m_nSoften, this.m_nSoften);
		}
		
		protected Size GetOffsetSize()
		{		
			// Truncates each part toward zero: angle 45 and depth 5 give (3, 3), angle 0 gives (5,
			// 0), and angle 180 gives (-5, 0).
			return new Size((int)(Math.Cos(NSystem.Degree2Rad(m_fAngle)) * m_nDepth), (int)(Math.Sin(NSystem.Degree2Rad(m_fAngle)) * m_nDepth));
		}
		
		protected override void UpdateMatrices()
		{
			int nBlurSize;
			
			// A radius r gives one row and one column kernel of 2r+1 taps each; for example,
			// soften 5 gives 11x1 and 1x11.
			if(this.m_nSoften > 0)
			{
				nBlurSize = this.m_nSoften * 2 + 1;
				
				this.m_HorzConv = new NConvMatrix(nBlurSize, 1);
				ContructBlurMatrix(this.m_nBlurType, m_nSoften, true, true, ref this.m_HorzConv);
				
				this.m_VertConv = new NConvMatrix(1, nBlurSize);
				ContructBlurMatrix(this.m_nBlurType, m_nSoften, true, true, ref this.m_VertConv);
			}
			else
			{
				// A zero or negative radius gives 1x1 kernels with a single weight of 1, so both
				// passes carry the alpha through unchanged.
				this.m_HorzConv = new NConvMatrix(1, 1);
				this.m_HorzConv.Data[0] = 1;
				
				this.m_VertConv = new NConvMatrix(1, 1);
				this.m_VertConv.Data[0] = 1;
			}
		}

		/// <summary>
		/// Appends primitives to sSVG that colour the blurred alpha twice, shift the light copy by
		/// minus the offset and the shadow copy by plus it, and xor the two. Only the area covered
		/// by exactly one copy remains, and that result overwrites the light id.
		/// </summary>
		protected void CreateLightAndShadowGraphicSVG(ref string sSVG, string sBlurredGraphic, string sLightGraphic, string sShadowGraphic, Color lightColor, Color shadowColor)
		{
			Size offsetSize = GetOffsetSize();
			
			//create a light image
			SVGFeColorMatrix.OpenTag(ref sSVG);
			// The colour matrix replaces RGB with the constant colour and scales the blurred alpha
			// by the colour's own alpha.
			SVGFeColorMatrix.AddMatrixAttribute(ref sSVG, GetColorConversionValue(lightColor));
			SVGFilter.AddInAttribute(ref sSVG, sBlurredGraphic);
			SVGFilter.AddResultAttribute(ref sSVG, sLightGraphic);
			SVGElement.CloseEndTag(ref sSVG);

			//offset light image
			SVGFeOffset.OpenTag(ref sSVG);
			SVGFilter.AddInAttribute(ref sSVG, sLightGraphic);
			SVGFilter.AddResultAttribute(ref sSVG, sLightGraphic);
			// The light moves against the angle and the shadow moves with it.
			SVGFeOffset.AddOffsetAttribute(ref sSVG, -offsetSize.Width, - offsetSize.Height);
			SVGElement.CloseEndTag(ref sSVG);

			//create a shadow image
			SVGFeColorMatrix.OpenTag(ref sSVG);
			SVGFeColorMatrix.AddMatrixAttribute(ref sSVG, GetColorConversionValue(shadowColor));
			SVGFilter.AddInAttribute(ref sSVG, sBlurredGraphic);
			SVGFilter.AddResultAttribute(ref sSVG, sShadowGraphic);
			SVGElement.CloseEndTag(ref sSVG);

			//offset shadow image
			SVGFeOffset.OpenTag(ref sSVG);
			SVGFilter.AddInAttribute(ref sSVG, sShadowGraphic);
			SVGFilter.AddResultAttribute(ref sSVG, sShadowGraphic);
			SVGFeOffset.AddOffsetAttribute(ref sSVG, offsetSize.Width, offsetSize.Height);
			SVGElement.CloseEndTag(ref sSVG);

			//create highlight graphic
			SVGFeComposite.OpenTag(ref sSVG);
			SVGFilter.AddInAttribute(ref sSVG, sShadowGraphic);
			SVGFeComposite.AddIn2Attribute(ref sSVG, sLightGraphic);
			SVGFeComposite.AddOperatorAttribute(ref sSVG, "xor");
			SVGFilter.AddResultAttribute(ref sSVG, sLightGraphic);
			SVGElement.CloseEndTag(ref sSVG);			
		}
		
		
		/// <summary>
		/// The 4x5 matrix zeroes every input weight and sets R, G and B from the constant column.
		/// Alpha becomes a' = (A / 255) * a; for example, A 255 leaves the blurred
		/// alpha as it is.
		/// </summary>
		protected string GetColorConversionValue(Color color)
		{
			float[] matrix = new float[20];
			
			for(int i=0 ; i<matrix.Length ; i++)
			{
				matrix[i] = 0.0f;
			}
			
			// Worked case: colour (R 255, G 128, B 0, A 128) gives a constant R of 1, a G of about
			// 0.502, a B of 0 and an alpha weight of about 0.502, so the blurred alpha is roughly
			// halved.
			matrix[4] = (float)(color.R) / 255f;
			matrix[9] = (float)(color.G) / 255f;
			matrix[14]  = (float)(color.B) / 255f;
			matrix[18]  = (float)(color.A) / 255f;
			
			matrix[19] = 0.0f;
			
			
			return SVGNumList.Format(matrix);
		}
	}
}
