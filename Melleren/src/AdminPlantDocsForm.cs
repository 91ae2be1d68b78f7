/*
 * Administrative dialog that lists every plant document in the configured data source and, for the
 * rows the user checks, deletes whole documents or only their recorded operating values. The
 * constructor reads the data source type and connection string from settings, builds a two-column
 * table and fills it from PlantSystem.GetPlantList before binding it to the grid. After each check
 * change and each reload, DocumentSelectionChanged recounts the checked rows to enable the two
 * buttons. Documents that are currently open in the application are skipped when deleting, but
 * their values can still be cleared.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Framework;

namespace Melleren
{
    partial class AdminPlantDocsForm : Form
    {
        private MellerenApplication m_App = MellerenApplication.Current;
        private PlantSystem m_PlantSystem;
        private DataTable m_PlantDocs;
        /// <summary>
        /// Built once in the constructor and passed to every PlantSystem call, so all lookups and
        /// deletions go to the same data source.
        /// </summary>
        private DataSourcePath m_Path;

        #region -- Construction ---------------------------------------------

        public AdminPlantDocsForm()
        {
            InitializeComponent();
            Util.LocalizeGrid(docGrid);

            // The settings are read only here, so a change made while the dialog is open does not
            // take effect for it.
            m_Path = new DataSourcePath();
            m_Path.SourceType = Properties.Settings.Default.DefDataSourceType;
            m_Path.Connection = Properties.Settings.Default.ConnectionString;
            m_PlantSystem = new PlantSystem(m_App.Perms);

            InitPlantDocsTable();
            AddBindings();
        }
        #endregion

        private void InitPlantDocsTable()
        {
            // The handlers cast the PlantGuid cell straight to Guid, which relies on this column
            // type.
            m_PlantDocs = new DataTable();
            m_PlantDocs.Columns.Add("PlantGuid", typeof(Guid));
            m_PlantDocs.Columns.Add("Name", typeof(string));

            QueryDocuments();
        }

        private void AddBindings()
        {
            docGrid.SetDataBinding(m_PlantDocs, null);
        }

        private void QueryDocuments()
        {
            // Clearing first lets the list be reloaded after deletions without duplicate rows.
            m_PlantDocs.Clear();

            try
            {
                // Anlagendokumente vom Server holen
                foreach (PlantListItem item in m_PlantSystem.GetPlantList(m_Path).Values)
                {
                    // The order of the values must match the order in which the columns were
                    // added: PlantGuid first, then Name.
                    m_PlantDocs.Rows.Add(
                        new object[] { 
                        item.PlantGuid,
                        item.Name
                        });
                }

                // Recomputes the button states after the refill. If the server call throws, this
                // step is skipped and the buttons keep their previous state.
                DocumentSelectionChanged();
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(Melleren.Properties.StringResources.ExQueryPlantDocs, ex);
            }
        }

        /// <summary>
        /// Example: three rows checked, one of them open in the application, gives numChecked 3 and
        /// numUnlocked 2, so both buttons are enabled. If every checked document is open, only the
        /// operating-values button is enabled; if nothing is checked, neither is.
        /// </summary>
        private void DocumentSelectionChanged()
        {
            int numChecked = 0;
            int numUnlocked = 0;

            // Buttons fürs Dokumente löschen/editieren auswerten
            foreach (GridEXRow rootRow in docGrid.GetCheckedRows()) // GetCheckedRows() returns root rows only
            {
                numChecked++;
                Guid plantGuid = (Guid)rootRow.Cells["PlantGuid"].Value;

                if (m_App.Documents.IsDocumentLoaded(plantGuid) == false)
                    numUnlocked++;
            }

            btnDelDoc.Enabled = numUnlocked > 0;
            btnDelRecValues.Enabled = numChecked > 0;
        }

        /// <summary>
        /// An exception ends the loop, but documents deleted before it stay deleted and are
        /// counted, so the warning and the reload below still run.
        /// </summary>
        private void DeleteSelectedPlants()
        {
            int numFailed = 0;
            int numDeleted = 0;

            // Abfrage, ob tatsächlich gelöscht werden soll
            if (MellerenApplication.ShowYesNoQuestion(Melleren.Properties.StringResources.MsgDelSelPlantDocs, HelpId.NoHelpAvailiable) != DialogResult.Yes)
                return;

            try
            {
                foreach (GridEXRow rootRow in docGrid.GetCheckedRows()) // GetCheckedRows() returns root rows only
                {
                    Guid plantGuid = (Guid)rootRow.Cells["PlantGuid"].Value;
                    if (m_App.Documents.IsDocumentLoaded(plantGuid) == true)
                    {
                        ++numFailed;
                    }
                    else
                    {
                        // Dokument löschen...
                        m_PlantSystem.DeletePlant(m_Path, plantGuid);

                        // Falls das zuletzt verwendete Dokument gelöscht wurde, den Verweis löschen
                        if (Properties.Settings.Default.PlantGuid == plantGuid)
                            Properties.Settings.Default.PlantGuid = Guid.Empty;

                        // Counted only for documents that were actually deleted; this count
                        // decides whether the list is reloaded.
                        numDeleted++;
                    }
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(Melleren.Properties.StringResources.ExDelPlantDoc, ex);
            }

            if (numFailed > 0)
            {
                // Meldung ausgeben, dass nicht alle Anlagendokumente gelöscht werden 
                // konnten, da diese noch geöffnet sind
                MellerenApplication.ShowWarning(Melleren.Properties.StringResources.MsgDelPlantDocClose, HelpId.NoHelpAvailiable);
            }

            // The list is reloaded only when something was removed, so a run where every document
            // was open leaves the grid as it is.
            if (numDeleted > 0)
            {
                QueryDocuments();
            }
        }

        /// <summary>
        /// An exception ends the loop part-way; documents handled before it keep their values
        /// cleared. The list is not reloaded because no document is removed.
        /// </summary>
        private void DeleteRecValuesFromSelectedPlants()
        {
            // Abfrage, ob tatsächlich gelöscht werden soll
            if (MellerenApplication.ShowYesNoQuestion(Melleren.Properties.StringResources.MsgDelRecValues, HelpId.NoHelpAvailiable) != DialogResult.Yes)
                return;

            try
            {
                foreach (GridEXRow rootRow in docGrid.GetCheckedRows()) // GetCheckedRows() returns root rows only
                {
                    Guid plantGuid = (Guid)rootRow.Cells["PlantGuid"].Value;

                    // For a document that is open, the recorded values are also cleared in memory
                    // before the stored ones are deleted, so the open document and the data source
                    // both lose them.
                    if (m_App.Documents.IsDocumentLoaded(plantGuid) == true)
                    {
                        IDocument document = m_App.Documents.GetDocument(plantGuid);
                        if (document is PlantDocument)
                        {
                            ((PlantDocument)document).ClearRecordedValues();
                        }
                    }

                    m_PlantSystem.DeleteRecValues(m_Path, plantGuid);
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(Melleren.Properties.StringResources.ExDelRecValues, ex);
            }
        }

        #region -- Event Handlers -------------------------------------------
        private void docGrid_RowCheckStateChanged(object sender,
            RowCheckStateChangeEventArgs e)
        {
            DocumentSelectionChanged();
        }

        private void btnDelDoc_Click(object sender, EventArgs e)
        {
            DeleteSelectedPlants();
        }

        private void btnDelRecValues_Click(object sender, EventArgs e)
        {
            DeleteRecValuesFromSelectedPlants();
        }

        /// <summary>
        /// btnClose is also the form's CancelButton, so Escape closes the dialog in the same way.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
