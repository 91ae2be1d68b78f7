/*
 * Sorts NNode objects top to bottom by the Y of their GetBounds rectangle, and breaks ties left to
 * right by X. Nodes with equal Y and X compare as equal.
 */
namespace ZenlaRen.Comparers
{
    using ZenlaRen.Diagram;
    using System.Collections;

    /// <summary>
    /// NComparerShapesYPosition
    /// 
    /// Summary description for NComparerShapesYPosition.
    /// </summary>
    internal class NComparerShapesYPosition : IComparer
    {
        public int Compare(object x, object y)
        {
            System.Drawing.RectangleF rcNodeX = ((NNode)x).GetBounds();
            System.Drawing.RectangleF rcNodeY = ((NNode)y).GetBounds();

            float fyX = rcNodeX.Y;
            float fyY = rcNodeY.Y;

            // Bounds at (40, 10) and (5, 10) tie on Y, so X decides and the second node sorts
            // first.
            if (fyX > fyY)
            {
                return 1;
            }
            else if (fyX < fyY)
            {
                return -1;
            }
            else if (fyX == fyY)
            {
                // if equal, smaller position first
                if (rcNodeX.X < rcNodeY.X)
                {
                    return -1;
                }
                else
                {
                    return rcNodeX.X > rcNodeY.X ? 1 : 0;
                }
            }

            // Reached only when a Y is NaN, because every comparison with NaN is false. Such pairs
            // count as equal.
            return 0;
        }
    }
}
