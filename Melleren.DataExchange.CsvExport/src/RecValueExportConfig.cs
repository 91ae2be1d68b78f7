using System;
using System.IO;

namespace Melleren.DataExchange.CsvExport
{
    /// <summary>
    /// Klasse zum halten der Exportkonfiguration für CSV-Export
    /// </summary>
    [Serializable]
    class RecValueExportConfig
    {
        /// <summary>
        /// Saved with BinaryFormatter, so field names and types are part of the stored data.
        /// </summary>
        public string DefDataDest;
        public string Culture;
        public string DateFormat;
        public string NumberFormat;
        public char Delimiter;

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse und legt die Konfigurationsdaten
        /// mit Standardwerten an.
        /// </summary>
        public RecValueExportConfig()
        {
            ApplyConfigDefaults();
        }

        /// <summary>
        /// Legt die Einstellungen mit Standardwerten an.
        /// </summary>
        internal void ApplyConfigDefaults()
        {
            // The default destination is "Betriebsdaten.csv" in the user's Personal folder.
            DefDataDest = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Betriebsdaten.csv");
            // Empty means the thread's UI culture at export time.
            Culture = "";
            DateFormat = "dd.MM.yyyy";
            NumberFormat = "";
            Delimiter = ';';
        }

        internal bool CheckConfig()
        {
            // A zero delimiter or any null field counts as invalid, and DeSerializeConfig then
            // applies the defaults.
            return 
                Delimiter != char.MinValue &&
                DateFormat != null &&
                NumberFormat != null &&
                Culture != null &&
                DefDataDest != null;
        }
    }
}
