/*
 * Builds the outline paths of a shape that is not rotationally symmetric and turns them to one of
 * four right-angle orientations. GetTransformedPaths gets the center and size from PreTransform.
 * It then lets the subclass's GeneratePaths fill the path array inside a centered rectangle, and
 * moves every resulting path with a single translate-and-rotate matrix.
 */
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
   /// <summary>
   /// practical base class for shapes which are not rotational symmetric
   /// /// 
   /// see also: NSimpleShape, NRectangle, NEllipse, NIsocelesTriangle, 
   ///           NRightTriangle, NRotatableShape, NPentagon, NHexagon, 
   ///           NOctagon, NCross, NDiagonalCross
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   // ReSharper disable once InconsistentNaming
   public class NAsymmetricShape : NRotatableShape
   {
      public NAsymmetricShape(NGraphicsDeviceGDI device)
         : base(device)
      { }

      public override void GetTransformedPaths(NPathArray arrPaths)
      {
         NShapeRenderInfo info = new NShapeRenderInfo();
         PreTransform(ref info);

         var m = new Matrix();
         // The translation is set before the rotation is appended. With the default prepend order,
         // each point is therefore rotated about the origin first and then moved to the center
         // taken from PreTransform.
         m.Translate(info.centerX, info.centerY);

         switch (m_Orientation)
         {
            case ShapeOrientation.Deg0:
               GeneratePaths(arrPaths, info.GetCenteredRect());
               break;
            // The quarter turns generate into GetCenteredRectTransposed and the half turn into the
            // plain centered rectangle, so the rectangle handed to GeneratePaths depends on the
            // orientation.
            case ShapeOrientation.Deg90:
               GeneratePaths(arrPaths, info.GetCenteredRectTransposed());
               m.Rotate(90);
               break;
            case ShapeOrientation.Deg180:
               GeneratePaths(arrPaths, info.GetCenteredRect());
               m.Rotate(180);
               break;
            case ShapeOrientation.Deg270:
               GeneratePaths(arrPaths, info.GetCenteredRectTransposed());
               m.Rotate(270);
               break;
         }

         // The same matrix is applied to every path in the array, so all paths of the shape keep
         // their relative positions.
         foreach (GraphicsPath path in arrPaths)
            path.Transform(m);

         m.Dispose();
      }

   }

}
