/*
 * Extends the base shape so that the path-array fill and the path shadow use the stored
 * m_Orientation instead of the fixed 0-degree orientation. That orientation sets the paint angle
 * and, for 90 and 270, inverted scaling.
 */
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NRotatableShape : NShapeBase
	{
		public NRotatableShape( NGraphicsDeviceGDI device ) : base( device )
		{}

		public override void Render( NPathArray arrPaths )
		{
			RenderPathFilling( arrPaths[0], m_Orientation );
			RenderPathsLines( arrPaths );
		}

		public override void RenderShadow( NPathArray arrPaths )
		{
			RenderPathShadow( arrPaths[0], m_Orientation, true );
		}

		public override void GetTransformedPaths( NPathArray arrPaths )
		{
			GeneratePaths( arrPaths, m_Rect );
		}

		#region Fields

		/// <summary>
		/// Passed to RenderPathFilling and RenderPathShadow, where InitRenderInfo turns it into an
		/// angle.
		/// </summary>
		public ShapeOrientation m_Orientation;

		#endregion
	}
}
