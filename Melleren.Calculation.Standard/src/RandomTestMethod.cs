/*
 * Test calculation method that sets every FigureValue row's CalcValue to a random integer and
 * reports success, without compiling anything.
 */
using System;
using System.Collections.Generic;
using Melleren.Common;
using Melleren.Facade.Calculation;
using Melleren.Facade;
using System.Diagnostics;

namespace Melleren.Calculation.Standard
{
    public class RandomTestMethod : ICalculate
    {
        private TraceLevel _traceLevel = TraceLevel.Info;

        public event ProgressEventHandler Progress;

        public string Name
        {
            get { return "Testmethode (Zufallszahlen)"; }
        }

        public string Description
        {
            get { return "Für Testzwecke werden in dieser Methode Zufallszahlen zur Berechnung der Systemvariablen verwendet!"; }
        }

        public bool Enabled
        {
            get { return true; }
        }

        public TraceLevel LogLevel
        {
            get { return _traceLevel; }
            set { _traceLevel = value; }
        }


        /// <summary>
        /// Unlike the version in CompileMethod, this one ignores a subscriber's Cancel, and
        /// Calculate never calls it.
        /// </summary>
        private void FireProgressEvent(string message, float progress)
        {
            if (Progress != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(message, progress);

                Progress(this, args);
            }
        }

        /// <summary>
        /// Ignores recompile and figureKeys and changes every row. Random.Next(0, 1000) excludes
        /// the upper bound, so values run from 0 to 999. A new Random is created on each call.
        /// </summary>
        public CalculationResult Calculate(PlantDocument doc, bool recompile, List<string> figureKeys = null)
        {
            CalculationResult result = new CalculationResult();

            Random rand = new Random();

            foreach (PlantDocumentData.FigureValueRow fRow in doc.FigureValue)
            {
                fRow.SetCalcValueNull();
                fRow.CalcValue = rand.Next(0, 1000);
            }

            result.ResultCode = ResultCode.Ok;

            return result;
        }

        /// <summary>
        /// No generated source or calculator exists here, so these members return false, an empty
        /// string and null.
        /// </summary>
        public bool HasSourceCode
        {
            get { return false;  }
        }

        public string GetSourceCode(PlantDocument doc)
        {
            return string.Empty;
        }

        public object GetCalcImplementation(Melleren.Facade.PlantDocument doc)
        {
            return null;
        }
    }
}
