/*
 * Exception that carries a calculation failure message, such as compiler errors from
 * FigureCompiler.
 */
using System;

namespace Melleren.Calculation.Standard
{
    public class CalculatorException : Exception
    {
        public CalculatorException(string message) : base(message)
        {
        }
    }

}
