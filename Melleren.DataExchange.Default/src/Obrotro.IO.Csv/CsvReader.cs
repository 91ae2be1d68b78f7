using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Obrotro.IO.Csv
{
	/// <summary>
	/// Was bei einem Fehler in einem Datensatz geschieht.
	/// </summary>
	public enum ParseErrorAction
	{
		/// <summary>Das Ereignis ParseError auslösen; dessen Handler wählt die Aktion.</summary>
		RaiseEvent = 0,
		/// <summary>Den fehlerhaften Datensatz überspringen und mit dem nächsten fortfahren.</summary>
		AdvanceToNextLine = 1,
		/// <summary>Die Ausnahme auslösen.</summary>
		ThrowException = 2
	}

	/// <summary>
	/// Welche Werte von Leerraum am Anfang und Ende befreit werden.
	/// </summary>
	[Flags]
	public enum ValueTrimmingOptions
	{
		None = 0,
		UnquotedOnly = 1,
		QuotedOnly = 2,
		All = UnquotedOnly | QuotedOnly
	}

	/// <summary>
	/// Ein fehlerhafter Datensatz (z.B. ein nicht geschlossenes Anführungszeichen, Zeichen nach dem
	/// schließenden Anführungszeichen oder mehr Felder als der erste Datensatz).
	/// </summary>
	public class MalformedCsvException : Exception
	{
		private long m_CurrentRecordIndex;
		private int m_CurrentFieldIndex;

		public MalformedCsvException(string message, long currentRecordIndex, int currentFieldIndex)
			: base(message)
		{
			m_CurrentRecordIndex = currentRecordIndex;
			m_CurrentFieldIndex = currentFieldIndex;
		}

		/// <summary>
		/// Index (0-basiert) des fehlerhaften Datensatzes.
		/// </summary>
		public long CurrentRecordIndex
		{
			get { return m_CurrentRecordIndex; }
		}

		/// <summary>
		/// Index (0-basiert) des Felds, bei dem der Fehler erkannt wurde; bei fehlenden Feldern das
		/// letzte vorhandene Feld.
		/// </summary>
		public int CurrentFieldIndex
		{
			get { return m_CurrentFieldIndex; }
		}
	}

	/// <summary>
	/// Ein Datensatz mit weniger Feldern als der erste.
	/// </summary>
	public class MissingFieldCsvException : MalformedCsvException
	{
		public MissingFieldCsvException(string message, long currentRecordIndex, int currentFieldIndex)
			: base(message, currentRecordIndex, currentFieldIndex)
		{
		}
	}

	public class ParseErrorEventArgs : EventArgs
	{
		private MalformedCsvException m_Error;
		private ParseErrorAction m_Action;

		public ParseErrorEventArgs(MalformedCsvException error, ParseErrorAction defaultAction)
		{
			m_Error = error;
			m_Action = defaultAction;
		}

		public MalformedCsvException Error
		{
			get { return m_Error; }
		}

		public ParseErrorAction Action
		{
			get { return m_Action; }
			set { m_Action = value; }
		}
	}

	/// <summary>
	/// Liest eine CSV-Datei Datensatz für Datensatz. Felder werden durch das Trennzeichen getrennt
	/// und dürfen in Anführungszeichen stehen (darin ist das Trennzeichen ein Zeichen wie jedes
	/// andere, Escape + Anführungszeichen ein Anführungszeichen); Zeilen, die mit dem
	/// Kommentarzeichen beginnen, werden übergangen. Die Feldanzahl legt der erste Datensatz fest
	/// (bzw. die Kopfzeile); abweichende Datensätze sind Fehler, die nach DefaultParseErrorAction
	/// behandelt werden.
	/// </summary>
	public class CsvReader : IDisposable
	{
		private TextReader m_Reader;
		private bool m_HasHeaders;
		private char m_Delimiter;
		private char m_Quote;
		private char m_Escape;
		private char m_Comment;
		private ValueTrimmingOptions m_TrimmingOptions;
		private bool m_SupportsMultiline = true;
		private bool m_SkipEmptyLines = true;
		private ParseErrorAction m_DefaultParseErrorAction = ParseErrorAction.RaiseEvent;

		private int m_FieldCount = -1;
		private long m_CurrentRecordIndex = -1;
		private string[] m_Fields = new string[0];
		private string[] m_Headers;

		public event EventHandler<ParseErrorEventArgs> ParseError;

		public CsvReader(TextReader reader, bool hasHeaders, char delimiter, char quote, char escape, char comment, ValueTrimmingOptions trimmingOptions)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			m_Reader = reader;
			m_HasHeaders = hasHeaders;
			m_Delimiter = delimiter;
			m_Quote = quote;
			m_Escape = escape;
			m_Comment = comment;
			m_TrimmingOptions = trimmingOptions;
		}

		/// <summary>
		/// Ob Felder in Anführungszeichen über mehrere Zeilen gehen dürfen.
		/// </summary>
		public bool SupportsMultiline
		{
			get { return m_SupportsMultiline; }
			set { m_SupportsMultiline = value; }
		}

		public bool SkipEmptyLines
		{
			get { return m_SkipEmptyLines; }
			set { m_SkipEmptyLines = value; }
		}

		public ParseErrorAction DefaultParseErrorAction
		{
			get { return m_DefaultParseErrorAction; }
			set { m_DefaultParseErrorAction = value; }
		}

		/// <summary>
		/// Die Anzahl der Felder je Datensatz (0 vor dem ersten Datensatz).
		/// </summary>
		public int FieldCount
		{
			get { return m_FieldCount < 0 ? 0 : m_FieldCount; }
		}

		public long CurrentRecordIndex
		{
			get { return m_CurrentRecordIndex; }
		}

		public string this[int field]
		{
			get
			{
				if (field < 0 || field >= m_Fields.Length) throw new ArgumentOutOfRangeException("field");
				return m_Fields[field];
			}
		}

		public string[] GetFieldHeaders()
		{
			return m_Headers == null ? new string[0] : (string[])m_Headers.Clone();
		}

		/// <summary>
		/// Liest den nächsten gültigen Datensatz; false am Dateiende.
		/// </summary>
		public bool ReadNextRecord()
		{
			if (m_HasHeaders && m_Headers == null)
			{
				if (!ReadRecord()) return false;
				m_Headers = m_Fields;
			}
			return ReadRecord();
		}

		private bool ReadRecord()
		{
			while (true)
			{
				string line = ReadDataLine();
				if (line == null) return false;

				m_CurrentRecordIndex++;
				MalformedCsvException error;
				List<string> fields = ParseRecord(line, out error);
				if (error == null)
				{
					if (m_FieldCount < 0)
					{
						m_FieldCount = fields.Count;
					}
					else if (fields.Count < m_FieldCount)
					{
						error = new MissingFieldCsvException(string.Format("Der Datensatz {0} hat nur {1} von {2} Feldern.", m_CurrentRecordIndex + 1, fields.Count, m_FieldCount), m_CurrentRecordIndex, fields.Count - 1);
					}
					else if (fields.Count > m_FieldCount)
					{
						error = new MalformedCsvException(string.Format("Der Datensatz {0} hat {1} statt {2} Felder.", m_CurrentRecordIndex + 1, fields.Count, m_FieldCount), m_CurrentRecordIndex, m_FieldCount);
					}
				}
				if (error == null)
				{
					m_Fields = fields.ToArray();
					return true;
				}
				HandleParseError(error);
			}
		}

		private void HandleParseError(MalformedCsvException error)
		{
			ParseErrorAction action = m_DefaultParseErrorAction;
			if (action == ParseErrorAction.RaiseEvent)
			{
				EventHandler<ParseErrorEventArgs> handler = ParseError;
				if (handler == null)
				{
					action = ParseErrorAction.ThrowException;
				}
				else
				{
					ParseErrorEventArgs e = new ParseErrorEventArgs(error, ParseErrorAction.ThrowException);
					handler(this, e);
					action = e.Action;
				}
			}
			switch (action)
			{
				case ParseErrorAction.AdvanceToNextLine:
					return;
				case ParseErrorAction.ThrowException:
					throw error;
				default:
					throw new InvalidOperationException("Die Fehlerbehandlung '" + action.ToString() + "' ist hier nicht zulässig.", error);
			}
		}

		/// <summary>
		/// Die nächste Zeile, die weder Kommentar noch (wenn übergangen) leer ist.
		/// </summary>
		private string ReadDataLine()
		{
			string line;
			while ((line = m_Reader.ReadLine()) != null)
			{
				if (line.Length > 0 && line[0] == m_Comment) continue;
				if (line.Length == 0 && m_SkipEmptyLines) continue;
				return line;
			}
			return null;
		}

		private List<string> ParseRecord(string line, out MalformedCsvException error)
		{
			error = null;
			List<string> fields = new List<string>();
			int pos = 0;
			while (true)
			{
				int fieldStart = pos;
				int start = pos;
				while (start < line.Length && line[start] != m_Delimiter && char.IsWhiteSpace(line[start])) start++;

				string value;
				if (start < line.Length && line[start] == m_Quote)
				{
					StringBuilder buf = new StringBuilder();
					pos = start + 1;
					bool closed = false;
					while (!closed)
					{
						if (pos >= line.Length)
						{
							string next = m_SupportsMultiline ? m_Reader.ReadLine() : null;
							if (next == null)
							{
								error = new MalformedCsvException(string.Format("Datensatz {0}, Feld {1}: Das Anführungszeichen wird nicht geschlossen.", m_CurrentRecordIndex + 1, fields.Count + 1), m_CurrentRecordIndex, fields.Count);
								return fields;
							}
							buf.Append('\n');
							line = line + "\n" + next;
							continue;
						}
						char c = line[pos];
						if (c == m_Escape && pos + 1 < line.Length && line[pos + 1] == m_Quote)
						{
							buf.Append(m_Quote);
							pos += 2;
						}
						else if (c == m_Quote)
						{
							closed = true;
							pos++;
						}
						else
						{
							buf.Append(c);
							pos++;
						}
					}
					while (pos < line.Length && line[pos] != m_Delimiter && char.IsWhiteSpace(line[pos])) pos++;
					if (pos < line.Length && line[pos] != m_Delimiter)
					{
						error = new MalformedCsvException(string.Format("Datensatz {0}, Feld {1}: Unerwartetes Zeichen '{2}' nach dem Anführungszeichen.", m_CurrentRecordIndex + 1, fields.Count + 1, line[pos]), m_CurrentRecordIndex, fields.Count);
						return fields;
					}
					value = buf.ToString();
					if ((m_TrimmingOptions & ValueTrimmingOptions.QuotedOnly) != 0) value = value.Trim();
				}
				else
				{
					pos = line.IndexOf(m_Delimiter, start);
					if (pos < 0) pos = line.Length;
					value = line.Substring(fieldStart, pos - fieldStart);
					if ((m_TrimmingOptions & ValueTrimmingOptions.UnquotedOnly) != 0) value = value.Trim();
				}
				fields.Add(value);

				if (pos >= line.Length) return fields;
				pos++; // Trennzeichen
			}
		}

		public void Dispose()
		{
			if (m_Reader != null)
			{
				m_Reader.Dispose();
				m_Reader = null;
			}
		}
	}
}
