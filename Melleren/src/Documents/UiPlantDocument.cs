/*
 * Wraps the plant dataset as an application document: it loads a plant from a data source, saves
 * it or exports it as an XML template, and opens the schema, balance, energy, figure and chart
 * pages for it. TryLoad may ask the user to pick a plant before Load, then raises TitleChanged and
 * runs the optional post-load steps. Recorded values are loaded one period at a time; the two
 * loaded-day fields record which range RecValue currently holds, and EnsureSelectedPeriodRecValues
 * uses them to skip reloads or to prompt before discarding edits. Handlers on the Property,
 * Period, Layer and Plant tables keep the title and the main form's period and layer lists current
 * while this document is active.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Properties;
using System.Data.SqlServerCe;

namespace Melleren.Documents
{
    /// <summary>
    /// Both the document state and the dataset tables come from PlantDocument; this class adds the
    /// UI behaviour on top.
    /// </summary>
    internal class UiPlantDocument : PlantDocument, IDocument
    {
        private MellerenApplication m_app;

        /// <summary>
        /// firstDayLoaded and lastDayLoaded hold the day range of the recorded values in RecValue;
        /// DateTime.MinValue.Date stands for "nothing loaded".
        /// </summary>
        private DateTime firstDayLoaded;
        private DateTime lastDayLoaded;

        public UiPlantDocument()
        {
            m_app = MellerenApplication.Current;
            firstDayLoaded = DateTime.MinValue.Date;
            lastDayLoaded = DateTime.MinValue.Date;

            // Event handlers aktivieren.
            SubscribeEvents();
        }

        /// <summary>
        /// Abonniert einige Systemdaten
        /// </summary>
        private void SubscribeEvents()
        {
            // Table handlers are attached once, here in the constructor; RowDeleted on Period and
            // Layer shares the handler used for RowChanged.
            Property.ColumnChanged += new DataColumnChangeEventHandler(Property_ColumnChanged);
            Period.RowChanged += new DataRowChangeEventHandler(Period_RowChanged);
            Period.RowDeleted += new DataRowChangeEventHandler(Period_RowChanged);
            Layer.RowChanged += new DataRowChangeEventHandler(Layer_RowChanged);
            Layer.RowDeleted += new DataRowChangeEventHandler(Layer_RowChanged);
            Plant.ColumnChanged += new DataColumnChangeEventHandler(Plant_ColumnChanged);
        }

        /// <summary>
        /// Hebt Abonnement auf einige Systemdaten-Events auf.
        /// </summary>
        private void UnSubscribeEvents()
        {
            Property.ColumnChanged -= new DataColumnChangeEventHandler(Property_ColumnChanged);
            Layer.RowChanged -= new DataRowChangeEventHandler(Layer_RowChanged);
            Layer.RowDeleted -= new DataRowChangeEventHandler(Layer_RowChanged);
            Period.RowChanged -= new DataRowChangeEventHandler(Period_RowChanged);
            Period.RowDeleted -= new DataRowChangeEventHandler(Period_RowChanged);
            Plant.ColumnChanged -= new DataColumnChangeEventHandler(Plant_ColumnChanged);
        }

        #region IDocument-Schnittstelle

        public event EventHandler TitleChanged;
        public event EventHandler LockedDateChanged;

        string IDocument.Title
        {
            get { return Title; }
        }

        Guid IDocument.Key
        {
            get { return base.Key; }
        }

        void IDocument.Save()
        {
            Save();
        }

        void IDocument.SaveAs()
        {
            SaveAs();
        }

        /// <summary>
        /// Save As is offered only once the document has a non-empty key.
        /// </summary>
        bool IDocument.CanSaveAs
        {
            get { return Key != Guid.Empty; }
        }

        bool IDocument.Load(DataSourcePath path)
        {
            return TryLoad(path);
        }

        void IDocument.OpenDefaultView()
        {
            // Unlike ShowPlantSchemaView, this adds a new schema page without checking the panel
            // for an existing one.
            if (Diagram.FindPlantShemaGuid() == Guid.Empty)
            {
                Guid.NewGuid();
            }
            PlantShemaPage page = new PlantShemaPage(this, DiagramType.Schema);
            m_app.Panels.ContentPanel.AddPage(page);
        }

        bool IDocument.IsModified
        {
            get { return IsModified; }
        }

        #endregion IDocument-Schnittstelle

        #region Ueberschreibungen

        /// <summary>
        /// After the base copies the template, the new document gets a unique name and is marked as
        /// a new source bound to the template's plant guid.
        /// </summary>
        public override void LoadDefaults(PlantDocumentData template)
        {
            base.LoadDefaults(template);

            GenerateUniqueName();
            SourcePath.SourceType = DataSourceType.New;
            SourcePath.PlantGuid = ThePlant.PlantGuid;
            // Recorded values carried over from the template are flagged as modified, so they are
            // saved or prompted for like edited data.
            if (RecValue.Rows.Count > 0)
            {
                IsRecordedValuesModified = true;
            }
        }

        /// <summary>
        /// Gives the plant's Name property a title not yet used by any open document; without a
        /// Name property row nothing is changed.
        /// </summary>
        private void GenerateUniqueName()
        {
            PlantDocumentData.PropertyRow prop = Property.GetByPlantKey(ThePlant.PlantGuid, "Name");
            if (prop == null)
            {
                return;
            }

            string newName;
            string NameExpr;
            // A name made only of spaces counts as empty and falls back to the new-plant resource
            // name; otherwise the untrimmed value is used as the base.
            if (prop.IsPropValueNull() == false && string.IsNullOrEmpty(prop.PropValue.Trim()) == false)
            {
                NameExpr = prop.PropValue + " ({0})";
            }
            else
            {
                NameExpr = StringResources.NewPlantName + " ({0})";    
            }

            // Numbering starts at 1: for "Plant A", "Plant A (1)" is tried first and, if that
            // title is open, "Plant A (2)", and so on.
            int n = 0;
            do
            {
                newName = string.Format(NameExpr, ++n);
            }
            while (m_app.Documents.IsTitleInList(newName));

            // Setting PropValue raises Property_ColumnChanged, which fires TitleChanged when the
            // row has a plant guid.
            prop.PropValue = newName;
        }

		/// <summary>
		/// For SQL Server or a database file without a plant key the user may be asked to choose a
		/// plant; returns false without loading if none is obtained.
		/// </summary>
		public bool TryLoad(DataSourcePath sourcePath)
		{
            // Only SQL Server and database sources without a plant guid need the query; other
            // source types load directly.
            if ((sourcePath.SourceType == DataSourceType.SqlServer || sourcePath.SourceType == DataSourceType.Database) && sourcePath.PlantGuid == Guid.Empty)
            {
                sourcePath.PlantGuid = QueryPlantGuid(sourcePath);
                // An empty guid here means no plants were found or the user cancelled the
                // selection dialog, so nothing is loaded.
                if (sourcePath.PlantGuid == Guid.Empty)
                {
                    return false;
                }
            }

			Load(sourcePath);
			
			// TitleChanged fires after Load so listeners read the loaded plant name.
			FireTitleChanged();

            // The operation-state update and the current-year period are optional post-load steps
            // controlled by user settings; they run before the resource check.
            if (Settings.Default.UpdateOpStateOnLoad)
            {
                UpdateOperationState();
            }
            if (Settings.Default.EnsureCurrentPeriodOnLoad)
            {
                EnsureYearPeriodExists(DateTime.Now.Year);
            }

            CheckDocumentResources();

			return true;
		}

        /// <summary>
        /// Any exception from the resource check is shown to the user and swallowed, so a failed
        /// check never makes TryLoad fail.
        /// </summary>
        private void CheckDocumentResources()
        {
            try
            {
                DocumentResouceChecker checker = new DocumentResouceChecker(this);
                checker.Check();
            }
            catch (Exception e)
            {
                MellerenApplication.ShowException("Fehler beim Prüfen des Dokuments auf fehlende Ressourcen!", e);
            }
        }

        /// <summary>
        /// Updatet den Betriebszustand.
        /// </summary>
        public void UpdateOperationState()
        {
            OperationStateParamManager opStateManager = new OperationStateParamManager(this);
            opStateManager.Update();
        }

        /// <summary>
        /// Resolves a plant guid from the source's plant list: more than one plant opens a
        /// selection dialog, exactly one is taken without asking, and none shows an error;
        /// Guid.Empty is returned on error or cancel.
        /// </summary>
        private Guid QueryPlantGuid(DataSourcePath path)
        {
            Guid ret = Guid.Empty;
            PlantListDictionary list;
            PlantSystem sys = new PlantSystem(m_app.Perms);

            list = sys.GetPlantList(path);
            if (list.Count > 1)
            {
                using (OpenDbDocumentForm dlg = new OpenDbDocumentForm(path.SourceType, path.Connection))
                {
                    if (dlg.ShowDialog(m_app.MainForm) == DialogResult.OK) ret = dlg.PlantGuid;
                }
            }
            else if (list.Count == 1)
            {
                // A one-element array is used to pull the only value out of the dictionary.
                PlantListItem[] items = new PlantListItem[1];
                list.Values.CopyTo(items, 0);
                ret = items[0].PlantGuid;
            }
            else
            {
                MellerenApplication.ShowError(StringResources.MsgNoDocumentInDB, HelpId.NoHelpAvailiable);
            }

            return ret;
        }

        /// <summary>
        /// Attaches the progress handler only for this save and detaches it in finally; a
        /// concurrency conflict is reported and traced, while any other exception propagates after
        /// the cleanup.
        /// </summary>
        public void Save()
        {
            ProgressInfo prog = null;
            try
            {
                prog = MellerenApplication.Current.ShowStatus(string.Format(StringResources.SavingDocument, Title), 0.0);
                Progress += new ProgressEventHandler(Document_Progress);
                Save(false);
            }
            catch (System.Data.DBConcurrencyException ex)
            {
                MellerenApplication.ShowError(StringResources.MsgDocSaveConcurrency, HelpId.NoHelpAvailiable);
                FWTrace.TraceException(ex);
            }
            finally
            {
                Progress -= new ProgressEventHandler(Document_Progress);
                MellerenApplication.Current.ShowStatus(prog);
            }
        }

        /// <summary>
        /// Asks for a file name first; if the dialog is cancelled nothing is written, though the
        /// finally block still runs with a null progress object.
        /// </summary>
        public void SaveAs()
        {
            ProgressInfo prog = null;
            try
            {
                string fileName = GetSaveAsFileName();
                if (string.IsNullOrEmpty(fileName) == false)
                {
                    prog = MellerenApplication.Current.ShowStatus(string.Format(StringResources.SavingDocument, Title), 0.0);
                    Progress += new ProgressEventHandler(Document_Progress);
                    PlantSystem sys = new PlantSystem(m_app.Perms);
                    // Report template data is loaded into this document before the tables are
                    // copied into the template file.
                    sys.LoadReportTemplateData(this);
                    SaveAsTemplate(fileName);
                    // Remembers the chosen folder as the last template directory.
                    Settings.Default.LastTemplateDirectory = new System.IO.FileInfo(fileName).DirectoryName;
                }
            }
            catch (DBConcurrencyException e)
            {
                MellerenApplication.ShowError(StringResources.MsgDocSaveConcurrency, HelpId.NoHelpAvailiable);
                FWTrace.TraceException(e);
            }
            finally
            {
                Progress -= new ProgressEventHandler(Document_Progress);
                MellerenApplication.Current.ShowStatus(prog);
            }
        }

        private string GetSaveAsFileName()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckPathExists = true;
            // DefaultExt takes the extension without its leading period, so the first character of
            // the configured extension is removed.
            dlg.DefaultExt = AlyFiles.DefaultPlantTemplateExtension.Remove(0, 1);
            dlg.Title = StringResources.SaveAsDialogTitle;
            dlg.AddExtension = true;
            dlg.Filter = BuildSaveAsFilter();
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            dlg.InitialDirectory = Settings.Default.GetSaveAsDirectory();
            dlg.OverwritePrompt = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return dlg.FileName;
            }
            else
            {
                return null;
            }
        }

        private string BuildSaveAsFilter()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Util.BuildFileFilter(StringResources.PlantTemplates, AlyFiles.GetPlantTemplateExt()));
            return sb.ToString();
        }

        /// <summary>
        /// Copies every table except RecValue into a fresh PlantDocument and writes it as XML, so
        /// templates never carry recorded values.
        /// </summary>
        private void SaveAsTemplate(string fileName)
        {
            PlantDocument doc = new PlantDocument();
            // Validation is off while tables are merged one at a time and back on before writing;
            // the lookup by table name expects the fresh document to have the same table names.
            doc.EnableValidation = false;
            // Tables von allen Typen mergen, außer RecValue!
            foreach (DataTable table in Tables)
            {
                if (table.TableName.Equals(RecValue.TableName) == false)
                {
                    doc.Tables[table.TableName].Merge(table, false);
                }
            }
            doc.EnableValidation = true;
            doc.WriteXml(fileName);
        }

        #endregion Ueberschreibungen

        #region UnderstatementsManagment

        public bool AreRecValuesLoaded(int periodId)
        {
            return AreRecValuesLoaded(Period.FindByPeriodId(periodId));
        }

        /// <summary>
        /// A period counts as loaded only when both its first and last day match the loaded range;
        /// a null row, for example an unknown period id, gives false.
        /// </summary>
        public bool AreRecValuesLoaded(PlantDocumentData.PeriodRow row)
        {
            if (row != null && firstDayLoaded == row.FirstDay && lastDayLoaded == row.LastDay)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears RecValue and resets the range to the MinValue sentinel, so no period counts as
        /// loaded afterwards.
        /// </summary>
        public void UnLoadRecordedValues()
        {
            RecValue.Clear();
            firstDayLoaded = DateTime.MinValue.Date;
            lastDayLoaded = DateTime.MinValue.Date;
        }

        /// <summary>
        /// Loads Recorded Values for <see cref="PeriodRow">Period</see>
        /// </summary>
        /// <param name="periodRow"></param>
        public override void LoadRecordedValues(PlantDocumentData.PeriodRow periodRow)
        {
            // The range is recorded after the base load; a null period resets it to the sentinel.
            base.LoadRecordedValues(periodRow);
            if (periodRow != null)
            {
                firstDayLoaded = periodRow.FirstDay;
                lastDayLoaded = periodRow.LastDay;
            }
            else
            {
                firstDayLoaded = DateTime.MinValue.Date;
                lastDayLoaded = DateTime.MinValue.Date;
            }
        }

        /// <summary>
        ///     Replaces the current recorded data in the plant document with 
        ///     the data of the selected period.
        /// </summary>
        /// <param name="forceReload"></param>
        /// <returns></returns>
        public bool EnsureSelectedPeriodRecValues(bool forceReload)
        {
            // With forceReload false and the selected period already loaded this returns at once
            // without touching RecValue.
            if (AreRecValuesLoaded(SelcetedPeriodId) && !forceReload) return true;
            // Unsaved recorded values must be saved or discarded first; Cancel, or a Yes whose
            // save fails, returns false and keeps the current values.
            if (IsRecordedValuesModified && !PromptForSaveRecValues()) return false;
            LoadRecordedValues(SelcetedPeriodId);

            return true;
        }

        /// <summary>
        ///     Replaces the current recorded data in the plant document with 
        ///     the data of the selected period.
        /// </summary>
        /// <returns></returns>
        public bool EnsureSelectedPeriodRecValues()
        {
            return EnsureSelectedPeriodRecValues(false);
        }

        private bool PromptForSaveRecValues()
        {
            // Yes saves the whole document and returns whether that worked, No discards the edits
            // by returning true, and Cancel returns false.
            DialogResult resp = MellerenApplication.ShowYesNoCancelQuestion(StringResources.MsgSaveOnChangedRecValues, 
                                                                             MessageType.Warning, HelpId.NoHelpAvailiable);
            if (resp == DialogResult.Yes) 
                return m_app.Documents.SaveDocument(this);
			return resp == DialogResult.No;
        }

        /// <summary>
        /// Shows status progress around the base save of the recorded values; the handler is
        /// removed even if the save throws.
        /// </summary>
        public override void SaveRecordedValues()
        {
            ProgressInfo progres = null;
            try
            {
                progres = MellerenApplication.Current.ShowStatus("Die Betriebsdaten werden gespeichert...", 0.0);
                Progress += new ProgressEventHandler(Document_Progress);
                base.SaveRecordedValues();
            }
            finally 
            {
                Progress -= new ProgressEventHandler(Document_Progress);
                MellerenApplication.Current.ShowStatus(progres);
            }
        }

        #endregion UnderstatementsManagment

        #region Properties-Definitionsbereich

        /// <summary>
        /// The title is the plant name, which GenerateUniqueName and Property_ColumnChanged keep in
        /// step with TitleChanged.
        /// </summary>
        public string Title 
        {
            get { return PlantName; }
        }

        #endregion

        #region Event-Handler

        void Document_Progress(object sender, ProgressEventArgs args)
        {
            MellerenApplication.Current.ShowStatus(args.Message, args.Progress);
        }

        /// <summary>
        /// Only a change to PropValue of the Name property on a row with a plant guid changes the
        /// title.
        /// </summary>
        void Property_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row is PlantDocumentData.PropertyRow)
            {
                PlantDocumentData.PropertyRow prop = (PlantDocumentData.PropertyRow)e.Row;
                if (!prop.IsPropPlantGuidNull() &&
                    prop.PropertyKey == "Name" &&
                    e.Column.ColumnName == "PropValue")
                {
                    FireTitleChanged();
                }
            }
        }

        void Period_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Row edits (Change) are ignored; additions, deletions and other actions refresh the
            // main form's period list, and only while this document is active.
            if (e.Action != DataRowAction.Change &&
                m_app.Documents.ActiveDocument == this)
            {
                m_app.MainForm.UpdatePeriodList();
            }
        }

        void Layer_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action != DataRowAction.Change &&
                m_app.Documents.ActiveDocument == this)
            {
                m_app.MainForm.UpdateLayerList();
            }
        }

        /// <summary>
        /// Changing the selected period or layer column refreshes the matching main-form list;
        /// inactive documents are ignored.
        /// </summary>
        void Plant_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (m_app.Documents.ActiveDocument != this)
            {
                return;
            }
            if (e.Column == Plant.SelectedPeriodColumn)
            {
                m_app.MainForm.UpdatePeriodList();
            }
            else if (e.Column == Plant.SelectedLayerColumn)
            {
                m_app.MainForm.UpdateLayerList();
            }
        }

        #endregion Event-Handler

        #region IDocument ShowView-Methods

        #region PlantFigurePage

        /// <summary>
        /// The page key makes this idempotent: a page is created only when none exists for this
        /// document, and select decides whether it is brought to the front.
        /// </summary>
        public void ShowFiguresView(bool select)
        {
            string key = PlantFigurePage.MakeKey(this);
            if (m_app.Panels.ContentPanel.HasPage(key) == false)
            {
                PlantFigurePage page = new PlantFigurePage(this, Guid.Empty);
                m_app.Panels.ContentPanel.AddPage(page);
            }
            if (select) m_app.Panels.ContentPanel.SelectPage(key);
        }

        #endregion PlantFigurePage

        #region PlantShemaPage

        public void ShowPlantSchemaView(bool select)
        {
            string pageKey = PlantShemaPage.MakeKey(this, DiagramType.Schema);
            if (m_app.Panels.ContentPanel.HasPage(pageKey) == false)
            {
                PlantShemaPage page = new PlantShemaPage(this, DiagramType.Schema);
                m_app.Panels.ContentPanel.AddPage(page);
            }
            if (select) m_app.Panels.ContentPanel.SelectPage(pageKey);
        }

        #endregion PlantShemaPage

        #region PlantBalancePage

        public void ShowBalanceView(bool select)
        {
            // The balance view is a PlantShemaPage with DiagramType.Balance, so its key differs
            // from the schema and energy pages for the same document.
            string pageKey = PlantShemaPage.MakeKey(this, DiagramType.Balance);
            if (m_app.Panels.ContentPanel.HasPage(pageKey) == false)
            {
                PlantShemaPage page = new PlantShemaPage(this, DiagramType.Balance);
                m_app.Panels.ContentPanel.AddPage(page);
            }
            if (select) m_app.Panels.ContentPanel.SelectPage(pageKey);
        }

        #endregion PlantBalancePage

        #region PlantEnergyPage

        public void ShowEnergyView(bool select)
        {
            string pageKey = PlantShemaPage.MakeKey(this, DiagramType.Energy);
            if (m_app.Panels.ContentPanel.HasPage(pageKey) == false)
            {
                PlantShemaPage page = new PlantShemaPage(this, DiagramType.Energy);
                m_app.Panels.ContentPanel.AddPage(page);
            }
            if (select) m_app.Panels.ContentPanel.SelectPage(pageKey);
        }

        #endregion PlantEnergyPage

        #region PlantChartPage

        public void ShowChartView(bool select)
        {
            string key = ChartPage.MakeKey(this);
            if (m_app.Panels.ContentPanel.HasPage(key) == false)
            {
                ChartPage page = new ChartPage(this, Guid.Empty);
                m_app.Panels.ContentPanel.AddPage(page);
            }
            if (select) m_app.Panels.ContentPanel.SelectPage(key);
        }

        #endregion PlantChartPage

        #endregion IDocument ShowView-Methods

        #region Access document images

        public Image GetDocumentImage()
        {
            // Source types not listed, such as DataSourceType.Database, get the unknown-source
            // icon.
            switch (SourcePath.SourceType)
            {
                case DataSourceType.New:
                    return Resources.ImgNewSchemaIcon;
                case DataSourceType.SqlServer:
                    return Resources.ImgDbSchemaIcon;
                case DataSourceType.SqlCe:
                    return Resources.ImgSqlCeDbSchemaIcon;
                default:
                    return Resources.ImgUknSchemaIcon;
            }
        }

        public Image GetBalanceImage()
        {
            return Resources.ImgBalanceIcon;
        }

        public Image GetEnergyImage()
        {
            return Resources.ImgEnergyIcon;
        }

        public Image GetFigureViewImage()
        {
            return Resources.ImgFigureViewIcon;
        }

        public Image GetChartViewImage()
        {
            return Resources.ImgChartViewIcon;
        }

        #endregion Access document images

        /// <summary>
        /// Raises TitleChanged only when it has subscribers, with empty event arguments.
        /// </summary>
        private void FireTitleChanged()
        {
            if (TitleChanged != null)
            {
                TitleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Internal so other classes in the assembly can tell listeners that the locked date
        /// changed.
        /// </summary>
        internal void FireLockedDateChanged()
        {
            if (LockedDateChanged != null)
            {
                LockedDateChanged(this, new EventArgs());
            }
        }
    }
}
