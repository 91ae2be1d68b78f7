/*
 * Builds a bitmap diagram of a plant balance: a central rectangle labelled with BalanceText, one
 * line running from the left edge into it, and three lines leaving it to the right, top and
 * bottom. The four BalanceArrow objects are created once, and callers reach them through the
 * getters to read or fill in direction, text and value.
 */
using System.Drawing;

using ZenlaRen.Diagram;

namespace Melleren.Reports
{
	/// <summary>
	/// Generates a Bitmap showing a plant balance.
	/// </summary>
	internal class BalanceImageBuilder : DiagramImageBuilder
	{
		internal enum ArrowDirection {Input, Output};  
		/// <summary>
		/// Mutable holder for one arrow's direction, label and value; the getters hand out these
		/// same instances, so callers change them in place.
		/// </summary>
		internal class BalanceArrow
		{
			internal ArrowDirection Direction;
			internal string Text;
			internal float Value;
			internal BalanceArrow(ArrowDirection direction, string text, float value)
			{
				this.Direction = direction;
				this.Text = text;
				this.Value = value;
			}
		}

		private BalanceArrow m_TopArrow;
		private BalanceArrow m_RightArrow;
		private BalanceArrow m_UpArrow;
		private BalanceArrow m_LeftArrow;
		private string m_sBalanceText;
		internal BalanceImageBuilder()
		{
			// Each arrow starts with an empty label and NaN as its value; only the left arrow is
			// an input.
			m_TopArrow   = new BalanceArrow(ArrowDirection.Output, "", float.NaN); 
			m_RightArrow = new BalanceArrow(ArrowDirection.Output, "", float.NaN); 
			m_UpArrow    = new BalanceArrow(ArrowDirection.Output, "", float.NaN); 
			m_LeftArrow  = new BalanceArrow(ArrowDirection.Input,  "", float.NaN); 
			m_sBalanceText = string.Empty;
		}

		internal BalanceArrow TopArrow {get {return m_TopArrow;}}
		internal BalanceArrow RightArrow {get {return m_RightArrow;}}
		internal BalanceArrow UpArrow {get {return m_UpArrow;}}
		internal BalanceArrow LeftArrow {get {return m_LeftArrow;}}

		internal string BalanceText 
		{
			get {return m_sBalanceText;}
			set {m_sBalanceText = value;}
		}

		internal Bitmap BuildImage()
		{
			// The drawing area is 150 by 60 units, and every coordinate below is in that space.
			NDocument ndoc = CreateDocument(150f, 60f);

			// The Central box
			NShapeNode shapePlant = ndoc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(55f, 20f, 45f, 20f));
			// The box spans x 55 to 100 and y 20 to 40, so its centre (77.5, 30) is where the
			// lines below line up: y 30 for the horizontal ones, x 77.5 for the vertical ones.
			shapePlant.BoxText = m_sBalanceText;

			// Horizontal arrow (left --> right)
			ndoc.Links.AddLine(null, shapePlant, new PointF(10f,30f), PointF.Empty);
			ndoc.Links.AddLine(shapePlant, null, PointF.Empty, new PointF(140f, 30f));

			// Vertical arrows (up and down)
			ndoc.Links.AddLine(shapePlant, null, PointF.Empty, new PointF(77.5f, 5f));
			ndoc.Links.AddLine(shapePlant, null, PointF.Empty, new PointF(77.5f, 55f));

			return CreateExporter(ndoc).RenderToBitmap();
		}
	}
}
