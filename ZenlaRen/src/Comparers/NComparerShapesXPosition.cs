/*
 * Sorts NNode objects left to right by the X of their GetBounds rectangle, and breaks ties top to
 * bottom by Y. Nodes with equal X and Y compare as equal.
 */
namespace ZenlaRen.Comparers
{
    using ZenlaRen.Diagram;
    using System.Collections;

    /// <summary>
    /// NComparerShapesXPosition
    /// 
    /// Summary description for NComparerShapesXPosition.
    /// </summary>
    internal class NComparerShapesXPosition : IComparer
    {
        public int Compare(object x, object y)
        {
            System.Drawing.RectangleF rcNodeX = ((NNode)x).GetBounds();
            System.Drawing.RectangleF rcNodeY = ((NNode)y).GetBounds();

            float fxX = rcNodeX.X;
            float fxY = rcNodeY.X;

            // Bounds at (10, 40) and (10, 5) tie on X, so Y decides and the second node sorts
            // first.
            if (fxX > fxY)
            {
                return 1;
            }
            else if (fxX < fxY)
            {
                return -1;
            }
            else if (fxX == fxY)
            {
                // if equal, smaller position first
                if (rcNodeX.Y < rcNodeY.Y)
                {
                    return -1;
                }
                else
                {
                    return rcNodeX.Y > rcNodeY.Y ? 1 : 0;
                }
            }

            // Reached only when an X is NaN, because every comparison with NaN is false. Such
            // pairs count as equal.
            return 0;
        }
    }
}
