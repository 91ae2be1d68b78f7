/*
 * Wraps one parameter row for display, deriving a column caption, a tooltip, a single-line
 * tooltip, a number format, aggregate settings and extended properties from it. Each derived value
 * is built on first read and then kept in a field, so later edits to the underlying row are not
 * reflected. The tooltip reads the extended properties for its alias lines, so reading Tooltip
 * also fills ParamInfo.
 */
using System;
using System.Text;

using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.Common.Data;

namespace Melleren.Facade
{	
	public class UiParamInfo
	{
		/// <summary>
		/// Source of every derived value; the constructors store it without a null check, so a null
		/// row fails on the first property read.
		/// </summary>
		private ParamRow m_ParamRow = null;
		/// <summary>
		/// These cache fields start as null, and null means "not built yet"; each is filled once by
		/// its property.
		/// </summary>
		private string m_ColumnCaption = null;
		private string m_SingleLineTooltip = null;
		private string m_Tooltip = null;
		private string m_NumberFormat = null;
		private ParamAggregates m_Aggregates = null;
		private ParamInfoData m_ParamInfoData = null;

		public UiParamInfo(ParamRow paramRow)
		{
			m_ParamRow = paramRow;
		}

		/// <summary>
		/// Delegates to the row-based constructor, so uiParamRow itself must not be null.
		/// </summary>
		public UiParamInfo(UiParamRow uiParamRow) : this(uiParamRow.ParamRow)
		{
		}

		public string ParamName
		{
			get { return m_ParamRow.Name; }
		}

		public string ColumnCaption
		{
			get
			{
				if (m_ColumnCaption == null)
				{
					m_ColumnCaption = BuildColumnCaption();
				}
				return m_ColumnCaption;
			}
		}

		public string Tooltip
		{
			get
			{
				if (m_Tooltip == null)
				{
					m_Tooltip = BuildTooltip();
				}
				return m_Tooltip;
			}
		}

		public string SingleLineTooltip
		{
			get
			{
				if (m_SingleLineTooltip == null)
				{
					// Reading this builds Tooltip first; each line break becomes " | ", so the
					// multi-line tooltip fits on one line.
					m_SingleLineTooltip = Tooltip.Replace(Environment.NewLine, " | ");
				}
				return m_SingleLineTooltip;
			}
		}

		public string NumberFormat
		{
			get
			{
				if (m_NumberFormat == null)
				{
					m_NumberFormat = BuildNumberFormat();
				}
				return m_NumberFormat;
			}
		}

		public ParamAggregates Aggregates
		{
			get
			{
				if (m_Aggregates == null)
				{
					// With no stored aggregate setting the parameterless ParamAggregates is used;
					// otherwise it is built from the stored value.
					if (m_ParamRow.IsAggregatesNull())
					{
						m_Aggregates = new ParamAggregates();
					}
					else
					{
						m_Aggregates = new ParamAggregates(m_ParamRow.Aggregates);
					}
				}
				return m_Aggregates;
			}
		}

		public bool IsTextParam
		{
			// True only when the row's resolved type is exactly string.
			get { return m_ParamRow.GetParamType() == typeof(string); }
		}

		public ParamRow ParamRow
		{
			get { return m_ParamRow; }
		}

		public ParamInfoData ParamInfo
		{
			get
			{
				if (m_ParamInfoData == null)
				{
					m_ParamInfoData = CreateExtendedParamProperties(m_ParamRow);
				}
				return m_ParamInfoData;
			}
		}

		/// <summary>
		/// A non-blank ColCaption wins and its " ~ " separators become line breaks; otherwise the
		/// name is split at " - ". A non-blank unit adds a final bracketed line, e.g. name "Zulauf
		/// - Menge" with unit "m3" gives the lines "Zulauf", "Menge", "[m3]".
		/// </summary>
		private string BuildColumnCaption()
		{
			StringBuilder sb = new StringBuilder();
			string text = null;
			if (!m_ParamRow.IsColCaptionNull())
			{
				// Trimmed so a caption of only spaces counts as empty and falls back to the name.
				text = m_ParamRow.ColCaption.Trim();
			}
			if (!string.IsNullOrEmpty(text))
			{
				text = text.Replace(" ~ ", Environment.NewLine);
			} else {
				text = m_ParamRow.Name.Replace(" - ", Environment.NewLine);
			}
			sb.Append(text);
			if (!m_ParamRow.IsParamUnitNull())
			{
				text = m_ParamRow.ParamUnit.Trim();
				if (text.Length > 0)
				{
					sb.AppendLine().AppendFormat("[{0}]", text);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// A null row or empty selection list gives empty properties, and any exception while
		/// parsing the list is caught and also gives empty properties, so the caption and tooltip
		/// code can always read ParamInfo.
		/// </summary>
		private ParamInfoData CreateExtendedParamProperties(ParamRow pRow)
		{
			try
			{
				string selList = (pRow != null && !pRow.IsSelectionListNull() ? pRow.SelectionList : null);
				if (string.IsNullOrEmpty(selList))
				{
					return new ParamInfoData();
				}
				return ParamInfoData.Create(selList);
			}
			catch
			{
				return new ParamInfoData();
			}
		}

		/// <summary>
		/// Lines in order: name, key (marked as calculated when an expression exists), up to three
		/// alias lines each cut to 50 characters with "...", the bracketed unit and the formula.
		/// Empty aliases, a blank unit or a blank expression add no line.
		/// </summary>
		private string BuildTooltip()
		{
			string s;
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(m_ParamRow.Name);
			sb.Append("Kennzeichen: ").Append(m_ParamRow.ParamKey);
			if (!m_ParamRow.IsExpressionNull())
			{
				sb.Append(" (Berechneter Wert)");
			}
			if (!string.IsNullOrEmpty(ParamInfo.ParamKeyAlias1))
			{
				sb.AppendLine().AppendFormat("Kennung I: {0}", 
					StringUtil.LimitLength(ParamInfo.ParamKeyAlias1, 50, "..."));
			}
			if (!string.IsNullOrEmpty(ParamInfo.ParamKeyAlias2))
			{
				sb.AppendLine().AppendFormat("Kennung II: {0}", 
					StringUtil.LimitLength(ParamInfo.ParamKeyAlias2, 50, "..."));
			}
			if (!string.IsNullOrEmpty(ParamInfo.ParamKeyAlias3))
			{
				sb.AppendLine().AppendFormat("Kennung III: {0}",
					StringUtil.LimitLength(ParamInfo.ParamKeyAlias3, 50, "..."));
			}
			if (!m_ParamRow.IsParamUnitNull())
			{
				s = m_ParamRow.ParamUnit.Trim();
				if (s.Length > 0)
				{
					sb.AppendLine().AppendFormat("[{0}]", s);
				}
			}
			if (!m_ParamRow.IsExpressionNull())
			{
				s = m_ParamRow.Expression.Trim();
				if (s.Length > 0)
				{
					sb.AppendLine().AppendFormat("Formel: {0}", s);
				}
			}
			return sb.ToString();
		}

		private string BuildNumberFormat()
		{
			// Without a format string, "#,0.00" is used: group separators and two decimals, e.g.
			// 1234.5 shows as "1,234.50" in an English culture.
			if (m_ParamRow.IsFormatStringNull())
			{
				return "#,0.00";
			}
			return m_ParamRow.FormatString;
		}
	}
}
