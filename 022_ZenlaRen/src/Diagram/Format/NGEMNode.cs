using System.Drawing;
using ZenlaRen.Diagram;

namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// Per-node state used by the GEM force-directed layout.
	/// </summary>
	internal struct NGEMNode
	{
		public System.Drawing.PointF Location;
		public int Mass;
		public int Heat;
		public System.Drawing.PointF Imp;
		public int Dir;
		public int Mark;
	}
	/// <summary>
		/// Summary description for NForceDirectedLayoutRealization.
		/// </summary>
		public enum ForceDirectedLayoutRealization
		{
			Logarithmic,
			GEM,
			KamadaKawai,
			FR,
			Standard = GEM,
			FruchtermanReingold = FR
		}
}
