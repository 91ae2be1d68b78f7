using System;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;


namespace Melleren.AutoExport
{
	/// <summary>
	/// Provides methods, which are used to support the automatic export.
	/// </summary>
	class AutoExport
	{
		PlantDocument m_PlantDoc;

		public AutoExport(PlantDocument doc)
		{
			m_PlantDoc = doc;
		}

		/// <summary>
		/// Returns null when no export definition row matches the id stored in the document
		/// settings.
		/// </summary>
		public PlantDocumentData.ExportDefinitionRow GetExportDefinitionRow()
		{
			return m_PlantDoc.ExportDefinition.FindByExportDefId(m_PlantDoc.DocumentSettings.AutoExportDefId);
		}

		public string GetExportDefinitionName()
		{
			PlantDocumentData.ExportDefinitionRow row = GetExportDefinitionRow();
			if (row != null && !String.IsNullOrEmpty(row.Name))
			{
				return row.Name;
			}
			return null;
		}

		public DateTime LastDayInDefaultPeriod
		{
			get
			{
				// Yesterday at midnight, so the default period never includes today.
				DateTime d = DateTime.Now;
				d = d.AddDays(-1);
				return d.Date;
			}
		}

		public DateTime FirstDayInDefaultPeriod
		{
			get
			{
				// number of days in the default period
				int period = m_PlantDoc.DocumentSettings.AutoExportDefPeriodInDays;
				// calculate the number of days to add
				period = Math.Max(period - 1, 0) * -1;
				// Example: a period of 7 gives -6, so with yesterday on the 10th the range runs
				// from the 4th to the 10th. A period of 0, 1 or a negative value gives a one-day
				// range.
				DateTime d = LastDayInDefaultPeriod;
				d = d.AddDays(period);
				return d.Date;
			}
		}

		public bool HasPostExportCommand()
		{
			String cmd = m_PlantDoc.DocumentSettings.AutoExportPostCommand;
			return !String.IsNullOrEmpty(cmd) && cmd.Trim().Length > 0;
		}

		
		/// <summary>
		/// Parst einen Befehl der aus dem Dateinamen und optionalen argumenten besteht, kann zudem oeffnende und
		/// schliessende Anfuerungszeichen enthalten.
		/// Beispiel:
		/// C:\Office93\EXCEL.EXE C:\Daten\Übung\3app20101201.xls
		/// bzw.
		/// "C:\Office93\EXCEL.EXE" "C:\Daten\Übung\3app20101201.xls"
		/// </summary>
		/// <param name="fileName">Dateiname des Prozesses, der gestartet werden soll.</param>
		/// <param name="args">Argumente, die an den Prozess übergeben werden sollen.</param>
		public void GetPostExportCommand(out String fileName, out String args)
		{
			fileName = "";
			args = "";

			String cmd = m_PlantDoc.DocumentSettings.AutoExportPostCommand;
			if (String.IsNullOrEmpty(cmd))
			{
				return;
			}
			cmd = cmd.Trim();

			// suche nach anführungszeichen
			if (cmd.StartsWith("\""))
			{
				// suche schliessendes anführungszeichen für den dateinamen
				int end_file = cmd.IndexOf('"', 1, cmd.Length - 1);
				// An empty quoted name ("") leaves both outputs empty, and so does a missing
				// closing quote (IndexOf gives -1). Args are returned untrimmed and may start with
				// a space.
				if (end_file > 1)
				{
					fileName = cmd.Substring(1, end_file - 1);
					if (end_file < cmd.Length - 1)
					{
						args = cmd.Substring(end_file + 1);
					}
				}
				return;
			}

			// kein anführungszeichen, splitte bei erstem leerzeichen
			string[] arr = cmd.Split(new char[] {' '}, 2);
			if (arr.Length > 0)
				fileName = arr[0].Trim();
			if (arr.Length > 1)
				args = arr[1].Trim();
		}

		public IExport GetExportProcessor()
		{
			return GetExportProcessor(GetExportDefinitionRow());
		}

		/// <summary>
		/// Returns null when the row is missing, when no processor is created, or when creation or
		/// Init throws; the exception is only traced.
		/// </summary>
		IExport GetExportProcessor(PlantDocumentData.ExportDefinitionRow row)
		{
			if (row == null)
			{
				return null;
			}

			// create the export processor object
			IExport export = null;
			try
			{
				export = new ModuleManager().CreateExportProcessor(row.ExportDefType);
				if (export != null)
				{
					export.Init(m_PlantDoc, row);
				}
			}
			catch (Exception e)
			{
				String msg = String.Format("Fehler beim Erstellen einer Instanz des Exportobjekts '{0}'!", row.ExportDefType);
				FWTrace.TraceException(e, msg);
				export = null;
			}

			return export;
		}
	}
}
