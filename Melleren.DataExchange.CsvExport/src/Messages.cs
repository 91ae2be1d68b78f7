using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.ImportExport;

namespace Melleren.DataExchange.CsvExport
{
    /// <summary>
    /// Adds result messages. Their levels decide the ResultCode set in
    /// RecValueExport.ExportRecValues.
    /// </summary>
    internal static class Messages
    {
        /// <summary>
        /// Erzeugt ein neues Exportmeldungsobjekt und fügt es der Ergebiseinstanz hinzu.
        /// </summary>
        private static void Add(ExportResult res, MessageLevel level, string fmt, params object[] args)
        {
            DataExchangeMessage msg = new DataExchangeMessage();
            msg.Level = level;
            // The text goes through string.Format, so literal braces in fmt must be doubled and
            // the placeholders must match args.
            msg.Text = string.Format(fmt, args);

            // Meldung in die Ergebnismeldungen schreiben
            res.Messages.Add(msg);
        }

        /// <summary>
        /// Erzeugt ein neues Fehlerexportmeldungsobjekt und fügt es der Ergebiseinstanz hinzu.
        /// </summary>
        internal static void AddError(ExportResult res, string fmt, params object[] args)
        {
            Add(res, MessageLevel.Error, fmt, args);
        }

        /// <summary>
        /// Erzeugt ein neues Warnungsexportmeldungsobjekt und fügt es der Ergebiseinstanz hinzu.
        /// </summary>
        internal static void AddWarning(ExportResult res, string fmt, params object[] args)
        {
            Add(res, MessageLevel.Warning, fmt, args);
        }

        /// <summary>
        /// Erzeugt ein neues Infoexportmeldungsobjekt und fügt es der Ergebiseinstanz hinzu.
        /// </summary>
        internal static void AddInfo(ExportResult res, string fmt, params object[] args)
        {
            Add(res, MessageLevel.Info, fmt, args);
        }
    }
}
