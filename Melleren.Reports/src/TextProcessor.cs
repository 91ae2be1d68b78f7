/*
 * Replaces #…# calculation expressions in a text with their results from ExpressionCalculator,
 * then passes the outcome to MacroText for its own substitutions. SubstituteCalcExpressions drives
 * a two-state scanner that shares one position and one output builder. It switches between copying
 * plain text and collecting an expression until the source is used up.
 */
using System.Text;
using Melleren.Facade;

namespace Melleren.Reports
{
	public class TextProcessor
	{
		public const char CalcToken = '#';
		enum State { ParseText, ParseVariable, End };
		PlantDocument m_PlantDoc;
		ExpressionCalculator m_Calculator;
		MacroText m_MacroText;

		public TextProcessor(PlantDocument doc)
		{
			m_PlantDoc = doc;
			m_Calculator = new ExpressionCalculator(doc);
			m_MacroText = new MacroText(doc);
		}

		public string Substitute(string sSource)
		{
			if (string.IsNullOrEmpty(sSource))
				return sSource;

			// Calculation expressions are replaced first, so MacroText receives their results
			// rather than the '#' markers.
			sSource = SubstituteCalcExpressions(sSource);
			sSource = m_MacroText.Substitute(sSource);

			return sSource;
		}

		/// <summary>
		/// Enthält sSource Ausdrücke wie z.B. #DateOffset; 'dd.MM.yyyy'; ; Day; LAST -1#
		/// dann werden diese entsprechend ersetzt. Der Ausdruck ist in einen führenden # Text
		/// und evtl. nachfolgenden # Text einzuschließen
		/// </summary>
		private string SubstituteCalcExpressions(string sSource)
		{
			if (string.IsNullOrEmpty(sSource))
				return sSource;
			StringBuilder sb = new StringBuilder(sSource.Length);
			State state = State.ParseText;
			int pos = 0;

			while (state != State.End)
			{
				switch (state)
				{
				case State.ParseText:
					state = ParseTextCase(ref sSource, sb, ref pos);
					break;
				case State.ParseVariable:
					state = ParseVariableCase(ref sSource, sb, ref pos);
					break;
				}
			}
		  
			return sb.ToString();
		}

		/// <summary>
		/// Copies characters until a '#', which is consumed and switches to expression collection.
		/// </summary>
		private State ParseTextCase(ref string sSource, StringBuilder sb, ref int pos)
		{
			while (pos < sSource.Length)
			{
				char c = sSource[pos++];
				if (c == CalcToken)
					return State.ParseVariable;
				else
					sb.Append(c);
			}
			return State.End;
		}

		/// <summary>
		/// Collects characters up to the closing '#'. "A #x;'0'# B" becomes "A " +
		/// Calculate("x;'0'") + " B", and an empty pair "##" writes a single '#'. If the text ends
		/// before a closing '#', the collected characters are appended without the opening '#'.
		/// </summary>
		private State ParseVariableCase(ref string sSource, StringBuilder sb, ref int pos)
		{
			string sVar = string.Empty;
			while (pos < sSource.Length)
			{
				char c = sSource[pos++];

				if (c == CalcToken)
				{
					if (sVar.Length > 0)
						sb.Append(m_Calculator.Calculate(sVar));
					else
						sb.Append(c);
					return State.ParseText;
				}
				else
					sVar += c;
			}
			if (sVar.Length > 0)
				sb.Append(sVar);

			return State.End;
		}
	}
}
