/*
 * Hand-written calculator with three fixed figures bound to the first three rows of the document's
 * Figure table, laid out like the class that FigureCompiler generates.
 */
using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.Calculation;

namespace Melleren.Calculation.Standard
{
    public class CalcTemplate: CalculatorBase
    {
        public CalcTemplate(PlantDocument doc) : base(doc)
        {
        }

        protected override void AddFigures()
        {
            // Rows are taken by position, so the table needs at least three rows or the indexer
            // throws. A row that isn't a FigureRow becomes null through the as cast.
            figures.Add("ZL_CSB", new FigureListItem(doc.Figure.Rows[0] as PlantDocumentData.FigureRow, CalcFigure_1));
            figures.Add("ZL_N", new FigureListItem(doc.Figure.Rows[1] as PlantDocumentData.FigureRow, CalcFigure_2));
            figures.Add("ZL_P", new FigureListItem(doc.Figure.Rows[2] as PlantDocumentData.FigureRow, CalcFigure_3));
        }

        public double CalcFigure_1()
        {
            // ZL_N is registered with CalcFigure_2, which returns 1, so this gives 2 when
            // GetFigure returns that figure's value.
            return GetFigure("ZL_N") * 2;
        }

        public double CalcFigure_2()
        {
            return 1;
        }

        public double CalcFigure_3()
        {
            return 2;
        }

    }

}
