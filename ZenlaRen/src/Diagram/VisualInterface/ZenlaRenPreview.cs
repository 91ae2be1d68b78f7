/*
 * Shows a read-only preview of a single shape node or line link inside a panel that hosts a
 * diagram panel. Each Start method records the mode and calls InitPreview, which resets the
 * embedded document and sizes it as a white page about 100 pixels square. The Start method then
 * adds a new object and copies the source object's fields onto it. The constructor and InitPreview
 * both turn off selection, context menus, keyboard and text editing, and InitPreview does so again
 * after its Reset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.VisualInterface
{
	internal class ZenlaRenPreview : Panel
	{
		NShapeNode m_PreviewShape;
		NLineLink m_PreviewLink;
		internal ZenlaRenPanel m_DiagramPanel;
		internal NWinFormDocument m_Document;
		internal DiagramPreviewMode m_Mode;

		public ZenlaRenPreview()
		{
			m_DiagramPanel = new ZenlaRenPanel();
			m_DiagramPanel.Dock = DockStyle.Fill;
			Controls.Add(m_DiagramPanel);

			m_Document = m_DiagramPanel.DocumentManager.WinFormDocument;
			m_Document.m_View.ViewStyle = ViewStyle.Page;
			m_Document.m_Page.FitStrategy = FitStrategy.Stretch;
			m_Document.m_Page.PageMode = PageMode.StretchToWindow;
			m_Document.m_Selection.Enable = false;
			NWinFormInteractivity i = m_Document.Interactivity;
			i.EnableContextMenues = false;
			i.EnableKeyboard = false;
			i.EnableTextEditing = false;
			i.ActiveOperation = InteractivityOperation.None;
		}
		
		public DiagramPreviewMode Mode
		{
			get
			{
				return m_Mode;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		public NShapeNode StartShapePreview(NShapeNode source)
		{
			m_Mode = DiagramPreviewMode.ShapeNode;
			InitPreview(source);

			// The larger side of the source is divided by the larger side of the document, which
			// keeps the aspect ratio. For example, a 200x100 source in a 100x100 document gives a
			// factor of 2, so the preview is 100x50, centred at (0,25).
			float previewscaling = Math.Max(source.Bounds.Width, source.Bounds.Height) / Math.Max(m_Document.Bounds.Width, m_Document.Bounds.Height);
			float w = source.Bounds.Width / previewscaling;
			float h = source.Bounds.Height / previewscaling;
			RectangleF preview_r = new RectangleF(m_Document.Bounds.Width / 2 - w / 2, m_Document.Bounds.Height / 2 - h / 2, w, h);
			// The shape is added with the source style at the scaled rectangle before the copy,
			// and RegeneratePaths runs after it.
			m_PreviewShape = m_Document.Nodes.AddShape(source.Style, preview_r);
			
			NReflectorReplicator rep = new NReflectorReplicator(); 
			rep.CopyContextFields = false;
			rep.CopyFields(source, m_PreviewShape);
			m_PreviewShape.RegeneratePaths();
	
			return m_PreviewShape;	
		}

		public NLineLink StartLinkPreview(NLineLink source)
		{
			m_Mode = DiagramPreviewMode.LineLink;
			InitPreview(source);

			RectangleF r = m_Document.Bounds;
			// The link runs from the quarter point to the three-quarter point of the document
			// bounds; with 0,0,100,100 bounds that is (25,25) to (75,75).
			m_PreviewLink = m_Document.Links.AddLine(LineLinkStyle.Bezier, new PointF(r.Left + r.Width / 4, r.Top + r.Height / 4), new PointF(r.Left + r.Width * 3 / 4, r.Top + r.Height * 3 / 4));

			NReflectorReplicator rep = new NReflectorReplicator(); 
			rep.CopyContextFields = false;
			rep.CopyFields(source, m_PreviewLink);
			rep.CopyFields(source.GetFromConnector(), m_PreviewLink.GetFromConnector());
			rep.CopyFields(source.GetToConnector(), m_PreviewLink.GetToConnector());
			// Reroute runs while the style is Bezier, and afterwards the copied source style is
			// put back.
			m_PreviewLink.Style = LineLinkStyle.Bezier;
			m_PreviewLink.Reroute();
			m_PreviewLink.Style = source.Style;

			return m_PreviewLink;
		}

		/// <summary>
		/// Must run before the preview object is added, because Reset clears the document.
		/// </summary>
		internal void InitPreview(NVisualObject obj)
		{
			m_DiagramPanel.DocumentManager.Settings.MeasurementUnit = obj.m_Document.m_MeasurementUnit;
			NMeasureUnitConverter mc = m_DiagramPanel.DocumentManager.m_UnitConverter;

			m_Document.Reset();
			m_Document.m_View.ViewStyle = ViewStyle.Page;
			m_Document.m_Page.FitStrategy = FitStrategy.Stretch;
			m_Document.m_Page.PageMode = PageMode.StretchToWindow;
			
			// Five-pixel margins are converted into the document's unit, separately for the X and
			// Y axes.
			float v = mc.ConvertX(MeasurementUnit.Pixel, m_Document.m_MeasurementUnit, 5);
			m_Document.m_Page.LeftMargin = v;
			m_Document.m_Page.RightMargin = v;
			
			v = mc.ConvertY(MeasurementUnit.Pixel, m_Document.m_MeasurementUnit, 5);
			m_Document.m_Page.TopMargin = v;
			m_Document.m_Page.BottomMargin = v;

			m_Document.MinSize = new SizeF(0, 0);

			float w = mc.ConvertX(MeasurementUnit.Pixel, m_Document.m_MeasurementUnit, 100);
			float h = mc.ConvertY(MeasurementUnit.Pixel, m_Document.m_MeasurementUnit, 100);
			// MinSize is cleared just before this line, and then Bounds is set to 100x100 pixels
			// converted into the document's unit.
			m_Document.Bounds = new RectangleF(0, 0, w, h);
			m_Document.m_Background.FillEffect.SetSolidColor(Color.White);

			m_Document.m_View.UpdateTransformations();
			
			m_Document.m_Selection.Enable = false;
			NWinFormInteractivity i = m_Document.Interactivity;
			i.EnableContextMenues = false;
			i.EnableKeyboard = false;
			i.EnableTextEditing = false;
			i.ActiveOperation = InteractivityOperation.None;
		}
	}
}
