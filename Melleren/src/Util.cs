using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Text;
using Janus.Windows.GridEX;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.Calculation;

namespace Melleren
{
	/// <summary>
	/// Helpers of the program that need the Janus controls or the Facade.
	/// </summary>
	internal static class Util
	{
		/// <summary>
		/// German texts for the grids' built-in captions (group box, navigator, …).
		/// </summary>
		private const string GermanGridTexts =
			"<BuiltInTexts>" +
			"<GroupByBoxInfo>Ziehen Sie eine Spaltenüberschrift hierher, um nach dieser Spalte zu gruppieren.</GroupByBoxInfo>" +
			"<RecordNavigator>Datensatz:|von</RecordNavigator>" +
			"<EmptyGridInfo>Keine Einträge vorhanden</EmptyGridInfo>" +
			"<NewRowInfo>Klicken Sie hier, um einen neuen Eintrag hinzuzufügen</NewRowInfo>" +
			"<FilterRowInfo>Filter</FilterRowInfo>" +
			"<CalendarNoneButton>Keine</CalendarNoneButton>" +
			"<CalendarTodayButton>Heute</CalendarTodayButton>" +
			"<FieldChooserCaption>Feldauswahl</FieldChooserCaption>" +
			"</BuiltInTexts>";

		/// <summary>
		/// Builds one file dialog filter entry, e.g. "Excel Dateien (*.xls;*.xlsx)|*.xls;*.xlsx".
		/// Extensions may be given with or without their leading dot.
		/// </summary>
		public static string BuildFileFilter(string description, string[] extensions)
		{
			// Some descriptions (string resources) are already a whole filter ("text (*.x)|*.x").
			if (description != null && description.Contains("|"))
				return description;
			string[] patterns = (extensions ?? new string[0])
				.Select(ext => ext == null ? string.Empty : ext.Trim())
				.Where(ext => ext.Length > 0)
				.Select(ext => ext.StartsWith("*") ? ext : "*" + (ext.StartsWith(".") ? ext : "." + ext))
				.ToArray();
			string list = patterns.Length == 0 ? "*.*" : string.Join(";", patterns);
			return string.Format("{0} ({1})|{1}", description, list);
		}

		public static Janus.Windows.UI.InheritableBoolean ToIhBool(bool value)
		{
			return value ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
		}

		public static InheritableBoolean ToIhBoolGrid(bool value)
		{
			return value ? InheritableBoolean.True : InheritableBoolean.False;
		}

		/// <summary>
		/// Default counts as false.
		/// </summary>
		public static bool ToBool(Janus.Windows.UI.InheritableBoolean value)
		{
			return value == Janus.Windows.UI.InheritableBoolean.True;
		}

		public static bool ToBool(InheritableBoolean value)
		{
			return value == InheritableBoolean.True;
		}

		/// <summary>
		/// Gives the grid's built-in texts in German.
		/// </summary>
		public static void LocalizeGrid(GridEX grid)
		{
			if (grid == null)
				return;
			grid.BuiltInTextsData = GermanGridTexts;
		}

		/// <summary>
		/// A calculator for the document's figures with the standard calculation method.
		/// </summary>
		public static FigureCalculator CreateCalculator(PlantDocument doc)
		{
			return new FigureCalculator(doc);
		}

		/// <summary>
		/// The file that holds this user's settings (user.config); empty when it cannot be found.
		/// </summary>
		public static string LocalUserConfigPath()
		{
			try
			{
				return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
			}
			catch (ConfigurationException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// The name of a known colour with the same ARGB value, else its HTML text (#RRGGBB).
		/// </summary>
		public static string GetColorName(Color color)
		{
			if (color.IsEmpty)
				return string.Empty;
			if (color.IsNamedColor)
				return color.Name;
			int argb = color.ToArgb();
			foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
			{
				Color c = Color.FromKnownColor(known);
				if (!c.IsSystemColor && c.ToArgb() == argb)
					return c.Name;
			}
			return ColorTranslator.ToHtml(color);
		}

		/// <summary>
		/// An Excel sheet name: the characters Excel refuses (: \ / ? * [ ]) are replaced by
		/// replaceChar and the name is cut to Excel's 31 characters.
		/// </summary>
		public static string BuildExcelSheetName(string name, char replaceChar)
		{
			const int MaxSheetNameLength = 31;
			if (string.IsNullOrEmpty(name))
				return "Tabelle1";
			StringBuilder sb = new StringBuilder(name.Length);
			foreach (char c in name)
			{
				sb.Append(":\\/?*[]".IndexOf(c) >= 0 ? replaceChar : c);
			}
			string sheetName = sb.ToString().Trim();
			if (sheetName.Length > MaxSheetNameLength)
				sheetName = sheetName.Substring(0, MaxSheetNameLength);
			return sheetName;
		}
	}
}
