/*
 * Defines the abstract base for rendering devices, plus a counter that stamps devices with
 * increasing numbers. Derived devices supply rendering, projection, event sinks and image-map
 * building. The base keeps the shared render settings, and the setters for antialiasing, 2D
 * scaling and selection caching call overridable hooks. Hit testing and HTML map generation both
 * use a lazily built image map. The map is created and sized on first use and re-updated when
 * marked invalid. Afterwards it is cleared unless selection rendering is cached.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace ZenlaRen.GraphicsCore
{
    /// <summary>
    /// Hands out increasing integers, one per read of Counter.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NDeviceCounter
    {
        private int m_nCounter;
        public NDeviceCounter()
        {
            // Starting at 1 makes the first number handed out 1; nothing here resets the count.
            m_nCounter = 1;
        }

        /// <summary>
        /// Reading this property has a side effect: it returns the current value and then
        /// increments it. The lock on the instance keeps concurrent readers from getting the same
        /// number. Two reads, even from a debugger watch, consume two numbers.
        /// </summary>
        public int Counter
        {
            get
            {
                lock(this)
                {
                    return m_nCounter++;
                }
            }
        }
    };

    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class NGraphicsDeviceBase: IDisposable
    {
        public INFormControlCallback m_pFormControlCallback;
        /// <summary>
        /// Shared by every device instance, so device numbers are unique across all devices rather
        /// than per device.
        /// </summary>
        private static NDeviceCounter c_GlobalDeviceCounter = new NDeviceCounter();

        public bool			    m_bRenderLargeBitmapsOnPortions;
        public bool			    m_bEnableAntialiasing;
        public bool             m_bEnableJittering;		
        public bool             m_bTransparentBackground;
        public int              m_nSourceFactor;
        public int              m_nDestinationFactor;
        public int              m_nJitteringSteps;
        public float            m_fJitteringDeviation;
        public float            m_fScale2DObjects;
        public bool             m_bCacheSelectionRendering;

        public NBackplaneRendererBase	    BackplaneRenderer;
        public NTextRendererBase		    TextRenderer;
        public NBackgroundRendererBase	    BackgroundRenderer;
        public NSelectionRectRendererBase   SelectionRenderer;
        public System.Drawing.Graphics      m_Graphics;
        public NRenderSurfaceBase           m_RenderSurface;

        /// <summary>
        /// Subtracted from the surface size in CameraSurfaceDimensions and set through
        /// SetCameraViewportMargin, which derived devices may override.
        /// </summary>
        public RectangleF                   m_CameraViewportMargin;
        public NInteractivityOperationsCollectionBase   m_InteractivityOperations;
        public NImageMapBase               m_ImageMap;
        /// <summary>
        /// Set to Image by the constructor. RenderMode only reads it, so it changes only through
        /// this public field.
        /// </summary>
        public DeviceRenderMode             m_nRenderMode;
        /// <summary>
        /// Number drawn from the shared counter at construction and again on each
        /// IncreaseDeviceCounter call.
        /// </summary>
        private int                         m_nDeviceCounter;


        public abstract void Render();
        public abstract void Init(bool bRenderToBitmap, Control outerControl, 
                            System.Drawing.Size szDimensions, int nColorDepth,
                            bool bTransparentBackground);
        public abstract void RenderToBitmap(Bitmap bitmap);
        public abstract void RenderToGrayBitmap(Bitmap bitmap);
        public abstract void RenderToBitmapAndLeaveSurface(Bitmap bitmap);
        public abstract void DisposeUnusedObjects();
        public abstract void ClearCachedObjects();
        public abstract System.Drawing.Size GetImageBestSize(NFillEffectBase fillEffect);

        public abstract bool UnProject(NViewBase view, 
                                       ref NVector vecViewPoint,
                                       ref NVector vecModelPoint);
        public abstract void Project(NViewBase view, 
                                     ref NVector vecModelPoint,
                                     ref NVector vecViewPoint);
        public abstract void ProjectIntRelativeToViewport(NViewBase view, 
                                                          ref NVector vecModelPoint,
                                                          ref NVector vecViewPoint);	
        public abstract void SetEventSink(INObjectEventSink objectEventSink, 
                                          int nID);
        public abstract void SetEventSinkBackground(INObjectEventSink objectEventSink);

        public abstract string RenderSVGDocument(System.Drawing.Size szDimensions, 
                                                 NSVGRenderSettings svgRenderSettings);

        public abstract void CreateImageMap();
        public abstract void UpdateImageMap(System.Drawing.Size szControlDimensions);
        public abstract RenderDevice GetDeviceType();



        /// <summary>
        /// Sets the defaults: antialiasing and selection caching on, jittering off with 2 steps and
        /// deviation 1, 2D scale 1, Image mode and no form callback. Transparent background and the
        /// source and destination factors keep their zero defaults.
        /// </summary>
        public NGraphicsDeviceBase()
        {
            m_bRenderLargeBitmapsOnPortions	= false;
            m_bEnableAntialiasing			= true;
            m_bEnableJittering				= false;
            m_nJitteringSteps               = 2;
            m_fJitteringDeviation           = 1;
            m_fScale2DObjects               = 1;
            m_bCacheSelectionRendering      = true;
            m_nRenderMode = DeviceRenderMode.Image;
            m_pFormControlCallback = null;
            // Claims the next shared number, so no two devices start with the same counter.
            m_nDeviceCounter = c_GlobalDeviceCounter.Counter;            
        }

        public virtual void RenderOverlay()
        { 
        }

        public virtual void OnScale2DObjectsChanged()
        { 
        }

        public virtual void OnCacheSelectionRenderingChanged()
        {
        }

        public virtual void OnEnableAntialiasingChanged()
        {
        }

        /// <summary>
        /// Releases only the image map; anything a derived device owns has to be released by its
        /// override.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_ImageMap != null)
            {
                m_ImageMap.Dispose();
            }
        }

        public void ClearImageMap()
        {
            if(m_ImageMap != null)
            {
                m_ImageMap.Clear();
            }
        }

        /// <summary>
        /// Either member may be null and is then skipped; the image map is reset after the surface
        /// refresh.
        /// </summary>
        public virtual void Refresh()
        {    
            if(m_RenderSurface !=  null)
                m_RenderSurface.Refresh();

            if(m_ImageMap != null)
            {
                m_ImageMap.Reset();
            }
        }

        public virtual void Invalidate()
        {
            if(m_RenderSurface != null)
                m_RenderSurface.Invalidate();
        }

        public virtual void SetCameraViewportMargin(RectangleF rcCameraViewportMargin)
        {
            m_CameraViewportMargin = rcCameraViewportMargin;
        }
	
        public DeviceRenderMode RenderMode
        {
            get 
            { 
                return m_nRenderMode; 
            }
        }

        public bool RenderLargeBitmapsOnPortions
        {
            get 
            { 
                return m_bRenderLargeBitmapsOnPortions; 
            }
            set 
            { 
                m_bRenderLargeBitmapsOnPortions = value; 
            }
        }

        /// <summary>
        /// The setter calls the change hook on every assignment, even when the value is unchanged.
        /// </summary>
        public bool EnableAntialiasing
        {
            get 
            { 
                return m_bEnableAntialiasing; 
            }
            set 
            { 
                m_bEnableAntialiasing = value; 
                OnEnableAntialiasingChanged();
            }
        }

        public bool EnableJittering
        {
            get 
            { 
                return m_bEnableJittering; 
            }
            set 
            { 
                m_bEnableJittering = value; 
            }
        }

        /// <summary>
        /// Not range-checked; the constructor default is 2.
        /// </summary>
        public int JitteringSteps
        {
            get 
            { 
                return m_nJitteringSteps; 
            }
            set 
            { 
                m_nJitteringSteps = value; 
            }
        }

        public float JitteringDeviation
        {
            get 
            { 
                return m_fJitteringDeviation; 
            }
            set 
            { 
                m_fJitteringDeviation = value; 
            }
        }

        /// <summary>
        /// Like EnableAntialiasing, calls its hook on every set.
        /// </summary>
        public float Scale2DObjects
        {
            get 
            { 
                return m_fScale2DObjects; 
            }
            set 
            { 
                m_fScale2DObjects = value; 
                OnScale2DObjectsChanged();
            }
        }

        public bool CacheSelectionRendering
        {
            get 
            { 
                return m_bCacheSelectionRendering; 
            }
            set 
            { 
                m_bCacheSelectionRendering = value; 
                OnCacheSelectionRenderingChanged();
            }
        }

        public bool TransparentBackground 
        {
            get
            {
                return m_bTransparentBackground;
            }
            set
            {
                m_bTransparentBackground = value;
            }

        }
        public int DeviceCounter
        {
            get{ return m_nDeviceCounter; }
        }

        /// <summary>
        /// Needs m_RenderSurface to be set. Each margin pair is summed as floats and truncated
        /// once. Example: an 800 x 600 surface with left 10.5, right 20.7, top 5 and bottom 5 gives
        /// 800 - (int)31.2 = 769 by 600 - 10 = 590.
        /// </summary>
        public System.Drawing.Size CameraSurfaceDimensions
        {
            get
            {
                return new System.Drawing.Size(
                                    m_RenderSurface.SurfaceDimensions.Width - 
                                    (int)(m_CameraViewportMargin.Left + m_CameraViewportMargin.Right), 
                                    m_RenderSurface.SurfaceDimensions.Height - 
                                    (int)(m_CameraViewportMargin.Top + m_CameraViewportMargin.Bottom));
            }
        }

        /// <summary>
        /// Null, gradient and advanced-gradient fills use the shared default size, and patterns use
        /// the pattern size. Every other fill type is sized by the derived device through
        /// GetImageBestSize.
        /// </summary>
        public System.Drawing.Size GetFillBestSize(NFillEffectBase fillEffect)
        {
            FillEffectType t = fillEffect.m_nType;

            if(t == FillEffectType.NullType || t == FillEffectType.Gradient || 
                t == FillEffectType.AdvancedGradient)
            {
                return NFillType.c_szDefaultSize;
            }

            if(t == FillEffectType.Pattern)
            {
                return NFillType.c_szPatternSize;
            }

            return GetImageBestSize(fillEffect);
        }

        /// <summary>
        /// Gives the device a fresh number from the shared counter, which differs from the numbers
        /// handed out before it.
        /// </summary>
        public void IncreaseDeviceCounter()
        {
            m_nDeviceCounter = c_GlobalDeviceCounter.Counter;
        }

        /// <summary>
        /// Builds the image map on first use and re-updates it when it is marked invalid, both from
        /// the control dimensions reported by m_pFormControlCallback. The callback must therefore
        /// be set by then, since the constructor leaves it null. The point is then looked up in the
        /// map.
        /// </summary>
        public NEventSinkDescription GetSelectedObject(int nX, int nY)
        {
            if(m_ImageMap == null)
            {
                CreateImageMap();
                UpdateImageMap(m_pFormControlCallback.GetControlDimensions());
            }
            else if(!m_ImageMap.m_bValid)
            {
                UpdateImageMap(m_pFormControlCallback.GetControlDimensions());
            }

            NEventSinkDescription eventSinkDesc = m_ImageMap.GetEventSinkDescriptionFromPoint(nX, nY);

            // Without selection caching, the map is cleared after each lookup instead of being
            // kept for later queries.
            if(!m_bCacheSelectionRendering)
                m_ImageMap.Clear();

            return eventSinkDesc;
        }

        /// <summary>
        /// Same create-or-update sequence as GetSelectedObject, but sized from the map context, so
        /// the form callback is not used.
        /// </summary>
        public void GenerateImageMap(NHTMLMapContext mapContext)
        {
            if(m_ImageMap == null)
            {
                CreateImageMap();
                UpdateImageMap(mapContext.m_ControlDimensions);
            }
            else if(!m_ImageMap.m_bValid)
            {
                UpdateImageMap(mapContext.m_ControlDimensions);
            }

            m_ImageMap.GenerateImageMap(mapContext);

            if(!m_bCacheSelectionRendering)
                m_ImageMap.Clear();
        }	

    }
}
