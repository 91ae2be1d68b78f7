/*
 * Holds a column error text and an optional RecValueInfo, and converts both to and from one string
 * joined by a single separator character.
 */
using System;


namespace Melleren.Facade
{
  public class ColumnErrorInfo
  {
    private static char[] FieldSeperator = new char[] { '\x0003' };


    #region ... Variables ...
    public string ColumnError;
    public RecValueInfo Info;
    #endregion


    public ColumnErrorInfo()
    { }
    public ColumnErrorInfo(string colError, RecValueInfo info)
    {
      ColumnError = colError;
      Info = info;
    }
    public ColumnErrorInfo(string sValue)
    {
      if (string.IsNullOrEmpty(sValue)) return;

      // A count of 2 splits only at the first separator, so any later separators stay in the text
      // passed to RecValueInfo.
      string[] parts = sValue.Split(FieldSeperator, 2);
      if (parts.Length > 0) ColumnError = parts[0];
      if (parts.Length > 1) Info = new RecValueInfo(parts[1]);
    }


    public override string ToString()
    {
      return
        (string.IsNullOrEmpty(ColumnError) ? string.Empty : ColumnError) + FieldSeperator[0] +
        (Info == null ? string.Empty : Info.ToString());
    }

    public static ColumnErrorInfo Parse(object o)
    {
      if (o is string) return new ColumnErrorInfo((string)o);
      
      return new ColumnErrorInfo();
    }
  }
}
