/*
 * Calculation method that runs the figure source code stored in the document by compiling it,
 * through FigureCompiler, into a CalculatorBase. The compiled calculator is kept in _calc and
 * reused until recompile is requested or none exists yet. During a calculation its Progress events
 * are passed on to this class's subscribers with the selected period code in front, and a cancel
 * from a subscriber goes back to the calculator. A CalculatorException, such as a compile failure,
 * becomes a message in the result.
 */
using System;
using System.Collections.Generic;
using Melleren.Common;
using Melleren.Facade.Calculation;
using Melleren.Facade;
using System.Diagnostics;

namespace Melleren.Calculation.Standard
{
    public class CompileMethod : ICalculate
    {
        private TraceLevel _traceLevel = TraceLevel.Info;

        public event ProgressEventHandler Progress;

        private CalculatorBase _calc;
        private string _selectedPeriodCode;

        public string Name
        {
            get { return "Standard- Berechnungsmethode"; }
        }

        public string Description
        {
            get { return "Die Standard- Berechnungsmethode verwendet den Quellcode der einzelnen Systemvariablen um die Berechnung durchzuführen"; }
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
        /// Returns false when a subscriber set Cancel, so the caller can stop. With no subscribers
        /// it returns true.
        /// </summary>
        private bool FireProgressEvent(string message, float progress)
        {
            if (Progress != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(message, progress);

                Progress(this, args);

                return !args.Cancel;
            }

            return true;
        }

        public CalculationResult Calculate(PlantDocument doc, bool recompile, List<string> figureKey = null)
        {
            CalculationResult result = new CalculationResult();

            result.ResultCode = ResultCode.Unknown;

            try
            {
                // Stored for _calc_Progress, which puts it in front of every message it passes on.
                _selectedPeriodCode = doc.SelectedPeriodCode;

                if (recompile || _calc == null)
                {
                    // Cleared first so that, if compilation throws, the next call compiles again
                    // instead of reusing the old calculator.
                    _calc = null;

                    FigureCompiler compiler = new FigureCompiler();

                    FireProgressEvent("Quellcode wird erstellt und compiliert...", 0);

                    _calc = compiler.GetCalculator(doc);                    
                }

                // The handler is added on every call and removed in finally, so the cached
                // calculator never collects duplicate handlers. Removing it with a new delegate
                // works because delegates with the same target and method compare equal.
                _calc.Progress += new ProgressEventHandler(_calc_Progress);

                result = _calc.Calculate(figureKey);
            }
            catch (CalculatorException c)
            {
                // Only CalculatorException is caught. The result then keeps ResultCode.Unknown
                // with the message added, while other exceptions propagate after the finally
                // block.
                CalcMessage msg = new CalcMessage();
                msg.Text = c.Message;
                result.Messages.Add(msg);
            }
            finally
            {
                if (_calc != null)
                {
                    _calc.Progress -= new ProgressEventHandler(_calc_Progress);
                }
            }


            return result;
        }

        private void _calc_Progress(object sender, ProgressEventArgs args)
        {
            if (!FireProgressEvent(_selectedPeriodCode + ": " + args.Message, args.Progress))
            {
                args.Cancel = true;
            }
        }

        public bool HasSourceCode
        {
            get { return true; }
        }

        public string GetSourceCode(PlantDocument doc)
        {
            FigureCompiler compiler = new FigureCompiler();

            return compiler.BuildSourceCode(doc);
        }

        /// <summary>
        /// Compiles a new calculator without caching it. Any exception gives null.
        /// </summary>
        public object GetCalcImplementation(Melleren.Facade.PlantDocument doc)
        {
            try
            {
                FigureCompiler compiler = new FigureCompiler();

                return compiler.GetCalculator(doc);

            }
            catch
            {
                return null;
            }
        }
    }
}
