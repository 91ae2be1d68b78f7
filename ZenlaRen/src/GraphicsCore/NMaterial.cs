/*
 * Holds a surface material as four RGBA colors (ambient, diffuse, specular and emissive) plus a
 * shininess value, with custom serialization. GetObjectData writes each float under a short key
 * and the serialization constructor reads the same keys back, so the two lists must change
 * together. Because this is a struct, the Set methods and the Shininess setter change only the
 * copy they are called on.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct NMaterial : ISerializable
    {
        /// <summary>
        /// Each color holds float R, G, B and A channels, which are read with GetSingle and written
        /// with AddValue.
        /// </summary>
        public NInternalColor Ambient;
        public NInternalColor Diffuse;
        public NInternalColor Specular;
        public NInternalColor Emissive;
        public float          m_fShininess;

        /// <summary>
        /// Restores m_fShininess directly, so a stored value outside 0 to 128 is not clamped the
        /// way the Shininess setter clamps it.
        /// </summary>
        public NMaterial(SerializationInfo info, StreamingContext context)
        {
            Ambient.R       = info.GetSingle("aR");
            Ambient.G       = info.GetSingle("aG");
            Ambient.B       = info.GetSingle("aB");
            Ambient.A       = info.GetSingle("aA");
                                    
            Diffuse.R       = info.GetSingle("dR");
            Diffuse.G       = info.GetSingle("dG");
            Diffuse.B       = info.GetSingle("dB");
            Diffuse.A       = info.GetSingle("dA");
                                    
            Specular.R      = info.GetSingle("sR");
            Specular.G      = info.GetSingle("sG");
            Specular.B      = info.GetSingle("sB");
            Specular.A      = info.GetSingle("sA");
                                    
            Emissive.R      = info.GetSingle("eR");
            Emissive.G      = info.GetSingle("eG");
            Emissive.B      = info.GetSingle("eB");
            Emissive.A      = info.GetSingle("eA");
                                    
                            
            m_fShininess    = info.GetSingle("sh");
        }

        /// <summary>
        /// Each key pairs a color's initial with a channel, plus "sh" for shininess. Every key here
        /// must match one read by the constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("aR", Ambient.R);
            info.AddValue("aG", Ambient.G);
            info.AddValue("aB", Ambient.B);
            info.AddValue("aA", Ambient.A);

            info.AddValue("dR", Diffuse.R);
            info.AddValue("dG", Diffuse.G);
            info.AddValue("dB", Diffuse.B);
            info.AddValue("dA", Diffuse.A);

            info.AddValue("sR", Specular.R);
            info.AddValue("sG", Specular.G);
            info.AddValue("sB", Specular.B);
            info.AddValue("sA", Specular.A);

            info.AddValue("eR", Emissive.R);
            info.AddValue("eG", Emissive.G);
            info.AddValue("eB", Emissive.B);
            info.AddValue("eA", Emissive.A);

            info.AddValue("sh", m_fShininess);
        }

        /// <summary>
        /// Gives ambient and diffuse identical values in a single call.
        /// </summary>
        public void SetAmbientDiffuse(float r, float g, float b, float a)
        {
            Ambient.R = Diffuse.R = r;
            Ambient.G = Diffuse.G = g;
            Ambient.B = Diffuse.B = b;
            Ambient.A = Diffuse.A = a;
        }

        public void SetAmbient(float r, float g, float b, float a)
        {
            Ambient.R = r;
            Ambient.G = g;
            Ambient.B = b;
            Ambient.A = a;
        }

        public void SetDiffuse(float r, float g, float b, float a)
        {
            Diffuse.R = r;
            Diffuse.G = g;
            Diffuse.B = b;
            Diffuse.A = a;
        }

        public void SetSpecular(float r, float g, float b, float a)
        {
            Specular.R = r;
            Specular.G = g;
            Specular.B = b;
            Specular.A = a;
        }

        public void SetEmissive(float r, float g, float b, float a)
        {
            Emissive.R = r;
            Emissive.G = g;
            Emissive.B = b;
            Emissive.A = a;
        }

        public float Shininess
        {
            get
            {
                return m_fShininess;
            }
            set
            {
                // Clamps to the range 0 to 128, so 200 stores 128 and -5 stores 0. NaN fails both
                // tests and is stored as is.
                if (value > 128)
                    m_fShininess = 128;
                else if (value < 0)
                    m_fShininess = 0;
                else
                    m_fShininess = value;
            }
        }

        public bool IsTransparent()
        {
            // Only the diffuse alpha decides transparency. The alpha of the other colors is
            // ignored here.
            return Diffuse.A < 1.0f;
        }
    }
}
