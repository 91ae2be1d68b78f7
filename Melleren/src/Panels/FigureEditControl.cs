/*
 * Shows the figure rows of the active plant document for one component and layer in a grid, and
 * lets the user edit them there. PlantLinkPage chooses the component through the UpdateFigureGrid
 * overloads, which rebind the grid to a filtered DataView and set default values for new rows.
 * While a component is bound, the control listens to that document's settings, and it refetches
 * the grid when a change arrives with SettingItem None. Row formatting computes each figure's
 * value for the selected period. The SourceCode column opens an editor dialog and is shown only to
 * users who have the EditFigures permission.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Janus.Windows.GridEX;

namespace Melleren.Panels
{
    internal partial class FigureEditControl : UserControl
    {
        /// <summary>
        /// The application instance captured once at construction; permissions are read and
        /// subscribed through it.
        /// </summary>
        private MellerenApplication app = MellerenApplication.Current;

        /// <summary>
        /// InitializeComponent must run first, because it creates figureGrid, which LocalizeGrid
        /// then works on.
        /// </summary>
        public FigureEditControl()
        {
            InitializeComponent();
            Util.LocalizeGrid(figureGrid);
            SubscribeEvents();
        }

        /// <summary>
        /// Lets ApplyPermissions show or hide the SourceCode column when the logged-in user
        /// changes.
        /// </summary>
        private void SubscribeEvents()
        {
            app.Perms.CurrentUserChanged += new EventHandler(Perms_CurrentUserChanged);
        }

        private void UnSubscribeEvents()
        {
            app.Perms.CurrentUserChanged -= new EventHandler(Perms_CurrentUserChanged);
        }

        #region Public

        /// <summary>
        /// Commits pending grid edits to the bound rows; PlantLinkPage calls this from its
        /// IPropertyPage.UpdateData.
        /// </summary>
        internal void UpdateData()
        {
            figureGrid.UpdateData();
        }

        /// <summary>
        /// PlantLinkPage calls this when figure values or the selected period change, so the rows
        /// are fetched again.
        /// </summary>
        internal void RefreshGrid()
        {
            figureGrid.Refetch();
        }

        #endregion

        #region Documentereignisse

        /// <summary>
        /// Settings of the document currently bound, kept so the handler can be detached on
        /// rebinding; null while no component is bound.
        /// </summary>
        private PlantDocumentSettings m_DocSettings;
        
        private void m_DocSettings_SettingChanged(PlantDocumentSettings settings, SettingsChangedEventArgs args)
        {
            // Only changes reported as PlantDocSettingItems.None refetch the grid; changes to a
            // specific item are ignored here.
            if (args.SettingItem == PlantDocSettingItems.None)
                figureGrid.Refetch();
        } 

        #endregion

        private void figureGrid_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            // Changes to IsCurrent are written through at once, but only on record rows; edits to
            // other columns wait for an explicit UpdateData.
            if (e.Column.Key == "IsCurrent")
            {
                GridEXRow row = figureGrid.GetRow();
                if (row != null && row.RowType == RowType.Record)
                    figureGrid.UpdateData();
            }
        }

        private void figureGrid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            // tooltip anzeigen
            Melleren.Common.PlantDocumentData.FigureRow figureRow = GetFigureRow(e.Row);
            // Rows not backed by a FigureRow, such as rows without a DataRowView, are left
            // unformatted.
            if (figureRow == null)
                return;

            // tooltip
            e.Row.Cells["FigureKey"].ToolTipText = BuildToolTip(figureRow);

            // The value comes from the owning document for its selected period and uses the
            // document's number format. For example, 12.5 with format "0.00" and unit "kW" gives
            // "12.50 kW".
            UiPlantDocument pd = (UiPlantDocument)figureRow.Table.DataSet;
            double value = pd.GetFigureValue(figureRow.FigureKey, pd.SelcetedPeriodId);
            string text = value.ToString(pd.DocumentSettings.NumberFormat);
            if (!figureRow.IsFigureUnitNull())
                text += " " + figureRow.FigureUnit;

            e.Row.Cells["CalcValue"].Text = text;
        }

        private void figureGrid_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            try
            {
                // The permission is checked here and again in EditSourceCode; any exception is
                // shown to the user instead of leaving the event handler.
                if (e.Column.Key == "SourceCode" && app.Perms.EditFigures)
                    EditSourceCode();
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Bearbeiten des Quellcodes!", ex, this);
            }
        }

        private void figureGrid_FetchCellToolTipText(object sender, FetchCellToolTipTextEventArgs e)
        {
            if (e.Column.Key == "SourceCode")
            {
                Melleren.Common.PlantDocumentData.FigureRow figureRow = GetFigureRow(e.Row);
                if (figureRow != null && !figureRow.IsSourceCodeNull())
                {
                    // Tabs become four spaces so the code keeps its indentation in the tooltip; a
                    // missing row or null source gives an empty tooltip.
                    e.ToolTipText = figureRow.SourceCode.Replace("\t", "    ");
                }
                else
                    e.ToolTipText = string.Empty;
            }
        }

        private void Perms_CurrentUserChanged(object sender, EventArgs e)
        {
            ApplyPermissions();
        }

        #region Private

        /// <summary>
        /// A componentId below zero clears the control: the settings handler is detached, defaults
        /// are reset and the grid is bound to a view with no table. Otherwise, rows are filtered by
        /// component and by the document's selected layer.
        /// </summary>
        private void UpdateFigureGrid(PlantSchemaControl plantSchema, int componentId)
        {
            DataView view = new DataView();

            if (componentId >= 0)
            {
                // The old handler is detached before the new one is attached, so switching
                // components never leaves two subscriptions.
                if (m_DocSettings != null)
                    m_DocSettings.SettingChanged -= new SettingChangedEventHandler(m_DocSettings_SettingChanged);

                m_DocSettings = plantSchema.PlantDocument.DocumentSettings;
                m_DocSettings.SettingChanged += new SettingChangedEventHandler(m_DocSettings_SettingChanged);

                view.Table = plantSchema.PlantDocument.Figure;

                string layerKey = plantSchema.PlantDocument.SelcetedLayerKey;
                // These defaults fill in rows the user adds in the grid, so a new figure belongs
                // to the shown component and layer.
                figureGrid.RootTable.Columns["ComponentId"].DefaultValue = componentId;
                figureGrid.RootTable.Columns["Name"].DefaultValue = Melleren.Properties.StringResources.DefFigureName;

                if (string.IsNullOrEmpty(layerKey))
                {
                    view.RowFilter = string.Format("ComponentId={0} AND LayerKey IS NULL", componentId);
                    figureGrid.RootTable.Columns["LayerKey"].DefaultValue = null;
                }
                else
                {
                    // Single quotes are doubled for the RowFilter literal, so a layer key a'b
                    // becomes 'a''b'.
                    view.RowFilter = string.Format("ComponentId={0} AND LayerKey='{1}'", componentId, layerKey.Replace("'", "''"));
                    figureGrid.RootTable.Columns["LayerKey"].DefaultValue = layerKey;
                }

            }
            else
            {
                if (m_DocSettings != null)
                {
                    m_DocSettings.SettingChanged -= new SettingChangedEventHandler(m_DocSettings_SettingChanged);
                    m_DocSettings = null;
                }

                figureGrid.RootTable.Columns["ComponentId"].DefaultValue = null;
                figureGrid.RootTable.Columns["LayerKey"].DefaultValue = null;
                figureGrid.RootTable.Columns["Name"].DefaultValue = null;
            }

            // Binding happens in both branches, so the grid never keeps showing the rows of the
            // previous component.
            figureGrid.SetDataBinding(view, null);
        }
        #endregion

        #region Internal

        /// <summary>
        /// For links, the IsCurrent column is shown. A null link maps to -1, which clears the grid.
        /// </summary>
        internal void UpdateFigureGrid(PlantSchemaControl plantSchema, PlantLinkBase link)
        {
            int componentId = -1;
            if (link != null)
                componentId = link.ComponentId;

            figureGrid.RootTable.Columns["IsCurrent"].Visible = true;
            UpdateFigureGrid(plantSchema, componentId);
        }

        /// <summary>
        /// A Plant symbol maps to component 0. Any other symbol uses its own ComponentId. With no
        /// symbol and nothing selected in the schema, 0 is used as well; otherwise the value stays
        /// -1. The Plant test comes first because a Plant also has a ComponentId.
        /// </summary>
        internal void UpdateFigureGrid(PlantSchemaControl plantSchema, PlantSymbolBase symbol)
        {
            int componentId = -1;
            if (symbol is Plant)
                componentId = 0; //Anlage
            else if (symbol != null)
                componentId = symbol.ComponentId;
            else if (plantSchema != null && plantSchema.GetSelected() == null)
                componentId = 0; //Anlage                

            figureGrid.RootTable.Columns["IsCurrent"].Visible = false;
            UpdateFigureGrid(plantSchema, componentId);
        }

        #endregion

        /// <summary>
        /// Edits the SourceCode of the current grid row in a modal dialog titled with its
        /// FigureKey; only an OK result writes the text back.
        /// </summary>
        private void EditSourceCode()
        {
            if (!app.Perms.EditFigures) return;

            // A missing value opens the editor empty. Any other value that is not a string skips the editor.
            object value = figureGrid.GetValue("SourceCode");
            if (value == null || value is DBNull)
                value = string.Empty;
            if (value is string)
            {
                string sourceCode = value as string;

                using (EditSourceCodeForm form = new EditSourceCodeForm())
                {
                    form.SourceCode = sourceCode;
                    form.Title = string.Format("Quelltext für Systemvariable '{0}'", figureGrid.GetValue("FigureKey"));

                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        figureGrid.SetValue("SourceCode", form.SourceCode);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the typed FigureRow behind a grid row, or null when the row is not a DataRowView
        /// over a FigureRow.
        /// </summary>
        private Melleren.Common.PlantDocumentData.FigureRow GetFigureRow(GridEXRow gridRow)
        {
            if (gridRow.DataRow is DataRowView)
            {
                DataRowView dataRow = (DataRowView)gridRow.DataRow;
                if (dataRow.Row is Melleren.Common.PlantDocumentData.FigureRow)
                    return (Melleren.Common.PlantDocumentData.FigureRow)dataRow.Row;
            }
            return null;
        }

        /// <summary>
        /// The Name line is always present; Remarks appear only when the trimmed description is not
        /// empty. Each \r becomes \n, so "a\r\nb" shows as "a\n\nb".
        /// </summary>
        private string BuildToolTip(Melleren.Common.PlantDocumentData.FigureRow row)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Melleren.Properties.StringResources.Name).Append(": ").AppendLine(row.Name);
            if (!row.IsDescriptionNull())
            {
                string desc = row.Description.Trim();
                if (desc.Length > 0)
                    sb.Append(Melleren.Properties.StringResources.Remarks).Append(": ").AppendLine(desc.Replace("\r", "\n"));
            }
            return sb.ToString();
        }

        private void ApplyPermissions()
        {
            // Only users with EditFigures see the SourceCode column and can therefore reach its
            // button.
            figureGrid.RootTable.Columns["SourceCode"].Visible = app.Perms.EditFigures;
        }

    }
}
