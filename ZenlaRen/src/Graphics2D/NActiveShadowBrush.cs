/*
 * Prepares the shadow of a filled shape. SetShadow first restores any saved graphics state. It
 * then clears the shadow for a null or None shadow, or installs an owned solid brush in the shadow
 * color and configures the blur filter from the shadow. Calibrate needs a shadow set this way: it
 * builds a path gradient brush from the shape's path, swapping width and height when InvertScaling
 * is set. IsValid reports whether a shadow is active.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NActiveShadowBrush:NActiveBrushBase {
		
		public NShadowBase				m_Shadow;
		public NBlurFilter				m_BlurFilter;
		public PathGradientBrush		m_PathBrush;
		GraphicsState					m_GraphicsState;
		
		public NActiveShadowBrush(NGraphicsDeviceGDI device):base(device){
			m_BlurFilter		=	new NBlurFilter(BlurType.None,new Size(0,0),true,true,true,true,true);
		}

		public override void Dispose()
		{
			if(m_PathBrush!=null){
				m_PathBrush.Dispose();
				m_PathBrush			=	null;
			}
			base.Dispose();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsValid(){
			return	m_Shadow!=null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void DeactivateShadow(){
			if(m_GraphicsState != null)
				m_Device.m_Graphics.Restore(m_GraphicsState);
		}

		internal void SetShadow(NShadowBase shadow){
			if(m_GraphicsState != null)
				m_Device.m_Graphics.Restore(m_GraphicsState);
			if(shadow==null || shadow.m_nType == ShadowType.None){
				m_Shadow			=	null;
				m_GraphicsState		=	null;
				return;
			}else{
				m_Shadow			=	shadow;
				// Passing true gives ownership to the base class, so the next SetBrush or Dispose
				// releases this brush.
				SetBrush(new SolidBrush(m_Shadow.m_Color),new Size(0,0),true);
				m_BlurFilter.InitFromShadow(m_Shadow);
			}
		}
		internal void Calibrate(GraphicsPath path,NShapeRenderInfo ri,ref NPaintInfo pi){
			// The previous path brush is released before the new one built for this shape replaces
			// it.
			if(m_PathBrush!=null)
				m_PathBrush.Dispose();
			
			SizeF		ssSize		=	pi.InvertScaling ? new SizeF(ri.h,ri.w) : new SizeF(ri.w,ri.h);
			m_PathBrush				=	m_Shadow.GetLinearPathBrush(path,ssSize);

			if(pi.InvertScaling){
				ri.SwitchWidhtAndHeight();
			}
			
			// Tile wrap makes the gradient repeat rather than stop at the path brush bounds.
			m_PathBrush.WrapMode	=	WrapMode.Tile;
			
		}
	}
}
