/*
 * Holds the current 2D transform for SVG output as a GDI+ Matrix and writes it as an SVG transform
 * attribute. Rotate, translate, scale, reset and pop change the matrix and clear m_bStyleApplied.
 * That flag tells the style collection to reopen this style's tag with the new transform.
 * PushMatrix and PopMatrix save and restore copies on a list used as a stack. Dispose frees the
 * current matrix and every saved copy.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class  NActiveTransformStyleSVG : NActiveStyleBaseSVG, IDisposable
	{
		internal Matrix m_CurrentMatrix;	// matrix
		internal ArrayList m_MatrixStack;

		public  NActiveTransformStyleSVG(NGraphicsDeviceGDI device):base(device)
		{
			m_CurrentMatrix = new Matrix();
			m_MatrixStack = new ArrayList();
		}
		public void  Dispose()
		{
			m_CurrentMatrix.Dispose();
			DisposeMatrixStack();
		}
		public void RotateTransform(float fAngle)
		{
			// Prepend makes the new operation act on incoming coordinates before the existing
			// transform, so each later call works inside the frame set by earlier ones.
			m_CurrentMatrix.Rotate(fAngle, MatrixOrder.Prepend);
			m_bStyleApplied = false;
		}
		public void TranslateTransform(float dx, float dy)
		{
			m_CurrentMatrix.Translate(dx, dy, MatrixOrder.Prepend);
			m_bStyleApplied = false;
		}
		public void ScaleTransform(float sx, float sy)
		{
			m_CurrentMatrix.Scale(sx, sy, MatrixOrder.Prepend);
			m_bStyleApplied = false;
		}
		public override void UpdateAttributes()
		{
			string  sMatrix = "matrix(";
			// Elements come in the order m11 m12 m21 m22 dx dy, which is the order SVG matrix()
			// expects. ToString uses the invariant culture, so values always carry a point as
			// the decimal separator that SVG expects.
			foreach(float  element in m_CurrentMatrix.Elements)
			{
				// Example: a pure translation by (5, 7) gives matrix(1 0 0 1 5 7 ).
				sMatrix += element.ToString(System.Globalization.CultureInfo.InvariantCulture);
				sMatrix += " ";
			}
			sMatrix += ")";
			m_Attributes["transform"] = sMatrix;
		}
		internal  void  ResetTransform()
		{
			// When the matrix is already identity the applied flag stays set, so no tag is
			// reopened needlessly.
			if(m_CurrentMatrix.IsIdentity)
				return;
			m_CurrentMatrix.Reset();
			m_bStyleApplied = false;
		}		
		internal void PushMatrix()
		{
			// A clone is stored so that later changes to the current matrix leave the saved copy
			// unchanged.
			m_MatrixStack.Add(m_CurrentMatrix.Clone());
		}
		internal void PopMatrix()
		{
			// Needs a matching earlier PushMatrix. The saved matrix replaces the disposed current
			// one and is removed from the stack, so this object now owns it.
			int nIndex = m_MatrixStack.Count - 1;
			m_CurrentMatrix.Dispose();
			m_CurrentMatrix = (Matrix)m_MatrixStack[nIndex];
			m_MatrixStack.RemoveAt(nIndex);
			m_bStyleApplied = false;
		}
		private void  DisposeMatrixStack()
		{
			for(int i=0; i < m_MatrixStack.Count; i++)
				((Matrix)m_MatrixStack[i]).Dispose();
		}
	}
}
