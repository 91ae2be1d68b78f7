/*
 * Shows the charts of the active plant document as a tree grouped by up to three category levels,
 * and lets the user add, edit, delete, copy, paste, export and import them. Before the active
 * document changes it drops its chart control and row handlers. After the change it picks up the
 * chart control of the selected chart page, hooks the document's chart row events and rebuilds the
 * tree. From then on, row changes rebuild the tree and keep the selection by chart key. Copy,
 * paste, export and import share one ChartObject built from the selected rows and one path that
 * adds or replaces rows by chart key. File import also passes through a binder that limits which
 * types may be deserialized.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melleren.ClipboardData;
using Melleren.Common;
using Melleren.Properties;
using Melleren.Framework;
using Melleren.Documents;

#endregion

namespace Melleren.Panels
{
    internal class ChartPropertyPage : UserControl, IPropertyPage
    {
        #region Constructor

        /// <summary>
        /// InitializeComponent must run before UpdateControls, because that touches the buttons and
        /// the tree. At construction chartControl is still null, so the page starts hidden with
        /// every button disabled.
        /// </summary>
        public ChartPropertyPage()
        {
            app = MellerenApplication.Current;
            InitializeComponent();
            SubscribeAppEvents();
            UpdateControls();
            UpdatePermissions();
        }

        #endregion Constructor

        #region Private Eventhandling

        /// <summary>
        /// The handlers stay attached for the page's lifetime. Removing them uses fresh delegate
        /// instances, which works because delegate removal matches on target and method.
        /// </summary>
        private void SubscribeAppEvents()
        {
            app.Perms.CurrentUserChanged += new EventHandler(Perms_CurrentUserChanged);
            app.Documents.BeforeSetActiveDocument += new CancelEventHandler(Documents_BeforeSetActiveDocument);
            app.Documents.AfterSetActiveDocument += new EventHandler(Documents_AfterSetActiveDocument);
        }

        private void UnSubscribeAppEvents()
        {
            app.Perms.CurrentUserChanged -= new EventHandler(Perms_CurrentUserChanged);
            app.Documents.BeforeSetActiveDocument -= new CancelEventHandler(Documents_BeforeSetActiveDocument);
            app.Documents.AfterSetActiveDocument -= new EventHandler(Documents_AfterSetActiveDocument);
        }

        /// <summary>
        /// The new active document is already set here, so AddAllReferences can read it from
        /// app.Documents.ActiveDocument.
        /// </summary>
        private void Documents_AfterSetActiveDocument(object sender, EventArgs e)
        {
            AddAllReferences();
        }

        /// <summary>
        /// The event is never cancelled. The cleanup must happen here, while the old document is
        /// still active, because UnSubscribeDocumentEvents finds the document to unhook through
        /// app.Documents.ActiveDocument.
        /// </summary>
        private void Documents_BeforeSetActiveDocument(object sender, CancelEventArgs e)
        {
            RemoveAllReferences();
        }

        private void Perms_CurrentUserChanged(object sender, EventArgs e)
        {
            UpdatePermissions();
        }

        /// <summary>
        /// Despite its name this hooks no events. It only takes the chart control of the selected
        /// document page when that page is a ChartPage. Otherwise chartControl keeps its value,
        /// which RemoveAllReferences has set to null beforehand.
        /// </summary>
        private void SubscribeChartEvents()
        {
            ChartPage chartPage = app.Panels.ContentPanel.SelectedDocumentPage as ChartPage;
            if (chartPage != null)
            {
                chartControl = chartPage.ChartControl;
            }
        }

        private void UnSubscribeChartEvents()
        {
            if (chartControl != null)
            {
                chartControl = null;
            }
        }

        /// <summary>
        /// The first fill uses the active document directly. Later rebuilds from row events go
        /// through GetDocument, which reads the document from the chart control instead.
        /// </summary>
        private void SubscribeDocumentEvents()
        {
            UiPlantDocument doc = app.Documents.ActiveDocument as UiPlantDocument;
            if (doc != null)
            {
                doc.Chart.ChartRowDeleted += new PlantDocumentData.ChartRowChangeEventHandler(Chart_ChartRowDeleted);
                doc.Chart.ChartRowChanged += new PlantDocumentData.ChartRowChangeEventHandler(Chart_ChartRowChanged);

                PopulateChartTree(doc);
            }
        }

        /// <summary>
        /// The tree is cleared only when the outgoing document is a UiPlantDocument; for other
        /// documents its nodes stay until the next rebuild.
        /// </summary>
        private void UnSubscribeDocumentEvents()
        {
            UiPlantDocument doc = app.Documents.ActiveDocument as UiPlantDocument;
            if (doc != null)
            {
                doc.Chart.ChartRowDeleted -= new PlantDocumentData.ChartRowChangeEventHandler(Chart_ChartRowDeleted);
                doc.Chart.ChartRowChanged -= new PlantDocumentData.ChartRowChangeEventHandler(Chart_ChartRowChanged);
                chartTree.Nodes.Clear();
            }
        }

        /// <summary>
        /// Only Add and Change trigger a rebuild. Other row actions, such as commit or rollback,
        /// leave the tree as it is.
        /// </summary>
        private void Chart_ChartRowChanged(object sender, PlantDocumentData.ChartRowChangeEvent e)
        {
            if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change)
            {
                PopulateCartTree();
            }
        }

        private void Chart_ChartRowDeleted(object sender, PlantDocumentData.ChartRowChangeEvent e)
        {
            PopulateCartTree();
        }

        /// <summary>
        /// The page is visible only while a chart control is present. With no selected row, or no
        /// chart control, UpdateChartButtons disables all three buttons.
        /// </summary>
        private void UpdateControls()
        {
            UpdateChartButtons(GetSelectedChartRow());
            this.Visible = chartControl != null;
            this.Text = GetTitle();
        }

        /// <summary>
        /// Order matters: the references are dropped first, then UpdateControls hides the page and
        /// disables the buttons.
        /// </summary>
        private void RemoveAllReferences()
        {
            UnSubscribeChartEvents();
            UnSubscribeDocumentEvents();
            UpdateControls();
        }

        private void AddAllReferences()
        {
            SubscribeChartEvents();
            SubscribeDocumentEvents();
            UpdateControls();
        }

        #endregion Private Eventhandling

        #region Private Members

        /// <summary>
        /// Set once in the constructor and used throughout to reach permissions, documents, panels
        /// and the main form.
        /// </summary>
        private MellerenApplication app = null;
        private string title = StringResources.Chart;
        /// <summary>
        /// This is the chart on screen for the active chart page, and null when no chart page is
        /// selected. Most commands check it first and do nothing when it is null.
        /// </summary>
        private ChartControl chartControl;

        private string GetTitle()
        {
            return title;
        }

        // Handles updating permission dependent states

        private void UpdatePermissions()
        {
        }

        bool IPropertyPage.ShowHelp()
        {
            return false;
        }

        /// <summary>
        /// Nothing is held on this page to write back, so it always reports success.
        /// </summary>
        bool IPropertyPage.UpdateData()
        {
            return true;
        }

        /// <summary>
        /// Returns null whenever no chart control is attached, and that empties the tree on the
        /// next rebuild.
        /// </summary>
        private UiPlantDocument GetDocument()
        {
            return chartControl == null ? null : chartControl.PlantDocument;
        }

        #endregion Private Members

        #region Private Methods

        private void PopulateCartTree()
        {
            PopulateChartTree(GetDocument());
        }

        /// <summary>
        /// The selection is restored by chart key. Leaf nodes are named with their ChartKey, so
        /// Nodes.Find with searchAllChildren finds them at any depth. Category nodes carry no Tag,
        /// so selecting one is not remembered across a rebuild. The tree is cleared before the null
        /// check, so a null document leaves it empty.
        /// </summary>
        private void PopulateChartTree(UiPlantDocument doc)
        {
            // Save the selection
            string selectedKey = null;
            if (chartTree.SelectedNode != null && chartTree.SelectedNode.Tag is string)
            {
                selectedKey = (string)chartTree.SelectedNode.Tag;
            }

            // Clear the tree
            chartTree.Nodes.Clear();

            if (doc == null) { return; }

            string filter = string.Empty;
            string sort = "Category1, Category2, Category3, Position, Name";
            // An empty filter selects every row. Because the rows arrive sorted by categories,
            // then Position, then Name, each group's children are added in that order.
            foreach (PlantDocumentData.ChartRow row in doc.Chart.Select(filter, sort))
            {
                AddToTreeNode(row);
            }

            // restore selection
            if (!string.IsNullOrEmpty(selectedKey))
            {
                TreeNode[] selected = chartTree.Nodes.Find(selectedKey, true);
                if (selected.Length > 0)
                {
                    chartTree.SelectedNode = selected[0];
                }
            }
        }

        private void AddToTreeNode(PlantDocumentData.ChartRow row)
        {
            AddToTreeNode(row, chartTree.Nodes, 1);
        }

        /// <summary>
        /// Level 1 to 3 maps to the columns Category1 to Category3, and a trimmed empty or null
        /// heading stops the descent. For example, a row with Category1 "Temp", Category2 "Daily"
        /// and Category3 null ends as a leaf under Temp &gt; Daily. A row with Category1 null lands
        /// at the root, even if Category2 is set.
        /// </summary>
        private void AddToTreeNode(PlantDocumentData.ChartRow row, TreeNodeCollection parent, int level)
        {
            if (level > 3)
            {
                // Past three levels every row becomes a leaf. The leaf's key and Tag are the
                // ChartKey and its text is the Name.
                parent.Add(row.ChartKey, row.Name).Tag = row.ChartKey;
                return;
            }

            string categoryColumn = "Category" + level;
            string heading = row.IsNull(categoryColumn) ? null : ((string)row[categoryColumn]).Trim();
            if (string.IsNullOrEmpty(heading))
            {
                parent.Add(row.ChartKey, row.Name).Tag = row.ChartKey;
                return;
            }

            // Find or create parent for next level
            string key = "\0" + heading;
            if (parent.ContainsKey(key))
            {
                // Reuse existing parent node
                parent = parent[key].Nodes;
            }
            else
            {
                // Create new parent node
                parent = parent.Add(key, heading).Nodes;
            }

            // The prefix increment passes the next level, so the recursion reads the next category
            // column.
            AddToTreeNode(row, parent, ++level);
        }

        /// <summary>
        /// Returns null for category nodes, because only chart leaves carry a string Tag.
        /// </summary>
        private string GetSelectedChartKey()
        {
            if (chartTree.SelectedNode == null) { return null; }
            if (!(chartTree.SelectedNode.Tag is string)) { return null; }

            return (string)chartTree.SelectedNode.Tag;
        }

        /// <summary>
        /// Callers use a null result to mean that no chart is selected, either because a category
        /// node is chosen or because no chart control is attached.
        /// </summary>
        private PlantDocumentData.ChartRow GetSelectedChartRow()
        {
            if (chartControl == null || chartControl.PlantDocument == null) { return null; }
            return chartControl.PlantDocument.Chart.FindByChartKey(GetSelectedChartKey());
        }

        /// <summary>
        /// For a category node this collects every chart below it. For a leaf it returns just that
        /// chart, and with nothing selected it returns an empty array, never null.
        /// </summary>
        private PlantDocumentData.ChartRow[] GetSelectedChartRows()
        {
            List<PlantDocumentData.ChartRow> ret = new List<PlantDocumentData.ChartRow>();
            if (chartTree.SelectedNode == null) { return ret.ToArray(); }

            AddChartRows(ret, chartTree.SelectedNode);

            return ret.ToArray();
        }

        /// <summary>
        /// Walks in pre-order and keeps only tags that still resolve to a row. It dereferences
        /// chartControl without a check, so callers must make sure it is set.
        /// </summary>
        private void AddChartRows(List<PlantDocumentData.ChartRow> ret, TreeNode node)
        {
            if (node.Tag is string)
            {
                string chartKey = node.Tag as string;
                PlantDocumentData.ChartRow row = chartControl.PlantDocument.Chart.FindByChartKey(chartKey);
                if (row != null)
                {
                    ret.Add(row);
                }
            }

            foreach (TreeNode child in node.Nodes)
            {
                AddChartRows(ret, child);
            }
        }

        /// <summary>
        /// BuildNodeList puts children before their parent. For a tree A{c1, c2}, c3 the list is
        /// c1, c2, A, c3. From c2 the forward search skips A, which has no Tag, and returns c3.
        /// From c3 nothing follows, so the backward search returns c2. The result is null when no
        /// other chart leaf exists.
        /// </summary>
        private TreeNode GetNeighbourChartNode(TreeNode currentNode)
        {
            if (currentNode == null) { return null; }

            // Create a list of tree nodes in depth first order
            List<TreeNode> nodes = new List<TreeNode>();
            BuildNodeList(nodes, chartTree.Nodes);

            // Find the position of the current node in that list
            int index = nodes.IndexOf(currentNode);

            // Search for a neighbour behind the current node
            for (int i = index + 1; i < nodes.Count; i++)
            {
                if (nodes[i].Tag is string) { return nodes[i]; }
            }

            // Search for a neighbour before the current node
            for (int i = index - 1; i >= 0; i--)
            {
                if (nodes[i].Tag is string) { return nodes[i]; }
            }

            return null;
        }

        private string GetNeighbourChartKey(TreeNode currentNode)
        {
            TreeNode neighbour = GetNeighbourChartNode(currentNode);
            return neighbour != null && neighbour.Tag is string ? (string)neighbour.Tag : null;
        }

        /// <summary>
        /// The order is post-order: each node is appended after all its descendants.
        /// </summary>
        private void BuildNodeList(List<TreeNode> list, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes != null)
                {
                    BuildNodeList(list, node.Nodes);
                }
                list.Add(node);
            }
        }

        /// <summary>
        /// Fügt ein neues Diagramm hinzu.
        /// </summary>

        private void AddNewChart()
        {
            if (chartControl == null) { return; }
            if (!app.Perms.ChartAdd()) { return; }

            using (AddChartForm form = new AddChartForm())
            {
                form.AddNewChart(GetSelectedChartRow());
                if (form.ShowDialog(app.MainForm) == DialogResult.OK)
                {
                    PlantDocumentData.ChartRow row = form.GetCurrentRow();
                    TreeNode newNode = FindTreeNode(chartTree.Nodes, row.ChartKey);
                    if (newNode != null)
                    {
                        chartTree.SelectedNode = newNode;
                    }
                }
            }
        }

        /// <summary>
        /// Searches in pre-order and returns the first node whose Tag equals the key. A null or
        /// empty key returns null at once.
        /// </summary>
        private TreeNode FindTreeNode(TreeNodeCollection nodes, string chartKey)
        {
            if (string.IsNullOrEmpty(chartKey)) { return null; }

            foreach (TreeNode node in nodes)
            {
                if (node.Tag is string && (string)node.Tag == chartKey)
                {
                    return node;
                }

                if (node.Nodes != null)
                {
                    TreeNode retNode = FindTreeNode(node.Nodes, chartKey);
                    if (retNode != null) { return retNode; }
                }
            }

            return null;
        }

        /// <summary>
        /// Bearbeitet das ausgewählte Diagramm im Dialog.
        /// </summary>

        private void EditSelectedChart()
        {
            try
            {
                if (!app.Perms.ChartEdit(GetSelectedChartRow())) { return; }

                using (EditChartForm form = new EditChartForm())
                {
                    form.EditChart(chartControl);

                    form.ShowDialog(app.MainForm);
                }
            }
            catch (Exception exc)
            {
                FWTrace.TraceException(exc);
            }
        }

        /// <summary>
        /// Löscht das ausgewählte Diagramm.
        /// </summary>

        private void DeleteSelectedChart()
        {
            // Retrieve current chart row
            PlantDocumentData.ChartRow currentRow = GetSelectedChartRow();
            if (currentRow == null) { return; }

            // Save key of the neigbour chart, because the current will get deleted
            string neighbourChartKey = GetNeighbourChartKey(chartTree.SelectedNode);

            // Remove the current chart
            currentRow.Delete();

            // Restore selection to the neighbour
            TreeNode neighbourNode = FindTreeNode(chartTree.Nodes, neighbourChartKey);
            if (neighbourNode != null)
            {
                chartTree.SelectedNode = neighbourNode;
            }
        }

        #endregion Private methods

        #region Private Eventhandling

        private void btnNewChart_Click(object sender, EventArgs e)
        {
            AddNewChart();
        }

        private void btnEditChart_Click(object sender, EventArgs e)
        {
            EditSelectedChart();
        }

        private void btnDeleteChart_Click(object sender, EventArgs e)
        {
            DeleteSelectedChart();
        }

        #endregion Private Eventhandling

        #region Private controls

        /// <summary>
        /// Runs while the old node is still selected, so GetSelectedChartRow returns the chart
        /// being left. SaveSettings is called only when that row's key differs from the chart
        /// control's ChartKey. A null row returns early, which also covers a missing chart control.
        /// </summary>
        private void chartTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            PlantDocumentData.ChartRow currentRow = GetSelectedChartRow();
            if (currentRow == null || currentRow.ChartKey == chartControl.ChartKey) { return; }

            chartControl.SaveSettings();
        }

        /// <summary>
        /// The buttons are refreshed on every selection, including category nodes, which disable
        /// them all. Settings are loaded only for a chart row whose key differs from the one the
        /// chart control already shows.
        /// </summary>
        private void chartTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            PlantDocumentData.ChartRow currentRow = GetSelectedChartRow();
            UpdateChartButtons(currentRow);
            if (currentRow == null || currentRow.ChartKey == chartControl.ChartKey) { return; }

            chartControl.LoadSettings(currentRow);
        }

        /// <summary>
        /// Ctrl+C and Ctrl+V go through the Cmd methods, so the keyboard is subject to the same
        /// permission and content checks as the menu. Suppressing the key press keeps the TreeView
        /// from acting on it itself.
        /// </summary>
        private void chartTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                CmdCopyChart();
                return;
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                CmdPasteChart();
                return;
            }
        }

        /// <summary>
        /// The clicked node is selected before UpdateCommands runs, so the context menu's commands
        /// are evaluated for that node. Setting SelectedNode also raises BeforeSelect and
        /// AfterSelect.
        /// </summary>
        private void chartTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                chartTree.SelectedNode = e.Node;
                app.MainForm.UpdateCommands();
                app.MainForm.CtxChartNode.Show();
            }
        }

        /// <summary>
        /// Adding also requires a selected chart row, so with a category node or nothing selected
        /// even the new button stays disabled.
        /// </summary>
        private void UpdateChartButtons(PlantDocumentData.ChartRow row)
        {
            bool canEdit = false;
            bool canAdd = false;
            bool canDelete = false;

            if (row != null && chartControl!=null)
            {
                canEdit = app.Perms.ChartEdit(row);
                canAdd = app.Perms.ChartAdd();
                canDelete = app.Perms.ChartDelete(row);
            }

            btnDeleteChart.Enabled = canDelete;
            btnEditChart.Enabled = canEdit;
            btnNewChart.Enabled = canAdd;
        }

        #endregion Private controls

        #region Business Logic - Copy/Paste

        /// <summary>
        /// One DataObject carries both the ChartObject and, when non-empty, the text form, so paste
        /// targets can take whichever format they understand. Failures are traced, not shown to the
        /// user.
        /// </summary>
        private void CopyToClipboard()
        {
            try
            {
                if (chartControl == null) { return; }
                DataObject dataObject = new DataObject();
                ChartObject co = BuildChartObjectFromSelction();
                // The text format serves targets that don't know ChartObject. For two charts with
                // keys K1 and K2 it reads "{melleRen Image(Chart.K1, 160, 80)}", a line break, then
                // the same for K2.
                string placeholder = BuildPlaceholderFromSelction();
                if (!string.IsNullOrEmpty(placeholder))
                {
                    dataObject.SetText(placeholder);
                }
                dataObject.SetData(co);
                Clipboard.SetDataObject(dataObject);
            }
            catch (Exception exc)
            {
                FWTrace.TraceException(exc, "Fehler beim Kopieren in die Zwischenablage!");
            }
        } // CopyToClipboard

        /// <summary>
        /// A null Position becomes int.MinValue, which ApplyTemplate turns back into null, because
        /// it keeps only values of zero or more. Settings are cloned so the clipboard item does not
        /// share the row's array.
        /// </summary>
        private ChartObject BuildChartObjectFromSelction()
        {
            if (chartControl == null) { return null; }

            ChartObject co = new ChartObject();
            List<ChartObject.ChartItem> list = new List<ChartObject.ChartItem>();
            foreach (PlantDocumentData.ChartRow row in GetSelectedChartRows())
            {
                if (row != null)
                {
                    ChartObject.ChartItem item = new ChartObject.ChartItem();
                    item.ChartKey = row.ChartKey;
                    item.Name = row.Name;
                    item.IsSystem = row.IsSystem;
                    item.Position = row.IsPositionNull() ? int.MinValue : row.Position;
                    item.Category1 = row.IsCategory1Null() ? null : row.Category1;
                    item.Category2 = row.IsCategory2Null() ? null : row.Category2;
                    item.Category3 = row.IsCategory3Null() ? null : row.Category3;
                    item.Settings = row.IsSettingsNull() ? null : (byte[])row.Settings.Clone();
                    item.Bindings = row.IsBindingsNull() ? null : row.Bindings;
                    list.Add(item);
                }
            }

            co.Items = list.ToArray();

            return co;
        } // BuildChartObjectFromSelction

        /// <summary>
        /// The line break is added only between entries, so there is no trailing break. With no
        /// selected chart the result is an empty string.
        /// </summary>
        private string BuildPlaceholderFromSelction()
        {
            if (chartControl == null) { return null; }

            StringBuilder sb = new StringBuilder();
            foreach (PlantDocumentData.ChartRow row in GetSelectedChartRows())
            {
                if (row != null)
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine();
                    }

                    sb.AppendFormat("{{melleRen Image(Chart.{0}, 160, 80)}}", row.ChartKey);
                }
            }

            return sb.ToString();
        } // BuildPlaceholderFromSelction

        private void PasteFromClipboard()
        {
            try
            {
                ChartObject charts = GetChartFromClipBoard();
                if (charts != null)
                {
                    AddOrReplaceCharts(charts);
                }
            }
            catch (Exception exc)
            {
                FWTrace.TraceException(exc, "Fehler beim Einfügen aus der Zwischenablage!");
            }
        }

        /// <summary>
        /// Returns null when the clipboard holds no DataObject or no ChartObject format. This is
        /// what lets CanExecuteCmdPasteChart disable paste.
        /// </summary>
        private ChartObject GetChartFromClipBoard()
        {
            DataObject dataObject = Clipboard.GetDataObject() as DataObject;
            if (dataObject == null) { return null; }
            if (!dataObject.GetDataPresent(typeof(ChartObject))) { return null; }

            return dataObject.GetData(typeof(ChartObject)) as ChartObject;
        }

        /// <summary>
        /// Each item is matched by ChartKey. An unknown key creates a new row. For an existing key
        /// the user is asked: No skips that item, Cancel stops the loop and keeps the items already
        /// applied, and Yes overwrites the row in place. For example, with items K1 (existing,
        /// answered No) and K2 (new), only K2 is added and it ends up selected.
        /// </summary>
        private void AddOrReplaceCharts(ChartObject charts)
        {
            if (chartControl == null) { return; }

            UiPlantDocument doc = chartControl.PlantDocument;
            string newKey = null;
            foreach (ChartObject.ChartItem template in charts.Items)
            {
                PlantDocumentData.ChartRow row = doc.Chart.FindByChartKey(template.ChartKey);
                bool isNewChart = row == null;
                if (isNewChart)
                {
                    row = doc.Chart.NewChartRow();
                }
                else
                {
                    DialogResult dr = PromptReplaceDiagram(template, row);
                    if (dr == DialogResult.No) { continue; }
                    if (dr == DialogResult.Cancel) { break; }
                }

                // The row is filled before AddChartRow, so it is complete when the add raises
                // ChartRowChanged and the tree is rebuilt.
                ApplyTemplate(row, template);

                if (isNewChart)
                {
                    doc.Chart.AddChartRow(row);
                }

                // The first applied row wins, so after a multi-chart paste the selection lands on
                // the first chart taken.
                if (newKey == null)
                {
                    newKey = row.ChartKey;
                }
            }

            // Restore selection

            if (!string.IsNullOrEmpty(newKey))
            {
                TreeNode newNode = FindTreeNode(chartTree.Nodes, newKey);
                if (newNode != null)
                {
                    chartTree.SelectedNode = newNode;
                }
            }
        }

        private void ApplyTemplate(PlantDocumentData.ChartRow row, ChartObject.ChartItem template)
        {
            row.ChartKey = template.ChartKey;
            row.Name = template.Name;
            row.IsSystem = template.IsSystem;
            if (template.Position >= 0)
            {
                row.Position = template.Position;
            }
            else
            {
                row.SetPositionNull();
            }
            if (!string.IsNullOrEmpty(template.Category1))
            {
                row.Category1 = template.Category1;
            }
            else
            {
                row.SetCategory1Null();
            }
            if (!string.IsNullOrEmpty(template.Category2))
            {
                row.Category2 = template.Category2;
            }
            else
            {
                row.SetCategory2Null();
            }
            if (!string.IsNullOrEmpty(template.Category3))
            {
                row.Category3 = template.Category3;
            }
            else
            {
                row.SetCategory3Null();
            }
            if (template.Settings != null && template.Settings.Length > 0)
            {
                row.Settings = template.Settings;
            }
            else
            {
                row.SetSettingsNull();
            }
            if (!string.IsNullOrEmpty(template.Description))
            {
                row.Description = template.Description;
            }
            else
            {
                row.SetDescriptionNull();
            }

            if (!string.IsNullOrEmpty(template.Bindings))
            {
                row.Bindings = template.Bindings;
            }
            else
            {
                row.SetBindingsNull();
            }
        }

        /// <summary>
        /// Without edit permission on the existing row the user sees a warning, and the method
        /// returns Cancel, which aborts the rest of the paste or import. The message arguments are
        /// the existing row's key and name, then the incoming item's key and name.
        /// </summary>
        private DialogResult PromptReplaceDiagram(ChartObject.ChartItem template, PlantDocumentData.ChartRow row)
        {
            // Überschreiben von Diagrammen nur mit entsprechender Rechten
            string msg;
            if (!app.Perms.ChartEdit(row))
            {
                msg = string.Format(StringResources.MsgCantReplaceSysChart,
                    row.ChartKey, row.Name,
                    template.ChartKey, template.Name);

                MellerenApplication.ShowMessageBox(MessageType.Warning, msg, HelpId.NoHelpAvailiable,
                    MessageBoxButtons.OK, false, new Size(400, 280));

                return DialogResult.Cancel;
            }

            msg = string.Format(StringResources.MsgPromptReplaceDiagram,
                row.ChartKey, row.Name,
                template.ChartKey, template.Name);

            return MellerenApplication.ShowMessageBox(MessageType.Warning, msg, HelpId.NoHelpAvailiable, MessageBoxButtons.YesNoCancel, false, new Size(400, 280));
        }

        #endregion Business Logic - Copy/Paste

        #region Business Logic - Export/Import

        /// <summary>
        /// FileMode.Create replaces an existing file. The user is asked about that beforehand
        /// through the dialog's overwrite prompt. Errors are shown with their message.
        /// </summary>
        private void ExportChartObject()
        {
            try
            {
                ChartObject chart = BuildChartObjectFromSelction();
                if (chart == null) { return; }

                string fileName = QueryExportFileName();
                if (string.IsNullOrEmpty(fileName)) { return; }

                using (Stream stream = System.IO.File.Open(fileName, FileMode.Create))
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    bFormatter.Serialize(stream, chart);
                    stream.Close();
                }
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError(String.Format(StringResources.MsgErrorChartExport, exc.Message), HelpId.NoHelpAvailiable);
            }
        }

        /// <summary>
        /// DefaultExt drops the first character of the default chart extension, because the dialog
        /// expects the extension without its leading dot.
        /// </summary>
        private string QueryExportFileName()
        {
            string proposedName = GetProposedExportFileName();

            SaveFileDialog sfDlg = new SaveFileDialog();

            sfDlg.CheckPathExists = true;
            sfDlg.DefaultExt = AlyFiles.DefaultChartFileExtension.Remove(0, 1);
            sfDlg.Title = StringResources.ExportChartFile;
            sfDlg.AddExtension = true;
            sfDlg.Filter = Util.BuildFileFilter(StringResources.ChartObjectFiles, AlyFiles.GetChartFileExt());
            sfDlg.FilterIndex = 1;
            sfDlg.RestoreDirectory = true;
            sfDlg.InitialDirectory = Path.GetDirectoryName(proposedName);
            sfDlg.FileName = Path.GetFileName(proposedName);
            sfDlg.OverwritePrompt = true;

            if (sfDlg.ShowDialog() == DialogResult.OK)
            {
                return sfDlg.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The plant name and the node text are each shortened to 50 characters, and their joined
        /// form to 100. The result is made a valid file name, and a " (yyyy-MM-dd)" stamp of today
        /// plus the default extension is appended. If building the path in the diagram directory or
        /// making it unique throws, the bare file name is returned.
        /// </summary>
        private string GetProposedExportFileName()
        {
            string proposedName = "";
            UiPlantDocument doc = GetDocument();
            if (doc != null)
            {
                proposedName += doc.PlantName.LimitLength(50, "~~~");
            }
            if (chartTree.SelectedNode != null && !string.IsNullOrEmpty(chartTree.SelectedNode.Text))
            {
                proposedName += "-" + chartTree.SelectedNode.Text.LimitLength(50, "~~~");
            }
            proposedName = FileSystem.BuildValidFileName(proposedName.LimitLength(100, "~~~"));
            proposedName = string.Format("{0} ({1:yyyy-MM-dd}){2}", proposedName, DateTime.Now, AlyFiles.DefaultChartFileExtension);
            try
            {
                proposedName = System.IO.Path.Combine(Settings.Default.GetDiagramDirectory(), proposedName);
                proposedName = FileSystem.GetUniqueFileName(proposedName);
            }
            catch
            {
            }
            return proposedName;
        }

        /// <summary>
        /// The binder is set before Deserialize, so any disallowed type in the file throws. The
        /// error is then shown through the catch below, and no chart is added.
        /// </summary>
        private void ImportChartObject()
        {
            try
            {
                string fileName = QueryImportFileName();
                if (string.IsNullOrEmpty(fileName)) { return; }

                ChartObject chart;
                using (Stream stream = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    bFormatter.Binder = new ChartObjectBinder();
                    chart = (ChartObject)bFormatter.Deserialize(stream);
                    stream.Close();
                }

                if(chart!=null)
                {
                    AddOrReplaceCharts(chart);
                }
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError(String.Format(StringResources.MsgErrorChartImport, exc.Message), HelpId.NoHelpAvailiable);
            }
        }

        /// <summary>
        /// Starts in the diagram template directory rather than the export directory.
        /// </summary>
        private string QueryImportFileName()
        {
            OpenFileDialog sfDlg = new OpenFileDialog();

            sfDlg.CheckPathExists = true;
            sfDlg.DefaultExt = AlyFiles.DefaultChartFileExtension.Remove(0, 1);
            sfDlg.Title = StringResources.ImportCalcSchemaFile;
            sfDlg.AddExtension = true;
            sfDlg.Filter = Util.BuildFileFilter(StringResources.ChartObjectFiles, AlyFiles.GetChartFileExt());
            sfDlg.FilterIndex = 1;
            sfDlg.RestoreDirectory = true;
            sfDlg.InitialDirectory = Settings.Default.GetDiagramTemplateDirectory();

            if (sfDlg.ShowDialog() == DialogResult.OK)
            {
                return sfDlg.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lässt beim Einlesen von Diagrammdateien nur die Typen der Diagrammobjekte zu.
        /// </summary>
        private sealed class ChartObjectBinder : SerializationBinder
        {
            /// <summary>
            /// The names are compared exactly, so only these types pass. Other arrays and generic
            /// collections from mscorlib are rejected.
            /// </summary>
            private static readonly string[] allowedSystemTypes = new string[]
            {
                "System.String", "System.Byte[]", "System.Int32", "System.Boolean",
                "System.DateTime", "System.Guid", "System.Double", "System.Decimal"
            };

            /// <summary>
            /// Returning null lets the formatter resolve the named type in its default way, so null
            /// here means allowed. Types in ChartObject's assembly and namespace pass, including
            /// nested types and arrays, whose names start with the same prefix. Version and culture
            /// in the assembly name are ignored. Anything else throws.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                string simpleName = new AssemblyName(assemblyName).Name;

                if (simpleName == typeof(ChartObject).Assembly.GetName().Name
                    && typeName.StartsWith(typeof(ChartObject).Namespace + ".", StringComparison.Ordinal))
                {
                    return null;
                }

                if (simpleName == "mscorlib" && Array.IndexOf(allowedSystemTypes, typeName) >= 0)
                {
                    return null;
                }

                throw new SerializationException("Unzulässiger Typ in der Diagrammdatei: " + typeName);
            }
        }

        #endregion Business Logic - Export/Import

        #region Internal Command Interface

        /// <summary>
        /// Requires chart-template admin permission and at least one chart under the selection. A
        /// category node that contains charts is enough.
        /// </summary>
        internal bool CanExecuteCmdCopyChart()
        {
            if (chartControl == null) { return false; } // No active document
            if (!app.Perms.AdminChartTemplate) { return false; } // No permissions 
            return GetSelectedChartRows().Length > 0;
        }

        /// <summary>
        /// Reads the clipboard on each call.
        /// </summary>
        internal bool CanExecuteCmdPasteChart()
        {
            if (chartControl == null) { return false; } // No active document
            if (!app.Perms.AdminChartTemplate) { return false; } // No permissions 
            return GetChartFromClipBoard() != null;
        }

        internal bool CanExecuteCmdExportChart()
        {
            return CanExecuteCmdCopyChart();
        }

        /// <summary>
        /// Import needs only the add permission. Replacing existing charts still goes through the
        /// edit check in PromptReplaceDiagram.
        /// </summary>
        internal bool CanExecuteCmdImportChart()
        {
            if (chartControl == null) { return false; } // No active document
            if (!app.Perms.ChartAdd()) { return false; }
            return true;
        }

        /// <summary>
        /// Each Cmd method rechecks its CanExecute rule, so the keyboard, the context menu and the
        /// main form commands share the same gates.
        /// </summary>
        internal void CmdCopyChart()
        {
            if (CanExecuteCmdCopyChart())
            {
                CopyToClipboard();
            }
        }

        internal void CmdPasteChart()
        {
            if (CanExecuteCmdPasteChart())
            {
                PasteFromClipboard();
            }
        }

        internal void CmdExportChart()
        {
            if (CanExecuteCmdExportChart())
            {
                ExportChartObject();
            }
        }

        internal void CmdImportChart()
        {
            if (CanExecuteCmdImportChart())
            {
                ImportChartObject();
            }
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private UIGroupBox uiGroupBox1;
        private UIButton btnDeleteChart;
        private UIButton btnEditChart;
        private UIButton btnNewChart;
        private TreeView chartTree;

        /// <summary>
        /// Only the designer's components are disposed here. The application event handlers
        /// attached in the constructor are not removed in this method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree is added before the top-docked group box, so the box claims its strip first and
        /// the fill-docked tree takes the remaining area. HideSelection is false so the selected
        /// chart stays marked when the tree loses focus.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartPropertyPage));
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.btnDeleteChart = new Janus.Windows.EditControls.UIButton();
            this.btnEditChart = new Janus.Windows.EditControls.UIButton();
            this.btnNewChart = new Janus.Windows.EditControls.UIButton();
            this.chartTree = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.uiGroupBox1.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.uiGroupBox1.Controls.Add(this.btnDeleteChart);
            this.uiGroupBox1.Controls.Add(this.btnEditChart);
            this.uiGroupBox1.Controls.Add(this.btnNewChart);
            this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.uiGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new System.Drawing.Size(277, 31);
            this.uiGroupBox1.TabIndex = 1;
            // 
            // btnDeleteChart
            // 
            this.btnDeleteChart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteChart.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteChart.Image")));
            this.btnDeleteChart.Location = new System.Drawing.Point(206, 4);
            this.btnDeleteChart.Name = "btnDeleteChart";
            this.btnDeleteChart.ShowFocusRectangle = false;
            this.btnDeleteChart.Size = new System.Drawing.Size(31, 23);
            this.btnDeleteChart.TabIndex = 2;
            this.btnDeleteChart.ToolTipText = "Diagramm entfernen";
            this.btnDeleteChart.Click += new System.EventHandler(this.btnDeleteChart_Click);
            // 
            // btnEditChart
            // 
            this.btnEditChart.Image = global::Melleren.Properties.Resources.ImgChartEdit;
            this.btnEditChart.Location = new System.Drawing.Point(3, 4);
            this.btnEditChart.Name = "btnEditChart";
            this.btnEditChart.ShowFocusRectangle = false;
            this.btnEditChart.Size = new System.Drawing.Size(31, 23);
            this.btnEditChart.TabIndex = 0;
            this.btnEditChart.ToolTipText = "Diagramm bearbeiten...";
            this.btnEditChart.Click += new System.EventHandler(this.btnEditChart_Click);
            // 
            // btnNewChart
            // 
            this.btnNewChart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewChart.Image = ((System.Drawing.Image)(resources.GetObject("btnNewChart.Image")));
            this.btnNewChart.Location = new System.Drawing.Point(240, 4);
            this.btnNewChart.Name = "btnNewChart";
            this.btnNewChart.ShowFocusRectangle = false;
            this.btnNewChart.Size = new System.Drawing.Size(31, 23);
            this.btnNewChart.TabIndex = 3;
            this.btnNewChart.ToolTipText = "Neues Diagramm erstellen...";
            this.btnNewChart.Click += new System.EventHandler(this.btnNewChart_Click);
            // 
            // chartTree
            // 
            this.chartTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartTree.HideSelection = false;
            this.chartTree.Location = new System.Drawing.Point(0, 31);
            this.chartTree.Name = "chartTree";
            this.chartTree.Size = new System.Drawing.Size(277, 321);
            this.chartTree.TabIndex = 2;
            this.chartTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.chartTree_BeforeSelect);
            this.chartTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.chartTree_AfterSelect);
            this.chartTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.chartTree_NodeMouseClick);
            this.chartTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chartTree_KeyDown);
            // 
            // ChartPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.chartTree);
            this.Controls.Add(this.uiGroupBox1);
            this.Name = "ChartPropertyPage";
            this.Size = new System.Drawing.Size(277, 352);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}
