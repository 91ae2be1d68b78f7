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
			// Inside one value the order of the names matters: they stand sorted by value, and
			// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
			Logarithmic,
			Standard = GEM,
			GEM = 1,
			KamadaKawai,
			FR,
			FruchtermanReingold = FR
		}
}
