/*
 * Sets up the pen that draws the shadow of a line or outline. CreatePen needs m_Shadow to be set.
 * It creates the pen once and decides whether a gradient is needed: not for the
 * drop-shadow-without-outline type or an empty shadow area. Calibrate runs for each segment. It
 * widens the pen by the shadow area's width. When a gradient is needed, it lays a
 * transparent-to-shadow-color gradient across the segment's direction. It also copies the dash
 * settings of the line properties.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D {
	/// <summary>
	/// this class is responsible for shadow render of lines and outlines
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NActiveShadowPen:NActivePenBase {
		internal bool							m_bNeedGradientBrush;
		
		internal NShadowBase					m_Shadow;
		internal LinearGradientBrush			m_Brush;
		
		public Pen								m_Pen;
		/// <summary>
		/// The gradient is built 20 units wide and later scaled to the pen's total width.
		/// </summary>
		const float								m_fBrushWidth		=	20;
		public NActiveShadowPen(NGraphicsDeviceGDI device):base(device){}
		public override void Dispose() {
			base.Dispose ();
			if(m_Pen!=null){
				m_Pen.Dispose();
				m_Pen		=	null;
			}
			if(m_Brush!=null){
				m_Brush.Dispose();
				m_Brush	=	null;
			}
			GC.SuppressFinalize(this);
		}
		internal void CreatePen(){
			if(m_Pen==null){
				m_Pen			=	new Pen(m_Shadow.m_Color);
			}
			// No gradient is needed, so any existing gradient brush is released.
			if(m_Shadow.m_nType == ShadowType.Drop_shadow_no_outline || m_Shadow.m_ShadowArea.IsEmpty){
				m_bNeedGradientBrush	=	false;
				if(m_Brush!=null){
					m_Brush.Dispose();
					m_Brush		=	null;
				}
			}else{
				m_bNeedGradientBrush	=	true;
				// A brush left from earlier gets the blend for the current shadow type; a new
				// brush is blended when Calibrate creates it.
				if(m_Brush!=null)
					SetShadowGradientFunction();
			}
		}
		internal void Calibrate(PointF p1,PointF p2,NLinePropertiesBase lp){
			float		fWidth			=	lp.m_nWidth;
			float		fExWidth		=	m_Shadow.m_ShadowArea.Width;
			float		fTotalWidth		=	fWidth+fExWidth;
			// The gradient is applied only when the combined width exceeds one unit; thinner
			// shadows use a plain color.
			if(m_bNeedGradientBrush && fTotalWidth>1){
				if(m_Brush==null){
					m_Brush	=	new LinearGradientBrush(
									new RectangleF(-m_fBrushWidth/2,-1,m_fBrushWidth,2),
									Color.FromArgb(0,m_Shadow.m_Color),
									m_Shadow.m_Color,
									LinearGradientMode.Horizontal);
					SetShadowGradientFunction();
				}else{
					// LinearColors[1] is the opaque end; the colors are reset only when the shadow
					// color changed.
					if(m_Brush.LinearColors[1]!=m_Shadow.m_Color)
						m_Brush.LinearColors	=	new Color[]{
														Color.FromArgb(0,m_Shadow.m_Color),
														m_Shadow.m_Color};
				}


				// Subtracting 90 degrees turns the gradient axis perpendicular to the segment.
				// fMoveTo is p1 projected on that axis. Example: a horizontal segment at y=5 gives
				// -90 degrees and fMoveTo = 5*sin(-90°) = -5.
				float		fRotateRad		=	(float)Math.Atan2((p2.Y-p1.Y),(p2.X-p1.X))-(float)Math.PI/2;
				float		fMoveTo			=	p1.X*(float)Math.Cos(fRotateRad) + p1.Y*(float)Math.Sin(fRotateRad);

				// These calls use the default prepend order, so a point is scaled first, then
				// shifted by fMoveTo, then rotated. The 20-unit gradient therefore becomes
				// fTotalWidth wide and centered on the line.
				m_Brush.ResetTransform();
				m_Brush.RotateTransform(NSystem.Rad2Degree(fRotateRad));
				m_Brush.TranslateTransform(fMoveTo,0);
				m_Brush.ScaleTransform(fTotalWidth/m_fBrushWidth,1);
				
				m_Pen.Brush				=	m_Brush;
			}else{
				m_Pen.Color				=	m_Shadow.m_Color;
			}
			m_Pen.Width					=	fTotalWidth;
			DashStyle	dashStyle		=	NLinePropertiesBase.DashStyleFromPattern((LinePattern)lp.m_nPattern);
			if(lp.m_nFactor==1 && dashStyle != DashStyle.Custom){
				m_Pen.DashStyle			=	dashStyle;
			}else{
				m_Pen.DashStyle			=	DashStyle.Custom;
				// The custom dash pattern uses the total width truncated to an integer.
				m_Pen.DashPattern		=	NLinePropertiesBase.CreateCustomLinePattern((int)fTotalWidth,lp.m_nFactor,lp.m_nPattern);
			}
		}

		/// <summary>
		/// A triangular blend with focus 0.5 peaks at the middle of the width at the given fraction
		/// of the shadow color. Other shadow types keep the plain two-color gradient.
		/// </summary>
		private void SetShadowGradientFunction(){
			switch(m_Shadow.m_nType){
				case ShadowType.Drop_shadow_inverted_triangular_outline:
					m_Brush.SetBlendTriangularShape(0.5f,0.8f);
					break;
				case ShadowType.Drop_shadow_shrink_triangular_outline:
					m_Brush.SetBlendTriangularShape(0.5f,0.6f);
					break;
				case ShadowType.Drop_shadow_expand_triangular_outline:
					m_Brush.SetBlendTriangularShape(0.5f,0.4f);
					break;
			}
		}
	}
}
