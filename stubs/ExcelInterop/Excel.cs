// Stand-in for Microsoft.Office.Interop.Excel (the COM interop assembly of Excel), not served by any
// registry: only the types and members the Gallero plug-in's ExcelAutomationExporter uses. Excel runs as a COM server
// of its own, which is not on this machine: creating the application fails as on a machine without
// Excel (class not registered), so the other members are never reached.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	public interface Application
	{
		bool DisplayAlerts { get; set; }
		bool Ready { get; }
		Workbooks Workbooks { get; }
		WorksheetFunction WorksheetFunction { get; }
		void Quit();
	}

	/// <summary>
	/// The COM class of Excel's application object; without Excel it cannot be created.
	/// </summary>
	public class ApplicationClass : Application
	{
		private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		public ApplicationClass()
		{
			throw new COMException("Excel.Application ist nicht registriert (Excel ist nicht installiert).", REGDB_E_CLASSNOTREG);
		}

		public bool DisplayAlerts { get { return false; } set { } }
		public bool Ready { get { return false; } }
		public Workbooks Workbooks { get { return null; } }
		public WorksheetFunction WorksheetFunction { get { return null; } }
		public void Quit() { }
	}

	public interface Workbooks
	{
		Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
			object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
			object AddToMru, object Local, object CorruptLoad);
	}

	public interface Workbook
	{
		Names Names { get; }
		Sheets Worksheets { get; }
		void Close(object SaveChanges);
	}

	public interface Names : IEnumerable
	{
	}

	public interface Name
	{
		string Name { get; set; }
	}

	public interface Sheets : IEnumerable
	{
	}

	public interface Worksheet
	{
		string Name { get; }
		Range get_Range(object Cell1, object Cell2);
	}

	public interface Range
	{
		object Value2 { get; set; }
	}

	public interface WorksheetFunction
	{
		object Transpose(object Arg1);
	}
}
