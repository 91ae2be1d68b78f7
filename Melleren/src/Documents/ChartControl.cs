/*
 * Shows a Nevron chart as a view of a plant document and keeps the chart's saved state in that
 * document's chart table. The state is stored as a byte array in the chart row that ChartKey
 * selects, and it is copied between that row and the chart control. Loading settings and several
 * document events end in ReloadSeriesData, which binds each chart to document data through
 * ChartBinder. Saving first clears the series values so that the stored bytes hold only layout,
 * then reloads the data. The m_inSaveSettings flag stops the column change caused by a save from
 * reloading those same settings.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Melleren.Reports;
using Melleren.Common;
using Melleren.Framework;
using Melleren.Facade;

using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;

using Nevron.NChart;
using Nevron.Standard;

using Melleren.Properties;
using Melleren.Documents;


namespace Melleren.Documents
{
	internal class ChartControl : System.Windows.Forms.UserControl, IDocumentView
	{
		/// <summary>
		/// Set in the constructor and set to null when the view closes; the key-based SaveSettings
		/// and LoadSettings do nothing once it is null.
		/// </summary>
		private UiPlantDocument m_plantDoc;
		/// <summary>
		/// Chart state serialized right after InitializeComponent; LoadSettings uses it when there
		/// is no row or the row has no stored settings.
		/// </summary>
		private byte[] m_DefaultSettings = null;
		/// <summary>
		/// Key of the chart row this view shows; when it is null or empty, loading and saving by
		/// key are skipped.
		/// </summary>
		private string m_ChartKey;
		/// <summary>
		/// True while SaveSettings writes a row, so that LoadSettings and Chart_ColumnChanged
		/// ignore the change the write raises.
		/// </summary>
		private bool m_inSaveSettings = false;
       
        
		#region private void SubscribeEvents()
		/// <summary>
		/// Each handler added here needs a matching removal in UnsubscribeEvents, otherwise the
		/// document keeps calling this control after it closes.
		/// </summary>
		private void SubscribeEvents()
		{
		    m_plantDoc.Plant.ColumnChanged += new DataColumnChangeEventHandler(Plant_ColumnChanged);
			m_plantDoc.Period.RowChanged += new DataRowChangeEventHandler(Period_RowChanged);
			m_plantDoc.RecordedValuesUpdated += new EventHandler(m_plantDoc_RecordedValuesUpdated);
		    m_plantDoc.Chart.ColumnChanged += new DataColumnChangeEventHandler(Chart_ColumnChanged);
            m_plantDoc.AfterFigureValuesChanged += new EventHandler(m_plantDoc_AfterFigureValuesChanged);
		}
		#endregion

		#region private void UnsubscribeEvents()
		private void UnsubscribeEvents()
		{
            m_plantDoc.Plant.ColumnChanged -= new DataColumnChangeEventHandler(Plant_ColumnChanged);
			m_plantDoc.Period.RowChanged -= new DataRowChangeEventHandler(Period_RowChanged);
			m_plantDoc.RecordedValuesUpdated -= new EventHandler(m_plantDoc_RecordedValuesUpdated);
		    m_plantDoc.Chart.ColumnChanged -= new DataColumnChangeEventHandler(Chart_ColumnChanged);
            m_plantDoc.AfterFigureValuesChanged -= new EventHandler(m_plantDoc_AfterFigureValuesChanged);
		}
		#endregion

		internal UiPlantDocument PlantDocument
		{
			get { return m_plantDoc; }
		}

		internal string ChartKey
		{
			get {return m_ChartKey;}
			// Setting the key loads that row's settings at once; an empty key loads nothing.
			set 
			{
				m_ChartKey = value;
				LoadSettings();
			}
		}

		/// <summary>
		/// Loading replaces the whole chart state, including any series data, so ReloadSeriesData
		/// must run afterwards to bind document data again.
		/// </summary>
		internal void LoadSettings(PlantDocumentData.ChartRow row)
		{
			byte[] settings;
			if (row == null || row.IsSettingsNull())
			{
				settings = m_DefaultSettings;
			}
			else
			{
				settings = row.Settings;
			}

			using (MemoryStream ms = new MemoryStream(settings))
			{
				m_ChartControl.State.LoadFromStream(ms);
			}
            
			// A null row also clears the key, so later saves and loads by key are skipped until a
			// key is set again.
			m_ChartKey = (row != null) ? row.ChartKey : null ;
			ReloadSeriesData();
		}

		/// <summary>
		/// Clearing the values first keeps the stored settings free of computed data, and the
		/// reload afterwards restores it. Writing row.Settings raises Chart_ColumnChanged, which
		/// the key-based overload suppresses with m_inSaveSettings.
		/// </summary>
		internal void SaveSettings(PlantDocumentData.ChartRow row)
		{
			if (row == null)
				return;
			ClearChartData();
		    row.Settings = GetCurrentDiagramSettings();
			ReloadSeriesData();
		}

        /// <summary>
        /// Chart Editor ausführen
        /// </summary>
        internal void ShowEditor()
        {
            try
            {
                // CheckRegistryKeys has already warned the user when it returns false, so in that
                // case the editor is simply not opened.
                if (CheckRegistryKeys())
                {
                    m_ChartControl.ShowEditor();
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Chart Editor Fehler", ex);
            }
            // This runs even when the editor was skipped or threw, so whatever state the chart now
            // has is written back to the document.
            SaveSettings();
           
            ReloadSeriesData();
        }
        /// <summary>
        /// Returns null when ActiveChart is negative, which means no chart is active.
        /// </summary>
        internal NChart GetActiveChart()
        {
            if (this.m_ChartControl.Charts.ActiveChart >= 0)
            {
                return this.m_ChartControl.Charts[this.m_ChartControl.Charts.ActiveChart];
            }
            return null;

        }
		#region private string GetReportFilePath()
		/// <summary>
		/// An empty title falls back to the document key. The name gets the chart suffix, is made
		/// valid for the file system, is placed in the temp folder with the report extension, and
		/// is then made unique.
		/// </summary>
		private string GetReportFilePath()
		{
			string fileName = m_plantDoc.Title;
			if (fileName.Length == 0)
				fileName = m_plantDoc.Key.ToString();

            fileName = fileName + " (" + StringResources.Chart + ")";

		    fileName = FileSystem.BuildValidFileName(fileName);
			fileName = Path.GetTempPath() + fileName + AlyFiles.DefaultReportExtension;
			fileName = FileSystem.GetUniqueFileName(fileName);
			return fileName;
		}
		#endregion

		#region private string GetTemplateFilePath()
		private string GetTemplateFilePath()
		{			
			return Application.StartupPath + @"\Reports\Chart.xrtp";
		}
		#endregion

		#region private void Print()
		/// <summary>
		/// The report is built from the template in the program folder using the live chart
		/// control, so the PDF shows the chart as it is on screen.
		/// </summary>
		private void Print()
		{
			string outputFileName = GetReportFilePath();
			string templateFileName = GetTemplateFilePath();

            ChartReport report = new ChartReport(MellerenApplication.Current.Perms, m_ChartControl, m_plantDoc);
			report.BuildReport(templateFileName);
			report.Publish(outputFileName, Obrotro.Reporting.ReportFormat.PDF );

			OpenWithPdfREader(outputFileName);
		}
		#endregion

		#region private void OpenWithPdfREader()
		/// <summary>
		/// Starting a process with only the file path lets the system open the file with its
		/// associated application. Errors are shown to the user and are not rethrown.
		/// </summary>
		private void OpenWithPdfREader(string fileName)
		{
			try
			{

				System.Diagnostics.Process pdfProcess = new System.Diagnostics.Process();
				System.Diagnostics.ProcessStartInfo info 
					= new System.Diagnostics.ProcessStartInfo(@fileName);
 				
				pdfProcess.StartInfo = info;
				pdfProcess.Start();
			}
            catch (System.Exception ex)
            {
                MellerenApplication.ShowException("Fehler bei PDF Anzeige!", ex);
            }
		}
		#endregion

		#region OnClosingDocumentView
		/// <summary>
		/// Returns false when the view is already closed. Events are removed while m_plantDoc is
		/// still set, because UnsubscribeEvents dereferences it; the hosting page removes itself
		/// last.
		/// </summary>
		private bool OnClosingDocumentView()
		{
			if (m_plantDoc != null)
			{
				RemoveBindings();
				UnsubscribeEvents();
				m_plantDoc = null;
                (Parent as DocumentPageBase).RemoveDocumentPage();
				return true;
			}

			return false;
		}
		#endregion

		#region RemoveBindings()
		private void RemoveBindings()
		{
		}
		#endregion

		/// <summary>
		/// More than one chart raises an exception, which is only traced, so in that case no chart
		/// is refreshed. Each chart gets a binder for the current key, and a chart whose binder is
		/// null keeps its old data. Errors are traced and not shown.
		/// </summary>
		internal void ReloadSeriesData()
		{
			try
			{
                if (m_ChartControl.Charts.Count > 1)
                    throw new ApplicationException("Das Diagrammsteuerelement darf nur ein Diagramm haben.");

                foreach (NChart chart in m_ChartControl.Charts)
                {
                    ChartBinder binder = ChartBinder.Create(m_ChartKey, chart, m_plantDoc);
                    if (binder != null)
                        binder.RefreshChartData(m_ChartKey);
                }
                m_ChartControl.Refresh();
			}
			catch (Exception ex)
			{
                FWTrace.TraceException(ex, "Beim Laden der Diagrammdaten ist ein Fehler aufgtreten!");
			}
		}

        /// <summary>
        /// Serializes the whole control state, layout together with any series values it currently
        /// holds.
        /// </summary>
        private byte[] GetCurrentDiagramSettings()
		{
			byte[] settings;
			using (MemoryStream ms = new MemoryStream())
			{
                m_ChartControl.State.SaveToStream(ms);
				settings = ms.ToArray();
			}
			return settings;
		}

		/// <summary>
		/// Clears the Values and XValues of every data series in every chart and leaves the series
		/// definitions in place.
		/// </summary>
		private void ClearChartData()
		{
            foreach (NChart chart in m_ChartControl.Charts)
            {
                foreach (NSeriesBase series in chart.Series)
                {
                    foreach (NDataSeries data in series.GetDataSeries(DataSeriesMask.Values, DataSeriesMask.XValues, false))
                    {
                        data.Clear();
                    }
                }
            }
		}

		/// <summary>
		/// Skipped when it is reentered, after the view is closed, or when there is no key. The
		/// flag is reset in finally, so a failed save does not block later loads.
		/// </summary>
		internal void SaveSettings()
		{
			if (m_inSaveSettings || m_plantDoc == null || string.IsNullOrEmpty(m_ChartKey))
				return;

			try
			{
				m_inSaveSettings = true;
				SaveSettings(m_plantDoc.Chart .FindByChartKey(m_ChartKey));
			}
			finally
			{
				m_inSaveSettings = false;
			}
		}

		/// <summary>
		/// Skipped during a save so that settings just written are not read back into the control.
		/// </summary>
		private void LoadSettings()
		{
			if (m_inSaveSettings || m_plantDoc == null || string.IsNullOrEmpty(m_ChartKey))
				return;

			LoadSettings(m_plantDoc.Chart.FindByChartKey(m_ChartKey));
		}

		#region EventHandlers
		/// <summary>
		/// Ignored while the document is saving; reloads only when the changed row is the selected
		/// period and the action is an actual change.
		/// </summary>
		private void Period_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			if (m_plantDoc.IsSavingActive)
				return;

			if (e.Action != DataRowAction.Nothing && ((PlantDocumentData.PeriodRow)e.Row).PeriodId == m_plantDoc.SelcetedPeriodId)
			{
				ReloadSeriesData();
			}
		}

		private void Plant_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (m_plantDoc.IsSavingActive)
				return;

			// Of all plant columns, only the selected period changes the charted data.
			if (e.Column == m_plantDoc.Plant.SelectedPeriodColumn)
			{
				ReloadSeriesData();
			}
		}

        private void m_plantDoc_RecordedValuesUpdated(object sender, EventArgs e)
		{
			if (m_plantDoc.IsSavingActive)
				return;
			ReloadSeriesData();
		}
		
        private void m_plantDoc_AfterFigureValuesChanged(object sender, EventArgs e)
		{
			if (m_plantDoc.IsSavingActive)
				return;

			ReloadSeriesData();
		}

		//Wird in diesem Control zurückgespeichert
		private void Chart_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			// A change from any chart row reloads this control's own key, not only a change to the
			// row with that key.
			if (m_plantDoc.IsSavingActive || m_inSaveSettings)
				return;

			if (e.Column == m_plantDoc.Chart.SettingsColumn || e.Column == m_plantDoc.Chart.BindingsColumn)
			{
				LoadSettings();
			}
		}
		#endregion

		/// <summary>
		/// Checks if the necessary registry entries exist for the Nevron controls.
		/// Otherwise the user is asked to add them.
		/// </summary>
		private bool CheckRegistryKeys()
		{
			const string gradientKey = @"SOFTWARE\Nevron\ChartNet\AdvancedGradientGallery";
			const string imageKey = @"SOFTWARE\Nevron\ChartNet\ImageGallery";

			bool hasWriteAccess;
			try
			{
				// With &&, the second key is not tried when the first fails. Access-denied and
				// security exceptions count as having no write access.
				hasWriteAccess = EnsureRegistryKey(gradientKey) && EnsureRegistryKey(imageKey);
			}
			catch (UnauthorizedAccessException)
			{
				hasWriteAccess = false;
			}
			catch (System.Security.SecurityException)
			{
				hasWriteAccess = false;
			}

			if (!hasWriteAccess)
				MellerenApplication.ShowWarning(StringResources.NoNevronRegAccessMsg ,HelpId.NoHelpAvailiable,this);

		    return hasWriteAccess;
		}

		/// <summary>
		/// Tries to open the key for writing; if that fails, opens it read-only or creates it and
		/// adds access rules. The key is always closed, and the result is true whenever any handle
		/// was obtained, even a read-only one.
		/// </summary>
		private bool EnsureRegistryKey(string key)
		{
			RegistryKey subKey = Registry.LocalMachine.OpenSubKey(key, true);

			bool result = false;
			try
			{
                if (subKey == null)
                {
                    subKey = Registry.LocalMachine.OpenSubKey(key, false);

                    if (subKey == null)
                    {
                        subKey = Registry.LocalMachine.CreateSubKey(key);
                    }

                    if (subKey != null)
                    {
                        SetWritePermissions(subKey);
                    }
                }
			}
			finally
			{
				if (subKey != null)
				{
					subKey.Close();
					result = true;
				}
			}
			return result;
		}

		private void SetWritePermissions(RegistryKey hklm)
		{
			SecurityIdentifier sid = new SecurityIdentifier("S-1-1-0");      //Jeder
			RegistrySecurity rs;
			try
			{
				rs = hklm.GetAccessControl(AccessControlSections.All);
			}
			catch (PlatformNotSupportedException)
			{
				return;      // Mono: Registry ohne Zugriffsregeln, der angelegte Schlüssel ist beschreibbar
			}
			// Allows read, write and delete, inherited by subkeys, and adds this rule to the key's
			// existing access list.
			RegistryAccessRule rar = new RegistryAccessRule(sid,
				RegistryRights.ReadKey | RegistryRights.WriteKey | RegistryRights.Delete,
				InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow);
			rs.AddAccessRule(rar);
			hklm.SetAccessControl(rs);
		}

		#region declaration
		internal NChartControl m_ChartControl;

        private System.ComponentModel.IContainer components;
		#endregion

		public ChartControl(UiPlantDocument doc)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            m_plantDoc = doc;
            // Must come after InitializeComponent, so the defaults hold the designer's chart state
            // before any row is loaded.
            m_DefaultSettings = GetCurrentDiagramSettings();
		}

		public override void Refresh()
		{
			m_ChartControl.Refresh();
			base.Refresh();
		}

		#region IDocumentView Members

		#region SubscribeEvents()
		void IDocumentView.SubscribeEvents(IDocument doc)
		{
			// Only the document this view was built with is handled; any other document is
			// ignored.
			if (doc != null && doc == m_plantDoc)
				SubscribeEvents();		
		}
		#endregion

		#region UnsubscribeEvents()
		void IDocumentView.UnsubscribeEvents(IDocument doc)
		{
			if (doc != null && doc == m_plantDoc)
				UnsubscribeEvents();		
		}
		#endregion // UnsubscribeEvents

		#region UpdateDocument()
		bool IDocumentView.UpdateDocument(IDocument doc)
		{
			// Any UiPlantDocument returns true, but only this view's own document triggers a save;
			// other types are traced and return false.
			if (doc is UiPlantDocument)
			{
				if (doc == m_plantDoc)
					SaveSettings();
				
				return true;
			}
			else
			{
				FWTrace.TraceWarning( 
					string.Format("ChartControl ->  UpdateDocument called with '{0}' instead of '{1}'", doc.GetType(), typeof(UiPlantDocument)) );
			}
			
			return false;
		}
		#endregion

		#region Close(IDocument doc)
		bool IDocumentView.Close(IDocument doc)
		{
			// Another document closes without any action; this view's document returns true only
			// if the view was still open.
			return (doc != m_plantDoc || OnClosingDocumentView());
		}
		#endregion

		#region Document
		IDocument IDocumentView.Document
		{
			get { return m_plantDoc; }
		}
		#endregion

		#region CanUndo()
		/// <summary>
		/// Undo, redo, cut, copy, paste and Excel export are offered as unavailable; printing is
		/// the only supported command.
		/// </summary>
		bool IDocumentView.CanUndo() { return false;}
		#endregion

		#region Undo()
		void IDocumentView.Undo(){}
		#endregion
    
		#region CanRedo()
		bool IDocumentView.CanRedo() { return false;}
		#endregion

		#region Redo()
		void IDocumentView.Redo(){}
		#endregion

		#region CanCut()
		bool IDocumentView.CanCut(){return false;}
		#endregion

		#region Cut()
		void IDocumentView.Cut(){}
		#endregion

		#region CanCopy()
		bool IDocumentView.CanCopy() {return false;}
		#endregion

		#region Copy()
		void IDocumentView.Copy(){}
		#endregion

		#region CanPaste()
		bool IDocumentView.CanPaste() {return false;}
		#endregion

		#region Paste()
		void IDocumentView.Paste(){}
		#endregion

		#region CanPrint()
        
		bool IDocumentView.CanPrint() {return true;}
		#endregion

		#region Print()
		void IDocumentView.Print()
		{
			this.Print();
		}
		#endregion

		#region CanExportToExcel()
        bool IDocumentView.CanExportToExcel() { return false; }
		#endregion

		#region ExportToExcel()
		void IDocumentView.ExportToExcel()
		{

		}
		#endregion

		#endregion // IDocumentView Members
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartControl));
            this.m_ChartControl = new Nevron.NChart.NChartControl("NEVRON-LICENSE-KEY");
            this.SuspendLayout();
            // 
            // m_ChartControl
            // 
            this.m_ChartControl.BackColor = System.Drawing.SystemColors.Control;
            this.m_ChartControl.Background = ((Nevron.Standard.NBackground)(resources.GetObject("m_ChartControl.Background")));
            this.m_ChartControl.Charts = ((Nevron.NChart.NChartCollection)(resources.GetObject("m_ChartControl.Charts")));
            this.m_ChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ChartControl.InteractivityOperations = ((Nevron.NChart.NInteractivityOperationsCollection)(resources.GetObject("m_ChartControl.InteractivityOperations")));
            this.m_ChartControl.Labels = ((Nevron.Standard.NLabelCollection)(resources.GetObject("m_ChartControl.Labels")));
            this.m_ChartControl.Legends = ((Nevron.NChart.NLegendCollection)(resources.GetObject("m_ChartControl.Legends")));
            this.m_ChartControl.Location = new System.Drawing.Point(0, 0);
            this.m_ChartControl.MinimumSize = new System.Drawing.Size(200, 200);
            this.m_ChartControl.Name = "m_ChartControl";
            this.m_ChartControl.Settings = ((Nevron.NChart.NSettings)(resources.GetObject("m_ChartControl.Settings")));
            this.m_ChartControl.Size = new System.Drawing.Size(684, 465);
            this.m_ChartControl.TabIndex = 0;
            this.m_ChartControl.Text = "nChartControl1";
            this.m_ChartControl.Watermarks = ((Nevron.Standard.NWatermarkCollection)(resources.GetObject("m_ChartControl.Watermarks")));
            // 
            // ChartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_ChartControl);
            this.Name = "ChartControl";
            this.Size = new System.Drawing.Size(684, 465);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
