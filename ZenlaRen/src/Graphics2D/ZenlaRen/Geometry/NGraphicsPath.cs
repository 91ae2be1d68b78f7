using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Geometry {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NGraphicsPath {
		public NGraphicsPath() {
		}
		/// <summary>
		/// By default GraphicsPath.GetBouds  
		/// return with non optimal rectangle if path contains anmont bazier points
		/// so i create this method wich return realy exact bounds of GraphisPath
		/// </summary>
		public static RectangleF GetExactBounds(GraphicsPath path) {
			// An empty path gives an empty rectangle at the origin instead of reading a first
			// point that does not exist.
			if (path.PointCount == 0) {
				return new RectangleF();
			}

			// Flatten changes the path it is called on, so it runs on a clone to leave the
			// caller's path untouched.
			GraphicsPath pathEx = (GraphicsPath) path.Clone();
			pathEx.Flatten();
			
			float fx, fy, fxMin, fxMax, fyMin, fyMax;
			// Flattening turns each curve into line segments, so the min and max of the points
			// come close to the curve's real extent and not its control points.
			fxMin = fxMax = pathEx.PathPoints[0].X;
			fyMin = fyMax = pathEx.PathPoints[0].Y;
			
			for (int i = 1; i < pathEx.PointCount; i++) {
				fx = pathEx.PathPoints[i].X;
				fy = pathEx.PathPoints[i].Y;

				if (fx < fxMin) {
					fxMin = fx;
				} else if (fx > fxMax) {
					fxMax = fx;
				}

				if (fy < fyMin) {
					fyMin = fy;
				} else if (fy > fyMax) {
					fyMax = fy;
				}
			}

			return new RectangleF(fxMin, fyMin, fxMax - fxMin, fyMax - fyMin);
		}
	}
}
