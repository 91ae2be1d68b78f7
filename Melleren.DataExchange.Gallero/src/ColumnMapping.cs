namespace Melleren.DataExchange.Gallero
{
  /// <summary>
  /// Ordnet einer Spalte eines Excel-Dokuments einen Expression zu.
  /// </summary>
	class ColumnMapping
	{
    /// <summary>
    /// Zero-based column index, as NPOI's GetCell expects it.
    /// </summary>
    int m_Column;
    /// <summary>
    /// Either the literal "&lt;Date&gt;" or a column name of the value table.
    /// </summary>
    string m_Expression;

    public ColumnMapping(int column, string expression)
    {
      m_Column = column;
      m_Expression = expression;
    }

    public int Column
    {
      get { return m_Column; }
    }

    public string Expression
    {
      get { return m_Expression; }
    }
  }
}
