/*
 * Supplies the do-nothing defaults that filter subclasses override (no bump map, no extra margin,
 * no pixel work, and an empty key and SVG text) together with shared helpers that build normalized
 * blur kernels. ContructBlurMatrix turns a type and a reach n into n+1 coefficients with
 * CreateCoeffsForBlur, mirrors them into the 2n+1 taps with ApplyCoeffToMatix, and normalizes the
 * result. Clone copies the filter through NReflectorReplicator and then calls the virtual
 * UpdateMatrices, so a subclass rebuilds its derived matrices on the copy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

using ZenlaRen.GraphicsCore.SVG;


namespace ZenlaRen.GraphicsCore
{
    /// <summary>
    /// Base class for all filter types.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NFilter : ICloneable, Utility.INRebindable
    {
        public NFilter()
        {
        }

        #region INRebindable Members

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void UpdateBackpointers(Utility.INRebindableParent parent)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ClearBackpointers()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void CreateNonSerializedObjects()
        {
            // The default rebuild of non-serialized state goes through the replicator; NBlurFilter
            // overrides this and rebuilds its matrices directly.
            Utility.NReflectorReplicator replicator = new Utility.NReflectorReplicator();
            replicator.CreateNonSerializedObjects(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Utility.INRebindableParent GetParent()
        {
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void SetParent(Utility.INRebindableParent parent)
        {
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool RequiresBumpMap()
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Size GetRequiredExtraBitmapSize()
        {
            return new Size(0, 0);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ApplyFilter(NFilterContext fc)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual ImageFilterType GetFilterType()
        {
            return ImageFilterType.Other;
        }

        /// <summary>
        /// The base treats any filter as equal; NBlurFilter narrows this to its own fields.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool Equals(NFilter filter)
        {
            return true;
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string GetKey()
        {
            return "";
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string GetSVGDefinition(String sId, bool bNested)
        {
            return "";
        }

        public object Clone()
        {
            Utility.NReflectorReplicator replicator = new Utility.NReflectorReplicator();
            
            NFilter newInstance = (NFilter) replicator.Replicate(this);
            // Virtual dispatch reaches the copy's own override, so its matrices are rebuilt from
            // the copied parameters.
            newInstance.UpdateMatrices();

            return newInstance;
        }
        protected virtual void UpdateMatrices()
        {
        }
        /// <summary>
        /// Constructs a blurring convolution matrix in the given matrix.
        /// </summary>
        protected void ContructBlurMatrix
        (
            BlurType nBlurType, 
            int nBlurSize,
            bool bBlurLeft, 
            bool bBlurRight,
            ref NConvMatrix matrix
        )
        {
            // The n+1 coefficients run from the outermost tap to the centre and fill one half of
            // the 2n+1 matrix plus its centre.
            float[] arrCoeff = CreateCoeffsForBlur(nBlurType, nBlurSize + 1);
            ApplyCoeffToMatix(bBlurLeft, bBlurRight, arrCoeff, matrix);
            matrix.Normalize();
        }
        
        // Coefficient creation methods
        protected float[] CreateCoeffsForBlur
        (
            BlurType nBlurType, 
            int nKernelSize
        )
        {
            int nHKernel = nKernelSize / 2;
            float[] arrRes  = new float[nKernelSize];

            switch(nBlurType)
            {
                // All linear weights are 1, which gives a box blur after normalizing.
                case(BlurType.Linear):
                    for(int i=0; i<nKernelSize; i++)
                    {
                        arrRes[i] = 1;
                    }
                    break;
                case(BlurType.Radial):
                    {
                        double dAngle;
                        // With 3 taps, the angles are 30, 60 and 90 degrees, giving weights of
                        // 0.5, 0.87 and 1.
                        for(int i=0; i<nKernelSize; i++)
                        {
                            // Radial taps run sin from small up to 90 degrees, so the last
                            // tap, at the centre, gets the peak weight.
                            dAngle = (i + 1) * 90.0f / nKernelSize;
                            arrRes[i] = (float) Math.Sin(dAngle * (float) Math.PI / 180.0f);
                        }
                    }
                    break;
                case(BlurType.Gaussian):
                    {
                        // Distance is measured from index nKernelSize, so the weights rise toward
                        // the last tap; the constant factor cancels in Normalize. With 3 taps the
                        // deviation is 1 and the exponents are -4.5, -2 and -0.5.
                        float fStdDev = (float) nKernelSize / 3.0f;
                        float fFactor = 
                            1.0f / (fStdDev * (float) Math.Sqrt(2.0 * Math.PI));
                        for(int i=0; i<nKernelSize; i++)
                        {
                            float fExpFactor = -0.5f * (float) Math.Pow( ((i-nKernelSize)/fStdDev) ,2);
                            float fE = (float) Math.Pow(Math.E, fExpFactor);
                            arrRes[i] = fFactor * fE;
                        }
                    }
                    break;
                default:
                    break;
            }

            return arrRes;
        }

        protected void ApplyCoeffToMatix
        (
            bool bBlurLeft, 
            bool bBlurTop, 
            float[] arrCoeffs,
            NConvMatrix matrix
        )
        {
            // For 2n+1 taps, nArea is n+1. The first flag mirrors the coefficients into the centre
            // and the later taps, with the last coefficient at the centre, and the second flag
            // copies them in order into the earlier taps and the centre. A cleared flag zeroes its
            // own side but leaves the centre alone. With 5 taps and [1, 1, 1], setting only the
            // first flag gives [0, 0, 1, 1, 1] before normalizing.
            int nLenght = matrix.Data.Length;
            int nArea = nLenght / 2 + 1;

            if(bBlurLeft)
            {
                for(int i = nArea -1 ; i < nLenght; i++)
                {
                    matrix.Data[i] = arrCoeffs[nLenght - i - 1];
                }
            }
            else
            {
                for(int i = nArea; i < nLenght; i++)
                {
                    matrix.Data[i] = 0;
                }
            }

            if(bBlurTop)
            {
                // Apply A[i] convolution for i = 0, ...n/2
                for(int i = 0; i < nArea; i++)
                {
                    matrix.Data[i] = arrCoeffs[i];
                }
            }
            else
            {
                for(int i = 0; i < nArea - 1; i++)
                {
                    matrix.Data[i] = 0;
                }
            }
        }
    }
}
