/*
 * Shows the properties of the selected plant, component or link in a Janus grid bound to a
 * filtered DataView over the document's Property table, and edits them in place with one custom
 * editor per value type. A selection enters through the link or symbol overload, which maps it to
 * an id and calls the Int32 overload; that overload rebinds the grid and moves the SettingChanged
 * subscription to the current document's settings. While rows are bound, FormattingRow turns each
 * stored value into display text, InitCustomEdit chooses and prepares an editor from the row's
 * type, and EndCustomEdit turns the editor's value back into the stored property string. The same
 * editor instances serve every row, so handlers attached when an edit starts must be detached when
 * it ends. The ellipsis and more-colours buttons open dialogs that write straight to the current
 * row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Melleren.Documents;
using Janus.Windows.GridEX;
using Melleren.Facade.Diagram;
using System.Drawing.Imaging;
using Melleren.Properties;
using Melleren.Common;
using Melleren.Facade;

namespace Melleren.Panels
{
    internal class PropertyEditControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Designer container; Dispose releases it only when disposing and when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Display text for a row with a null value: the localized "not specified" text in square
        /// brackets.
        /// </summary>
        private string nullText = "[" + StringResources.NotSpecified + "]";
        /// <summary>
        /// Captured once at construction; permissions are read through it on every update and every
        /// tooltip.
        /// </summary>
        private MellerenApplication app = MellerenApplication.Current;
        /// <summary>
        /// Settings of the document whose rows are bound. It carries this control's only
        /// SettingChanged subscription, so it must be unsubscribed before it is replaced or
        /// cleared.
        /// </summary>
        private PlantDocumentSettings m_DocSettings;

        /// <summary>
        /// The grid and the five hidden editors below are built by InitializeComponent.
        /// </summary>
        private Janus.Windows.GridEX.GridEX propGrid;
        /// <summary>
        /// Editor instances shared by all rows; InitCustomEdit hands one of them to the grid as the
        /// edit control for the cell being edited.
        /// </summary>
        private EditPropString editPropString;
        private EditPropIntUpDown editPropIntUpDown;
        private EditPropOptions editPropOptions;
        private EditPropDouble editPropDouble;
        private EditPropColor editPropColor;

        public PropertyEditControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because propGrid exists only once the designer code
            // has created it.
            Util.LocalizeGrid(propGrid);
        }

        /// <summary>
        /// componentId &lt; 0 binds an empty DataView with no table and so clears the grid; 0
        /// selects the properties of the plant itself by its key; any other value selects that
        /// component's rows. Hidden rows are always filtered out.
        /// </summary>
        internal void UpdatePropertyGrid(PlantSchemaControl plantSchema, Int32 componentId)
        {
            // Edit rights are read again on every update, so a permission change takes effect with
            // the next selection.
            propGrid.AllowEdit = Util.ToIhBoolGrid(!app.Perms.ReadOnly);

            // On the clearing path this view keeps no Table, so binding it leaves the grid empty.
            System.Data.DataView view = new System.Data.DataView();
            if (componentId >= 0)
            {
                // Unsubscribing from the previous document first keeps the control from listening
                // to a document it no longer shows.
                if (m_DocSettings != null)
                    m_DocSettings.SettingChanged -=
                        new SettingChangedEventHandler(m_DocSettings_SettingChanged);
                m_DocSettings = plantSchema.PlantDocument.DocumentSettings;
                m_DocSettings.SettingChanged +=
                    new SettingChangedEventHandler(m_DocSettings_SettingChanged);

                // The explicit cast to PlantDocumentData throws if the document is of another
                // type.
                view.Table = (System.Data.DataTable)((PlantDocumentData)plantSchema.PlantDocument).Property;
                // Example: componentId 7 gives the filter "ComponentId=7 AND IsHidden=0".
                if (componentId == 0)
                    view.RowFilter = String.Format("PropPlantGuid='{0}' AND IsHidden=0", plantSchema.PlantDocument.Key);
                else
                    view.RowFilter = String.Format("ComponentId={0} AND IsHidden=0", componentId);
                // Rows are shown in Pos order; AutomaticSort is off, so users cannot reorder them.
                view.Sort = "Pos";

                // New rows added through the grid take the current component id.
                propGrid.RootTable.Columns["ComponentId"].DefaultValue = componentId;
                // PlantGuid gets no default on either path.
                propGrid.RootTable.Columns["PlantGuid"].DefaultValue = null;
            }
            else
            {
                if (m_DocSettings != null)
                {
                    // A fresh delegate still removes the handler, because delegates compare equal
                    // by target and method.
                    m_DocSettings.SettingChanged -= 
                        new SettingChangedEventHandler(m_DocSettings_SettingChanged);
                    m_DocSettings = null;
                }
                // Clearing both defaults keeps rows added later from taking the id of the previous
                // selection.
                propGrid.RootTable.Columns["ComponentId"].DefaultValue = null;
                propGrid.RootTable.Columns["PlantGuid"].DefaultValue = null;
            }
            // Both branches reach this binding only after the column defaults are set.
            propGrid.SetDataBinding(view, null);
        }

        /// <summary>
        /// Raised by the bound document's settings; the subscription moves with each rebind.
        /// </summary>
        void m_DocSettings_SettingChanged(PlantDocumentSettings settings, SettingsChangedEventArgs args)
        {
            // Only a number format change affects the displayed text, so other settings do not
            // trigger a refetch.
            if (args.SettingItem == PlantDocSettingItems.NumberFormat)
                propGrid.Refetch();
        }

        internal void UpdatePropertyGrid(PlantSchemaControl plantSchema, PlantLinkBase link)
        {
            // Start from -1 so that no link clears the grid.
            Int32 linkId = -1;
            // A null link gives -1, which clears the grid.
            if (link != null)
                linkId = link.ComponentId;

            // A link's ComponentId selects its rows the same way a symbol's does.
            UpdatePropertyGrid(plantSchema, linkId);
        }

        internal void UpdatePropertyGrid(PlantSchemaControl plantSchema, PlantSymbolBase symbol)
        {
            Int32 symbolId = -1;

            // A Plant is matched before the general symbol case, so it maps to 0 whatever its
            // ComponentId.
            if (symbol is Plant)
                symbolId = 0;  // Documentation: The Plant itself always has ComponentID 0
            else if (symbol != null)
                symbolId = symbol.ComponentId;
            else if (plantSchema != null && plantSchema.GetSelected() == null)
                symbolId = 0;

            // Example: a null symbol with nothing selected gives 0 and shows the plant's rows; a
            // null symbol while something is selected, or with a null schema, stays -1 and clears
            // the grid.
            UpdatePropertyGrid(plantSchema, symbolId);
        }

        internal void UpdateData()
        {
            // Lets callers push the grid's pending edit into the bound rows before they read them.
            propGrid.UpdateData();
        }

        internal void RefreshGrid()
        {
            // Re-reads the bound rows, so FormattingRow runs again and recomputes every display
            // text.
            propGrid.Refetch();
        }

        /// <summary>
        /// Any grid row whose data is not a PropertyRow gives null, and every handler returns early
        /// on that.
        /// </summary>
        private PlantDocumentData.PropertyRow GetPropertyRow(Janus.Windows.GridEX.GridEXRow gridRow)
        {
            // The grid row may hold no DataRowView; then the method falls through to null.
            if (gridRow.DataRow is System.Data.DataRowView)
            {
                System.Data.DataRowView row = (System.Data.DataRowView)gridRow.DataRow;
                if (row.Row is PlantDocumentData.PropertyRow)
                    return (PlantDocumentData.PropertyRow)row.Row;
            }
            return null;
        }

        private void propGrid_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            // Rows of other kinds are left to the grid's default formatting.
            PlantDocumentData.PropertyRow propRow = GetPropertyRow(e.Row);
            if (propRow == null)
                return;

            string valueText = string.Empty;

            // Setup normal tooltip
            e.Row.Cells["Name"].ToolTipText = BuildToolTip(propRow);

            // m_DocSettings is set whenever rows are bound, because only componentId >= 0 binds a
            // table and that branch also assigns it.
            Type propType = propRow.GetPropType();
            // Example: a selection property with list "Low|Mid|High" and stored value 1 shows
            // "Mid".
            if (!propRow.IsPropValueNull())
            {
                // Selection is tested before the plain Int32 case because selection values are
                // Int32 too.
                if (propRow.IsSelection && propType == typeof(Int32))
                {
                    // The stored integer is used as an index into the '|'-separated selection
                    // list.
                    valueText = propRow.SelectionList.Split('|')[(Int32)propRow.GetTypedValue()];
                }
                else if (propType == typeof(Color))
                {
                    Color color = (Color)propRow.GetTypedValue();
                    // The swatch image and the colour name are both set on the PropValue cell.
                    e.Row.Cells["PropValue"].Image = RenderColorImage(color);
                    valueText = Util.GetColorName(color);
                }
                else if (propType == typeof(Int32))
                     valueText = ((Int32)propRow.GetTypedValue()).ToString(m_DocSettings.NumberFormat );
                else if (propType == typeof(Double) || propType == typeof(float))
                     valueText = ((Double)propRow.GetTypedValue()).ToString(m_DocSettings.NumberFormat );
                else
                    valueText = propRow.GetTypedValue().ToString();
            } 
            else 
            {
                // The unit is still appended below, so a null value with unit "mm" shows the
                // not-specified text followed by " mm".
                valueText = nullText;
            }

            // Show unit in attribute of string
            if (!propRow.IsPropUnitNull())
            {
                string unit = propRow.PropUnit;
                // A non-empty unit is appended after one space, e.g. "12.50" and "mm" give "12.50
                // mm".
                if (unit.Length > 0)
                    valueText += string.Format(" {0}", unit);
            }
            
            // Only the shown text changes; the stored PropValue string stays as it is.
            e.Row.Cells["PropValue"].Text = valueText;
        }

        // Einen etwas detaillierteren Tooltip aufbauen
        private String BuildToolTip(PlantDocumentData.PropertyRow row)
        {
            // Example: key "DN" with description "Nominal width" gives "DN: Nominal width" for
            // schema editors and "Nominal width" for everyone else.
            String tip = String.Empty;
            if (app.Perms.EditSchema)      // Nur Admins sehen den Technischen Bezeichner
                tip += row.PropertyKey + ": ";
            // The tip is "Key: Description" for users who may edit the schema, and the Name
            // replaces a null Description.
            tip += row.IsDescriptionNull() ? row.Name : row.Description;
            return tip;
        }

        private System.Drawing.Bitmap RenderColorImage(Color color)
        {
            Bitmap image = null;
            // The caller keeps the bitmap; DrawRectangle with 15 x 15 covers pixels 0 to 15, so
            // the black outline sits on the outer edge of the 16 x 16 swatch.
            image = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            // The using block frees the Graphics; the bitmap itself is returned and not disposed
            // here.
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(color);
                // The pen is disposed right after the outline is drawn.
                Pen pen = new Pen(Color.Black);
                g.DrawRectangle(pen, 0, 0, 15, 15);
                pen.Dispose();
            }
            return image;
        }

        private void propGrid_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            // Returning without setting EditControl leaves the cell to the grid.
            PlantDocumentData.PropertyRow propRow = GetPropertyRow(e.Row);
            if (propRow == null)
                return;

            Type propType = propRow.GetPropType();
            
            // Branch order matters: selection before Int32, and every test uses the type reported
            // by the row.
            if (propRow.IsSelection && propType == typeof(Int32))
            {
                // Group header rows get a read-only editor.
                editPropOptions.ReadOnly = e.Row.RowType == RowType.GroupHeader;
                editPropOptions.Init(propRow);
                e.EditControl = editPropOptions;
                // Forwarding the typed key lets the first keystroke pick an option at once.
                if (!editPropOptions.ReadOnly && e.EditChar != (char)0)
                    SendKeys.Send(e.EditChar.ToString());
                // Each handler added here is removed again in propGrid_EndCustomEdit; removing one
                // side would let the handlers pile up across edits.
                editPropOptions.SelectedItemChanged +=
                    new EventHandler(OnCurrentValueChanged);
            }
            else if (propType == typeof(Int32))
            {
                // As with the options editor, group header rows get a read-only editor.
                editPropIntUpDown.ReadOnly = e.Row.RowType == RowType.GroupHeader;
                editPropIntUpDown.Init(propRow);
                e.EditControl = editPropIntUpDown;
                if (!editPropIntUpDown.ReadOnly && e.EditChar != (char)0)
                {
                    // When editing starts by typing, the whole text is selected so the typed input
                    // replaces the old value.
                    editPropIntUpDown.SelectionStart = 0;
                    editPropIntUpDown.SelectionLength = editPropIntUpDown.TextLength;
                }
            }
            else if (propType == typeof(Double))
            {
                // No value-changed handler is attached for the Int32 and Double editors, so their
                // values reach the row only when the edit ends.
                editPropDouble.ReadOnly = e.Row.RowType == RowType.GroupHeader;
                editPropDouble.Init(propRow);
                e.EditControl = editPropDouble;
                if (!editPropDouble.ReadOnly && e.EditChar != (char)0)
                {
                    editPropDouble.SelectionStart = 0;
                    editPropDouble.SelectionLength = editPropDouble.TextLength;
                }
            }
            else if (propType == typeof(string))
            {
                // Same read-only rule and whole-text selection as the numeric editors.
                editPropString.ReadOnly = e.Row.RowType == RowType.GroupHeader;
                editPropString.Init(propRow);
                e.EditControl = editPropString;
                if (!editPropString.ReadOnly && e.EditChar != (char)0)
                {
                    editPropString.SelectionStart = 0;
                    editPropString.SelectionLength = editPropString.TextLength;
                }
                // With this handler each text change commits to the row and ends edit mode through
                // OnCurrentValueChanged.
                editPropString.TextChanged +=
                    new EventHandler(OnCurrentValueChanged);
            }
            else if (propType == typeof(Color))
            {
                // The colour editor gets no ReadOnly setting and no forwarded keystroke.
                editPropColor.Init(propRow);
                e.EditControl = editPropColor;
                editPropColor.SelectedColorChanged +=
                    new EventHandler(OnCurrentValueChanged);
            }
        }

        private Control GetEditControl(PlantDocumentData.PropertyRow row, char editChar, bool readOnly)
        {
            return null;
        }

        private void propGrid_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            PlantDocumentData.PropertyRow propRow = GetPropertyRow(e.Row);
            if (propRow == null)
                return;
            
            // Stays null when the row's type matches none of the editors.
            String stringValue = null;
            Type propType = propRow.GetPropType();
            // The branches mirror InitCustomEdit, so each editor is read the way it was prepared,
            // and handlers attached there are detached here.
            if (propRow.IsSelection && propType == typeof(Int32))
            {
                stringValue = PlantDocumentData.ToPropertyString(editPropOptions.SelectedIndex);
                editPropOptions.SelectedItemChanged -= 
                    new EventHandler(OnCurrentValueChanged);
            }
            else if (propType == typeof(Int32))
            {
                // Int32 and Double have no handler to detach, since none was attached at edit
                // start.
                stringValue = PlantDocumentData.ToPropertyString(editPropIntUpDown.Value);
            }
            else if (propType == typeof(Double))
            {
                stringValue = PlantDocumentData.ToPropertyString(editPropDouble.Value);
            }
            else if (propType == typeof(string))
            {
                stringValue = PlantDocumentData.ToPropertyString(editPropString.Text);
                editPropString.TextChanged -= new EventHandler(OnCurrentValueChanged);
            }
            else if (propType == typeof(Color))
            {
                // Colours are stored as their ARGB integer, e.g. opaque red gives "-65536".
                stringValue = editPropColor.SelectedColor.ToArgb().ToString();
                editPropColor.SelectedColorChanged -= 
                    new EventHandler(OnCurrentValueChanged);
            }
            // Non-null text goes through the compare below; a null result takes the else branch.
            if (stringValue != null)
            {
                // DataChanged is set only when the value differs or was DBNull, so an unchanged
                // edit leaves the row untouched.
                if (e.Value == System.DBNull.Value ||
                    stringValue.CompareTo(e.Value) != 0)
                {
                    e.DataChanged = true;
                    e.Value = stringValue;
                }
            }
            else if (e.Value != System.DBNull.Value)
            {
                e.DataChanged = true;
                e.Value = stringValue;
            }
        }

        /// <summary>
        /// Commits the value to the data row at once and leaves edit mode, so choosing an option or
        /// colour, or changing text, takes effect without leaving the cell.
        /// </summary>
        private void OnCurrentValueChanged(object sender, EventArgs args)
        {
            // The data is committed before edit mode is turned off, so the new value is already in
            // the row when the grid leaves editing.
            propGrid.UpdateData();
            propGrid.EditMode = Janus.Windows.GridEX.EditMode.EditOff;
        }

        private void editPropColor_MoreColorsButtonClick(object sender, EventArgs e)
        {
            // Writes straight to the current row rather than through the grid editor; the dialog
            // starts from the stored colour if there is one.
            PlantDocumentData.PropertyRow propRow = GetPropertyRow(propGrid.GetRow());
            // propGrid.GetRow() is the current row, which is the one whose colour editor raised
            // the click.
            if (propRow == null)
                return;

            // The using block disposes the dialog once it closes.
            using (ColorDialog colorDialog = new ColorDialog())
            {
                if (!propRow.IsPropValueNull())
                    colorDialog.Color = (Color)propRow.GetTypedValue();
                // The main form owns the dialog; Cancel leaves the row unchanged.
                if (colorDialog.ShowDialog(MellerenApplication.Current.MainForm) == DialogResult.OK)
                {
                    // Stored as ARGB integer text, the same form EndCustomEdit writes.
                    propRow.PropValue = colorDialog.Color.ToArgb().ToString();
                }
            }
        }

        private void editPropString_ButtonClick(object sender, EventArgs e)
        {
            // Works on the current grid row, as the colour button handler does.
            PlantDocumentData.PropertyRow propRow = GetPropertyRow(propGrid.GetRow());
            if (propRow == null)
                return;

            using (EditMultiLineForm editForm = new EditMultiLineForm())
            {
                // A null value opens the editor empty rather than with the not-specified text.
                editForm.textBox.Text = propRow.IsPropValueNull() ? string.Empty : propRow.PropValue;
                // The multi-line editor enforces the same length limit as the row.
                editForm.textBox.MaxLength = propRow.GetMaxStringLength();
                // Modal over this control; on Cancel the row is not touched.
                if (editForm.ShowDialog(this) == DialogResult.OK)
                {
                    propRow.PropValue = editForm.textBox.Text;
                }
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only for explicit disposal, not from a finalizer.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call also disposes the child controls, the grid and the editors among them.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Janus.Windows.GridEX.GridEXLayout propGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyEditControl));
            this.propGrid = new Janus.Windows.GridEX.GridEX();
            this.editPropString = new Melleren.Panels.EditPropString();
            this.editPropIntUpDown = new Melleren.Panels.EditPropIntUpDown();
            this.editPropOptions = new Melleren.Panels.EditPropOptions();
            this.editPropDouble = new Melleren.Panels.EditPropDouble();
            this.editPropColor = new Melleren.Panels.EditPropColor();
            ((System.ComponentModel.ISupportInitialize)(this.propGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // propGrid
            // 
            this.propGrid.AllowColumnDrag = false;
            this.propGrid.AlternatingColors = true;
            this.propGrid.AutomaticSort = false;
            this.propGrid.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.propGrid.ColumnAutoResize = true;
            this.propGrid.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            propGrid_DesignTimeLayout.LayoutString = resources.GetString("propGrid_DesignTimeLayout.LayoutString");
            this.propGrid.DesignTimeLayout = propGrid_DesignTimeLayout;
            this.propGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propGrid.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.propGrid.GroupByBoxVisible = false;
            this.propGrid.Location = new System.Drawing.Point(0, 0);
            this.propGrid.Name = "propGrid";
            this.propGrid.SelectedFormatStyle.BackColor = System.Drawing.Color.Empty;
            this.propGrid.SelectedFormatStyle.ForeColor = System.Drawing.Color.Empty;
            this.propGrid.Size = new System.Drawing.Size(297, 323);
            this.propGrid.TabIndex = 1;
            this.propGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.propGrid_FormattingRow);
            this.propGrid.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.propGrid_InitCustomEdit);
            this.propGrid.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.propGrid_EndCustomEdit);
            // 
            // editPropString
            // 
            this.editPropString.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.editPropString.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.editPropString.Location = new System.Drawing.Point(28, 98);
            this.editPropString.Name = "editPropString";
            this.editPropString.Size = new System.Drawing.Size(96, 18);
            this.editPropString.TabIndex = 8;
            this.editPropString.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editPropString.Visible = false;
            this.editPropString.ButtonClick += new System.EventHandler(this.editPropString_ButtonClick);
            // 
            // editPropIntUpDown
            // 
            this.editPropIntUpDown.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.editPropIntUpDown.Location = new System.Drawing.Point(28, 28);
            this.editPropIntUpDown.Name = "editPropIntUpDown";
            this.editPropIntUpDown.Size = new System.Drawing.Size(96, 18);
            this.editPropIntUpDown.TabIndex = 7;
            this.editPropIntUpDown.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editPropIntUpDown.Visible = false;
            // 
            // editPropOptions
            // 
            this.editPropOptions.BorderStyle = Janus.Windows.UI.BorderStyle.None;
            this.editPropOptions.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.editPropOptions.Location = new System.Drawing.Point(28, 76);
            this.editPropOptions.Name = "editPropOptions";
            this.editPropOptions.Size = new System.Drawing.Size(96, 18);
            this.editPropOptions.TabIndex = 5;
            this.editPropOptions.Visible = false;
            this.editPropOptions.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // editPropDouble
            // 
            this.editPropDouble.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.editPropDouble.Location = new System.Drawing.Point(28, 52);
            this.editPropDouble.Name = "editPropDouble";
            this.editPropDouble.Size = new System.Drawing.Size(96, 18);
            this.editPropDouble.TabIndex = 6;
            this.editPropDouble.Text = "0,00";
            this.editPropDouble.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editPropDouble.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editPropDouble.Visible = false;
            // 
            // editPropColor
            // 
            this.editPropColor.Appearance = Janus.Windows.UI.Appearance.Flat;
            this.editPropColor.ColorPicker.AutomaticButtonText = "Standard";
            this.editPropColor.ColorPicker.BorderStyle = Janus.Windows.UI.BorderStyle.None;
            this.editPropColor.ColorPicker.Location = new System.Drawing.Point(0, 0);
            this.editPropColor.ColorPicker.MoreColorsButtonText = "Weitere Farben...";
            this.editPropColor.ColorPicker.Name = "";
            this.editPropColor.ColorPicker.ShowToolTips = false;
            this.editPropColor.ColorPicker.Size = new System.Drawing.Size(100, 100);
            this.editPropColor.ColorPicker.TabIndex = 0;
            this.editPropColor.EmptyColorText = "(keine)";
            this.editPropColor.FlatBorderColor = System.Drawing.SystemColors.ControlLightLight;
            this.editPropColor.ImageHorizontalAlignment = Janus.Windows.EditControls.ImageHorizontalAlignment.Center;
            this.editPropColor.Location = new System.Drawing.Point(28, 123);
            this.editPropColor.Name = "editPropColor";
            this.editPropColor.ShowFocusRectangle = false;
            this.editPropColor.Size = new System.Drawing.Size(96, 18);
            this.editPropColor.TabIndex = 9;
            this.editPropColor.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.editPropColor.UseColorName = false;
            this.editPropColor.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.editPropColor.MoreColorsButtonClick += new System.EventHandler(this.editPropColor_MoreColorsButtonClick);
            // 
            // PropertyEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propGrid);
            this.Controls.Add(this.editPropString);
            this.Controls.Add(this.editPropIntUpDown);
            this.Controls.Add(this.editPropOptions);
            this.Controls.Add(this.editPropDouble);
            this.Controls.Add(this.editPropColor);
            this.Name = "PropertyEditControl";
            this.Size = new System.Drawing.Size(297, 323);
            ((System.ComponentModel.ISupportInitialize)(this.propGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

    }
}
