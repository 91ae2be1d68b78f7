using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Melleren.Common;
using Melleren.Facade.ImportExport;

namespace Melleren.Facade.Calculation
{
  /// <summary>
  /// Runs a calculation method (<see cref="ICalculate"/>) on a plant document for one or more
  /// periods. The document is changed: each period is selected in turn and its figure values are
  /// written, so callers pass a copy when the calculation may be discarded.
  /// </summary>
  public class FigureCalculator
  {
    /// <summary>
    /// The standard calculation method, as "assembly file:class" beside this assembly (see
    /// <see cref="ModuleManager"/>). The Facade does not reference it; it is loaded at run time.
    /// </summary>
    public const string DefaultMethod = "Melleren.Calculation.Standard.dll:Melleren.Calculation.Standard.CompileMethod";

    private readonly PlantDocument _doc;
    private readonly ICalculate _method;
    private int _periodIndex;
    private int _periodCount = 1;

    public event ProgressEventHandler Progress;

    /// <summary>
    /// A calculator with the standard calculation method.
    /// </summary>
    public FigureCalculator(PlantDocument doc) : this(doc, CreateMethod(DefaultMethod))
    {
    }

    public FigureCalculator(PlantDocument doc, ICalculate method)
    {
      if (doc == null)
        throw new ArgumentNullException("doc");
      if (method == null)
        throw new ArgumentNullException("method");
      _doc = doc;
      _method = method;
    }

    public PlantDocument Document
    {
      get { return _doc; }
    }

    public ICalculate Method
    {
      get { return _method; }
    }

    /// <summary>
    /// Creates a calculation method from "assembly file:class"; the file is looked up beside
    /// this assembly. Without an assembly part the class is looked up in this assembly.
    /// </summary>
    public static ICalculate CreateMethod(string methodType)
    {
      string assemblyFile = null;
      string className = methodType;
      int sep = methodType.IndexOf(ModuleManager.AssemblyClassSeperator);
      if (sep >= 0)
      {
        assemblyFile = methodType.Substring(0, sep);
        className = methodType.Substring(sep + 1);
      }

      Assembly ass = typeof(FigureCalculator).Assembly;
      if (!String.IsNullOrEmpty(assemblyFile))
      {
        ass = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(ass.Location), assemblyFile));
      }
      return (ICalculate)Activator.CreateInstance(ass.GetType(className, true));
    }

    /// <summary>
    /// Calculates the figures (all, or those in figureKeys and what they depend on) for each
    /// period in turn. The first period compiles the method anew, the others reuse it. The
    /// recorded values of a period are loaded from the document's data source, except for the
    /// period that is selected at the start when it comes first, whose values in the document
    /// (possibly not yet saved) are used. The run stops at the first period that does not
    /// succeed and returns its result.
    /// </summary>
    public CalculationResult CalcPeriods(PlantDocumentData.PeriodRow[] periodRows, List<string> figureKeys = null)
    {
      CalculationResult result = new CalculationResult();
      result.ResultCode = ResultCode.Success;

      int selectedPeriodId = _doc.SelcetedPeriodId;
      _periodCount = Math.Max(periodRows.Length, 1);
      _method.Progress += new ProgressEventHandler(Method_Progress);
      try
      {
        for (_periodIndex = 0; _periodIndex < periodRows.Length; _periodIndex++)
        {
          PlantDocumentData.PeriodRow periodRow = periodRows[_periodIndex];
          if (periodRow.PeriodId != _doc.SelcetedPeriodId)
          {
            _doc.ThePlant.SelectedPeriod = periodRow.PeriodId;
          }
          if (periodRow.PeriodId != selectedPeriodId || _periodIndex > 0)
          {
            _doc.LoadRecordedValues(periodRow);
          }

          result = _method.Calculate(_doc, _periodIndex == 0, figureKeys);
          if (result.ResultCode != ResultCode.Success)
          {
            break;
          }
        }
      }
      finally
      {
        _method.Progress -= new ProgressEventHandler(Method_Progress);
      }

      return result;
    }

    /// <summary>
    /// The C# source the method builds from the figures' formulas; empty for a method without
    /// source code.
    /// </summary>
    public string GetGeneratedSourceCode()
    {
      return _method.HasSourceCode ? _method.GetSourceCode(_doc) : string.Empty;
    }

    /// <summary>
    /// Passes the method's progress on, scaled to the whole run; a cancel goes back to the method.
    /// </summary>
    private void Method_Progress(object sender, ProgressEventArgs args)
    {
      if (Progress != null)
      {
        ProgressEventArgs e = new ProgressEventArgs(args.Message, (_periodIndex + args.Progress) / _periodCount);
        Progress(this, e);
        if (e.Cancel)
          args.Cancel = true;
      }
    }
  }
}
