/*
 * Base class for active brushes. It holds the current GDI+ brush, the size of its source image and
 * whether it owns that brush. SetBrush replaces the brush and disposes the previous one only when
 * this object owned it. The wrap mode and transform helpers downcast to texture, linear gradient
 * or path gradient brushes, because the Brush base type has neither. For any other type, such as
 * SolidBrush, they do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Graphics2D {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NActiveBrushBase : System.IDisposable{
		public Brush	m_Brush;
		/// <summary>
		/// Source image size; subclasses divide by it to compute transform scales.
		/// </summary>
		public SizeF	m_Size;
		/// <summary>
		/// True whenever SetBrush was given a non-null brush.
		/// </summary>
		public bool		m_bValid;
		protected	NGraphicsDeviceGDI m_Device;
		/// <summary>
		/// Ownership flag: true only when the current brush must be disposed by this object.
		/// </summary>
		protected bool m_bNeedDispose;

		public NActiveBrushBase(NGraphicsDeviceGDI device){
			m_Brush		=	null;
			m_Device	= device;
		}

		public virtual void Dispose()
		{
			// The brush reference is cleared whether or not it was owned, so a second Dispose call
			// disposes nothing.
			if (m_bNeedDispose && m_Brush != null) {
				m_Brush.Dispose();
			}
			m_Brush		=	null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetBrush(Brush brush,SizeF size,bool bNeedDispose){
			if(m_bNeedDispose && m_Brush!=null){
				m_Brush.Dispose();
			}
			m_Brush	=	brush;
			m_Size	=	size;
			m_bNeedDispose	=	bNeedDispose;

			m_bValid	=	(m_Brush != null);
		}
		/// <summary>
		/// Wrap mode can only be set on the three brush types that expose it; any other brush keeps
		/// its own behavior.
		/// </summary>
		protected void SetWrapMode(WrapMode wrapMode){
			if(m_Brush is TextureBrush)
				((TextureBrush)m_Brush).WrapMode	=	wrapMode;
			else if(m_Brush is LinearGradientBrush)
				((LinearGradientBrush)m_Brush).WrapMode	=	wrapMode;
			else if(m_Brush is PathGradientBrush)
				((PathGradientBrush)m_Brush).WrapMode	=	wrapMode;
		}

		protected void ResetTransform(){
			if(m_Brush is TextureBrush)
				((TextureBrush)m_Brush).ResetTransform();
			else if(m_Brush is LinearGradientBrush)
				((LinearGradientBrush)m_Brush).ResetTransform();
			else if(m_Brush is PathGradientBrush)
				((PathGradientBrush)m_Brush).ResetTransform();
		}

		protected void RotateTransform(float fAngle,MatrixOrder matrixOrder){
			if(m_Brush is TextureBrush)
				((TextureBrush)m_Brush).RotateTransform(fAngle,matrixOrder);
			else if(m_Brush is LinearGradientBrush)
				((LinearGradientBrush)m_Brush).RotateTransform(fAngle,matrixOrder);
			else if(m_Brush is PathGradientBrush)
				((PathGradientBrush)m_Brush).RotateTransform(fAngle,matrixOrder);
		}

		protected void ScaleTransform(float fScaleX,float fScaleY,MatrixOrder matrixOrder){
			if(m_Brush is TextureBrush)
				((TextureBrush)m_Brush).ScaleTransform(fScaleX,fScaleY,matrixOrder);
			else if(m_Brush is LinearGradientBrush)
				((LinearGradientBrush)m_Brush).ScaleTransform(fScaleX,fScaleY,matrixOrder);
			else if(m_Brush is PathGradientBrush)
				((PathGradientBrush)m_Brush).ScaleTransform(fScaleX,fScaleY,matrixOrder);
		}
		protected void TranslateTransform(float fX,float fY,MatrixOrder matrixOrder){
			if(m_Brush is TextureBrush)
				((TextureBrush)m_Brush).TranslateTransform(fX,fY,matrixOrder);
			else if(m_Brush is LinearGradientBrush)
				((LinearGradientBrush)m_Brush).TranslateTransform(fX,fY,matrixOrder);
			else if(m_Brush is PathGradientBrush)
				((PathGradientBrush)m_Brush).TranslateTransform(fX,fY,matrixOrder);
		}
	}
}
