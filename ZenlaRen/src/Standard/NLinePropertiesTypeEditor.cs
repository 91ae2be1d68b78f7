/*
 * Lets NLineProperties values be edited at design time: it paints a sample line in the value's
 * cell and opens NLinePropertiesDialog modally to change it.
 */
using System;
using System.Drawing;
using System.Drawing.Design;

using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	internal class NLinePropertiesTypeEditor : UITypeEditor
	{
		public NLinePropertiesTypeEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
		{
			// Any other value, including null, falls back to the base painting.
			NLineProperties lp = e.Value as NLineProperties;
			if (lp == null)
			{
				base.PaintValue(e);
				return;
			}

			e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			NLinePreviewDrawer drawer = new NLinePreviewDrawer();

			drawer.m_cLineColor = lp.Color;
			drawer.m_nLineFactor = lp.Factor;
			drawer.m_nLinePattern = (int)lp.Pattern;
			drawer.m_nLineWidth = lp.Width;

			// A horizontal line through the vertical middle, inset one pixel at each end; bounds
			// at (0,0) sized 20x13 give (1,6) to (19,6).
			Point ptFrom = new Point(e.Bounds.Left+1,e.Bounds.Top + e.Bounds.Height/2);
			Point ptTo = new Point(e.Bounds.Right-1,e.Bounds.Top + e.Bounds.Height/2);
			drawer.DrawLine(e.Graphics,ptFrom,ptTo);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
		{
			// A value of any other type makes this cast throw.
			NLineProperties lp = (NLineProperties) inObj;
			NLinePropertiesDialog Dlg = new NLinePropertiesDialog();
			Dlg.LineProperties = lp;
			Dlg.StartPosition = FormStartPosition.CenterParent;
			// On Cancel the original object comes back unchanged; otherwise the dialog's clone is
			// returned as a new value.
			if (Dlg.ShowDialog() == DialogResult.Cancel)
				return inObj; //no changes
			return Dlg.LineProperties;
		}
	}
}
