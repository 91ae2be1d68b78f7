/*
 * Turns a solid color, a shadow or a fill effect into the SVG "fill", "fill-opacity" and "filter"
 * attributes held in m_Attributes. Gradient-like and image fills become shared definitions in the
 * device's shared style collection, found first by the effect's cached fast key and then by its
 * slow key. Filters go into the device's shared filter collection in the same way. Each setter
 * clears the attributes and marks the style as not applied. Once the shape bounds are known,
 * Calibrate reads the stored mapping and best size and may replace "fill" with a new derived
 * pattern that is appended to the device's derived style list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;

using ZenlaRen.GraphicsCore;
using ZenlaRen.GraphicsCore.SVG;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D {
    /// <summary>
    /// Controls color, stretchness and filter effects of a shape.
    /// <p class="description">Instances of this class are returned by the NGraphicsDevice method OpenFillStyle(). Fill styles
    /// define color, application of filter effectsand geometry transformation of a <see cref="NFillEffectBase">NFillEffect</see>.<p/>
    /// Calling OpenStroke() leads to an active instance of NActiveFillStyleSVG that governs all furcoming
    /// drawing operations except for texts which are treated using a NActiveFontStyleSVG instance.</p>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NActiveFillStyleSVG : NActiveStyleBaseSVG {
        /// <summary>
        /// With no mapping, Calibrate does nothing beyond setting the paint pass, until a non-color
        /// fill effect is set.
        /// </summary>
        public NActiveFillStyleSVG (NGraphicsDeviceGDI device) : base (device) {
            m_Mapping = null;
            m_bUseCalibrationRectangle = false;
        }

        /// <summary>
        /// Activate the shadow settings.
        /// </summary>
        /// <param name='shadow'></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetShadow (NShadowBase shadow) {
            // Skips the rebuild only when both shadows exist and compare equal; a null argument
            // always goes on to reset the fill.
            if (m_Shadow != null && shadow != null && m_Shadow.Equals (shadow)) {
                return;
            }
            
            // A shadow replaces any fill effect and mapping, so a later Calibrate call returns
            // early instead of building a pattern from the previous effect.
            m_FillEffect = null;
            m_Mapping = null;           
            m_Attributes.Clear ();
 
            if (shadow == null || shadow.m_nType == ShadowType.Null) {
                SetFillStyle (null);
            } else {
                // Simple shadows use only a flat color; every other type gets a blur filter built
                // from the shadow and stored once per filter key.
                if (shadow.m_nType != ShadowType.Simple) {
                    NBlurFilter blurf = new NBlurFilter ();
                    blurf.InitFromShadow (shadow);
                    NSharedDefSVG style = GetSharedSVGFilterStyleFromFilter (blurf);                           
                    m_Attributes["filter"] = style.m_sReference;
                }
                SetFillColorStyleInternal (shadow.m_Color);
            }  
            m_bStyleApplied = false;
            // Stored after the attributes are rebuilt so the equality test above compares against
            // the shadow that produced them.
            m_Shadow = shadow;
        }

        /// <summary>
        /// Activate the fill effect setttings.
        /// </summary>
        /// <param name='fe'></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetFillEffect (NFillEffectBase fe) {
            // The shadow is cleared even when the early return below is taken.
            m_Shadow = null;
            if (m_FillEffect != null && fe != null && m_FillEffect.Equals (fe)) {
                return;
            }

            m_FillEffect = fe;
            m_Attributes.Clear ();
            m_Mapping = null;

            if (fe == null) {
                SetFillStyle (null);
            } else {
                // A plain color needs no shared definition and leaves m_Mapping null, so Calibrate
                // skips it.
                if (fe.m_nType == FillEffectType.Color) {
                    SetFillColorStyleInternal (fe.GetColor ());
                } else {
                    NSharedDefSVG sharedStyle = GetSharedSVGFillStyleFromFillEffect (fe);
                    // The mapping is kept only for non-color fills; Calibrate uses it to pick
                    // stretch, fit, center or tile.
                    m_Mapping = fe.m_Mapping;
                    SetFillStyle (sharedStyle);
                }

                // The filter attribute is set separately from the fill, so an effect can carry
                // both a fill reference and a filter reference.
                if (fe.HasImageFilters ()) {
                    NSharedDefSVG filterStyle = GetSharedSVGFilterStyleFromImageFiltersCollection (fe.m_ImageFiltersCollection);
                    m_Attributes["filter"] = filterStyle.m_sReference;
                }
            }
            m_bStyleApplied = false;
        }

        /// <summary>
        /// Activate the color settings. Fill effects are deactivated.
        /// </summary>
        /// <param name='color'></param>
        public void SetFillColorStyle (Color color) {
            // Clearing first also removes any "fill-opacity" left by an earlier translucent color,
            // because SetFillColorStyleInternal does not remove that key when the new color is
            // opaque.
            m_Attributes.Clear ();
            m_FillEffect = null;
            m_Shadow = null;
            m_Mapping = null;
            SetFillColorStyleInternal (color);
            m_bStyleApplied = false;
        }

        /// <summary>
        /// Activate the settings specified by the given style code.
        /// </summary>
        /// <param name='fillStyle'></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetFillStyle (NSharedDefSVG fillStyle) {
            // A null style turns the fill off and marks it invalid, but m_SharedFillDefSVG keeps
            // whatever definition was stored last.
            if (fillStyle == null) {
                m_Attributes["fill"] = "none";
                m_bStyleValid = false;
                return;
            }
            // The reference has the form "url(#id)", so the shape points at a definition stored in
            // the shared collection.
            m_Attributes["fill"] = fillStyle.m_sReference;
            m_SharedFillDefSVG = fillStyle;
            m_bStyleValid = true;
        }

        /// <summary>
        /// </summary>
        /// <param name='fe'></param>
        internal NSharedDefSVG GetSharedSVGFillStyleFromFillEffect (NFillEffectBase fe) {
            // The fill type's best size is stored in m_Size before any lookup, so Stretch and
            // Calibrate have a size even when the definition is already cached.
            NSharedObjectCollection sharedStyles = m_Device.m_SharedStylesSVG;

            NFillType sizeType = fe.GetFillType ();
            m_Size = sizeType.GetBestSize ();
            sizeType.Dispose ();
            // The effect caches its fast key, so a repeated effect is found without rebuilding its
            // slow key string.
            NSharedDefSVG style = (NSharedDefSVG) sharedStyles.GetObjectFromFastKey (fe.m_nFastKey);
            if (style == null) {
                string sSlowKey = fe.GetKey (false);
                long nFastKey = sharedStyles.GetFastKeyFromSlowKey(sSlowKey);
                // A fast key of zero means the slow key is not yet in the collection, so a new
                // definition is built.
                if (nFastKey == 0) {
                    NFillType fillType = fe.GetFillType ();
                    // The best size of the fill is recorded here and used later by Stretch and
                    // Calibrate; on a shared-definition hit it is taken from the fill type above.
                    m_Size = fillType.GetBestSize ();
                    style = new NSharedDefSVG ();
                    // The fast key is written back to the effect so the next call takes the quick
                    // path above.
                    fe.m_nFastKey = sharedStyles.AddObject (sSlowKey, style);
                    // The id is built from Count after AddObject has run, so it reflects the
                    // collection size that includes this definition.
                    style.m_sId = "Fill_" + sharedStyles.Count.ToString ();
                    style.m_sReference = "url(#" + style.m_sId + ")";
                    style.m_sDefinition = fillType.GetSVGDefinition (style.m_sId, m_Device.m_SVGRenderSetting);
                    fillType.Dispose ();
                } else {
                    fe.m_nFastKey = nFastKey;
                    style = (NSharedDefSVG) sharedStyles.GetObjectFromFastKey (nFastKey);
                }
            }
            return style;
        }

        /// <summary>
        /// </summary>
        /// <param name='imageFilters'></param>
        internal NSharedDefSVG GetSharedSVGFilterStyleFromImageFiltersCollection (NImageFiltersCollection imageFilters) {
            // A single filter is delegated, so it shares one definition with any other use of an
            // equal filter key, such as a shadow blur.
            if (imageFilters.Count == 1) {
                return GetSharedSVGFilterStyleFromFilter ((NFilter) imageFilters [0]);
            } else {
                NSharedFiltersSVG sharedFilters = m_Device.m_SharedFiltersSVG;
                string sKey = imageFilters.GetKey ();
                NSharedDefSVG style = (NSharedDefSVG) sharedFilters.GetObjectFromSlowKey (sKey);
                if (style == null) {
                    style = new NSharedDefSVG ();
                    // Here the id is built from Count before AddObject, unlike the fill ids above.
                    style.m_sId = "Filter_" + sharedFilters.Count.ToString ();
                    style.m_sDefinition = imageFilters.GetSVGDefinition (style.m_sId);
                    style.m_sReference = "url(#" + style.m_sId + ")";
                    sharedFilters.AddObject (sKey, style);
                }
                return style;
            }
        }

        /// <summary>
        /// </summary>
        /// <param name='filter'></param>
        internal NSharedDefSVG GetSharedSVGFilterStyleFromFilter (NFilter filter) {
            NSharedFiltersSVG sharedFilters = m_Device.m_SharedFiltersSVG;
            string sKey = filter.GetKey ();
            NSharedDefSVG style = (NSharedDefSVG) sharedFilters.GetObjectFromSlowKey (sKey);
            if (style == null) {
                style = new NSharedDefSVG ();
                style.m_sId = "Filter_" + sharedFilters.Count.ToString ();
                style.m_sDefinition = filter.GetSVGDefinition (style.m_sId, false);
                style.m_sReference = "url(#" + style.m_sId + ")";
                sharedFilters.AddObject (sKey, style);
            }
            return style;
        }

        /// <summary>
        /// </summary>
        /// <param name='rect'></param>
        /// <param name='pi'></param>
        /// <param name='bFitInside'></param>
        internal void StretchToFit (ref RectangleF rect, ref NPaintInfo pi, bool bFitInside) {
            // m_Size is the fill's best size, recorded when the shared fill definition was looked
            // up.
            float bw = m_Size.Width;
            float bh = m_Size.Height;

            // A zero width or height would make a ratio undefined, so the fill falls back to the
            // effect's plain color.
            if (bh != 0 && bw != 0 && rect.Width != 0 && rect.Height != 0) {
                float hvRatio2 = rect.Width / rect.Height;
                float hvRatio1 = bw / bh;
                // Example: rect 200x100 (ratio 2) and size 50x50 (ratio 1) with no inverted
                // scaling. Fit-inside then takes the else branch and chooses Height, giving scale
                // 2 and a 100x100 pattern inside the rect. Fit-outside chooses Width, giving scale
                // 4 and a 200x200 pattern that covers it.
                if (bFitInside == pi.InvertScaling) {
                    Stretch (ref rect, ref pi, (hvRatio2 > hvRatio1) ? StretchMode.Width : StretchMode.Height);
                } else {
                    Stretch (ref rect, ref pi, (hvRatio2 < hvRatio1) ? StretchMode.Width : StretchMode.Height);
                }
            } else {
                SetFillColorStyleInternal (m_FillEffect.GetColor ());
            }
        }

        /// <summary>
        /// </summary>
        /// <param name='rect'></param>
        /// <param name='pi'></param>
        /// <param name='nStretchMode'></param>
        internal void Stretch (ref RectangleF rect, ref NPaintInfo pi, StretchMode nStretchMode) {
            // With inverted scaling, the width and height roles are swapped in each mode, because
            // Calibrate has already exchanged the rect's width and height.
            float scaleX = 0, scaleY = 0, pwidth, pheight;

            float cx = rect.Width / 2;
            float cy = rect.Height / 2;

            switch (nStretchMode) {
                // Width and Height keep the aspect ratio by using one scale for both axes; Both
                // scales each axis on its own.
                case StretchMode.Width:
                    if (pi.InvertScaling) {
                        scaleY = rect.Height / m_Size.Height;
                        scaleX = scaleY;
                    } else {
                        scaleX = rect.Width / m_Size.Width;
                        scaleY = scaleX;
                    }
                    break;
                case StretchMode.Height:
                    if (pi.InvertScaling) {
                        scaleX = rect.Width / m_Size.Width;
                        scaleY = scaleX;
                    } else {
                        scaleY = rect.Height / m_Size.Height;
                        scaleX = scaleY;
                    }
                    break;
                case StretchMode.Both:
                    if (pi.InvertScaling) {
                        scaleX = rect.Height / m_Size.Height;
                        scaleY = rect.Width / m_Size.Width;
                    } else {
                        scaleX = rect.Width / m_Size.Width;
                        scaleY = rect.Height / m_Size.Height;
                    }
                    break;
            }

            // Example: rect 200x100, size 50x50, Width mode gives scale 4, a 200x200 tile, and a
            // half-size of 100 on each axis.
            pwidth = m_Size.Width * scaleX;
            float wx = pwidth / 2;

            pheight = m_Size.Height * scaleY;
            float wy = pheight / 2;

            string sPattern = "";

            // Each call appends a new pattern and names it after the shared definition plus the
            // current derived count, for example "Fill_1D3" when three derived patterns already
            // exist.
            string sPatId = m_SharedFillDefSVG.m_sId + "D" + m_Device.m_DerivedStylesSVG.Count.ToString ();
            SVGPatternElement.OpenTag (ref sPattern);
            SVGElement.AddIdAttribute (ref sPattern, sPatId);
            // User-space units let the pattern rectangles be given in the shape's own coordinates.
            SVGPatternElement.AddPatternUnitsAttribute (ref sPattern, SVGPatternUnits.UserSpaceOnUse);
            SVGElement.CloseOpenTag (ref sPattern);

            string sFill;

            // When the scaled fill is smaller than the area on either axis, a rectangle in the
            // effect's color is placed underneath so the uncovered parts are not empty.
            if (pwidth < rect.Width || pheight < rect.Height) {
                sFill = "fill = '" + NSystem.SVGFormatColorNoAlpha (m_FillEffect.GetColor ()) + "' ";
                SVGRectElement.AddRectElement (ref sPattern, 0f, 0f, rect.Width, rect.Height, ref sFill);
            }
            sFill = "fill = 'url(#" + m_SharedFillDefSVG.m_sId + ")' ";


            if (m_FillEffect.m_nType == FillEffectType.Image) {
                // transform the rectangle into which the image will be rendered; this produces a sharper 
                // image for small images
                SVGGroupElement.OpenTag (ref sPattern);
                SVGTransformList.AddTranslateScaleAttributeTranslate (ref sPattern, cx, cy, scaleX, scaleY);
                SVGElement.CloseOpenTag (ref sPattern);
                // The image rectangle keeps its natural size and is scaled by the group transform;
                // the casts and integer division give an offset of 50 for a width of 101.
                SVGRectElement.AddRectElement (ref sPattern, cx - (int) m_Size.Width / 2, cy - (int) m_Size.Height / 2, (int) m_Size.Width, (int) m_Size.Height, ref sFill);
                SVGGroupElement.CloseTag (ref sPattern);
            } else {
                // The rectangle is centred on the area: in the 200x100 example it starts at x 0
                // and y -50 and overflows vertically.
                SVGRectElement.AddRectElement (ref sPattern, cx - wx, cy - wy, pwidth, pheight, ref sFill);
            }
            SVGPatternElement.CloseTag (ref sPattern);
            m_Device.m_DerivedStylesSVG.Add (sPattern);

            // Replaces the shared fill reference for this shape only; the shared definition itself
            // is unchanged.
            m_Attributes["fill"] = "url(#" + sPatId + ")";
            m_bStyleApplied = false;
        }

        /// <summary>
        /// </summary>
        /// <param name='rect'></param>
        /// <param name='pi'></param>
        /// <param name='ri'></param>
        internal void Calibrate (RectangleF rect, ref NPaintInfo pi, ref NShapeRenderInfo ri) {
            // The paint pass is set before the early return, so it is updated for plain colors
            // too.
            pi.PaintPass = 1;
            if (m_Mapping == null) {
                return;
            }

            if (m_bUseCalibrationRectangle) {
                // A calibration rectangle set by the caller replaces the shape bounds, so several
                // shapes can share one fill layout.
                rect = m_rcCalibrationRectangle;
            }

            // Width and height are exchanged for inverted scaling; Stretch and StretchToFit then
            // swap the roles back when they pick the scale.
            if (pi.InvertScaling) {
                float tmp = rect.Height;
                rect.Height = rect.Width;
                rect.Width = tmp;
            }

            switch (m_Mapping.m_nMapLayout) {
                case MapLayout.Stretch:
                    // Non-image fills already stretch with the shape through their shared
                    // definition, so the plain reference is restored instead of building a
                    // pattern.
                    if (m_FillEffect.m_nType != FillEffectType.Image) {
                        m_Attributes["fill"] = m_SharedFillDefSVG.m_sReference;
                    } else {
                        Stretch (ref rect, ref pi, StretchMode.Both);
                    }
                    break;

                case MapLayout.FitInside:
                    StretchToFit (ref rect, ref pi, true);
                    break;

                //---------------------------------------------------------------
                case MapLayout.Center:
                    float cx = rect.X + rect.Width / 2;
                    float cy = rect.Y + rect.Height / 2;


                    // The fill keeps its best size, multiplied by the mapping's scale factors, and
                    // is centred on the area's centre point.
                    float pwidth = m_Size.Width * m_Mapping.HorizontalScale;
                    float pheight = m_Size.Height * m_Mapping.VerticalScale;
                    float wx = pwidth / 2;
                    float wy = pheight / 2;

                    // add the filling rectangle.
                    // -----------------------
                    string sPattern = "";
                    string sPatId = m_SharedFillDefSVG.m_sId + "D" + m_Device.m_DerivedStylesSVG.Count.ToString ();
                    SVGPatternElement.OpenTag (ref sPattern);
                    SVGElement.AddIdAttribute (ref sPattern, sPatId);
                    // This pattern uses bounding-box units, unlike the user-space pattern built by
                    // Stretch.
                    SVGPatternElement.AddPatternUnitsAttribute (ref sPattern, SVGPatternUnits.ObjectBoundingBox);
                    SVGElement.CloseOpenTag (ref sPattern);

                    string sFill;

                    // As in Stretch, the effect's color fills the full area when the centred fill
                    // does not cover it.
                    if (pwidth < rect.Width || pheight < rect.Height) {
                        sFill = "fill ='" + NSystem.SVGFormatColorNoAlpha (m_FillEffect.GetColor ()) + "' ";
                        SVGRectElement.AddRectElement (ref sPattern,
                            rect.X, rect.Y, rect.Width, rect.Height, ref sFill);
                    }
                    sFill = "fill = 'url(#" + m_SharedFillDefSVG.m_sId + ")'";
                    SVGRectElement.AddRectElement (ref sPattern,
                        cx - wx, cy - wy, pwidth, pheight, ref sFill);

                    SVGPatternElement.CloseTag (ref sPattern);
                    m_Device.m_DerivedStylesSVG.Add (sPattern);

                    m_Attributes["fill"] = "url(#" + sPatId + ")";

                    break;
                //-------------------------------------------------------------------
                case MapLayout.Tile:
                    string sPattern3 = "";
                    string sPatId3 = m_SharedFillDefSVG.m_sId + "D" + m_Device.m_DerivedStylesSVG.Count.ToString ();
                    SVGPatternElement.OpenTag (ref sPattern3);
                    SVGElement.AddIdAttribute (ref sPattern3, sPatId3);
                    // The tile size equals the fill's best size, so the shared fill repeats at
                    // that spacing across the shape.
                    SVGElement.AddWidthAndHeightAttributes (ref sPattern3, m_Size.Width, m_Size.Height);
                    SVGPatternElement.AddPatternUnitsAttribute (ref sPattern3, SVGPatternUnits.ObjectBoundingBox);
                    SVGElement.CloseOpenTag (ref sPattern3);

                    string sFill3 = "fill = 'url(#" + m_SharedFillDefSVG.m_sId + ")' ";


                    // A scale group is added only when either scale differs from 1, which keeps
                    // the markup smaller for unscaled tiles.
                    if (m_Mapping.m_fHorizontalScale != 1.0f || m_Mapping.m_fVerticalScale != 1.0f) {
                        SVGGroupElement.OpenTag (ref sPattern3);
                        SVGTransformList.AddScaleAttribute (ref sPattern3, m_Mapping.m_fHorizontalScale, m_Mapping.m_fVerticalScale);
                        SVGElement.CloseOpenTag (ref sPattern3);
                        SVGRectElement.AddRectElement (ref sPattern3, 0, 0, m_Size.Width, m_Size.Height, ref sFill3);
                        SVGGroupElement.CloseTag (ref sPattern3);
                    } else {
                        SVGRectElement.AddRectElement (ref sPattern3, 0, 0, m_Size.Width, m_Size.Height, ref sFill3);
                    }

                    SVGPatternElement.CloseTag (ref sPattern3);
                    m_Device.m_DerivedStylesSVG.Add (sPattern3);

                    m_Attributes["fill"] = "url(#" + sPatId3 + ")";

                    break;


                case MapLayout.FitWidth:
                    Stretch (ref rect, ref pi, StretchMode.Width);
                    break;

                case MapLayout.FitHeight:
                    Stretch (ref rect, ref pi, StretchMode.Height);
                    break;

                case MapLayout.FitOutside:
                    StretchToFit (ref rect, ref pi, false);
                    break;

            }
        }

        /// <summary>
        /// </summary>
        /// <param name='ri'></param>
        /// <param name='pi'></param>
        internal void ApplyRotationAngle (NShapeRenderInfo ri, ref NPaintInfo pi) {
        }

        /// <summary>
        /// </summary>
        /// <param name='color'></param>
        protected void SetFillColorStyleInternal (Color color) {
            // A fully transparent color yields "none" and marks the style invalid, so no fill is
            // painted at all.
            if (color.A == 0) {	// fully transparent color
                m_Attributes["fill"] = "none";
                m_bStyleValid = false;
            } else {
                m_Attributes["fill"] = "#" + NSystem.FormatColorNoAlpha (color);
                // Opacity is written only for partly transparent colors; for example, alpha 128
                // gives 128/255, about 0.502.
                if (color.A != 0xFF) {
                    m_Attributes["fill-opacity"] = ((float) (color.A / 255f)).ToString (CultureInfo.InvariantCulture);
                }
                m_bStyleValid = true;
            }
        }

        /// <summary>
        /// When true, Calibrate lays the fill out against m_rcCalibrationRectangle instead of the
        /// shape's own bounds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool m_bUseCalibrationRectangle;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public RectangleF m_rcCalibrationRectangle;


        /// <summary>
        /// The definition last passed to SetFillStyle; Stretch and Calibrate build their derived
        /// pattern ids and references from its id.
        /// </summary>
        internal NSharedDefSVG m_SharedFillDefSVG;
        internal NFillEffectBase m_FillEffect;   // no proprty
        internal NShadowBase m_Shadow;   // no proprty
        /// <summary>
        /// False when the fill is "none", whether from a null style or a fully transparent color.
        /// </summary>
        internal bool m_bStyleValid;
        /// <summary>
        /// Non-null only after a non-color fill effect is set; Calibrate returns right after
        /// setting the paint pass when it is null.
        /// </summary>
        internal NFillEffectMapping m_Mapping;
        /// <summary>
        /// The fill type's best size in pixels; it sets the natural size used for stretching,
        /// centring and tiling.
        /// </summary>
        internal Size m_Size;

    }
}
