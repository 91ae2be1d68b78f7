/*
 * Builds the simplified main window, which shows one tab for each area: operating data, charts,
 * reports, quick checks, and extras. Large button bars take the place of the tab headers. Each tab
 * is kept in step with its button through shared key strings. The form registers itself as the
 * view for plant documents and follows the application's active document, rebuilding the panels on
 * four of the tabs whenever that document changes. It also provides a modal-like progress overlay:
 * while a message or progress value is shown, the form is disabled, and it is re-enabled once the
 * status is cleared.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.ButtonBar;
using Melleren.Framework;
using Melleren.Reports;
using Melleren.UserInput;
using Melleren.Facade;
using Melleren.Command;
using System.Xml.Serialization;

namespace Melleren.Simple
    {
    public partial class SimpleMainForm : Form, Melleren.Documents.IDocumentView
        {
        /// <summary>
        /// Captured once when the form is created; the subscribe and unsubscribe calls both go
        /// through this same instance.
        /// </summary>
        private MellerenApplication _app = MellerenApplication.Current;
        /// <summary>
        /// The document the tab panels were last built for. It is null when the active document is
        /// missing or is not a plant document.
        /// </summary>
        private Melleren.Documents.UiPlantDocument _doc;
        private string _productNameInTitle;
        /// <summary>
        /// Shared by all instances of the form and loaded lazily through Config.
        /// </summary>
        private static SimpleViewConfig _config;

        #region Construction and initialization

        /// <summary>
        /// InitializeComponent must run first, because InitControls looks up tab pages and button
        /// bars by key. Events are subscribed last, so a settings change cannot trigger
        /// InitControls before the controls exist.
        /// </summary>
        public SimpleMainForm()
            {
            InitializeComponent();
            FormUtil.SetAppIcon(this);
            InitControls();
            MellerenApplication.Current.Documents.RegisterView(typeof(Documents.UiPlantDocument), this);
            SubscribeEvents();
            }

        private void InitControls()
            {
            InitMainNavigation(true);
            InitExtrasView();
            InitWithActiveDocument();
            }

        protected override void OnClosed(EventArgs e)
            {
            // Settings.Default is a static object. Unsubscribing prevents its event, and the
            // document and permission events, from calling into a form that has already been
            // closed.
            UnsubscribeEvents();
            base.OnClosed(e);
            }

        void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
            // Only the simple-form configuration string matters here; SimpleViewConfig.Save writes
            // exactly this property.
            if (e.PropertyName == "SimpleFormConfig")
                {
                InitControls();
                }
            }
        #endregion
        #region e.App event handling

        void SubscribeEvents()
            {
            Melleren.Properties.Settings.Default.PropertyChanged += new PropertyChangedEventHandler(SettingsPropertyChanged);
            _app.Documents.AfterSetActiveDocument += new EventHandler(Documents_AfterSetActiveDocument);
            _app.Perms.CurrentUserChanged += new EventHandler(Perms_CurrentUserChanged);
            }

        void UnsubscribeEvents()
            {
            Melleren.Properties.Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(SettingsPropertyChanged);
            _app.Documents.AfterSetActiveDocument -= new EventHandler(Documents_AfterSetActiveDocument);
            _app.Perms.CurrentUserChanged -= new EventHandler(Perms_CurrentUserChanged);
            }

        void Documents_AfterSetActiveDocument(object sender, EventArgs e)
            {
            // While the form is hidden, changes are ignored; OnVisibleChanged catches up as soon
            // as the form becomes visible again.
            if (Visible)
                InitWithActiveDocument();
            }



        /// <summary>
        /// The cast yields null for documents of other types. Panels are rebuilt only when the
        /// document reference actually changes, but the title is refreshed on every call so that
        /// user and document names stay current.
        /// </summary>
        void InitWithActiveDocument()
            {
            Melleren.Documents.UiPlantDocument doc = _app.Documents.ActiveDocument as Documents.UiPlantDocument;
            bool docChanged = _doc != doc;
            _doc = doc;
            if (docChanged)
                InitView();
            SetWindowTitle();
            }

        protected override void OnVisibleChanged(EventArgs e)
            {
            if (Visible)
                InitWithActiveDocument();
            base.OnVisibleChanged(e);
            }

        void Perms_CurrentUserChanged(object sender, EventArgs e)
            {
            }

        #endregion
        void SetWindowTitle()
            {
            // Example: product name "melleRen 3.1 ", user "anna", and document "Plant A" give
            // "melleRen 3.1  - <RegVersion> (anna) | Plant A".
            string docTitle = _doc != null ? _doc.Title : "[Kein Anlagendokument]";
            Text = ProductNameInTitle + " - " + _app.Perms.RegVersion + " (" + _app.Perms.CurrentUserName + ") | " + docTitle;
            }

        /// <summary>
        /// Removes the single panel that an earlier call placed on each document tab. With no
        /// document, all four tabs stay empty. Only the operating-data panel receives the document
        /// directly. The Extras tab is never touched here.
        /// </summary>
        void InitView()
            {
            if (tabMain.TabPages["OpData"].Controls.Count > 0)
                tabMain.TabPages["OpData"].Controls.RemoveAt(0);
            if (tabMain.TabPages["Charts"].Controls.Count > 0)
                tabMain.TabPages["Charts"].Controls.RemoveAt(0);
            if (tabMain.TabPages["Reports"].Controls.Count > 0)
                tabMain.TabPages["Reports"].Controls.RemoveAt(0);
            if (tabMain.TabPages["Inspections"].Controls.Count > 0)
                tabMain.TabPages["Inspections"].Controls.RemoveAt(0);

            if (_doc == null)
                return;

            UserInputPanel uip = new UserInputPanel(_doc);
            uip.Dock = DockStyle.Fill;
            uip.SimpleView = true;
            tabMain.TabPages["OpData"].Controls.Add(uip);

            Control chart = new ChartsPanel();
            chart.Dock = DockStyle.Fill;
            tabMain.TabPages["Charts"].Controls.Add(chart);

            Control reports = new ReportsPanel();
            reports.Dock = DockStyle.Fill;
            tabMain.TabPages["Reports"].Controls.Add(reports);

            Control insp = new InspectionsPanel();
            insp.Dock = DockStyle.Fill;
            tabMain.TabPages["Inspections"].Controls.Add(insp);
            }

        void InitExtrasView()
            {
            Control extras = new ExtrasPanel();
            extras.Dock = DockStyle.Fill;
            tabMain.TabPages["Extras"].Controls.Add(extras);
            }

        #region Properties

        /// <summary>
        /// Loaded on first access and then cached for the lifetime of the process.
        /// </summary>
        internal static SimpleViewConfig Config
            {
            get
                {
                if (_config == null)
                    _config = SimpleViewConfig.Load();
                return _config;
                }
            }

        internal string ProductNameInTitle
            {
            get
                {
                if (_productNameInTitle == null)
                    {
                    _productNameInTitle = "melleRen ";
                    string[] version = System.Windows.Forms.Application.ProductVersion.Split('.');
                    if (version.Length > 0)
                        _productNameInTitle += version[0];
                    if (version.Length > 1)
                        _productNameInTitle += "." + version[1];
                    if (_app.IsBetaVersion)
                        _productNameInTitle += " (Beta)";
                    }
                return _productNameInTitle;
                }
            }
        #endregion
        #region Main Navigation

        /// <summary>
        /// When true, the tab headers are hidden and the button bars become the only way to switch
        /// tabs.
        /// </summary>
        void InitMainNavigation(bool showBigButtons)
            {
            mainButtons.Visible = showBigButtons;
            tabMain.ShowTabs = !showBigButtons;
            }

        /// <summary>
        /// Button item keys match the tab page keys, so a click selects the tab with the same key.
        /// A key that has no tab is ignored.
        /// </summary>
        void SyncSelectedMainItem(string key)
            {
            if (tabMain.TabPages.Contains(key))
                tabMain.TabPages[key].Selected = true;
            }

        /// <summary>
        /// Synchronises in the other direction, from tab to button. Both bars are cleared first, so
        /// at most one item across the two bars stays highlighted. The search stops at the first
        /// item whose key matches.
        /// </summary>
        private void tabMain_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
            {
            string key = e.Page.Key;
            mainButtons.SelectedItem = null;
            extButtons.SelectedItem = null;

            foreach (ButtonBarGroup g in mainButtons.Groups)
                {
                foreach (ButtonBarItem b in g.Items)
                    if (b.Key == key)
                        {
                        mainButtons.SelectedItem = b;
                        return;
                        }
                }
            foreach (ButtonBarGroup g in extButtons.Groups)
                {
                foreach (ButtonBarItem b in g.Items)
                    if (b.Key == key)
                        {
                        extButtons.SelectedItem = b;
                        return;
                        }
                }
            }

        #endregion
        #region Keyboard handling

        /// <summary>
        /// The designer sets KeyPreview, so the form receives F12 before any focused child control
        /// does. Marking the key as handled keeps child controls from processing it.
        /// </summary>
        private void SimpleMainForm_KeyDown(object sender, KeyEventArgs e)
            {
            switch (e.KeyCode)
                {
                case Keys.F12:
                    CmdViewAdvancedMode cmd = new CmdViewAdvancedMode();
                    cmd.Execute();
                    e.Handled = true;
                    break;
                }
            }

        #endregion

        private void extButtons_ItemClick(object sender, ItemEventArgs e)
            {
            SyncSelectedMainItem(e.Item.Key);
            }

        private void mainButtons_ItemClick(object sender, ItemEventArgs e)
            {
            SyncSelectedMainItem(e.Item.Key);
            }

        /// <summary>
        /// Closing is cancelled if any document refuses to close. A hidden form closes without
        /// asking the documents.
        /// </summary>
        private void SimpleMainForm_FormClosing(object sender, FormClosingEventArgs e)
            {
            if (Visible)
                {
                if (!_app.Documents.CloseAllDocuments())
                    {
                    e.Cancel = true;
                    return;
                    }
                }
            }

        #region IDocumentView Members

        /// <summary>
        /// Always accepts the close request and empties the document tabs.
        /// </summary>
        bool Melleren.Documents.IDocumentView.Close(Melleren.Documents.IDocument doc)
            {
            _doc = null;
            InitView();
            return true;
            }

        #region Progress and Status

        /// <summary>
        /// Created on first use and reused afterwards; it is only hidden between uses, never
        /// discarded.
        /// </summary>
        ProgressForm _progressForm;

        /// <summary>
        /// A null info clears the status, just as ClearStatus does.
        /// </summary>
        internal ProgressInfo ShowStatus(ProgressInfo info)
            {
            return info != null ? ShowStatus(info.Message, info.Progress) : ShowStatus(string.Empty, 0);
            }

        /// <summary>
        /// Returns the label text and bar value that were shown before this call. The fraction is
        /// scaled to a percentage and clamped: 0.456 gives 45, 1.5 gives 100, and -0.2 gives 0. A
        /// fraction below 0.01 becomes 0, which hides the bar while the message stays visible.
        /// </summary>
        internal ProgressInfo ShowStatus(string msg, double progval)
            {
            bool showProgressForm = progval > 0 || !string.IsNullOrEmpty(msg);
            if (_progressForm == null)
                {
                _progressForm = new ProgressForm();
                _progressForm.StartPosition = FormStartPosition.Manual;
                }

            ProgressInfo info = new ProgressInfo(_progressForm.statusLabel.Text, _progressForm.progressBar.Value);
            _progressForm.statusLabel.Text = msg;
            _progressForm.progressBar.Value = (int)Math.Max(Math.Min(progval * 100, 100), 0);
            _progressForm.progressBar.Visible = _progressForm.progressBar.Value > 0;
            _progressForm.statusLabel.Text = msg;
            _progressForm.statusLabel.Visible = !string.IsNullOrEmpty(_progressForm.statusLabel.Text);
            SizeStausProgressControls();
            if (showProgressForm)
                {
                this.Enabled = false;
                if (Cursor.Current != Cursors.WaitCursor)
                    Cursor.Current = Cursors.WaitCursor;
                    {
                    // take position of MainForm...
                    int left = Location.X + (Width - _progressForm.Width) / 2;
                    // Centres the progress form over this form. Example: X=100, Width=1008, and a
                    // progress width of 400 give left = 100 + 304 = 404.
                    int top = Location.Y + (Height - _progressForm.Height) / 2;
                    _progressForm.Location = new Point(left, top);
                    }
                if (!_progressForm.Visible)
                    _progressForm.Show(this);
                _progressForm.progressBar.Refresh();
                _progressForm.statusLabel.Refresh();
                // Lets the progress form paint while the caller keeps the UI thread busy with its
                // own work.
                Application.DoEvents();
                }
            else
                {
                // With neither a message nor a progress value, the main form is re-enabled, the
                // cursor is restored, and the progress form is hidden.
                this.Enabled = true;
                if (Cursor.Current != Cursors.Default)
                    Cursor.Current = Cursors.Default;
                _progressForm.Hide();
                }

            return info;
            }

        /// <summary>
        /// A max of zero or less is treated as no progress, which avoids dividing by zero. Example:
        /// 3 of 12 gives 0.25, shown as 25.
        /// </summary>
        internal ProgressInfo ShowStatus(string msg, int current, int max)
            {
            if (max > 0)
                return ShowStatus(msg, (double)current / (double)max);
            else
                return ShowStatus(msg, 0);
            }

        internal void ClearStatus()
            {
            ShowStatus(string.Empty, 0);
            }

        /// <summary>
        /// Stretches the status label across the gap between the rightmost visible left-anchored
        /// control and the leftmost visible right-anchored one. Example: Right=40 and Left=300 give
        /// a label Left of 42 and a Width of 300-42-8=250. The width never drops below 0.
        /// </summary>
        void SizeStausProgressControls()
            {
            int left = 0;
            int right = _progressForm.panel.Width;
            foreach (Control ctl in _progressForm.panel.Controls)
                {
                if (ctl.Visible && ctl != _progressForm.statusLabel)
                    {
                    if ((ctl.Anchor & AnchorStyles.Left) == AnchorStyles.Left)
                        left = Math.Max(left, ctl.Right);
                    else if ((ctl.Anchor & AnchorStyles.Right) == AnchorStyles.Right)
                        right = Math.Min(right, ctl.Left);
                    }
                }
            _progressForm.statusLabel.Left = left + 2;
            _progressForm.statusLabel.Width = Math.Max(right - _progressForm.statusLabel.Left - 8, 0);
            }
        #endregion

        /// <summary>
        /// Reports success without doing anything, because this view holds no pending edits of its
        /// own.
        /// </summary>
        bool Melleren.Documents.IDocumentView.UpdateDocument(Melleren.Documents.IDocument doc)
            {
            return true;
            }

        Melleren.Documents.IDocument Melleren.Documents.IDocumentView.Document
            {
            get { return _doc; }
            }

        /// <summary>
        /// This view offers no undo, redo, clipboard, print, or Excel export: every Can method
        /// returns false, and the matching actions do nothing.
        /// </summary>
        bool Melleren.Documents.IDocumentView.CanUndo()
            {
            return false;
            }

        void Melleren.Documents.IDocumentView.Undo()
            {
            }

        bool Melleren.Documents.IDocumentView.CanRedo()
            {
            return false;
            }

        void Melleren.Documents.IDocumentView.Redo()
            {
            }

        bool Melleren.Documents.IDocumentView.CanCut()
            {
            return false;
            }

        void Melleren.Documents.IDocumentView.Cut()
            {
            }

        bool Melleren.Documents.IDocumentView.CanCopy()
            {
            return false;
            }

        void Melleren.Documents.IDocumentView.Copy()
            {
            }

        bool Melleren.Documents.IDocumentView.CanPaste()
            {
            return false;
            }

        void Melleren.Documents.IDocumentView.Paste()
            {
            }

        bool Melleren.Documents.IDocumentView.CanPrint()
            {
            return false;
            }

        void Melleren.Documents.IDocumentView.Print()
            {
            }


        bool Melleren.Documents.IDocumentView.CanExportToExcel()
            {
            return false;
            }

        void Melleren.Documents.IDocumentView.ExportToExcel()
            {
            }

        void Melleren.Documents.IDocumentView.SubscribeEvents(Melleren.Documents.IDocument doc)
            {
            }

        void Melleren.Documents.IDocumentView.UnsubscribeEvents(Melleren.Documents.IDocument doc)
            {
            }

        #endregion
        }
    }
