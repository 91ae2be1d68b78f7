using Melleren.Facade;
using Melleren.Facade.ImportExport;

namespace Melleren.DataExchange.Gallero
{
	/// <summary>
	/// Schreibt Meldungen in das Exportergebnis; ihre Stufen bestimmen den ResultCode, den
	/// ExportPool.ExportRecValues setzt.
	/// </summary>
	internal static class Messages
	{
		private static void Add(ExportResult res, MessageLevel level, string fmt, params object[] args)
		{
			DataExchangeMessage msg = new DataExchangeMessage();
			msg.Level = level;
			msg.Text = string.Format(fmt, args);
			res.Messages.Add(msg);
		}

		internal static void AddError(ExportResult res, string fmt, params object[] args)
		{
			Add(res, MessageLevel.Error, fmt, args);
		}

		internal static void AddWarning(ExportResult res, string fmt, params object[] args)
		{
			Add(res, MessageLevel.Warning, fmt, args);
		}
	}
}
