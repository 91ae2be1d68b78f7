/*
 * Builds one closed outline from an ellipse arc plus a vertical tail line at the right edge. Its
 * shadow is drawn through the base routine for paths that are not made only of straight lines.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NSequentialAccessStorage
    /// Summary description for NSequentialAccessStorage.
    /// </summary>
    internal class NSequentialAccessStorage : NAsymmetricShape
    {
        public NSequentialAccessStorage(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            arrPaths.Prepare(1);

            if (rect.Width == 0 || rect.Height == 0)
            {
                return;
            }

            float fYa = rect.Y + 0.85354996f * rect.Height;

            // The sweep is 270 degrees plus the bounds' diagonal angle, converted by
            // NSystem.Rad2Degree. A square gives an atan2 of 45 degrees, so the sweep is 315
            // degrees, starting at the bottom.
            float fAngle = 270 + ZenlaRen.Utility.NSystem.Rad2Degree( (float)System.Math.Atan2(rect.Height, rect.Width) );

            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];
            path.AddArc(rect, 90, fAngle);
            // The path joins the arc's end to (right, fYa) with a straight segment. Closing then
            // runs along the bottom, back to the arc's start at the bottom center.
            path.AddLine(rect.Right, fYa, rect.Right, rect.Bottom);
            path.CloseAllFigures();
        }

        
        /// <summary>
        /// new RenderPathShadow
        /// </summary>
		public override void RenderPathShadow(System.Drawing.Drawing2D.GraphicsPath path, ShapeOrientation nShapeOrientation, bool bInflatePath)
        {
            RenderPathShadowNoLinearPath(path, nShapeOrientation);
        }
    }
}
