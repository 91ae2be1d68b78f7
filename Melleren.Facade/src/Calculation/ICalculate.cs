/*
 * Contract for a calculation over a PlantDocument: callers read its name, description and flags,
 * may set LogLevel and subscribe to Progress, then call Calculate to get a CalculationResult.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using Melleren.Framework;

namespace Melleren.Facade.Calculation
{
  public interface ICalculate
  {
    string Name { get; }
    string Description { get; }
    bool Enabled { get; }
    bool HasSourceCode { get; }
    CalculationResult Calculate(PlantDocument doc, bool recompile, List<String> figureKeys=null);
    string GetSourceCode(PlantDocument doc);
    TraceLevel LogLevel { get; set; }
    event ProgressEventHandler Progress;
    object GetCalcImplementation(PlantDocument doc);
  }
}
