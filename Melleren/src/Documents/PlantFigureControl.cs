/*
 * Shows a plant document's figures in an editable grid bound to one DataView over the document's
 * Figure table, filtered to the selected layer when one is set. The constructor sets up the
 * bindings and column defaults. Document and settings events are hooked only when
 * IDocumentView.SubscribeEvents passes this control's own document, and OnClosingDocumentView
 * undoes the bindings and events before dropping its references. Changes to the plant's selected
 * layer or period, to components, or to their Key and Name properties rebuild the dropdown lists
 * or refetch rows. Each row insert or edit is checked by the FigureValidator through ShowResult,
 * and the computed value column is filled in grid_FormattingRow for the selected period.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Properties;

namespace Melleren.Documents
{
    internal class PlantFigureControl : UserControl, IDocumentView
    {
        private  UiPlantDocument _doc;
        /// <summary>
        /// Read from MellerenApplication.Current when the field initializer runs, before the
        /// constructor body, so ApplyPermissions can use it before _doc is set.
        /// </summary>
        private MellerenApplication _app = MellerenApplication.Current;
        /// <summary>
        /// The grid stays bound to this one DataView; UpdateGrid swaps its Table and RowFilter
        /// instead of rebinding the grid.
        /// </summary>
        private System.Data.DataView _view;
        /// <summary>
        /// Built from the document in the constructor and consulted only while a row is being
        /// committed in grid_UpdatingRecord.
        /// </summary>
        private FigureValidator _validator;

        /// <summary>
        /// Order matters here: the grid exists only after InitializeComponent, the view must exist
        /// before AddBindings binds it, and UpdateControls needs _doc, the binding and the column
        /// defaults in place before it sets the table, the filter and the dropdowns.
        /// </summary>
        public PlantFigureControl(UiPlantDocument doc)
        {
            InitializeComponent();

            Util.LocalizeGrid(grid);
            ApplyPermissions();

            _doc = doc;

            _validator = new FigureValidator(_doc);

            _view = new System.Data.DataView();

            AddBindings();
            InitControls();

            UpdateControls();
        }

        /// <summary>
        /// Runs before _doc is set and reads only the permission flags. With edit rights, adding,
        /// editing and the source code ellipsis button are turned on, while deleting keeps the
        /// value InitializeComponent gave it. Without edit rights, adding, editing and deleting all
        /// take the grid value converted from the flag, and the source code button is removed, so
        /// the editor dialog cannot be opened from that column.
        /// </summary>
        private void ApplyPermissions()
        {
            if (_app.Perms.EditFigures)
            {
                grid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
                grid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
                grid.RootTable.Columns["SourceCode"].ButtonStyle = Janus.Windows.GridEX.ButtonStyle.Ellipsis;
            }
            else
            {
                grid.AllowAddNew = Util.ToIhBoolGrid(_app.Perms.EditFigures);
                grid.AllowEdit = grid.AllowAddNew;
                grid.AllowDelete = grid.AllowAddNew;
                grid.RootTable.Columns["SourceCode"].ButtonStyle = Janus.Windows.GridEX.ButtonStyle.NoButton;
            }

        }

        /// <summary>
        /// These are the defaults for rows added through the grid's new row: component 0, which
        /// FormatComponent and BuildDefFigureKey treat as the plant, not current, a localized
        /// default name and the source code "return 0;". The LayerKey and FigureKey defaults are
        /// set later in UpdateGrid because they depend on the selected layer.
        /// </summary>
        private void InitControls()
        {
            grid.RootTable.Columns["ComponentId"].DefaultValue = 0;
            grid.RootTable.Columns["IsCurrent"].DefaultValue = false;
            grid.RootTable.Columns["Name"].DefaultValue = StringResources.DefFigureName;
            grid.RootTable.Columns["SourceCode"].DefaultValue = "return 0;";
            PopulateFigureTypeCombo();
        }

        private void PopulateFigureTypeCombo()
        {
            // Each item stores the enum value as an int, with its text looked up under the
            // resource key "FigureType_" plus the member name.
            Janus.Windows.GridEX.GridEXValueListItemCollection figureTypes = grid.RootTable.Columns["FigureType"].ValueList;
            // Each value once: GetValues lists a value again for each of its aliases.
            foreach (FigureType type in Enum.GetValues(typeof(FigureType)).Cast<FigureType>().Distinct())
            {
                figureTypes.Add(new Janus.Windows.GridEX.GridEXValueListItem((int)type, Melleren.Properties.Strings.Find("FigureType_" + type.ToString())));
            }
        }

        private void AddBindings()
        {
            grid.SetDataBinding(_view, null);
        }

        private void RemoveBindings()
        {
            grid.SetDataBinding(null, null);
        }

        /// <summary>
        /// Every handler added here must also be removed in UnsubscribeEvents, or the document and
        /// the static settings object keep delegates into this control after it closes.
        /// </summary>
        private void SubscribeEvents()
        {
            _doc.Plant.ColumnChanged += new System.Data.DataColumnChangeEventHandler(PlantColumnChanged);
            _doc.Component.ComponentRowChanged += new global::Melleren.Common.PlantDocumentData.ComponentRowChangeEventHandler(ComponentRowChanged);
            _doc.Property.ColumnChanged += new System.Data.DataColumnChangeEventHandler(PropertyColumnChanged);
            _doc.AfterFigureValuesChanged += new EventHandler(_doc_AfterFigureValuesChanged);
            Settings.Default.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Default_PropertyChanged);
        }
        
        /// <summary>
        /// Removing works with new delegate instances because delegates compare equal by target and
        /// method.
        /// </summary>
        private void UnsubscribeEvents()
        {
            _doc.Plant.ColumnChanged -= new System.Data.DataColumnChangeEventHandler(PlantColumnChanged);
            _doc.Component.ComponentRowChanged -= new global::Melleren.Common.PlantDocumentData.ComponentRowChangeEventHandler(ComponentRowChanged);
            _doc.Property.ColumnChanged -= new System.Data.DataColumnChangeEventHandler(PropertyColumnChanged);
            _doc.AfterFigureValuesChanged -= new EventHandler(_doc_AfterFigureValuesChanged);
            Settings.Default.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Default_PropertyChanged);
        }

        /// <summary>
        /// Only the NumberFormat setting triggers a refetch, which reruns grid_FormattingRow so the
        /// CalcValue cells are formatted again.
        /// </summary>
        private void Default_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NumberFormat")
            {
                grid.Refetch();
            }
        }

        /// <summary>
        /// Rebuilds the view filter and the column defaults, then both value lists from scratch;
        /// this runs whenever the layer selection or the component data changes.
        /// </summary>
        private void UpdateControls()
        {
            UpdateGrid();
            UpdateComponentList();
            UpdateLayerList();
        }

        /// <summary>
        /// Lists only components whose display text comes from a Key property, because
        /// FormatComponent falls back to "ComponentId=N" when Key is missing or blank, and such
        /// texts are skipped. For example, component 7 with Key "P1" and Name "Pump" is listed as
        /// "P1 - Pump", while component 8 without a Key gives "ComponentId=8" or "ComponentId=8 -
        /// Name" and is left out. Entries come only from the Component table.
        /// </summary>
        private void UpdateComponentList()
        {
            Janus.Windows.GridEX.GridEXValueListItemCollection valueList = grid.RootTable.Columns["ComponentId"].ValueList;
            valueList.Clear();
            foreach (System.Data.DataRow row in _doc.Component.Select())
            {
                PlantDocumentData.ComponentRow component = row as PlantDocumentData.ComponentRow;
                string compName = FormatComponent(component.ComponentId);
                if (!compName.StartsWith("ComponentId="))
                {
                    valueList.Add(new Janus.Windows.GridEX.GridEXValueListItem(component.ComponentId, compName));
                }
            }
            valueList.Sort();
        }

        /// <summary>
        /// The first entry maps DBNull to the "no layer" text so figures without a layer still have
        /// a display value; each layer then appears as "Key - Name", for example "L1 - Hall".
        /// </summary>
        private void UpdateLayerList()
        {
            Janus.Windows.GridEX.GridEXValueListItemCollection valueList = grid.RootTable.Columns["LayerKey"].ValueList;
            valueList.Clear();
            valueList.Add(new Janus.Windows.GridEX.GridEXValueListItem(DBNull.Value, global::Melleren.Properties.StringResources.NoLayerSelected));
            foreach (System.Data.DataRow row in _doc.Layer.Select())
            {
                PlantDocumentData.LayerRow layer = row as PlantDocumentData.LayerRow;
                valueList.Add(new Janus.Windows.GridEX.GridEXValueListItem(layer.LayerKey, string.Format("{0} - {1}",layer.LayerKey,layer.Name) ));
            }
        }

        /// <summary>
        /// With no document or a negative selected period, the view is detached (Table null), so
        /// the grid shows no rows. Otherwise it shows the Figure table: an empty selected layer
        /// shows every figure with the LayerKey column visible, while a selected layer filters the
        /// rows to that layer, hides the column and makes new rows default to it.
        /// </summary>
        private void UpdateGrid()
        {
            if (_doc != null && _doc.SelcetedPeriodId >= 0)
            {
                _view.Table = _doc.Figure;
                string layerKey = _doc.SelcetedLayerKey;
                // componentId stays 0 here, so the FigureKey default always takes the plant branch
                // of BuildDefFigureKey and new rows start on the plant.
                int componentId = 0;
                if (string.IsNullOrEmpty(layerKey))
                {
                    _view.RowFilter = string.Empty;
                    grid.RootTable.Columns["LayerKey"].Visible = true;
                    grid.RootTable.Columns["LayerKey"].DefaultValue = null;
                }
                else
                {
                    // Single quotes are doubled for the DataView filter expression, so the layer
                    // key O'B becomes LayerKey='O''B'.
                    _view.RowFilter = string.Format("LayerKey='{0}'", layerKey.Replace("'", "''"));
                    grid.RootTable.Columns["LayerKey"].Visible = false;
                    grid.RootTable.Columns["LayerKey"].DefaultValue = layerKey;
                }
                grid.RootTable.Columns["FigureKey"].DefaultValue = BuildDefFigureKey(layerKey, componentId);
                grid.RootTable.Columns["ComponentId"].DefaultValue = componentId;
            }
            else
            {
                _view.Table = null;
                _view.RowFilter = string.Empty;
                grid.RootTable.Columns["LayerKey"].DefaultValue = null;
                grid.RootTable.Columns["LayerKey"].Visible = true;
            }
        }

        /// <summary>
        /// Builds the default key offered to new figures. For component 0 the prefix is the
        /// localized default prefix; for other ids it is the component's trimmed "Prefix" property,
        /// or nothing when that is missing, null or blank. An underscore follows, plus the layer
        /// key and another underscore when a layer is given. With prefix "F" and layer "L1" the
        /// result is "F_L1_", and without a layer it is "F_". Id 5 with no Prefix and no layer
        /// gives just "_".
        /// </summary>
        private string BuildDefFigureKey(string layerKey, int componentId)
        {
            string defKey = String.Empty;

            if (componentId == 0)
            {
                defKey = global::Melleren.Properties.StringResources.DefaultFigurePrefix;
            }
            else
            {
                PlantDocumentData.PropertyRow propPrefix = _doc.Property.GetByComponentKey(componentId, "Prefix");
                if ((propPrefix != null) && (!propPrefix.IsPropValueNull()) && (propPrefix.PropValue.Trim() != string.Empty))
                    defKey = propPrefix.PropValue.Trim();
            }

            if (string.IsNullOrEmpty(layerKey))
            {
                defKey += "_";
            }
            else
            {
                defKey += "_" + layerKey + "_";
            }

            return defKey;
        }

        #region IDocumentView

        void IDocumentView.SubscribeEvents(IDocument doc)
        {
            if (doc != null && doc == _doc)
            {
                SubscribeEvents();
            }
        }

        void IDocumentView.UnsubscribeEvents(IDocument doc)
        {
            if (doc != null && doc == _doc)
            {
                UnsubscribeEvents();
            }
        }

        /// <summary>
        /// Commits the grid's pending row edit, which passes through grid_UpdatingRecord
        /// validation, and returns the grid's own success flag.
        /// </summary>
        bool IDocumentView.UpdateDocument(IDocument doc)
        {
            return grid.UpdateData();
        }

        /// <summary>
        /// A request for another document returns true, so this view never blocks closing that
        /// document; for its own document the view tears itself down and removes its page.
        /// </summary>
        bool IDocumentView.Close(IDocument doc)
        {
            if (doc != _doc)
            {
                return true;
            }
            else
            {
                return OnClosingDocumentView();
            }
        }

        IDocument IDocumentView.Document
        {
            get { return _doc; }
        }

        /// <summary>
        /// This view offers no undo, clipboard or print: each Can method returns false and the
        /// matching action does nothing.
        /// </summary>
        bool IDocumentView.CanUndo()
        {
            return false;
        }

        void IDocumentView.Undo()
        {
        }

        bool IDocumentView.CanRedo()
        {
            return false;
        }

        void IDocumentView.Redo()
        {
        }

        bool IDocumentView.CanCut()
        {
            return false;
        }

        void IDocumentView.Cut()
        {
        }

        bool IDocumentView.CanCopy()
        {
            return false;
        }

        void IDocumentView.Copy()
        {
        }

        bool IDocumentView.CanPaste()
        {
            return false;
        }

        void IDocumentView.Paste()
        {
        }

        bool IDocumentView.CanPrint()
        {
            return false;
        }

        void IDocumentView.Print()
        {
        }

        /// <summary>
        /// Export is offered only with the figure edit permission, the same flag that unlocks
        /// editing in ApplyPermissions.
        /// </summary>
        bool IDocumentView.CanExportToExcel()
        {
            return _app.Perms.EditFigures;
        }

        void IDocumentView.ExportToExcel()
        {
            ExportGridToExcel();
        }

        #endregion

        #region onEvents

        private void PlantColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            // A layer change rebuilds the filter and both dropdowns. A period change updates the
            // grid binding and refetches, because values are looked up per period in FormattingRow.
            if (e.Column.ColumnName == "SelectedLayer")
            {
                UpdateControls();
            }
            else if (e.Column.ColumnName == "SelectedPeriod")
            {
                UpdateGrid();
                grid.Refetch();
            }
        }

        /// <summary>
        /// Adds, changes and deletes of components rebuild the value lists and the column defaults;
        /// other row actions are ignored.
        /// </summary>
        private void ComponentRowChanged(object sender, global::Melleren.Common.PlantDocumentData.ComponentRowChangeEvent e)
        {
            if (e.Action == System.Data.DataRowAction.Add ||
                e.Action == System.Data.DataRowAction.Change ||
                e.Action == System.Data.DataRowAction.Delete)
            {
                UpdateControls();
            }
        }

        /// <summary>
        /// Only the Key and Name properties feed FormatComponent, so only changes to them rebuild
        /// the lists, after which the grid is repainted.
        /// </summary>
        private void PropertyColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "PropValue")
            {
                PlantDocumentData.PropertyRow propRow = e.Row as PlantDocumentData.PropertyRow;
                if (propRow.PropertyKey == "Key" || propRow.PropertyKey == "Name")
                {
                    UpdateControls();
                    grid.Refresh();
                }
            }
        }

        /// <summary>
        /// Recalculated figure values reach the CalcValue column only when the rows are fetched
        /// again.
        /// </summary>
        private void _doc_AfterFigureValuesChanged(object sender, EventArgs e)
        {
            grid.Refetch();
        }

        /// <summary>
        /// The source code is shown as the tooltip with tabs expanded to four spaces; rows without
        /// code, or without a figure row behind them, get an empty tooltip.
        /// </summary>
        private void grid_FetchCellToolTipText(object sender, Janus.Windows.GridEX.FetchCellToolTipTextEventArgs e)
        {
            if (e.Column.Key == "SourceCode")
            {
                PlantDocumentData.FigureRow figure = GetFigureRow(e.Row);
                if (figure != null && !figure.IsSourceCodeNull())
                {
                    e.ToolTipText = figure.SourceCode.Replace("\t", "    ");
                }
                else
                {
                    e.ToolTipText = string.Empty;
                }
            }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Does its work only while _doc is set, so a second close returns false. The bindings go
        /// first so the grid stops reading the view, and the event handlers are removed while _doc
        /// still refers to the document. Afterwards the parent, which must be a DocumentPageBase,
        /// removes its page.
        /// </summary>
        private bool OnClosingDocumentView()
        {
            if (_doc != null)
            {
                RemoveBindings();
                UnsubscribeEvents();
                _app = null;
                _doc = null;
                _validator = null;
                _view = null;
                (Parent as DocumentPageBase).RemoveDocumentPage();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves the typed figure row behind a grid row; returns null when the row is not backed
        /// by a DataRowView over a FigureRow.
        /// </summary>
        private PlantDocumentData.FigureRow GetFigureRow(Janus.Windows.GridEX.GridEXRow gridRow)
        {
            if (gridRow.DataRow is System.Data.DataRowView)
            {
                System.Data.DataRowView rowView = ((System.Data.DataRowView)gridRow.DataRow);
                if (rowView.Row is PlantDocumentData.FigureRow)
                {
                    return rowView.Row as PlantDocumentData.FigureRow;
                }
            }
            return null;
        }

        /// <summary>
        /// Does the same lookup for the grid's current row, but accepts only data records and the
        /// new-record row.
        /// </summary>
        private PlantDocumentData.FigureRow GetFigureRow()
        {
            Janus.Windows.GridEX.GridEXRow gridRow = grid.GetRow();
            if (gridRow != null)
            {
                if ((gridRow.RowType == Janus.Windows.GridEX.RowType.Record) ||
                    (gridRow.RowType == Janus.Windows.GridEX.RowType.NewRecord))
                {
                    if (gridRow.DataRow is System.Data.DataRowView)
                    {
                        System.Data.DataRowView rowView = ((System.Data.DataRowView)gridRow.DataRow);
                        if (rowView.Row is PlantDocumentData.FigureRow)
                        {
                            return rowView.Row as PlantDocumentData.FigureRow;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs for each row as it is formatted. The ComponentId cell shows FormatComponent's text
        /// even where the value list has no entry for the id. CalcValue is the document's value for
        /// this figure in the selected period, formatted with the document's number format and
        /// followed by the unit after a space: 12.5 with format "0.00" and unit "kW" shows "12.50
        /// kW".
        /// </summary>
        private void grid_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            PlantDocumentData.FigureRow figure = GetFigureRow(e.Row);
            if (figure == null)
                return;

            e.Row.Cells["ComponentId"].Text = FormatComponent(figure.ComponentId);

            double rawValue = _doc.GetFigureValue(figure.FigureKey, _doc.SelcetedPeriodId);
            string strValue = rawValue.ToString(_doc.DocumentSettings.NumberFormat);
            if (!figure.IsFigureUnitNull())
            {
                strValue += " " + figure.FigureUnit;
            }
            e.Row.Cells["CalcValue"].Text = strValue;
        }

        /// <summary>
        /// Id 0 stands for the plant: the localized plant label, followed by " - " and the plant's
        /// Name property if it is set. Other ids use the Key property, or "ComponentId=N" when Key
        /// is missing or blank, followed by " - Name" if the component has a Name. Property values
        /// are trimmed, and a blank value counts as missing.
        /// </summary>
        private string FormatComponent(int componentId)
        {
            PlantDocumentData.PropertyRow propKey, propName;
            string strComp = string.Empty;

            if (componentId == 0)
            {
                strComp = global::Melleren.Properties.StringResources.Plant;
                propName = _doc.Property.GetByPlantKey(_doc.ThePlant.PlantGuid, "Name");
                if ((propName != null) && (!propName.IsPropValueNull()) && (propName.PropValue.Trim() != string.Empty))
                    strComp += " - " + propName.PropValue.Trim();
            }
            else
            {
                propKey = _doc.Property.GetByComponentKey(componentId, "Key");
                if ((propKey != null) && (!propKey.IsPropValueNull()) && (propKey.PropValue.Trim() != string.Empty))
                    strComp = propKey.PropValue.Trim();
                else
                    strComp = string.Format("ComponentId={0}", componentId);

                propName = _doc.Property.GetByComponentKey(componentId, "Name");
                if ((propName != null) && (!propName.IsPropValueNull()) && (propName.PropValue.Trim() != string.Empty))
                    strComp += " - " + propName.PropValue.Trim();
            }

            return strComp;
        }

        /// <summary>
        /// Replaces the grid's built-in error box with the application's error dialog showing the
        /// exception message.
        /// </summary>
        private void grid_Error(object sender, Janus.Windows.GridEX.ErrorEventArgs e)
        {
            if (e.Exception != null)
            {
                e.DisplayErrorMessage = false;
                string strMessage = string.Format(StringResources.MsgFigureGridError, e.Exception.Message);
                MellerenApplication.ShowError(strMessage, HelpId.NoHelpAvailiable);
            }
        }

        /// <summary>
        /// Returns whether the edit may go on. Ok passes, and a warning the user suppressed earlier
        /// passes silently. Otherwise a dialog with a suppress checkbox asks the user: Yes passes
        /// and, if the box was ticked, remembers the suppression; Cancel fails and also discards
        /// the pending edit; No fails but keeps the edit open. Any other level shows an error and
        /// fails.
        /// </summary>
        private bool ShowResult(ValidationResult result)
        {
            if (result.Level == ErrorLevel.Ok)
            {
                return true;
            }

            if (result.Level == ErrorLevel.Warning)
            {
                MessageId messageID = MessageId.MsgUpdateFigureWarning;
                bool suppressWarning = _app.Settings.IsSuppressedWarning(result);
                if (!suppressWarning)
                {
                    System.Windows.Forms.DialogResult res = _app.Messages.Show(messageID, true, StringResources.SuppressWarning, ref suppressWarning, result.Text);
                    if (res == System.Windows.Forms.DialogResult.Yes && suppressWarning)
                    {
                        _app.Settings.SupressWarning(result, true);
                    }

                    if (res == System.Windows.Forms.DialogResult.Cancel)
                    {
                        grid.CancelCurrentEdit();
                    }
                    return res == System.Windows.Forms.DialogResult.Yes;
                }
                return true;
            }
            
            string strMessage = string.Format(StringResources.MsgUpdateFigureError, result.Text);
            MellerenApplication.ShowError(strMessage, HelpId.NoHelpAvailiable);
            return false;
        }

        private bool ConfirmDelete(PlantDocumentData.FigureRow figureRow)
        {
            DialogResult res = MellerenApplication.ShowYesNoQuestion(StringResources.MsgDeleteFigureWarning, MessageType.Message, HelpId.NoHelpAvailiable);
            return (res == DialogResult.Yes);
        }

        /// <summary>
        /// Also handles AddingRecord (see InitializeComponent), so new and edited rows pass the
        /// same checks. The &amp;&amp; chain stops at the first failing check, so the user sees at
        /// most one message per attempt, and key uniqueness is checked last against the row being
        /// edited. Any failure cancels the commit.
        /// </summary>
        private void grid_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            PlantDocumentData.FigureRow figure = GetFigureRow();
            if (ShowResult(_validator.IsValidFigureKey(grid.GetValue("FigureKey")))
                && ShowResult(_validator.IsValidComponentId(grid.GetValue("ComponentId")))
                && ShowResult(_validator.IsValidLayerKey(grid.GetValue("LayerKey")))
                && ShowResult(_validator.IsValidIsCurrent(grid.GetValue("IsCurrent")))
                && ShowResult(_validator.IsValidSourceCode(grid.GetValue("SourceCode")))
                && ShowResult(_validator.IsValidName(grid.GetValue("Name")))
                && ShowResult(_validator.IsValidDescription(grid.GetValue("Description"))))
            {
                string key = grid.GetValue("FigureKey") as string;
                if (ShowResult(_validator.IsUniqueKey(figure, key)))
                {
                    return;
                }
            }

            e.Cancel = true;
        }

        /// <summary>
        /// A delete goes ahead only when the current row resolves to a figure and the user answers
        /// Yes; anything else cancels it.
        /// </summary>
        private void grid_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            PlantDocumentData.FigureRow figure = GetFigureRow();
            if (figure != null && ConfirmDelete(figure))
            {
                return;
            }

            e.Cancel = true;
        }

        /// <summary>
        /// Only a string value opens the editor, so a cell holding any other value, such as DBNull,
        /// gets no dialog. Only OK writes the edited code back to the cell, where it is validated
        /// when the row is committed.
        /// </summary>
        private void grid_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            object valSource = grid.GetValue(e.Column);
            if (valSource is string)
            {
                string source = valSource as string;
                using (EditSourceCodeForm frm = new EditSourceCodeForm())
                {
                    frm.SourceCode = source;
                    frm.Title = string.Format("Quelltext für Systemvariable '{0}'", grid.GetValue("FigureKey"));
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        grid.SetValue(e.Column, frm.SourceCode);
                    }
                }

            }
        }

        #endregion

        #region ExportGridToExcel

        /// <summary>
        /// Writes to a fixed file name in the temp folder, so each export replaces the previous
        /// one. The using block closes the stream before the file is handed to Excel. Any failure
        /// while creating, writing or opening the file is shown as an error instead of propagating.
        /// </summary>
        private void ExportGridToExcel()
        {
            string strFilename = System.IO.Path.GetTempPath();
            strFilename = System.IO.Path.Combine(strFilename, "melleRenExport.xml");

            try
            {
                using (System.IO.Stream stream = System.IO.File.Create(strFilename))
                {
                    this.ExportToExcel("Systemvariable", stream);
                }
                Melleren.Framework.FWUtil.OpenWithExcel(strFilename);
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowError("Fehler beim Export!" + Environment.NewLine + ex.Message, HelpId.NoHelpAvailiable, this);
            }

        }

        /// <summary>
        /// Exports every row the grid holds, which are the rows passing the current layer filter,
        /// under the given sheet name into the caller's stream; closing the stream is left to the
        /// caller.
        /// </summary>
        internal void ExportToExcel(string sheetName, System.IO.Stream stream)
        {
            Janus.Windows.GridEX.Export.GridEXExporter exporter = new Janus.Windows.GridEX.Export.GridEXExporter();
            exporter.SheetName = sheetName;
            exporter.ExportMode = Janus.Windows.GridEX.ExportMode.AllRows;
            exporter.GridEX = grid;
            exporter.Export(stream);
        }

        #endregion

        #region InitializeComponent

        private Janus.Windows.GridEX.GridEX grid;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The columns and their layout come from the stored design-time layout string, so every
        /// column named in code, such as SourceCode, LayerKey and CalcValue, must exist in it.
        /// </summary>
        private void InitializeComponent()
        {
            Janus.Windows.GridEX.GridEXLayout grid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlantFigureControl));
            this.grid = new Janus.Windows.GridEX.GridEX();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.AlternatingColors = true;
            this.grid.AutoEdit = true;
            grid_DesignTimeLayout.LayoutString = resources.GetString("grid_DesignTimeLayout.LayoutString");
            this.grid.DesignTimeLayout = grid_DesignTimeLayout;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.grid.FilterMode = Janus.Windows.GridEX.FilterMode.Excel2003;
            this.grid.HideColumnsWhenGrouped = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.InvalidValueAction = Janus.Windows.GridEX.InvalidValueAction.DiscardAndContinueEdit;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.grid.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.Size = new System.Drawing.Size(795, 430);
            this.grid.TabIndex = 0;
            this.grid.FetchCellToolTipText += new Janus.Windows.GridEX.FetchCellToolTipTextEventHandler(this.grid_FetchCellToolTipText);
            this.grid.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.grid_DeletingRecord);
            this.grid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.grid_FormattingRow);
            this.grid.Error += new Janus.Windows.GridEX.ErrorEventHandler(this.grid_Error);
            this.grid.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.grid_UpdatingRecord);
            this.grid.AddingRecord += new System.ComponentModel.CancelEventHandler(this.grid_UpdatingRecord);
            this.grid.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grid_ColumnButtonClick);
            // 
            // PlantFigureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "PlantFigureControl";
            this.Size = new System.Drawing.Size(795, 430);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
