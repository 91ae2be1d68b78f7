/*
 * Pairs a figure row with the delegate that computes it, plus a calculated flag and a value that
 * starts as NaN.
 */
using Melleren.Common;

namespace Melleren.Calculation.Standard
{
    public class FigureListItem
    {
        public bool IsCalculated;
        public double Value = double.NaN;
        public PlantDocumentData.FigureRow FigureRow;
        public CalculateFigureMethod Calculate;

        public FigureListItem(PlantDocumentData.FigureRow figureRow, CalculateFigureMethod function)
        {
            this.FigureRow = figureRow;
            this.Calculate = function;
        }
    }

}
