/*
 * Holds one light's position, direction, spot cone, attenuation and colors, and derives light
 * vectors from them. The w component m_Position.t doubles as the light type. SetLightSourceType
 * writes it, and GetLightSourceType, GetLightVectorAt and GetLightRow all branch on whether it
 * equals 1. GetLightVectorAt works on a single point and applies the spot cone. GetLightRow fills
 * a whole pixel row on the z = 0 plane at once.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NLightSourceBase : System.ICloneable
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NVector4D m_Position = new NVector4D();
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NVector4D m_Direction = new NVector4D();
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float m_fSpotCutoff;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float m_fConstantAttenuation;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float m_fLinearAttenuation;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float m_fQuadraticAttenuation;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float m_fSpotExponent;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NInternalColor m_SpecularColor;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NInternalColor m_AmbientColor;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NInternalColor m_DiffuseColor;

        /// <summary>
        /// A cutoff of 180 means no spot cone and the attenuation is constant only, so a new light
        /// is a positional point light with a dim-gray ambient color.
        /// </summary>
        public NLightSourceBase()
        {
            m_AmbientColor = new NInternalColor(Color.DimGray);
            m_DiffuseColor = new NInternalColor(Color.White);
            m_SpecularColor = new NInternalColor(Color.White);
            m_fSpotCutoff = 180;
            m_fConstantAttenuation = 1;
            m_fLinearAttenuation = 0;
            m_fQuadraticAttenuation = 0;
            m_fSpotExponent = 0;

            SetLightSourceType(LightSourceType.Positional);
        }

        /// <summary>
        /// MemberwiseClone copies each field as is, so any reference-type field is shared by the
        /// copy and the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetLightSourceType(LightSourceType lsType)
        {
            m_Position.t = lsType == LightSourceType.Positional ? 1 : 0;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public LightSourceType GetLightSourceType()
        {
            // Only an exact 1 reads as positional, which matches the t != 1 tests in the
            // light-vector methods.
            return m_Position.t == 1 ? LightSourceType.Positional : LightSourceType.Directional;
        }

        /// <summary>
        /// Writes into vecLight the normalized direction from (x, y, z) towards the light. For a
        /// spot light the vector is then scaled by the spot factor, so its length carries the cone
        /// intensity.
        /// </summary>
        internal void GetLightVectorAt(float x, float y, float z, ref NVector vecLight)
        {
            if (m_Position.t != 1)
            {
                vecLight.x = m_Direction.x;
                vecLight.y = m_Direction.y;
                vecLight.z = m_Direction.z;
                vecLight.Normalize();
                return;
            }

            vecLight.x = m_Position.x - x;
            vecLight.y = m_Position.y - y;
            vecLight.z = m_Position.z - z;
            vecLight.Normalize();

            if (m_fSpotCutoff != 180)
            {
                // The sign is flipped because vecLight points from the point to the light. With a
                // unit-length m_Direction this is the cosine of the angle off the spot axis.
                float spotDot = -(vecLight.x * m_Direction.x + vecLight.y * m_Direction.y + vecLight.z * m_Direction.z);
                // m_fSpotCutoff is an angle in degrees (0 to 90); Math.Cos takes radians.
                double cosCutoff = Math.Cos(m_fSpotCutoff * Math.PI / 180);
                if (spotDot > cosCutoff)
                {
                    // Six squarings raise the ratio to the 64th power, so 1 minus it is 0 at the
                    // cone edge and close to 1 well inside. For example, with cosCutoff 0.5, a
                    // spotDot of 0.51 gives about 0.72 and a spotDot of 0.55 gives about 0.998.
                    float endProp = (float)cosCutoff / spotDot;
                    endProp *= endProp;
                    endProp *= endProp;
                    endProp *= endProp;
                    endProp *= endProp;
                    endProp *= endProp;
                    endProp *= endProp;
                    endProp = 1 - endProp;
                    // With the default exponent 0, Math.Pow returns 1, so only the edge fade
                    // applies.
                    spotDot = endProp * (float)Math.Pow(spotDot, m_fSpotExponent);
                    vecLight.x *= spotDot;
                    vecLight.y *= spotDot;
                    vecLight.z *= spotDot;
                }
                else
                {
                    // Points outside the cone get a zero vector, meaning no light.
                    vecLight.x = 0;
                    vecLight.y = 0;
                    vecLight.z = 0;
                }
            }
        }

        /// <summary>
        /// Fills lightRow[0] to lightRow[nWidth - 1], so lightRow needs at least nWidth entries.
        /// Each entry is a unit vector towards the light for the pixel (fX + i, fY, 0).
        /// </summary>
        internal void GetLightRow(float fX, float fY, int nWidth, int nBumpRow,  NVector[] lightRow)
        {
            NVector vecLight = new NVector ();
            if (m_Position.t != 1)
            {
                vecLight.x = m_Direction.x;
                vecLight.y = m_Direction.y;
                vecLight.z = m_Direction.z;
                // This holds the vector length, not its inverse, which is why the components are
                // divided by it.
                float invHypo = (float)Math.Sqrt(vecLight.x * vecLight.x + vecLight.y * vecLight.y + vecLight.z * vecLight.z);
                vecLight.x /= invHypo;
                vecLight.y /= invHypo;
                vecLight.z /= invHypo;

                for (int i = 0; i < nWidth; ++i)
                    lightRow[i] = vecLight;

                return;
            }
            if (m_fSpotCutoff == 180) //perform the calculations only if not spot light
            {
                for (int i = 0; i < nWidth; ++i)
                {
                    // Entry i points from the pixel at fX + i towards the light, as in
                    // GetLightVectorAt, so only the x part changes along the row.
                    vecLight.x = m_Position.x - (fX + i);
                    vecLight.y = m_Position.y - fY;
                    vecLight.z = m_Position.z;
                    float invHypo = (float)Math.Sqrt(vecLight.x * vecLight.x + vecLight.y * vecLight.y + vecLight.z * vecLight.z);
                    vecLight.x /= invHypo;
                    vecLight.y /= invHypo;
                    vecLight.z /= invHypo;
                    lightRow[i] = vecLight;
                }
            }
        }
    }
}
