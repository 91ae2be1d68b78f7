using System;
using System.Collections.Generic;

namespace Melleren.Facade.Calculation
{
  /// <summary>
  /// Message of a figure calculation: the figure it concerns (empty when it concerns the whole
  /// calculation, e.g. a source that does not compile) and its text.
  /// </summary>
  public class CalcMessage
  {
    public string FigureKey = string.Empty;
    public string Text = string.Empty;
  }

  /// <summary>
  /// Outcome of a figure calculation. The code stays Unknown until a calculator sets it; only
  /// Success means that the figure values were written.
  /// </summary>
  public class CalculationResult
  {
    private ResultCode _resultCode = ResultCode.Unknown;
    private readonly List<CalcMessage> _messages = new List<CalcMessage>();

    public ResultCode ResultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }

    public List<CalcMessage> Messages
    {
      get { return _messages; }
    }
  }
}
