using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace ZenlaRen.GraphicsCore
{
#if HIDE_INTERNALS  
 [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
#endif
	[System.ComponentModel.ToolboxItem( false )]
	public class NPreview : System.Windows.Forms.Control, ZenlaRen.Utility.INRebindableParent, INFormControlCallback
	{
		public static NVector m_vDim1 = new NVector(23,23,23);
		public static NVector m_vDim2 = new NVector(24,24,24);
		public static NVector m_vDim3 = new NVector(22,22,22);

		public NGraphicsDeviceBase m_Device = null;
		public NInteractivityOperationsCollectionBase m_InteractivityOperations;
		public NFillEffectBase m_RedFE = null;
		public NFillEffectBase m_GreenFE = null;
		public NFillEffectBase m_BlueFE = null;
		public NFillEffectBase m_WhiteFE = null;
		public NLinePropertiesBase m_RedLP = null;
		public NLinePropertiesBase m_GreenLP = null;
		public NLinePropertiesBase m_BlueLP = null;
		public NLinePropertiesBase m_WhiteLP = null;


		public bool m_bDrawChart = true; //when set to false,only the viewpanel is drawn

		public NPreview()
		{
			m_InteractivityOperations = new NInteractivityOperationsCollectionBase(); 
			m_Background = new NBackgroundBase();
			m_Background.m_FillEffect = new NFillEffectBase(System.Drawing.Color.White);
			NStandardFrameBase framebase = new NStandardFrameBase();
			framebase.m_Border = new NLinePropertiesBase();
			framebase.m_Border.m_nWidth = 1;
			m_Background.m_StandardFrame = framebase;
			m_Background.m_FrameType = FrameType.Standard;
			m_LightModel = new NLightModelBase();
			m_LightModel.m_LightSourceCollection = new System.Collections.ArrayList();
			m_LightModel.SetPredefinedScheme(LightScheme.NorthernLights);
			m_View = new NViewBase();
			m_View.SetPredefinedProjection(PredefinedProjection.Perspective);

			m_RedFE = new NFillEffectBase(System.Drawing.Color.Crimson);
			m_GreenFE = new NFillEffectBase(System.Drawing.Color.DarkGreen);
			m_BlueFE = new NFillEffectBase(System.Drawing.Color.DarkSlateBlue);
			m_WhiteFE = new NFillEffectBase(System.Drawing.Color.White);

			m_RedLP = new NLinePropertiesBase(1,System.Drawing.Color.Crimson);
			m_GreenLP = new NLinePropertiesBase(1,System.Drawing.Color.DarkGreen);
			m_BlueLP = new NLinePropertiesBase(1,System.Drawing.Color.DarkSlateBlue);
			m_WhiteLP = new NLinePropertiesBase(1,System.Drawing.Color.Silver);
		}
		~NPreview()
		{
			if (m_Device!=null)
			{
				m_Device.Dispose();
				m_Device=null;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (m_Device!=null)
			{
				m_Device.Dispose();
				m_Device=null;
			}
			base.Dispose( disposing );
		}
		
		public event System.EventHandler ViewChange;
		
		#region INRebindableParent Members
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public virtual bool CanConvertTo(Type parentType)
		{
			if(parentType.IsInstanceOfType(this))
			{
				return(true);
			}
			else
			{
				return(false);
			}
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public virtual object ConvertTo(Type parentType)
		{
			return(this);
		}
		#endregion
		
		#region INFormControlCallback Members
		
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void OnMouseDownFCC(System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			base.OnMouseDown(mouseEventArgs);
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void OnMouseMoveFCC(System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			base.OnMouseMove(mouseEventArgs);
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void OnMouseUpFCC(System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			base.OnMouseUp(mouseEventArgs);
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void OnMouseWheelFCC(System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			base.OnMouseWheel(mouseEventArgs);
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void OnMouseEnterFCC(System.EventArgs eventArgs)
		{
			base.OnMouseEnter(eventArgs);
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void OnMouseHoverFCC(System.EventArgs eventArgs)
		{
			base.OnMouseHover(eventArgs);
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void OnMouseLeaveFCC(System.EventArgs eventArgs)
		{
			base.OnMouseLeave(eventArgs);
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public virtual void ONViewBaseChange()
		{
			if (ViewChange!=null)
			{
				System.EventArgs e = new System.EventArgs();
				ViewChange(this,e);
			}
		}
		#endregion
		
		#region explicit members declared in render surfaces

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public virtual void OnRenderSurfaceChange(bool bChangeDevice)
		{}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public virtual NViewBase GetView()
		{
			return m_View;
		}

		public virtual Size GetControlDimensions()
		{
			return new Size(Width,Height);
		}

		public virtual object GetChart()
		{
			return null;
		}
		#endregion

		#region INFormControlCallback Members
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public virtual void OnViewChange()
		{
		}
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public void SetControlStyles(ControlStyles flag, bool value)
		{
			SetStyle(flag,value);
			this.UpdateStyles();
		}
		#endregion

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//we do not want control to do ANYTHING.
		}

		public void RefreshPreview()
		{
			m_Device.Refresh();
		}

		public void InitDevice()
		{
			m_Device.Init(true,this,ClientSize,32,false);
		}

		public void SetDevice(NGraphicsDeviceBase device)
		{
			if (m_Device!=null)
			{
				m_Device.Dispose();
			}
			m_Device = device;
			((INPreviewDevice)m_Device).SetPreview(this);
			m_Device.m_InteractivityOperations = m_InteractivityOperations;
			m_InteractivityOperations.m_Device = m_Device;
		}
	
		public RenderDevice GetDeviceType()
		{
			return m_Device.GetDeviceType();
		}

		public NVector GetSceneDimensions()
		{
			return new NVector(m_fWallDimX,m_fWallDimY,m_fWallDimY);
		}

		public NVector GetSceneOffset()
		{
			return new NVector(0,0,0);
		}

		public void SetInteractivityMode(int nMode)
		{
			m_InteractivityOperations.Clear();
			switch (nMode)
			{
				case 0: //(default) trackball operation
					m_InteractivityOperations.Add(new NTrackballDragOperation());
					break;
				case 1: //ZOOM drag operation
					m_InteractivityOperations.Add(new NZoomDragOperation());
					break;
				case 2: //dollying
					m_InteractivityOperations.Add(new NOffsetDragOperation());
					break;			
			}
		}
		
		public const float m_fWallDimX = 80;
		public const float m_fWallDimY = 40;
		public const float m_fShapeOffset = 27;

		public NBackgroundBase m_Background;
		public NLightModelBase m_LightModel;
		public NViewBase m_View;
	}

#if HIDE_INTERNALS  
[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
#endif
	public class NRenderSurfaceBase: IDisposable
	{
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public NRenderSurfaceBase(NGraphicsDeviceBase device)
		{
			m_Device = device;
		}
		#region IDisposable Members

		public virtual void Refresh(){}
		
        public virtual void Dispose(){}
        
        public virtual void Invalidate()
        {
            if (OuterControl != null )
            {
                OuterControl.Invalidate();
            }
        }
        
        public virtual void Init(Control pOuterControl, Size  szSurfaceDimensions, int nColorDepth)
        {
            OuterControl = pOuterControl;
            SurfaceDimensions = szSurfaceDimensions;

            if (OuterControl != null )
            {
                AttachToControlEvents();
                // We need to do a little callback magic in order to set the 
                // extended form styles. 
                m_Device.m_pFormControlCallback	 = (INFormControlCallback)pOuterControl;
            }
        }
		#endregion	
	
		#region control event handling access

		public virtual void OnPaint(object sender, PaintEventArgs e){}
		public virtual void OnDestroyed(object sender, EventArgs e){}
		public virtual void OnResize(object sender, EventArgs e)
		{
			m_Device.ClearImageMap();
		}
		public virtual void OnMouseDown(object sender, MouseEventArgs e)
		{
			bool dummy = false; //we do not track sub hits in the surfaces
			m_Device.m_InteractivityOperations.ProcessMouseAction(
				MouseAction.MouseDown,
				e,
				ref dummy);
		}
		public virtual void OnMouseUp(object sender, MouseEventArgs e)
		{
			bool dummy = false; //we do not track sub hits in the surfaces
			m_Device.m_InteractivityOperations.ProcessMouseAction(
				MouseAction.MouseUp,
				e,
				ref dummy);
		}
		public virtual void OnMouseMove(object sender, MouseEventArgs e)
		{
			bool dummy = false; //we do not track sub hits in the surfaces
			m_Device.m_InteractivityOperations.ProcessMouseAction(
				MouseAction.MouseMove,
				e,
				ref dummy);
		}
		public virtual void OnMouseLeave(object sender, EventArgs e)
		{
			bool dummy = false; //we do not track sub hits in the surfaces
			m_Device.m_InteractivityOperations.ProcessMouseAction(
				MouseAction.MouseLeave,
				e,
				ref dummy);
		}
		public virtual void OnMouseEnter(object sender, EventArgs e)
		{
			bool dummy = false; //we do not track sub hits in the surfaces
			m_Device.m_InteractivityOperations.ProcessMouseAction(
				MouseAction.MouseEnter,
				e,
				ref dummy);
		}
		public virtual void OnMouseHover(object sender, EventArgs e)
		{
			bool dummy = false; //we do not track sub hits in the surfaces
			m_Device.m_InteractivityOperations.ProcessMouseAction(
				MouseAction.MouseHover,
				e,
				ref dummy);
		}
		public virtual void OnMouseWheel(object sender, MouseEventArgs e)
		{
			bool dummy = false; //we do not track sub hits in the surfaces
			m_Device.m_InteractivityOperations.ProcessMouseAction(
				MouseAction.MouseWheel,
				e,
				ref dummy);
		}
		public virtual void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_Device.m_InteractivityOperations.ProcessKeyDown(e);
		}
		public virtual void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_Device.m_InteractivityOperations.ProcessKeyUp(e);
		}
		public virtual void CaptureMouse()
		{
			OuterControl.Capture = true;
		}
		public virtual void ReleaseMouseCapture()
		{
			OuterControl.Capture = false;
		}
		public virtual void SetCursor(System.Windows.Forms.Cursor cursor)
		{
			OuterControl.Cursor = cursor;
		}
		#endregion

		public virtual void SetControlFlagsForOverlayDrawing(){}
		public virtual void SetNormalControlFlags(){}
		
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		protected void SetWindowSufaceControlFlags()
		{
			if ( OuterControl == null )
			{
				return;
			}
			ControlStyles style = 	ControlStyles.UserPaint | 
									ControlStyles.AllPaintingInWmPaint|
									ControlStyles.DoubleBuffer;
			if( m_Device.m_bTransparentBackground)
			{
				style |= ControlStyles.SupportsTransparentBackColor;
			}
			((INFormControlCallback)OuterControl).SetControlStyles( style, true);

			if (!m_Device.m_bTransparentBackground)
			{
				((INFormControlCallback)OuterControl).SetControlStyles( ControlStyles.SupportsTransparentBackColor, false);
			}
		}
		
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		protected void SetBitmapSurfaceControlFlags()
		{
			if ( OuterControl == null )
			{
				return;
			}
			ControlStyles style = 	ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint;
			ControlStyles style2 = ControlStyles.DoubleBuffer;
			if (m_Device.m_bTransparentBackground)
			{
				style |= ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer;
				((INFormControlCallback)OuterControl).SetControlStyles( style, true);
			}
			else
			{
				style2  |= ControlStyles.SupportsTransparentBackColor;
				((INFormControlCallback)OuterControl).SetControlStyles(style,true);			
				((INFormControlCallback)OuterControl).SetControlStyles(style2,false);
			}
		}
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		protected void AttachToControlEvents()
		{
			if ( OuterControl == null )
			{
				return;
			}
			OuterControl.Paint += new PaintEventHandler(this.OnPaint);
			OuterControl.HandleDestroyed += new EventHandler(this.OnDestroyed);
			OuterControl.Resize += new EventHandler(this.OnResize);
			OuterControl.MouseDown += new MouseEventHandler(this.OnMouseDown);
			OuterControl.MouseUp += new MouseEventHandler(this.OnMouseUp);
			OuterControl.MouseMove += new MouseEventHandler(this.OnMouseMove);
			OuterControl.MouseLeave += new EventHandler(this.OnMouseLeave);
			OuterControl.MouseEnter += new EventHandler(this.OnMouseEnter);
			OuterControl.MouseHover += new EventHandler(this.OnMouseHover);
			OuterControl.MouseWheel += new MouseEventHandler(this.OnMouseWheel);
			OuterControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			OuterControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
		}
		
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		protected void DetachFromControlEvents()
		{
			if ( OuterControl == null )
			{
				return;
			}
			OuterControl.Paint -= new PaintEventHandler(this.OnPaint);
			OuterControl.HandleDestroyed -= new EventHandler(this.OnDestroyed);
			OuterControl.Resize -= new EventHandler(this.OnResize);
			OuterControl.MouseDown -= new MouseEventHandler(this.OnMouseDown);
			OuterControl.MouseUp -= new MouseEventHandler(this.OnMouseUp);
			OuterControl.MouseMove -= new MouseEventHandler(this.OnMouseMove);
			OuterControl.MouseLeave -= new EventHandler(this.OnMouseLeave);
			OuterControl.MouseEnter -= new EventHandler(this.OnMouseEnter);
			OuterControl.MouseHover -= new EventHandler(this.OnMouseHover);
			OuterControl.MouseWheel -= new MouseEventHandler(this.OnMouseWheel);
			OuterControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			OuterControl.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
		}
		protected NGraphicsDeviceBase m_Device = null;
		public Size SurfaceDimensions;
		public Control OuterControl = null;
		public bool TransparentBackground = false;
	}
}
