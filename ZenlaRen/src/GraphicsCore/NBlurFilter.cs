/*
 * Blurs an image in two separable passes, a one-row horizontal convolution and then a one-column
 * vertical one, and can also render an SVG Gaussian blur. Type, size and the four side flags feed
 * UpdateMatrices, which rebuilds both non-serialized matrices through the base-class kernel
 * helpers. Every setter of those inputs, and SetParams, calls UpdateMatrices, so the matrices
 * follow the fields. ApplyFilter runs the passes through an NFilterContext and swaps its bitmaps
 * after each pass, so the latest result sits in SrcBitmap. Equals and GetKey both work from the
 * same seven fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore.SVG;

namespace ZenlaRen.GraphicsCore
{
    /// <summary>
    /// A blur filter.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NBlurFilter : NFilter
    {
        /// <summary>
        /// Kernel shape; selects the coefficient curve that CreateCoeffsForBlur builds.
        /// </summary>
        protected BlurType m_nType;
        /// <summary>
        /// Blur reach in pixels per direction: Width gives the horizontal matrix 2*Width+1 taps and
        /// Height gives the vertical one 2*Height+1 taps; a zero turns that pass off.
        /// </summary>
        protected Size m_Size;
        /// <summary>
        /// Left and Right choose which halves of the horizontal matrix hold weights, and Top and
        /// Bottom do the same for the vertical matrix; when both flags of an axis are false, that
        /// pass is skipped.
        /// </summary>
        protected bool m_bBlurLeft;
        protected bool m_bBlurTop;
        protected bool m_bBlurRight;
        protected bool m_bBlurBottom;
        /// <summary>
        /// Chooses the alpha-only convolution calls in ApplyFilter and plays no part in the
        /// matrices.
        /// </summary>
        protected bool m_bAlphaChannelOnly;

        /// <summary>
        /// Derived from the fields and not serialized; UpdateMatrices rebuilds it, and both
        /// CreateNonSerializedObjects and the base Clone call UpdateMatrices. Null means the
        /// horizontal pass is skipped.
        /// </summary>
        [NonSerialized]
        protected NConvMatrix m_HorzConv;

        /// <summary>
        /// Vertical counterpart: one column of 2*Height+1 taps, and null skips the vertical pass.
        /// </summary>
        [NonSerialized]
        protected NConvMatrix m_VertConv;

        /// <summary>
        /// Creates a new blur filter.
        /// </summary>
        public NBlurFilter()
        {
            // The default is a 5-pixel linear blur on every side over all channels, giving 11-tap
            // matrices in both directions.
            SetParams(BlurType.Linear, new Size(5, 5), false, true, true, true, true);
        }
        public NBlurFilter(BlurType type, SizeF size, bool alphaChannelOnly, 
            bool blurLeft, bool blurTop, bool blurRight, bool blurBottom)
        {
            // The casts truncate toward zero, so a width of 2.9 becomes 2.
            SetParams(type, new Size((int) size.Width, (int) size.Height), alphaChannelOnly, blurLeft, blurTop, blurRight, blurBottom);
        }
        public NBlurFilter(BlurType type, Size size, bool alphaChannelOnly, 
            bool blurLeft, bool blurTop, bool blurRight, bool blurBottom)
        {
            SetParams(type, size, alphaChannelOnly, blurLeft, blurTop, blurRight, blurBottom);
        }

        /// <summary>
        /// The type of blur convolution.
        /// </summary>
        [Category("Blur"), Description("The type of blur convolution to use.")]
        public BlurType Type
        {
            get
            {
                return m_nType;
            }
            set
            {
                m_nType = value;
                UpdateMatrices();
            }
        }
        [Category("Blur"), Description("The size of the horizontal and vertical blur matrices.")]
        public Size Size
        {
            get
            {
                return m_Size;
            }
            set
            {
                m_Size = value;
                UpdateMatrices();
            }
        }
       [Category("Appearance"), Description("When set to true the left corners of the image will be blured.")]
        public bool BlurLeft
        {
            get 
            {
                return m_bBlurLeft;
            }
            set 
            {
                m_bBlurLeft = value;
                UpdateMatrices();
            }
        }
        [Category("Appearance"), Description("When set to true the top corners of the image will be blured.")]
        public bool BlurTop
        {
            get 
            {
                return m_bBlurTop;
            }
            set 
            {
                m_bBlurTop = value;
                UpdateMatrices();
            }
        }
        [Category("Appearance"), Description("When set to true the right corners of the image will be blured.")]
        public bool BlurRight
        {
            get 
            {
                return m_bBlurRight;
            }
            set 
            {
                m_bBlurRight = value;
                UpdateMatrices();
            }
        }
       [Category("Appearance"), Description("When set to true the top corners of the image will be blured.")]
        public bool BlurBottom
        {
            get 
            {
                return m_bBlurBottom;
            }
            set 
            {
                m_bBlurBottom = value;
                UpdateMatrices();
            }
        }
        [Category("Appearance"), Description("Whether or not to blur the alpha channel or all color " +
  "channels of the image (ARGB).")]
        public bool AlphaChannelOnly
        {
            get
            {
                return m_bAlphaChannelOnly;
            }
            set
            {
                // No matrix rebuild is needed here, because this flag only picks which convolution
                // calls ApplyFilter makes.
                m_bAlphaChannelOnly = value;
            }
        }
        /// <summary>
        /// All fields are assigned before a single UpdateMatrices call, so the matrices are built
        /// once rather than once per property.
        /// </summary>
        public void SetParams(BlurType type, Size size, bool alphaChannelOnly, 
            bool blurLeft, bool blurTop, bool blurRight, bool blurBottom)
        {
            m_nType = type;
            m_Size = size;
            m_bAlphaChannelOnly = alphaChannelOnly;
            m_bBlurLeft = blurLeft;
            m_bBlurTop = blurTop;
            m_bBlurRight = blurRight;
            m_bBlurBottom = blurBottom;
            UpdateMatrices();
        }
        [EditorBrowsable(EditorBrowsableState.Never)] 
        public void InitFromShadow(NShadowBase shadow)
        {
            // Shadow types other than the three blur kinds fall back to a linear blur.
            BlurType type = BlurType.Linear;
            switch(shadow.m_nType)
            {
                case ShadowType.LinearBlur:
                    type = BlurType.Linear;
                    break;
                case ShadowType.RadialBlur:
                    type = BlurType.Radial;
                    break;
                case ShadowType.GaussianBlur:
                    type = BlurType.Gaussian;
                    break;
            }
            // The shadow area, truncated to whole pixels, becomes the blur reach; a blur made from
            // a shadow always works on the alpha channel only and on all four sides.
            SetParams(type, new Size((int) shadow.m_ShadowArea.Width, (int) shadow.m_ShadowArea.Height), true, true, true, true, true);        
        }
        [EditorBrowsable(EditorBrowsableState.Never)] 
        override public void CreateNonSerializedObjects()
        {
            // Rebuilds only the matrices and does not call the base reflective implementation.
            UpdateMatrices();
        }
        [EditorBrowsable(EditorBrowsableState.Never)] 
        override public Size GetRequiredExtraBitmapSize()
        {
            // Reserves a margin of twice the reach on each side plus one pixel in total. A 5x5
            // size asks for 22x22, which NFilterContext.Adapt splits into 11 pixels on each side
            // of the image, against a kernel half-width of 5.
            return new Size(m_Size.Width * 4 + 2, m_Size.Height * 4 + 2);
        }
        [EditorBrowsable(EditorBrowsableState.Never)] 
        override public void ApplyFilter(NFilterContext fc)
        {
            // Each pass reads SrcBitmap and writes DstBitmap, then Swap turns that output into the
            // next input, so the vertical pass sees the horizontal result and the final image ends
            // up in SrcBitmap. OperationalRect is passed by reference, so any change a pass makes
            // to it carries into the next pass.
            if(m_bAlphaChannelOnly)
            {
                if(m_HorzConv != null)
                {
                    fc.SrcBitmap.ApplyHorzConvolutionAlpha(m_HorzConv, fc.DstBitmap, ref fc.OperationalRect);
                    fc.Swap();
                }
                if(m_VertConv != null)
                {
                    fc.SrcBitmap.ApplyVertConvolutionAlpha(m_VertConv, fc.DstBitmap, ref fc.OperationalRect);
                    fc.Swap();
                }
            }
            else
            {
                if(m_HorzConv != null)
                {
                    fc.SrcBitmap.ApplyHorzConvolution(m_HorzConv, fc.DstBitmap, ref fc.OperationalRect);
                    fc.Swap();
                }
                if(m_VertConv != null)
                {
                    fc.SrcBitmap.ApplyVertConvolution(m_VertConv, fc.DstBitmap, ref fc.OperationalRect);
                    fc.Swap();
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)] 
        override public ImageFilterType GetFilterType()
        {
            return ImageFilterType.Blur;
        }
        [EditorBrowsable(EditorBrowsableState.Never)] 
        override public bool Equals(NFilter filter)
        {
            // Only an exact NBlurFilter can match, never a subclass; filter must not be null,
            // because GetType is called on it.
            if(filter.GetType() != typeof(NBlurFilter))
                return false;
            NBlurFilter bf = (NBlurFilter)filter;
            return m_nType == bf.m_nType && m_Size == bf.m_Size && m_bBlurLeft == bf.m_bBlurLeft 
                && m_bBlurTop == bf.m_bBlurTop && m_bBlurRight == bf.m_bBlurRight && m_bBlurBottom == bf.m_bBlurBottom 
                && m_bAlphaChannelOnly == bf.m_bAlphaChannelOnly;
        }
        [EditorBrowsable(EditorBrowsableState.Never)] 
        override public string GetKey()
        {
            // Encodes the same seven fields that Equals compares, always in this fixed order.
            NKeyCreator kc = new NKeyCreator(0);
            kc.AddInt((int)m_nType);
            kc.AddSize(m_Size);
            kc.AddBool(m_bBlurLeft);
            kc.AddBool(m_bBlurTop);
            kc.AddBool(m_bBlurRight);
            kc.AddBool(m_bBlurBottom);
            kc.AddBool(m_bAlphaChannelOnly);
            return kc.GetKeyString();
        }
        override public string GetSVGDefinition(string sId, bool bNested)
        {
            string markup = "";
            // Standalone output wraps the blur in its own filter element. In bounding-box units,
            // that element's region starts 10% before the object and spans 120%, which leaves room
            // for the blur to spread past the object's edges.
            if(!bNested)
            {
                SVGFilter.OpenTag(ref markup);
                SVGElement.AddIdAttribute(ref markup, sId);
                SVGFilter.AddFilterUnitAttribute(ref markup, SVGFilterUnits.objectBoundingBox);
                SVGElement.AddPercentDimensionsAttributes(ref markup, -10f, -10f, 120f, 120f);
                SVGElement.CloseOpenTag(ref markup);
            }
            SVGFeGaussianBlur.OpenTag(ref markup);
            // Only Size.Width sets the deviation, so height and the side flags do not show up in
            // the SVG; a width of 6 gives 2 for Gaussian and 3 for the other types.
            if(m_nType == BlurType.Gaussian)
            {
                SVGFeGaussianBlur.AddStdDeviationAttribute(ref markup, m_Size.Width / 3f);
            }
            else
            {
                SVGFeGaussianBlur.AddStdDeviationAttribute(ref markup, m_Size.Width / 2f);
            }

            // Nested output names its result sId_Result, so later primitives in the enclosing
            // filter can use it as input.
            if(bNested)
            {
                SVGFilter.AddResultAttribute(ref markup, sId + "_Result");
            }

            SVGElement.CloseEndTag(ref markup);
            if(!bNested)
            {
                SVGFilter.CloseTag(ref markup);
            }
            return markup;            
        }
        protected override void UpdateMatrices()
        {
            // A horizontal matrix is built only when the width is nonzero and left or right is
            // set. A width of 2 gives a 1-row, 5-column matrix whose taps come from 3
            // coefficients.
            if(m_Size.Width != 0 && (m_bBlurLeft || m_bBlurRight))
            {
                m_HorzConv = new NConvMatrix(m_Size.Width * 2 + 1, 1);
                // BlurLeft fills the centre tap and the taps after it, and BlurRight fills the
                // centre and the taps before it.
                ContructBlurMatrix(m_nType, m_Size.Width, m_bBlurLeft, m_bBlurRight, ref m_HorzConv);
            }
            else
            {
                m_HorzConv = null;
            }
            if(m_Size.Height != 0 && (m_bBlurTop || m_bBlurBottom))
            {
                m_VertConv = new NConvMatrix(1, m_Size.Height * 2 + 1);
                // Top takes the left slot and Bottom the right slot, so Top fills the centre and
                // the later taps, while Bottom fills the centre and the earlier ones.
                ContructBlurMatrix(m_nType, m_Size.Height, m_bBlurTop, m_bBlurBottom, ref m_VertConv);
            }
            else
            {
                m_VertConv = null;
            }
        }
    }
}
