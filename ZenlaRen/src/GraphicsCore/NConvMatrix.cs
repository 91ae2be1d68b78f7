/*
 * Holds a row-major grid of weights and, per call, returns one weighted byte sum plus Offset,
 * clamped to 0 to 255. Callers fill blur weights through Data, which returns the stored array
 * itself, and then call Normalize.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NConvMatrix
    {
        public int Offset;

        private float[] m_arrData;
        private int m_nHeight;
        private int m_nWidth;

        /// <summary>
        /// SetDimensions takes rows first, so nHeight is passed first; all weights start at zero.
        /// </summary>
        public NConvMatrix
        (
            int nWidth, 
            int nHeight
        )
        {
            SetDimensions(nHeight, nWidth);
            Offset = 0;
        }

        /// <summary>
        /// Copies arrData, so later changes to the caller's array do not reach this matrix.
        /// </summary>
        public NConvMatrix
        (
            int nWidth,
            int nHeight, 
            float[] arrData
        )
        {
            Offset = 0;
            m_arrData = new float[arrData.Length];
            arrData.CopyTo(m_arrData, 0);
            m_nHeight = nHeight;
            m_nWidth = nWidth;
        }

        /// <summary>
        /// Divides each weight by the total, so [1, 1, 1] becomes thirds; the total must be
        /// nonzero.
        /// </summary>
        public void Normalize()
        {
            int i;
            int nLength = m_arrData.Length;
            float coeffSum = 0.0f;

            for(i=0; i<nLength; i++)
            {
                coeffSum += m_arrData[i];
            }
            for(i=0; i<nLength; i++)
            {
                m_arrData[i] = m_arrData[i] / coeffSum;
            }
        }

        public void SetDimensions
        (
            int nRows, 
            int nCols
        )
        {
            int nLenght = nRows*nCols;
            m_arrData = new float[nLenght];
            m_nHeight = nRows;
            m_nWidth  = nCols;
            for(int i=0; i<nLenght; i++)
            {
                m_arrData[i] = 0;
            }
        }

        /// <summary>
        /// Reads one byte per pixel at 4-byte steps along a row and steps nStride bytes between
        /// rows, matching 32-bit pixels, and weights each byte by the next row-major coefficient. A
        /// 1x3 matrix of thirds over the bytes 30, 60 and 91 sums to 60.33 and returns 60.
        /// </summary>
        public unsafe int ConvPixel(IntPtr pSrc, int nStride)
        {
            float fSum = 0;
            byte* pRun = (byte*)pSrc;
            int k = 0;

            for(int i=0; i<m_nHeight; i++)
            {
                for(int j=0; j<m_nWidth; j++)
                {
                    fSum += (pRun[j*4] * m_arrData[k++]);
                }
                pRun += nStride;
            }

            fSum += Offset;

            if(fSum < 0) 
                fSum = 0;
            if(fSum > 255)
                fSum = 255;

            return (int) fSum;
        }

        public int Height
        {
            get 
            {
                return m_nHeight;
            }
        }

        public int Width
        {
            get 
            {
                return m_nWidth;
            }
        }

        /// <summary>
        /// Finds the centre column by integer division: a width of 11 gives 5 and a width of 4
        /// gives 1.
        /// </summary>
        public int XOrigin
        {
            get 
            {
                return (m_nWidth - 1) / 2;
            }
        }

        public int YOrigin
        {
            get 
            {
                return (m_nHeight - 1) / 2;
            }
        }

        public float[] Data
        {
            get 
            {
                return m_arrData;
            }
        }
    }
}
