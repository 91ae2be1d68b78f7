/*
 * Shows a modal dialog that edits the configuration of the export object it is given. The
 * constructor copies that configuration into the text boxes. OK validates the entries, writes them
 * back and stores them through the export's SaveConfig. The defaults button resets the
 * configuration and refreshes the boxes. Form and export share one configuration object, so OK
 * only writes to it after validation passes. Cancel leaves it as it is, unless the defaults button
 * has already changed it in memory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melleren.DataExchange.CsvExport
{
    /// <summary>
    /// Dialog zum konfigurieren des Exports.
    /// </summary>
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// The export whose m_Config the dialog reads and writes; it is held as a reference, so
        /// changes reach that export directly.
        /// </summary>
        private RecValueExport m_Export;

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse.
        /// </summary>
        public ConfigForm(RecValueExport export)
        {
            this.m_Export = export;
            InitializeComponent();

            // Must follow InitializeComponent, because the text boxes it fills are created there.
            UpdateControlValues();
        }

        /// <summary>
        /// Erzeugt die "ControlValues" (Werte der Steuerelemente) aus den
        /// Exporteinstellungen.
        /// </summary>
        private void UpdateControlValues()
        {
            m_txtCulture.Text = m_Export.m_Config.Culture;
            m_txtDateFormat.Text = m_Export.m_Config.DateFormat;
            m_txtNumberFormat.Text = m_Export.m_Config.NumberFormat;
            // Delimiter is a char, so it is shown as a one-character string; the box's MaxLength
            // of 1 keeps the entry to that length.
            m_txtDelimiter.Text = m_Export.m_Config.Delimiter.ToString();
        }

        /// <summary>
        /// Übernimmt die Änderungen aus den "ControlValues" (Werte der
        /// Steuerelemente) in die Exporteinstellungen.
        /// </summary>
        private bool ApplyChanges()
        {
            // Any exception from validating, applying or saving is swallowed and reported as
            // false, so the dialog simply stays open.
            try
            {
                if (!ValidateAll())
                {
                    return false;
                }

                ApplyControlValues();
                // By this point the control values are already in m_Config, even if serialization
                // then fails and false is returned.
                return m_Export.SaveConfig();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Übernimmt die "ControlValues" (Werte der Steuerelemente).
        /// </summary>
        private void ApplyControlValues()
        {
            m_Export.m_Config.Culture = m_txtCulture.Text;
            m_Export.m_Config.DateFormat = m_txtDateFormat.Text;
            m_Export.m_Config.NumberFormat = m_txtNumberFormat.Text;
            // If the delimiter box is empty, ';' is used, which is the default, so m_Config never
            // gets char.MinValue, a value CheckConfig rejects.
            m_Export.m_Config.Delimiter = m_txtDelimiter.Text.Length > 0 ? m_txtDelimiter.Text[0] : ';';
        }

        /// <summary>
        /// Prüft alle Einstellungen bzw. "ControlValues".
        /// </summary>
        private bool ValidateAll()
        {
            string msg;
            System.Globalization.CultureInfo culture;

            try
            {
                // An empty culture is accepted and means the thread's current UI culture, the same
                // fallback CsvExporter uses.
                if (m_txtCulture.Text != "")
                {
                    culture = new System.Globalization.CultureInfo(m_txtCulture.Text);
                }
                else
                {
                    culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                }
            }
            catch 
            {
                msg = "Ungültige Sprache bzw. Region!\r\nVerwenden Sie 'de-DE' für Deutsch bzw. 'en-US' für amerikanisch. Wenn das Feld leer bleibt wird die Einstellung des Betriebssystems verwendet.";
                MessageBox.Show(this, msg, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            try
            {
                // Formats the current time with the entered pattern only to see whether it throws;
                // the string produced is discarded.
                System.DateTime.Now.ToString(m_txtDateFormat.Text, culture);
            }
            catch
            {
                msg = "Ungültiges Datumsformat!\r\n\r\nBeispiele für gültige Datumsformate:\r\n\r\ndd.MM.yyyy -> {0}\r\nMM/dd/yyyy -> {1}";
                msg = string.Format(msg, System.DateTime.Now.ToString("dd.MM.yyyy", culture), System.DateTime.Now.ToString("MM/dd/yyyy", culture));
                MessageBox.Show(this, msg, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Round trip: the sample value is formatted with the entered pattern and parsed back
            // with the same culture. A pattern with literal text, e.g. 0 'kg' giving "123457 kg",
            // fails to parse and is rejected here.
            double d = 123456.987654321;
            try
            {
                double d2 = double.Parse(d.ToString(m_txtNumberFormat.Text, culture), culture);
            }
            catch
            {
                msg = "Ungültiges Zahlenformat!\r\n\r\nWenn das Feld leer bleibt wird das Standardzahlenformat der Sprache bzw. Region verwendet und alle Nachkommastellen werden ausgegeben.\r\n\r\nBeispiele für gültige Zahlenformate:\r\n\r\n0,0.00 -> {0} (Tausendertrennzeichen, zwei fixe Nachkommastellen\r\n  0.## -> {1} (Kein Tausendertrennzeichen, zwei optionale Nachkommastellen\r\n(leer) -> {2} (Standard, alle Nachkommastellen)\r\n";
                // The examples are formatted with the chosen culture, so the user sees the real
                // separators; under de-DE, "0,0.00" gives 123.456,99.
                msg = string.Format(msg, d.ToString("0,0.00", culture), d.ToString("0.##", culture), d.ToString("", culture));
                MessageBox.Show(this, msg, "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        #region Ereignisbehandlungsmethoden
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The dialog closes only on success; otherwise it stays open so the entries can be
            // corrected.
            if (ApplyChanges())
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnDefaults_Click(object sender, EventArgs e)
        {
            try
            {
                // Changes the shared configuration in memory at once, including DefDataDest;
                // nothing is stored until OK succeeds. Exceptions are ignored and leave the boxes
                // unchanged.
                m_Export.m_Config.ApplyConfigDefaults();
                UpdateControlValues();
            }
            catch { }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // ShowDialog's caller receives this result; no control values are copied back.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
