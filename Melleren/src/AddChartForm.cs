#region Using Directives

using System;
using System.Windows.Forms;
using System.Data;

using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Facade;
using Melleren.Documents;

using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.EditControls;
using Melleren.Properties;

#endregion

namespace Melleren
{
	/// <summary>
	/// Diese Klasse bietet die Moeglichkeit ein neues Diagramm
	/// zu erstellen oder ein bestehendes zu bearbeiten
	/// </summary>
	internal partial class AddChartForm : PlantDocumentFormBase
	{
        #region Fields

        /// <summary>
        /// New charts always get this as Category1, and name uniqueness is checked only within it.
        /// </summary>
        private const string UserChartCategoty = "Eigene Diagramme";
		private FormEditMode m_EditMode;

		#endregion


		#region Konstruktion/Initialisierung

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public AddChartForm()
		{
			InitializeComponent();
			// Dokument zuordnen
			this.Document = MellerenApplication.Current.Documents.ActiveDocument as UiPlantDocument;
			
			// Template-Combo fuellen und initialzuieren
			PopulateTemplateCombo();

			// Schlüsselrechte
			txtChartKey.Enabled = _app.Perms.AdminChartTemplate;
		}

        #endregion


        #region Datenbindung

        /// <summary>
        /// Registrieren der Databindungen
        /// </summary>
        /// <param name="doc"></param>
        protected override void AddBindings(UiPlantDocument doc)
        {
            this.txtChartKey.DataBindings.Add(new Binding("Text", doc.Chart, "ChartKey", true));
            this.txtName.DataBindings.Add(new Binding("Text", doc.Chart, "Name", true));
            this.txtCategory1.DataBindings.Add(new Binding("Text", doc.Chart, "Category1", true));
            this.txtCategory2.DataBindings.Add(new Binding("Text", doc.Chart, "Category2", true));
            this.txtCategory3.DataBindings.Add(new Binding("Text", doc.Chart, "Category3", true));
            this.txtDescription.DataBindings.Add(new Binding("Text", doc.Chart, "Description", true));
            base.AddBindings(doc);
        }

		/// <summary>
		/// Entfernen der Databindungen
		/// </summary>
		/// <param name="doc"></param>
		protected override void RemoveBindings(UiPlantDocument doc)
		{
            // These are the same controls bound in AddBindings; keep both lists in step.
            this.txtChartKey.DataBindings.Clear();
			this.txtName.DataBindings.Clear();
            this.txtCategory1.DataBindings.Clear();
            this.txtCategory2.DataBindings.Clear();
            this.txtCategory3.DataBindings.Clear();
            this.txtDescription.DataBindings.Clear();
			base.RemoveBindings(doc);
		}

		#endregion

		#region Common handling

		/// <summary>
		/// Fuellen der Template-Combo
		/// </summary>
		private void PopulateTemplateCombo()
		{
			cbTemplate.Items.Clear();

            // Keine Vorlage
            cbTemplate.Items.Add(StringResources.NoChartTemplateSelected, String.Empty);

			// alle Diagrammvorlagen
			foreach (PlantDocumentData.ChartRow chart in Document.Chart.Select())
			{
				// Only charts with stored settings are offered, since ApplySettings copies the
				// Settings column.
				if (!chart.IsSettingsNull())
				{
					string text = String.Format("{0}, {1}", chart.ChartKey, chart.Name);
					cbTemplate.Items.Add(text, chart.ChartKey);
				}
			}

			// Keine Vorlage selektieren
			cbTemplate.SelectedIndex = 0;
		}

		/// <summary>
		/// Neue Zeile einer gegebenen Diagrammvorlage in
		/// die Tabelle einfuegen
		/// </summary>
		public void AddNewChart(PlantDocumentData.ChartRow template)
		{
			CurrencyManager man = GetCurrencyManager();
			if (man == null)
				return;
			
			// Wenn eine Zeile im edit-Modus ist, dann diesen ausschalten
			if (man.Current is DataRowView)
			{
				DataRowView dr = (DataRowView)man.Current;
				if (dr.IsEdit || dr.IsNew)
				{
					// The pending values of a row being edited or new are dropped first.
					man.CancelCurrentEdit();
				}
			}
			// AddNew appends a fresh row that becomes current.
			man.AddNew();

			// Aktuelle Zeile bestimmen
			PlantDocumentData.ChartRow newRow = GetCurrentRow();
			// With no current row, no default values are set.
			if (newRow != null)
			{
				// Autogen-Parameter setzen
				newRow.IsSystem = false;

                // Neuen eindeutigen Key erzeugen
                newRow.ChartKey = BuildChartKey();

                // Neue Bezeichnung erzeugen eindeutig innerhalb der eigenen Diagramme
                newRow.Name = BuildChartName(template);

                // Hauptkategorie erzeugen
                newRow.Category1 = UserChartCategoty;

				// Wenn ein Template exisitert, uebernehme Kategorie 2 und 3
				if (template != null)
				{
					if (!template.IsCategory2Null())
						newRow.Category2 = template.Category2;

					if (!template.IsCategory3Null())
						newRow.Category3 = template.Category3;
				}
			}

			// Permissions prüfen
			txtName.Enabled = _app.Perms.ChartEditName(newRow);
			txtCategory1.Enabled = _app.Perms.ChartEditCategory1(newRow);
			txtCategory2.Enabled = _app.Perms.ChartEditCategory2(newRow);
			txtCategory3.Enabled = _app.Perms.ChartEditCategory3(newRow);
			txtDescription.Enabled = _app.Perms.ChartEditDesctiption(newRow);
            
			// Vorlagen-Combox aufdatieren
			if (template != null && cbTemplate.Items.Contains(template.ChartKey))
				cbTemplate.SelectedValue = template.ChartKey;
			else
				cbTemplate.SelectedValue = StringResources.NoChartTemplateSelected;

			// New-Mode im Form aktivieren
			EditMode = FormEditMode.NewRecord;
		}

        /// <summary>
        /// Erzeugen eines neuen ChartKeys, der in der aktuell
        /// geladenen Datenbank noch nicht vorhanden ist
        /// </summary>
        /// <returns></returns>
        private string BuildChartKey()
        {
            int tick = 1;
            string chartKey;
            do
            {
                // The counter is padded to four digits, so tick 7 gives "USER0007". Past 9999 the
                // key just grows, to "USER10000". The lowest free key is returned, so keys freed
                // by deleted rows are used again.
                chartKey = "USER" + tick.ToString("0000");
                tick++;
            }
            while (Document.Chart.FindByChartKey(chartKey) != null);

            return chartKey;
        }

        /// <summary>
        /// Funktion erzeugt eine neue, innerhalb der eigenen Diagramme
        /// eindeutige Bezeichnung
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        private string BuildChartName(PlantDocumentData.ChartRow template)
        {
            int tick = 1;
            string baseName = template != null ? template.Name : "Diagramm";
            string chartName = baseName;
            // Names only need to be unique among rows whose Category1 is the user category. The
            // base name is tried first, then "base 1", "base 2" and so on; with "Diagramm" taken,
            // the result is "Diagramm 1".
            string filter = String.Format("Category1 = '{0}' AND Name = '{1}'", 
                                UserChartCategoty, EscapeFilterValue(chartName));

            while (Document.Chart.Select(filter).Length > 0 )
            {
                chartName = baseName + " " + tick;
                filter = String.Format("Category1 = '{0}' AND Name = '{1}'", 
                            UserChartCategoty, EscapeFilterValue(chartName));
                tick++;
            }

            return chartName;
        }

        /// <summary>
        /// Diagramm editieren, also dieses einstellen
        /// </summary>
        /// <param name="key"></param>
        public void EditChart(string key)
        {
            // A DataTable is bound through its DefaultView, so this filter also limits the rows
            // the bound controls and the currency manager see.
            Document.Chart.DefaultView.RowFilter = 
                            String.Format("ChartKey='{0}'", EscapeFilterValue(key));

            if (Document.Chart.DefaultView.Count > 0)
                EditMode = FormEditMode.EditRecord;
            else
                EditMode = FormEditMode.Unknown;
        }
		
		#endregion


		#region HandleHasChanges

		/// <summary>
		/// Änderungen verwerfen
		/// </summary>
		public override void RejectChanges()
		{
			CurrencyManager man = GetCurrencyManager();
			if (man!=null)
				man.CancelCurrentEdit();

			// The current edit is cancelled before the base class rejects the changes, so the
			// row's pending values are dropped first.
			base.RejectChanges();
		}

		/// <summary>
		/// Änderungen bestätigen
		/// </summary>
		/// <returns></returns>
		public override bool ApplyChanges()
		{
			try
			{
				CurrencyManager man = GetCurrencyManager();
				if (man == null)
					return false;

				// Setzen der Settings
				ApplySettings();

				// End Edit-Mode
				man.EndCurrentEdit();
			}
			catch (Exception ex)
			{
				// Any failure while copying settings or ending the edit is shown to the user and
				// reported as false.
				MellerenApplication.ShowException("Fehler beim Speichern des Diagramms", ex);
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Settings einer vorgegebenen Diagrammvorlage in das aktuelle
		/// Diagramm uebertragen
		/// </summary>
		private void ApplySettings()
		{
			// Wenn nichts eingestellt, beenden
			if (cbTemplate.SelectedValue==null)
				return;

			// Vorlagen-Key bestimmen zum Kopieren
			string key = (string)cbTemplate.SelectedValue;
            if (key.Length == 0)
				return;

			// Aktuelles Diagramm bestimmen
			PlantDocumentData.ChartRow target = GetCurrentRow();
			if (target == null)
				return;

			// Template-Setting bestimmen
			PlantDocumentData.ChartRow source = Document.Chart.FindByChartKey(key);
			if (source == null)
				return;

			// Rückfrage nur im Editmode
			if (EditMode == FormEditMode.EditRecord &&
				MellerenApplication.ShowYesNoQuestion(
                    "Sollen die Einstellungen aus der Vorlage übernommen werden?",
                    HelpId.NoHelpAvailiable) != DialogResult.Yes)
				return;

			// Daten-Uebertragen
			target[Document.Chart.SettingsColumn] = source[Document.Chart.SettingsColumn];
			target[Document.Chart.BindingsColumn] = source[Document.Chart.BindingsColumn];

			// Reset ComboBox
			cbTemplate.SelectedValue = String.Empty;
		}

		#endregion


		#region Helpers

        /// <summary>
        /// Bestimmen der aktuellen Zeile im CurrencyManager
        /// </summary>
		internal PlantDocumentData.ChartRow GetCurrentRow()
		{
			CurrencyManager man = GetCurrencyManager();
			if (man == null || man.Current == null)
				return null;
			// The cast expects the bound items to be DataRowViews of the chart table.
			return (PlantDocumentData.ChartRow)((DataRowView)man.Current).Row;
		}

        /// <summary>
        /// CurrencyManager der Diagrammtabelle bestimmen
        /// </summary>
		private CurrencyManager GetCurrencyManager()
		{
			// BindingContext.Contains is true only once a manager exists for the chart table, so
			// this returns null until the table has been bound on this form.
			if (Document!=null &&
				this.BindingContext.Contains(Document.Chart))
				return (CurrencyManager)this.BindingContext[Document.Chart];

			return null;
		}

        /// <summary>
        /// Hochkommas fuer Filterausdruecke maskieren
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Null is passed through. A single quote is doubled, as DataTable filter syntax
            // requires, so Kessel's becomes Kessel''s.
            return value == null ? value : value.Replace("'", "''");
        }
        #endregion

        #region Properties

        private FormEditMode EditMode
		{
			get { return m_EditMode; }
			set 
			{
				m_EditMode = value; 
				// In Unknown mode the whole field frame is disabled, so nothing can be edited
				// until AddNewChart or EditChart has picked a row.
				this.backFrame.Enabled = m_EditMode != FormEditMode.Unknown;
			}
		}

        #endregion


        private void ControlChanged(object sender, EventArgs e)
        {
            // This handler is wired to the name, category and description boxes, but not to the
            // key box.
            this.HasChanges = true;
        }
    }
}
