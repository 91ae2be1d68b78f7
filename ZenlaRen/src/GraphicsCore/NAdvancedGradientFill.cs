/*
 * Renders a fill made of coloured points, each of which pulls its own colour onto the nearby
 * pixels and fades with distance, over a background colour. Points are stored with X, Y and
 * intensity as percentages of the side of a square bitmap. SetPredefindedAdvancedGradient fills
 * the point list from fixed schemes and variants. GetBitmap and GetSVGDefinition both pass through
 * DrawAdvancedGradient, which blends every point's weight per pixel. Clone and Equals work on the
 * background colour and the ordered point list together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ZenlaRen.GraphicsCore.SVG;
using ZenlaRen.Utility;
using Graphics=System.Drawing.Graphics;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>Represents advanced gradient fill.</summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
	public class NAdvancedGradientFill : NFillType, ICloneable
	{
		/// <summary>Creates instance of NAdvancedGradientFill class.</summary>
		public NAdvancedGradientFill() 
		{
			// A new fill has a black background and no points, so DrawAdvancedGradient paints
			// every pixel with that background until points are added.
			m_BackgroundColor = Color.Black;
			m_arrPoints = new NAdvancedGradientPointArray();
		}

		/// <summary>Makes a copy of the advanced gradient.</summary>
		/// <returns>The copy of the advanced gradient.</returns>
		public object Clone()
		{
			NAdvancedGradientFill advancedGradient = new NAdvancedGradientFill();
			advancedGradient.m_BackgroundColor = m_BackgroundColor;
			// The point array is copied through its own Clone, so adding or removing points on the
			// copy does not change this fill's list.
			advancedGradient.m_arrPoints = (NAdvancedGradientPointArray)m_arrPoints.Clone(); 
			return advancedGradient;
		}

		/// <summary>Gets or sets background color.</summary>
		public Color BackgroundColor  
		{
			get
			{
				return m_BackgroundColor ;
			}
			set
			{
				m_BackgroundColor = value;
			}
		}

		/// <summary>Advanced gradient point array.</summary>
        public NAdvancedGradientPointArray Points  
		{
			get
			{
				return m_arrPoints;
			}
			set
			{
				m_arrPoints = value;
			}
		}

		/// <summary>
		/// This function initializes gradient
		/// </summary>
		/// <param name="nScheme">predefined advanced gradient scheme that specifies color of points</param>
		/// <param name="nVariant">predefined advanced gradient variant that specifies coordinates, angle, shape and intensity of points</param>
		public void SetPredefindedAdvancedGradient(AdvancedGradientScheme nScheme ,int nVariant)
		{
			// One-colour schemes pass a background and a single point colour. Two-colour schemes
			// pass a background, Color1 and Color2, and the variant number picks the point layout.
			switch(nScheme)
			{
				case AdvancedGradientScheme.WhiteOnBlack :	
					CreateOneColorBasedGradient(Color.Black, Color.FromArgb(255,255,255), nVariant);
					break;
				case AdvancedGradientScheme.WhiteOnRed : 
					CreateOneColorBasedGradient(Color.FromArgb(255,0,0), Color.FromArgb(255,255,255), nVariant);
					break;
				case AdvancedGradientScheme.WhiteOnGreen : 
					CreateOneColorBasedGradient(Color.FromArgb(0,255,0), Color.FromArgb(255,255,255), nVariant);
					break;
				case AdvancedGradientScheme.WhiteOnBlue : 
					CreateOneColorBasedGradient(Color.FromArgb(0,0,255), Color.FromArgb(255,255,255), nVariant);
					break;
				case AdvancedGradientScheme.Red : 
					CreateOneColorBasedGradient(Color.Black, Color.FromArgb(255,0,0), nVariant);
					break;
				case AdvancedGradientScheme.Green : 
					CreateOneColorBasedGradient(Color.Black, Color.FromArgb(0,255,0), nVariant);
					break;
				case AdvancedGradientScheme.Blue : 
					CreateOneColorBasedGradient(Color.Black, Color.FromArgb(0,0,255), nVariant);
					break;
				case AdvancedGradientScheme.Sunset : 
					CreateOneColorBasedGradient(Color.Black, Color.FromArgb(255, 128, 64), nVariant);
					break;
				case AdvancedGradientScheme.NightFall1 : 
					CreateTwoColorBasedGradient(Color.Black, Color.FromArgb(0, 0, 255), Color.FromArgb(255, 0, 255), nVariant);
					break;
				case AdvancedGradientScheme.NightFall2 : 
					CreateTwoColorBasedGradient(Color.Black, Color.FromArgb(255, 0, 255), Color.FromArgb(0, 0, 255), nVariant); 
					break;
				case AdvancedGradientScheme.Ocean1 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 128, 255), Color.FromArgb(140, 198, 255), Color.FromArgb(128, 255, 128), nVariant);
					break;
				case AdvancedGradientScheme.Ocean2 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 128, 255), Color.FromArgb(128, 255, 128), Color.FromArgb(140, 198, 255), nVariant);
					break;
				case AdvancedGradientScheme.Ocean3 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 0, 255), Color.FromArgb(128, 255, 128), Color.FromArgb(140, 198, 255), nVariant);
					break;
				case AdvancedGradientScheme.Ocean4 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 0, 255), Color.FromArgb(140, 198, 255), Color.FromArgb(128, 255, 128), nVariant);
					break;
				case AdvancedGradientScheme.CalmWater1 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 255, 255), Color.FromArgb(128, 128, 255), Color.FromArgb(255, 0, 255), nVariant);
					break;
				case AdvancedGradientScheme.CalmWater2 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(128, 128, 255), nVariant);
					break;
				case AdvancedGradientScheme.Desert1 : 
					CreateTwoColorBasedGradient(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), nVariant);
					break;
				case AdvancedGradientScheme.Desert2 : 
					CreateTwoColorBasedGradient(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 0, 0), nVariant);
					break;
				case AdvancedGradientScheme.Fire1 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 0, 0), Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), nVariant);
					break;
				case AdvancedGradientScheme.Fire2 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 0, 0), nVariant);
					break;
				case AdvancedGradientScheme.Fog1 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 155, 230), Color.FromArgb(206, 206, 0), Color.FromArgb(82, 163, 163), nVariant);
					break;
				case AdvancedGradientScheme.Fog2 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 155, 230), Color.FromArgb(82, 163, 163), Color.FromArgb(206, 206, 0), nVariant);
					break;
				case AdvancedGradientScheme.Mahogany1 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 0, 0), Color.FromArgb(244, 172, 180), Color.FromArgb(171, 88, 88), nVariant);
					break;
				case AdvancedGradientScheme.Mahogany2 : 
					CreateTwoColorBasedGradient(Color.FromArgb(0, 0, 0), Color.FromArgb(171, 88, 88), Color.FromArgb(244, 172, 180), nVariant);
					break;
				// An unknown scheme leaves the current background and points as they are.
				default:
					break;
			}			
		}

		/// <summary>Makes comparision of two NAdvancedGradientFill instances.</summary>
		/// <param name="advancedGradient">Instance of NAdvancedGradientFill class.</param>
		/// <returns>True if both NAdvnacedGradientFill instances are equal, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public bool Equals(NAdvancedGradientFill advancedGradient) 
		{
			// The point lists are compared in order, so two fills with the same points in a
			// different order are not equal.
			if (m_BackgroundColor != advancedGradient.m_BackgroundColor)
				return false;
			if (m_arrPoints.Count != advancedGradient.m_arrPoints.Count)
				return false;
			NAdvancedGradientPoint point;
			for (int i = 0; i < m_arrPoints.Count; i++) 
			{
				NAdvancedGradientPoint point1 = (NAdvancedGradientPoint) m_arrPoints[i];
				point = (NAdvancedGradientPoint) advancedGradient.m_arrPoints[i];
				if (!point1.Equals(point))
					return false;
			}
			return true;
		}
        
		/// <summary>Returns Bitmap object created by fill (only used internally, do not use)</summary>
		/// <param name="size">Size of the bitmap to be returned.</param>
		/// <param name="pixelFormat">Pixel format of the bitmap to be returned.</param>
		/// <returns>A Bitmap object with desired properties.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Bitmap GetBitmap(Size size, PixelFormat pixelFormat)
		{
			// prepare the bitmap (build up a tiling pattern)
			int nGradientSize;
			bool bNotEqualSize;
			// A square bitmap of side max(Width, Height) is always rendered in 32bppArgb. A second
			// pass is needed when the size is not square or another pixel format is asked for.
			if (size.Width != size.Height || pixelFormat!= PixelFormat.Format32bppArgb)
			{
				bNotEqualSize = true;
				if (size.Width>=size.Height)
					nGradientSize = size.Width;
				else
					nGradientSize = size.Height;
			}
			else
			{
				nGradientSize = size.Width;
				bNotEqualSize = false;
			}

			// For a 200x100 request, a 200x200 gradient is drawn and then stretched into 200x100.
			// The percentage layout is squeezed vertically and not cropped.
			Bitmap bitmapGradient = new Bitmap(nGradientSize, nGradientSize, PixelFormat.Format32bppArgb);
			DrawAdvancedGradient(bitmapGradient);
			Bitmap bitmapFill;
			if (bNotEqualSize)
			{
				bitmapFill = new Bitmap(size.Width, size.Height, pixelFormat);
				Graphics g = Graphics.FromImage(bitmapFill);
				// DrawImage scales the square gradient to the full target rectangle and converts
				// it to the requested pixel format at the same time.
				g.DrawImage(bitmapGradient, 0, 0, size.Width, size.Height);
				g.Dispose();
				// The square bitmap is only an intermediate here and is released. In the other
				// branch it becomes the result and the caller owns it.
				bitmapGradient.Dispose();
			}
			else
			{
				bitmapFill = bitmapGradient;
			}
            
			return bitmapFill;
		}
        
		/// <summary>Returns brush for filling (only used internally, do not use)</summary>
		/// <param name="size">Size of the texture brush to be returned.</param>
		/// <returns>A Brush object with desired properties.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Brush GetTextureBrush(Size size)
		{
			// No brush of its own is built; the base class decides how the bitmap becomes a
			// texture.
			return base.GetTextureBrush(size);
		}

		/// <summary>Draws the gradient onto the Bitmap.</summary>
		/// <param name="advancedGradientBitmap">Bitmap onto which the gradient will be drawn.</param>
		protected void DrawAdvancedGradient(Bitmap advancedGradientBitmap)
		{
			NBitmap renderer = new NBitmap(advancedGradientBitmap);
			// Pixel positions are written into a separate list so that the percentage values kept
			// in m_arrPoints stay the same for the next render size.
			NArrayList newPoints = (NArrayList) m_arrPoints.Clone();
            
			// - Correct position and intensity coordinates and convert them to pixels
			NAdvancedGradientPoint agPoint, agPointOrig;
			// The bitmap is taken as square, so the width serves as the side for both axes.
			int nSize = advancedGradientBitmap.Width;
			for (int i=0; i<newPoints.Count; i++)
			{
				agPointOrig = (NAdvancedGradientPoint)m_arrPoints[i];
				agPoint = (NAdvancedGradientPoint)newPoints[i];
				// Percent coordinates become pixels. On a 200-pixel bitmap, X = 50 becomes 100 and
				// Y = 25 becomes 50.
				agPoint.m_fX = agPointOrig.m_fX * nSize / 100;
				agPoint.m_fY = agPointOrig.m_fY * nSize / 100;
				// Intensity is the falloff distance in pixels after scaling. With intensity 100 on
				// a 200-pixel bitmap, the point's weight falls to zero 200 pixels from its centre.
				agPoint.m_fIntensity = agPointOrig.m_fIntensity * nSize / 100;
			}

			// - Cache values to compute color of the pixels
			NInternalColor backgroundColor = new NInternalColor(); // backgroundColor has to be NInternalColor
			// The background colour is copied into NInternalColor once, so the per-pixel blending
			// adds channel values in the same form as the accumulator.
			NInternalColor incomingColor = new NInternalColor();
			incomingColor.R = m_BackgroundColor.R;
			incomingColor.G = m_BackgroundColor.G;
			incomingColor.B = m_BackgroundColor.B;
			incomingColor.A = m_BackgroundColor.A;

			int nCount = newPoints.Count;
			// Each point's weight for the current pixel is cached here. The total is needed before
			// the weights can be applied, so each value is computed once and used in both passes.
			float[] pointIntensity = new float[nCount];

            
			// Every SetPixelFC call happens between LockBits and UnlockBits; Detach follows only
			// after the bits are unlocked.
			renderer.LockBits(PixelFormat.Format32bppArgb);    
			// Run the loop the get the color for each pixel
			for (int row=0; row<nSize; row++)
			{
				for (int column=0; column<nSize; column++)
				{
					// With no points, the pixel takes the plain background colour and all
					// weighting is skipped.
					if (nCount == 0) 
					{
						renderer.SetPixelFC(column, row, incomingColor);
						continue;
					}
					float fFullIntensity=0, fTmp;
					// The accumulator is reused for every pixel, so Init is called on it before
					// this pixel's sums start.
					backgroundColor.Init();
					for (int i = 0; i < nCount; i++) 
					{
						fTmp = ((NAdvancedGradientPoint)newPoints[i]).GetIntensityForPixel(column,row);
						pointIntensity[i] = fTmp;
						fFullIntensity += fTmp;
					}
					for (int i = 0; i < nCount; i++) 
					{
						agPoint = (NAdvancedGradientPoint)newPoints[i];
						fTmp = pointIntensity[i];
						// When the weights add up to more than 1, they are normalised to sum to 1.
						// For weights 0.6 and 0.8 (total 1.4), the colours are mixed about 0.43
						// and 0.57, and the background does not show.
						if (fFullIntensity>1)
						{
							fTmp /= fFullIntensity;
						}
						backgroundColor.R += agPoint.m_Color.R * fTmp;
						backgroundColor.G += agPoint.m_Color.G * fTmp;
						backgroundColor.B += agPoint.m_Color.B * fTmp;
						backgroundColor.A += agPoint.m_Color.A * fTmp;
					}
					// When the weights add up to less than 1, the background fills the rest. A
					// single point at weight 0.3 gives 0.3 of its colour plus 0.7 of the
					// background.
					if (fFullIntensity<1)
					{
						float fInverseIntensity = 1 - fFullIntensity;
						backgroundColor.R += incomingColor.R * fInverseIntensity;
						backgroundColor.G += incomingColor.G * fInverseIntensity;
						backgroundColor.B += incomingColor.B * fInverseIntensity;
						backgroundColor.A += incomingColor.A * fInverseIntensity;
					}
					
					// Channel values are limited to 0 to 255 before writing, because summed
					// products can leave that range.
					backgroundColor.Clamp255();
					
					renderer.SetPixelFC(column,row, backgroundColor);
				}
			}
			renderer.UnlockBits();
			renderer.Detach();
		}

		/// <summary>Creates two colors based advanced gradient.</summary>
		/// <param name="Background">GDI+ Color object representing background color.</param>
		/// <param name="Color1">GDI+ Color object representing inner color of points.</param>
		/// <param name="Color2">GDI+ Color object representing outer color of points.</param>
		/// <param name="nVariant">The enumeration representing the type of advanced gradient.</param>
		protected void CreateTwoColorBasedGradient(Color Background, Color Color1, Color Color2, int nVariant)
		{
			// The background is set before the switch, so an unlisted variant still changes the
			// background colour.
			m_BackgroundColor = Background;
			NAdvancedGradientPoint agPoint;
			// The old points are always removed. A variant outside 0 to 14 therefore leaves an
			// empty list, and the fill renders as plain background.
			m_arrPoints.Clear();
			switch (nVariant)
			{
				// Constructor arguments are colour, X and Y in percent, angle in degrees,
				// intensity in percent and shape. Here Color1 sits at the top-left corner and
				// Color2 at the top-right corner, because bitmap Y grows downward.
				case 0 : 
					agPoint = new NAdvancedGradientPoint(Color1, 0, 0 ,0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 100, 0 , 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 1 : 
					agPoint = new NAdvancedGradientPoint(Color1, 0, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 100, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 2 : 
					agPoint = new NAdvancedGradientPoint(Color1, 100, 0, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 100, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 3 : 
					agPoint = new NAdvancedGradientPoint(Color1, 0, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 0, 0, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 4 : 
					agPoint = new NAdvancedGradientPoint(Color1, 100, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 0, 0, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 5 : 
					// Two rectangle points at 10% and 90% across the middle row, each fading out
					// at 70% of the side.
					agPoint = new NAdvancedGradientPoint(Color1, 10, 50, 0 , 70, AGPointShape.Rectangle);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 90, 50, 0 , 70, AGPointShape.Rectangle);
					m_arrPoints.Add(agPoint);
					break;
				// Three corner points: Color2 at top-right and bottom-left, and Color1 at
				// bottom-right.
				case 6 : 
					agPoint = new NAdvancedGradientPoint(Color2, 100, 0, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 0, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color1, 100, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 7 : 
					// A line point through (50, 25) with a circle at the centre. Variants 8 to 10
					// repeat this layout turned by 45, 90 and 135 degrees.
					agPoint = new NAdvancedGradientPoint(Color1, 50, 25, 0 , 60, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 50, 50, 0 , 80, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 8 : 
					agPoint = new NAdvancedGradientPoint(Color1, 50, 25, 45 , 60, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 50, 50, 45 , 80, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 9 : 
					agPoint = new NAdvancedGradientPoint(Color1, 50, 25, 90 , 60, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 50, 50, 90 , 80, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 10 : 
					agPoint = new NAdvancedGradientPoint(Color1, 50, 25, 135 , 60, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 50, 50, 135 , 80, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 11 : 
					// Two line points placed on different edges with the same angle, the first
					// fading at 50% and the second at 80%.
					agPoint = new NAdvancedGradientPoint(Color1, 50, 0, 0 , 50, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 0, 50, 0 , 80, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 12 : 
					agPoint = new NAdvancedGradientPoint(Color1, 50, 100, 0 , 50, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 100, 50, 0 , 80, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 13 : 
					agPoint = new NAdvancedGradientPoint(Color1, 0, 50, 90 , 50, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 50, 0, 90 , 80, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 14 : 
					agPoint = new NAdvancedGradientPoint(Color1, 100, 50, 90 , 50, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					agPoint = new NAdvancedGradientPoint(Color2, 50, 100, 90 , 80, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
			}
		}
        
		/// <summary>Creates one color based advanced gradient.</summary>
		/// <param name="Background">GDI+ Color object representing background color.</param>
		/// <param name="rgbColor">GDI+ Color object representing inner color of points.</param>
		/// <param name="nVariant">The enumeration representing the type of advanced gradient.</param>
		protected void CreateOneColorBasedGradient(Color Background, Color rgbColor, int nVariant) 
		{
			// The background is set through the property. Variant 6 later overwrites it.
			BackgroundColor = Background;
			NAdvancedGradientPoint agPoint;
			// As in the two-colour version, an unlisted variant leaves no points and only the
			// background is drawn.
			m_arrPoints.Clear();
			switch (nVariant)
			{
				case 0 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 0, 0 , 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 1 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 100, 0, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 2 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 0, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 3 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 100, 100, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 4 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 50, 50, 0 , 100, AGPointShape.Circle);
					m_arrPoints.Add(agPoint);
					break;
				case 5 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 50, 50, 0 , 100, AGPointShape.Rectangle);	
					m_arrPoints.Add(agPoint);
					break;
				case 6 : 
					// Variant 6 swaps the roles of the colours. The scheme colour becomes the
					// background, and the given background colour becomes a central rectangle that
					// fades at 51% of the side.
					BackgroundColor = rgbColor;
					agPoint = new NAdvancedGradientPoint(Background, 50, 50, 0 , 51, AGPointShape.Rectangle);
					m_arrPoints.Add(agPoint);
					break;
				case 7 : 
					// A line point through the centre. Variants 8 to 10 turn it by 45, 90 and 125
					// degrees, and variants 11 to 14 move it to an edge.
					agPoint = new NAdvancedGradientPoint(rgbColor, 50, 50, 0 , 100, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 8 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 50, 50, 45 , 100, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 9 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 50, 50, 90 , 100, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 10 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 50, 50, 125 , 100, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 11 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 50, 0, 0 , 100, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 12 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 50, 100, 0 , 100, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 13 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 0, 50, 90 , 100, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
				case 14 : 
					agPoint = new NAdvancedGradientPoint(rgbColor, 100, 50, 90 , 100, AGPointShape.Line);
					m_arrPoints.Add(agPoint);
					break;
			}
		}
        
		/// <summary>(Only used internally) Do not use it.</summary>
		/// <param name="sId">Id of the advanced gradient to be used by SVG tiling pattern.</param>
		/// <param name="svgRenderSetttings">SVG render settings.</param>
		/// <returns>SVG file as a string.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string GetSVGDefinition(string sId, NSVGRenderSettings svgRenderSetttings)
		{
			string sDef = "";
			
			// The pattern is built as a string passed by reference, so each helper call appends to
			// sDef in the order the SVG markup needs.
			SVGPatternElement.OpenTag(ref sDef);
			SVGElement.AddIdAttribute(ref sDef, sId);
			SVGElement.AddShapeRenderingAttribute(ref sDef, SVGShapeRendering.crispEdges);
			// The pattern spans 0,0 to 1,1 in objectBoundingBox content units, so the embedded
			// image stretches across the bounding box of whatever shape uses this id.
			SVGElement.AddDimensionsAttributes(ref sDef, 0, 0, 1, 1);
			SVGPatternElement.AddPatternContentUnitsAttribute(ref sDef, SVGPatternContentUnits.objectBoundingBox);
			SVGElement.CloseOpenTag(ref sDef);

			// A 32bppArgb request means a square best size returns the rendered square bitmap
			// directly, with no scaling pass.
			Bitmap bitmapFill = GetBitmap(GetBestSize(), PixelFormat.Format32bppArgb);
			string sEncodedImage = EncodeImage(svgRenderSetttings, bitmapFill);
			// The encoded image covers the whole unit box of the pattern.
			SVGImageElement.AddImageElement(ref sDef, 0, 0, 1, 1, ref sEncodedImage);

			SVGPatternElement.CloseTag(ref sDef);

			// The bitmap is released after its encoded form has been written into the markup.
			bitmapFill.Dispose();
		
			return sDef;
		}

		/// <summary>
		/// Positions and intensities are stored in percent of the bitmap side, and angles in
		/// radians, as set by the point constructor.
		/// </summary>
		protected NAdvancedGradientPointArray m_arrPoints;
		/// <summary>
		/// This is the colour shown wherever the point weights add up to less than 1, and
		/// everywhere when the point list is empty.
		/// </summary>
		protected Color m_BackgroundColor;
	}
}
