using System.Drawing.Drawing2D;
using System.ComponentModel;

using ZenlaRen.GraphicsCore.SVG;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D {
    /// <summary>
    /// Provides controls for rendering settings like smoothing.
    /// <p class="description">Instances of this class are returned by methods like NGraphicsDevice.OpenStroke() or
    /// NGraphicsDevice.OpenFillsStyle().</p>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NActiveRenderStyleSVG : NActiveStyleBaseSVG {
        /// <summary>
        /// Initializes a new instance of the <see cref="NActiveRenderStyleSVG">NActiveRenderStyleSVG</see> class.
        /// </summary>
        /// <param name='device'>An <see cref="NGraphicsDeviceGDI">NGraphicsDeviceGDI</see> object that this style belongs to. The device is required because it
        /// contains a collection of shared filter styles that may be altered. If the effect
        /// is removed this collection decrements the usage counter.</param>
        public NActiveRenderStyleSVG (NGraphicsDeviceGDI device) : base (device) {
            // Crisp edges is the starting state, so smoothing is off until SmoothingMode is set to
            // AntiAlias.
            m_nShapeRendering = SVGShapeRendering.CrispEdges;    // default
            m_Attributes["shape-rendering"] = "crispEdges";
            m_bStyleApplied = false;
        }

        /// <summary>
        /// Describes the type of smoothing (also called antialiasing) used when rendering lines.
        /// </summary>
        public SmoothingMode SmoothingMode {
            get {
                // Only Auto maps back to anti-aliasing; every other rendering value reads back as
                // SmoothingMode.None.
                if (m_nShapeRendering == SVGShapeRendering.Auto) {
                    return SmoothingMode.AntiAlias;
                } else {
                    return SmoothingMode.None;
                }
            }

            set {
                SVGShapeRendering nShapeRendering;

                // Every mode other than AntiAlias, including HighQuality, maps to crisp edges.
                if (value == SmoothingMode.AntiAlias) {
                    nShapeRendering = SVGShapeRendering.Auto;
                } else {
                    nShapeRendering = SVGShapeRendering.CrispEdges;
                }

                // Setting the current mode again changes nothing and keeps the applied flag.
                if (nShapeRendering != m_nShapeRendering) {
                    m_nShapeRendering = nShapeRendering;

                    if (m_nShapeRendering == SVGShapeRendering.Auto) {
                        // Auto is the SVG default, so no shape-rendering attribute is written for
                        // it.
                        m_Attributes.Clear ();
                    } else {
                        string sShapeRendering = "";

                        switch (m_nShapeRendering) {
                            case SVGShapeRendering.OptimizeSpeed:
                                sShapeRendering = "optimizeSpeed";
                                break;
                            case SVGShapeRendering.CrispEdges:
                                sShapeRendering = "crispEdges";
                                break;
                            case SVGShapeRendering.GeometricPrecision:
                                sShapeRendering = "geometricPrecision";
                                break;
                        }
                        m_Attributes["shape-rendering"] = sShapeRendering;
                    }
                    m_bStyleApplied = false;
                }
            }
        }

        protected SVGTextRendering m_nTextRendering;

        protected SVGShapeRendering m_nShapeRendering;
    }
}
