/*
 * Stores a grid of four-component vectors indexed [x, y] and fills rectangles of it with shapes: a
 * plateau with sloped edges, domes centred on a corner, and linear ramps along x or y. Each shape
 * writes a unit vector into x, y and z, with z = 1 on flat ground, and writes a height scaled by
 * fMaxElevation into t. The copy methods mirror or repeat regions inside the same grid and can
 * negate x or y so that mirrored slopes face the other way. Every rectangle passed in must lie
 * inside the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace ZenlaRen.GraphicsCore
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NBumpMap
    {
        /// <summary>
        /// The first index is x and the second is y, because Width and Height read dimensions 0 and
        /// 1.
        /// </summary>
        public NVector4D[,] Data;

        public NBumpMap(int nWidth, int nHeight)
        {
            Data = new NVector4D[nWidth, nHeight];
        }

        public int Width
        {
            get
            {
                return Data.GetLength(0);
            }
        }

        public int Height
        {
            get
            {
                return Data.GetLength(1);
            }
        }

        /// <summary>
        /// Fills rcBounds with nSlopeArea rings of sloped edge around a flat top at fMaxElevation.
        /// </summary>
        public unsafe void FillRaisedEdgeRectangle
        (
            System.Drawing.Rectangle rcBounds, 
            int nSlopeArea, 
            float fMaxElevation
        )
        {
            int nWidth    = rcBounds.Width;
            int nHeight   = rcBounds.Height;
            // This full grid height is the stride between neighbouring x positions: element [x, y]
            // lies at x * height + y, so pdstBits[j * nBmpHeigh + k] is Data[Left + j, Top + k].
            int nBmpHeigh = Data.GetLength(1);
            int nXCenter  = nWidth / 2;
            int nYCenter  = nHeight / 2;

            // The band is limited to half of each side so that opposite edges never cross. If it
            // is clamped to 0, no rings are written and the whole rectangle becomes the flat top.
            if(nSlopeArea > nXCenter)
                nSlopeArea = nXCenter;
            if(nSlopeArea > nYCenter)
                nSlopeArea = nYCenter;

            int nXLineNormal;
            int nYLineNormal;

            // Scales (slope, 1) to unit length. For example, an elevation of 4 over 4 rings gives
            // a slope of 1, fZ = 0.7071 and a scaled slope of 0.7071.
            float fSlope      = fMaxElevation / nSlopeArea;
            float fElevation  = 0.0f;
            float fZ = 1 / (float) Math.Sqrt(fSlope * fSlope + 1);
            fSlope = fZ * fSlope;

            // The pinned pointer has no bounds checks, so rcBounds must fit inside the grid.
            fixed(NVector4D* pdstBits = &Data[rcBounds.Left, rcBounds.Top])
            {
                // Rings run from the outside in, and ring i sits at i times the scaled slope; the
                // example above gives heights 0, 0.71, 1.41 and 2.12, below a top at 4.
                for(int i=0; i<nSlopeArea; i++)
                {
                    // Here nXLineNormal and nYLineNormal are the y offsets of the ring's top row,
                    // which tilts +y, and its bottom row, which tilts -y.
                    nXLineNormal = i;
                    nYLineNormal = nHeight - i - 1;

                    //Horizontal Slope transversal
                    for(int j = i; j <nWidth-i; j++)
                    {
                        NVector4D* pdest = &pdstBits[j * nBmpHeigh + nXLineNormal];
                        pdest->x = 0;
                        pdest->y = fSlope;
                        pdest->z = fZ;
                        pdest->t = fElevation;
                        pdest = &pdstBits[j * nBmpHeigh + nYLineNormal];
                        pdest->x = 0.0f;
                        pdest->y = -fSlope;
                        pdest->z = fZ;
                        pdest->t = fElevation;
                    }

                    //Vertical Slope transversal
                    fElevation = i * fSlope;
                    nXLineNormal = i;
                    nYLineNormal = nWidth - i - 1;
                    // The left column tilts +x and the right column tilts -x. Starting at row i
                    // overwrites the ring's top corners with these side vectors, while stopping
                    // before row height-i-1 leaves the bottom corners with the horizontal ones.
                    for(int j=i; j<nHeight-i-1; j++)
                    {
                        NVector4D* pdest = &pdstBits[j + nXLineNormal * nBmpHeigh];
                        pdest->x = fSlope;
                        pdest->y = 0.0f;
                        pdest->z = fZ;
                        pdest->t = fElevation;
                        pdest = &pdstBits[j + nYLineNormal * nBmpHeigh];
                        pdest->x = -fSlope;
                        pdest->y = 0.0f;
                        pdest->z = fZ;
                        pdest->t = fElevation;
                    }

                    // Raises the height for the next ring's rows.
                    fElevation += fSlope;
                }
        
                // Upper Area
                NVector4D* pDest;
                // The top inside the band faces straight up at full elevation.
                for(int j=nSlopeArea; j<nWidth-nSlopeArea; j++)
                {
                    for(int i=nSlopeArea; i<nHeight-nSlopeArea; i++)
                    {
                        pDest = &pdstBits[i + j * (nBmpHeigh)];
                        pDest->x = 0.0f;
                        pDest->y = 0.0f;
                        pDest->z = 1.0f;
                        pDest->t = fMaxElevation;
                    }
                }
            }
        }

        /// <summary>
        /// Fills rect with a dome that peaks at its top-left corner. The offsets r and y count from
        /// 1, and the angle is taken in coordinates scaled by width and height, so heightOfPlane is
        /// the ellipse's y at that angle. Pixels outside the ellipse with semi-axes Width and
        /// Height are flat at height 0.
        /// </summary>
        public void FillRectWithEllipticArc
        (
            float fMaxElevation,
            System.Drawing.Rectangle rect
        )
        {
            float a;
            float r = 1;
            float x, y;

            for(int j=rect.Left; j<rect.Right; j++)
            {
                y = 1;
                x = r / rect.Width;
                for(int i=rect.Top; i<rect.Bottom; i++)
                {
                    float angle;
                    float yRatio = y / rect.Height;
                    if (x == 0.0f)
                        angle = (90.0f / 57.29578f); // Math.PI/2.0f = 90 deg
                    else
                        angle = (float) Math.Atan( yRatio/x );
                    float heightOfPlane = rect.Height * (float) Math.Sin(angle);
                    if(y > heightOfPlane)
                    {
                        Data[j, i].x = 0;
                        Data[j, i].y = 0;
                        Data[j, i].z = 1;
                        Data[j, i].t = 0;
                    }
                    else
                    {
                        float widthOfPlane = rect.Width * (float) Math.Cos(angle);
                        float dist = (float) Math.Sqrt(widthOfPlane*widthOfPlane + heightOfPlane*heightOfPlane);
                        // a is the pixel's distance from the corner and dist is the ellipse's
                        // distance at the same angle. Clamping keeps a/dist at most 1, so Acos
                        // stays defined. A ratio near 0 gives gamma near 1 and nearly full height,
                        // while a ratio of 1 gives gamma 0 and height 0.
                        a = (float)Math.Sqrt(r*r + y*y);
                        if(a > dist)
                            a = dist;
                        float cosSlope = (float) Math.Acos(a/dist);
                        float alpha = (float) Math.Cos(cosSlope) * (float) Math.Cos(angle);
                        float beta  = (float) Math.Cos(cosSlope) * (float) Math.Sin(angle);
                        float gamma = (float) Math.Sin(cosSlope);
                        float length = 1f/(float) Math.Sqrt(alpha*alpha + beta*beta + gamma*gamma);
                        alpha *= length;
                        beta  *= length;
                        gamma *= length;
                        Data[j, i].x = -alpha;
                        Data[j, i].y = -beta;
                        Data[j, i].z = gamma;
                        Data[j, i].t = gamma * fMaxElevation;
                    }
                    y += 1.0f;
                }
                r += 1.0f;
            }
        }

        /// <summary>
        /// Fills an nRadius square from ptOrigin with a quarter dome that peaks at ptOrigin, and
        /// points beyond nRadius lie flat. With radius 10, offset (3, 4) has distance 5 and d = 60
        /// degrees, which gives (-0.3, -0.4, 0.866) at 0.866 of fMaxElevation. Offset (6, 8) lies
        /// on the rim and gives (-0.6, -0.8, 0) at height 0.
        /// </summary>
        public void FillRectWithCircleArc
        (
            float fMaxElevation,
            Point ptOrigin,
            int nRadius
        )
        {
            float a, b, c, d, e, f, g, h;
            int i = ptOrigin.X;
            int j;
            float x, y;

            for(x=0, i=ptOrigin.X; x<nRadius; x++, i++)
            {
                for(y=0, j=ptOrigin.Y; y<nRadius; y++, j++)
                {
                    a = (float) Math.Sqrt(x*x + y*y);
                    if((a / nRadius) > 1)
                    {
                        Data[i, j].x = 0;
                        Data[i, j].y = 0;
                        Data[i, j].z = 1;
                        Data[i, j].t = 0;
                    }
                    else 
                    {
                        // The origin has no direction, so it takes the straight-up vector at full
                        // height instead of dividing by zero.
                        if(a == 0.0f)
                        {
                            g = 0.0f;
                            h = 0.0f;
                            f = 1.0f;
                        }
                        else
                        {
                            c = x / a;
                            b = y / a;
                            d = (float) Math.Acos(a/nRadius);
                            g = (float) Math.Cos(d) * c;
                            h = (float) Math.Cos(d) * b;
                            f = (float) Math.Sin(d);
                            e = 1f/(float)Math.Sqrt(g*g + h*h + f*f);
                            g *= e;
                            h *= e;
                            f *= e;
                        }
                        Data[i, j].x = -g;
                        Data[i, j].y = -h;
                        Data[i, j].z = f;
                        Data[i, j].t = f * fMaxElevation;
                    }
                }
            }
        }

        /// <summary>
        /// Each column gets X = offset / width and Z = sqrt(1 - X^2), with a height of Z times
        /// fMaxElevation. With width 4 and bAscend, offsets 3, 2, 1, 0 give heights of 0.66, 0.87,
        /// 0.97 and 1.0 of the maximum, so the height rises toward larger x; without bAscend the
        /// order reverses. The offset never reaches the width, so the height never drops to 0.
        /// </summary>
        public void FillBumMapRectLeftToRight
        (
            Rectangle rect, 
            float fMaxElevation, 
            bool bAscend
        )
        {
            int nXStart = rect.Left;
            int nYStart = rect.Top;
            int nXEnd   = rect.Right;
            int nYEnd   = rect.Bottom;
            int nWidth  = rect.Width;

            float operationalWidth;
            float nAngle,X,Y,elevation;

            for(int i=nXStart; i<nXEnd; i++)
            {
                if(bAscend)
                    operationalWidth = nWidth - (i - nXStart) - 1;
                else
                    operationalWidth = i - nXStart;
                nAngle = (float) Math.Acos(operationalWidth / nWidth);
                X = (float) Math.Cos(nAngle);
                Y = (float) Math.Sin(nAngle);
                float length = 1f/(float) Math.Sqrt(X*X + Y*Y);
                X *= length;
                Y *= length;
                elevation = (float) Math.Sin(nAngle) * fMaxElevation;
                for(int j=nYStart; j<nYEnd; j++)
                {
                    Data[i, j].x = X;
                    Data[i, j].y = 0.0f;
                    Data[i, j].z = Y;
                    Data[i, j].t = elevation;
                }
            }
        }

        /// <summary>
        /// The same ramp along rows, with the tilt written into y and bAscend raising the height
        /// toward larger y.
        /// </summary>
        public void FillBumMapRectTopToBottom
        (
            Rectangle rect, 
            float fMaxElevation, 
            bool bAscend
        )
        {
            int nXStart  = rect.Left;
            int nYStart  = rect.Top;
            int nXEnd    = rect.Right;
            int nYEnd    = rect.Bottom;
            int nHeight  = rect.Height;

            float nAngle;
            float X,Y,elevation;
            float nOperationalHeight;

            for(int j=nYStart; j<nYEnd; j++)
            {
                if(bAscend)
                    nOperationalHeight = nHeight - (j - nYStart) - 1; 
                else
                    nOperationalHeight = j - nYStart; 
                nAngle = (float) Math.Acos(nOperationalHeight / nHeight);
                X = (float) Math.Cos(nAngle);
                Y = (float) Math.Sin(nAngle);
                float length = 1f/(float) Math.Sqrt(X*X + Y*Y);
                X *= length;
                Y *= length;
                elevation = (float) Math.Sin(nAngle) * fMaxElevation;
                for(int i=nXStart; i<nXEnd; i++)
                {
                    Data[i, j].x = 0.0f;
                    Data[i, j].y = X;
                    Data[i, j].z = Y;
                    Data[i, j].t = elevation;
                }
            }
        }

        /// <summary>
        /// Copies a block to ptDest with its rows reversed: for a height of 3, source rows Top,
        /// Top+1 and Top+2 land on Y+2, Y+1 and Y. With bInvertY, the copy's y component is
        /// negated.
        /// </summary>
        public void CopyFlipYRect
        (
            Rectangle rcSource, 
            Point ptDest,
            bool bInvertY
        )
        {
            int w = rcSource.Width;
            int h = rcSource.Height;
            int j;
            int sx = rcSource.Left;
            int sy = rcSource.Top;
            int dx = ptDest.X;
            int dy = ptDest.Y + h - 1;

            for(int i=0; i<w; i++)
            {
                dy = ptDest.Y + h - 1;
                sy = rcSource.Top;
                if(bInvertY)
                {
                    for(j=0; j<h; j++)
                    {
                        // NVector4D must be a struct, because pointers to it are used, so this
                        // assignment copies it and the negation changes only the destination.
                        Data[dx, dy] = Data[sx, sy];
                        Data[dx, dy].y = -Data[dx, dy].y;
                        dy--; 
                        sy++;
                    }
                }
                else
                {
                    for(j=0; j<h; j++)
                    {
                        Data[dx, dy] = Data[sx, sy];
                        dy--; 
                        sy++;
                    }
                }
                dx++; 
                sx++;
            }
        }

        /// <summary>
        /// Source column Left lands on column X + width - 1 and each following column moves one
        /// step left, while rows keep their order; bInvertX negates x.
        /// </summary>
        public void CopyFlipXRect
        (
            Rectangle rcSource, 
            Point ptDest,
            bool bInvertX
        )
        {
            int w = rcSource.Width;
            int h = rcSource.Height;
            int j;
            int sx = rcSource.Left;
            int sy = rcSource.Top;
            int dx = ptDest.X + w - 1;
            int dy = ptDest.Y;
            for(int i=0; i<w; i++)
            {
                sy = rcSource.Top;
                dy = ptDest.Y;
                if(bInvertX)
                {
                    for(j=0; j<h; j++)
                    {
                        Data[dx, dy] = Data[sx, sy];
                        Data[dx, dy].x = -Data[dx, dy].x;
                        dy++; 
                        sy++;
                    }
                }
                else
                {
                    for(j=0; j<h; j++)
                    {
                        Data[dx, dy] = Data[sx, sy];
                        dy++; 
                        sy++;
                    }
                }
                dx--; sx++;
            }
        }

        /// <summary>
        /// Copies column by column inside the same array, so if the regions overlap, later reads
        /// can see entries this call has already written.
        /// </summary>
        public void CopyRect
        (
            Rectangle rcSource, 
            Point ptDest
        )
        {
            int sx = rcSource.Left;
            int sy = rcSource.Top;
            int dx = ptDest.X;
            int dy = ptDest.Y;
            int w = rcSource.Width;
            int h = rcSource.Height;
            for(int i=0; i<w; i++)
            {
                sy = rcSource.Top;
                dy = ptDest.Y;
                for(int j=0; j<h; j++)
                {
                    Data[dx, dy] = Data[sx, sy];
                    dy++; 
                    sy++;
                }
                dx++; 
                sx++;
            }
        }

        /// <summary>
        /// The vector is passed by ref only to avoid copying it; the method does not change it.
        /// </summary>
        public void FillRectWithVector
        (
            Rectangle rect, 
            ref NVector4D vector
        )
        {
            int startX = rect.Left;
            int startY = rect.Top;
            int endX   = rect.Right;
            int endY   = rect.Bottom;
            for(int i=startX; i<endX; i++)
            {
                for(int j=startY; j<endY; j++)
                {
                    Data[i, j] = vector;
                }
            }
        }
    }
}
