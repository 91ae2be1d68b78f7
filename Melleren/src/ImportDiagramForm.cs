/*
 * A modal dialog picks a diagram file, shows the export details stored in it as formatted RTF, and
 * imports that diagram into the given plant document. The constructor binds a DiagramImport to the
 * document, and OnShown opens the file chooser at once. A chosen file goes through
 * UpdateImportFileInfo, which loads it, fills the info area and enables the import button only
 * when loading succeeds. The button runs StartRestore, which checks the license, asks for
 * confirmation, opens the matching view, imports into that view's diagram while forwarding
 * progress to the status bar, then rebuilds the views and closes. The Info that LoadDiagram leaves
 * on m_Import is the state both halves share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Framework;
using Melleren.Properties;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;

namespace Melleren
{
    public class ImportDiagramForm: Form
    {
        private Melleren.Documents.UiPlantDocument m_Doc;
        /// <summary>
        /// Loaded diagram and its metadata; Info is read by StartRestore and must come from a
        /// successful LoadDiagram call.
        /// </summary>
        private Melleren.Facade.DiagramImport m_Import;
        /// <summary>
        /// Captured once when the form is created and used for permissions, panels and document
        /// views.
        /// </summary>
        private MellerenApplication m_App = MellerenApplication.Current;

        // Windows-Designer-Variablen
        private System.ComponentModel.IContainer components;
        private EditBox txtDiagramFile;
        private System.Windows.Forms.Label lblDiagramFile;
        private System.Windows.Forms.Label statusLabel;
        private UIProgressBar progressBar;
        private UIButton btnRestore;
        private OpenFileDialog ofDialog;
        private RichTextBox rtfImportInfo;
        private UICheckBox chkAddFigures;
        private UIGroupBox grpBack;

        // --- Konstruktor ---------------------------
        internal ImportDiagramForm(UiPlantDocument doc)
        {
            InitializeComponent();
            FormUtil.SetAppIcon(this);
            m_Doc = doc;
            // Import-Objekt anlegen und angekoppeln
            m_Import = new DiagramImport(m_Doc);
            // Must run after InitializeComponent and after m_Import exists, because it writes to
            // controls and may call into m_Import.
            InitControls();
        }

        // --- Control-Initialisierung beim Laden des Dialoges ------------------
        private void InitControls()
        {
            // Dateiauswahl-Dialog anpassen:
            ofDialog.DefaultExt = AlyFiles.DefaultDiagramExtension.Trim('.');
            // Replaces the extension and filter set in the designer with the application's diagram
            // extension.
            ofDialog.Filter = $"Schemadiagramm|*{AlyFiles.DefaultDiagramExtension}";
            chkAddFigures.Checked = true;
            // The text box is still empty, so File.Exists fails and the form starts with the "no
            // valid file" text and a disabled import button.
            UpdateImportFileInfo();
            // A progress of zero hides the bar and lets the status label take the full width.
            ShowProgress(StringResources.Ready, 0f);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs after the form is visible, so the file dialog opens on top of this form as its
            // owner.
            SelectImportFile();
        }

        // --- Methoden -------------------------------------------
        private void SelectImportFile()
        {
            try
            {
                // Import-Verzeichnis ermitteln
                string folder = string.Empty;
                if (!string.IsNullOrEmpty(txtDiagramFile.Text))
                {
                    folder = txtDiagramFile.Text.Trim();
                    if (FileSystem.IsValidPath(folder))
                    {
                        folder = Path.GetDirectoryName(folder);
                    }
                    else
                    {
                        // Ordner aus dem Pfad nicht gültig
                        folder = string.Empty;
                    }
                }

                // If the user cancels, the current file name and info display stay as they were.
                if (ofDialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtDiagramFile.Text = ofDialog.FileName;
                    UpdateImportFileInfo();
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler bei Auswahl der Diagrammdatei!", ex, this);
            }
        }

        // Import-Dateiinformation in Anzeigebereich aktualisieren
        private void UpdateImportFileInfo()
        {
            string filename = txtDiagramFile.Text.Trim();
            // A blank or missing path skips loading and falls through to the disabled state at the
            // end.
            if (File.Exists(filename))
            {
                try
                {
                    // Any failure here, including in the lines below, is reported and then falls
                    // through, leaving the button disabled.
                    m_Import.LoadDiagram(filename);
                    if (m_Import.Info != null)
                    {
                        var info = m_Import.Info;
                        // Namen raussuchen, z.B. "PlantShema"
                        DiagramType diagType = (DiagramType)Enum.Parse(typeof(DiagramType), info.DiagramType);
                        string diagName = Strings.Find("DiagramType_" + diagType);

                        // Merge-Dictionary anlegen.
                        StringReplace re = new StringReplace('@');
                        // The keys are the names that the StringReplace built with '@' substitutes
                        // into the RTF template; free-text values are escaped so they cannot break
                        // the RTF markup.
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("DiagramType", diagName);
                        dic.Add("ClientProgram", RtfEscape(info.ClientProgram));
                        dic.Add("ClientVersion", RtfEscape(info.ClientVersion));
                        dic.Add("DbVersion", RtfEscape(info.DbVersion));
                        dic.Add("ExportDate", info.ExportDate.ToString());
                        dic.Add("ExportUser", RtfEscape(info.ExportUser));
                        dic.Add("ComputerName", RtfEscape(info.ComputerName));
                        dic.Add("PlantGuid", info.PlantGuid.ToString());
                        dic.Add("PlantName", RtfEscape(info.PlantName));
                        // Line breaks are turned into the RTF \line control word after escaping,
                        // so multi-line remarks keep their breaks and the added backslash is not
                        // escaped again.
                        dic.Add("Remarks", RtfEscape(info.Remarks).Replace("\n", "\\line "));

                        // Rtf-Template laden und parse..n:
                        string templ = StringResources.RtfDiagramFileInfoTemplate;
                        string result = re.Substitute(templ, dic);
                        rtfImportInfo.Rtf = result;

                        // Button-Titel: "Importieren"
                        btnRestore.Text = diagName + " importieren";
                        btnRestore.Enabled = true;
                        // This is the only path that enables the import button; the return skips
                        // the fallback below.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MellerenApplication.ShowException("Fehler beim Laden der Diagrammdatei!", ex, this);
                }
            }
            // Reached when the file is missing, Info is null, or loading threw.
            rtfImportInfo.Text = "Es wurde keine gültige Diagrammdatei ausgewählt!";
            btnRestore.Enabled = false;
        }

        // Text für RTF-Vorlage maskieren
        private static string RtfEscape(string text)
        {
            // A null passes through unchanged, so MessageBuilder.Escape is only called with a
            // string.
            if (text == null) return null;
            return MessageBuilder.Escape(text);
        }

        // --- Import vorbereiten -------------------------------
        private void StartRestore()
        {
            // Stops the import when no valid file has been loaded, for example when the button is
            // pressed before a successful load.
            if (m_Import.Info == null || string.IsNullOrEmpty(m_Import.Info.DiagramType)) return;

            // Namen raussuchen, z.B. "PlantShema"
            bool addFigures = chkAddFigures.Checked;
            DiagramType diagType = (DiagramType)Enum.Parse(typeof(DiagramType), m_Import.Info.DiagramType);
            string diagName = Strings.Find("DiagramType_" + diagType);

            // Energieschema nur importieren, wenn die Lizenz es erlaubt:
            if (diagType == DiagramType.EnergyView && !m_App.Perms.ShowEnergySchema)
            {
                ShowNoEnergyLicense();
                return;
            }

            bool cont = PromptCommitImport(diagType, diagName, addFigures);
            if (!cont) return;
            // Subscribed only after the user confirms; the finally block unsubscribes, so repeated
            // attempts do not stack handlers.
            m_Import.Progress += import_Progress;

            // The matching view is opened first so GetDiagram can find its page under the key.
            if (diagType == DiagramType.BalanceView)
            {
                m_Doc.ShowBalanceView(true);
            }
            else if (diagType == DiagramType.EnergyView)
            {
                m_Doc.ShowEnergyView(true);
            }
            else if (diagType == DiagramType.PlantShema)
            {
                m_Doc.ShowPlantSchemaView(true);
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                // Disabling the group blocks a second click while ShowProgress pumps messages
                // during the import.
                grpBack.Enabled = false;
                ShowProgress($"Das {diagName} wird importiert...", 0f);
                m_Import.AddFigures = chkAddFigures.Checked;

                // GetDiagram returns null when no page is registered under the key, and that null
                // is what StartImport receives.
                PlantDiagram diag = GetDiagram(m_Doc, diagType);
                m_Import.StartImport(diag);
                ReloadDiagram(m_Doc, diagType);
                ClearProgress();
                MellerenApplication.ShowInfo($"Das {diagName} wurde importiert!", HelpId.NoHelpAvailiable, this);
                // The dialog closes only on success; after an error it stays open so the user can
                // retry.
                Close();
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Importieren!", ex, this);
            }
            finally
            {
                // Cursor, controls and the progress subscription are restored whether the import
                // succeeded or threw.
                Cursor = Cursors.Default;
                grpBack.Enabled = true;
                m_Import.Progress -= import_Progress;
            }
        }

        // Nachfrage, ob Import fortgeführt werden soll
        private bool PromptCommitImport(DiagramType diagramType, string diagramName, bool addFigures)
        {
            StringBuilder buffer = new StringBuilder();
            MessageType msgType = MessageType.Question;

            buffer.AppendLine($"{diagramName} importieren!");
            buffer.AppendLine("Bei diesem Vorgang wird das vorhandene Diagramm ersetzt.");
            if (addFigures)
            {
                buffer.Append(
                    "Die zugeordneten Systemvariablen werden angelegt, falls es diese noch nicht gibt. Vorhandene Systemvariablen werden nicht geändert.");
            }
            else
            {
                buffer.Append("Es werden KEINE Systemvariablen importiert.");
            }

            buffer.AppendLine().AppendLine();
            buffer.Append("Möchten Sie den Vorgang fortsetzen?");

            // Shown as a Yes/No question at a fixed size of 374 by 240.
            DialogResult result = MellerenApplication.ShowMessageBox(msgType, buffer.ToString(), HelpId.NoHelpAvailiable,
                MessageBoxButtons.YesNo, false, new Size(374, 240), this);
            // Every answer other than Yes cancels the import.
            return result == DialogResult.Yes;
        }

        // Import-Progression (+ Anzeige in Dialog-Statusleiste)
        private void import_Progress(object sender, ProgressEventArgs args)
        {
            ShowProgress(args.Message, args.Progress);
        }

        #region //-- DocumentView und Diagramm holen & abgleichen -------------------------

        /// <summary>
        /// The key combines the document and the diagram type; the content panel returns the open
        /// page for that key, or null.
        /// </summary>
        private PlantDiagram GetDiagram(UiPlantDocument doc, DiagramType diagram)
        {
            // Ermitteln ob es die Restore zuständige Document-View gibt
            string key = PlantShemaPage.MakeKey(doc, diagram);
            PlantShemaPage plantView = m_App.Panels.ContentPanel.GetPlantSchemaPage(key);
            if (plantView == null) return null;
            return plantView.PlantSchema.Diagram;
        }

        private void ReloadDiagram(UiPlantDocument doc, DiagramType diagram)
        {
            // Ermitteln ob es die Restore zuständige Document-View gibt
            string key = PlantShemaPage.MakeKey(doc, DiagramType.PlantShema);
            PlantShemaPage plantView = m_App.Panels.ContentPanel.GetPlantSchemaPage(key);
            // If no plant-schema page is open, no views are closed or reopened.
            if (plantView == null) return;

            if (diagram == DiagramType.EnergyView)
            {
                // Closes all of the document's views except the plant-schema view, then reopens
                // the imported view so it shows the new diagram.
                m_App.Documents.CloseAllViews(m_Doc, plantView.DocumentView);
                m_Doc.ShowEnergyView(true);
            }
            else if (diagram == DiagramType.BalanceView)
            {
                m_App.Documents.CloseAllViews(m_Doc, plantView.DocumentView);
                m_Doc.ShowBalanceView(true);
            }
            else if (diagram == DiagramType.PlantShema)
            {
                // For the plant schema itself no view is kept; every view closes and the schema
                // view is reopened.
                m_App.Documents.CloseAllViews(m_Doc, null);
                m_Doc.ShowPlantSchemaView(true);
            }
        }

        #endregion //----------------------------------------------------------

        #region //-- Progress ----------------------------------------------------------

        private void ShowNoEnergyLicense()
        {
            MellerenApplication.ShowWarning(StringResources.MsgImportNoEnergyLicense, HelpId.NoHelpAvailiable, this);
        }

        private void ShowProgress(string msg, float progress)
        {
            statusLabel.Text = msg;
            // Progress arrives as a fraction and is scaled to percent with a cap of 100, e.g.
            // 0.456 gives 45 and 1.2 gives 100.
            progressBar.Value = (int)Math.Min(progress * 100.0, 100.0);
            // With zero, the bar hides and the label spans the client width minus both margins,
            // e.g. left 5 and width 384 - 10 = 374. Otherwise the label starts after the bar, e.g.
            // left 5*2+93 = 103 and width 384-103-5 = 276.
            if (progress == 0f)
            {
                progressBar.Visible = false;
                statusLabel.Left = progressBar.Left;
                statusLabel.Width = ClientSize.Width - 2 * statusLabel.Left;
            }
            else
            {
                progressBar.Visible = true;
                statusLabel.Left = progressBar.Left * 2 + progressBar.Width;
                statusLabel.Width = ClientSize.Width - statusLabel.Left - progressBar.Left;
            }

            progressBar.Refresh();
            statusLabel.Refresh();
            // The import runs on the UI thread, so DoEvents lets the new text and bar paint
            // mid-import; it also handles pending input.
            System.Windows.Forms.Application.DoEvents();
        }

        private void ClearProgress()
        {
            // An empty message with zero progress hides the bar and blanks the status.
            ShowProgress(string.Empty, 0f);
        }

        #endregion //-- Progress ----------------------------------------------------------

        #region //-- Event-Handler -----------------------------------------------------

        /// <summary>
        /// Wired to the ellipsis button of the file box; it reopens the file chooser.
        /// </summary>
        private void txtBackupFile_ButtonClick(object sender, System.EventArgs e)
        {
            SelectImportFile();
        }

        private void btnRestore_Click(object sender, System.EventArgs e)
        {
            StartRestore();
        }

        #endregion //-- Event-Handler -----------------------------------------------------

        // --- Designer ----------------------------------------

        #region //-- Windows Form Designer generated code -----------------

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code generated by the designer
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtDiagramFile = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblDiagramFile = new System.Windows.Forms.Label();
            this.chkAddFigures = new Janus.Windows.EditControls.UICheckBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.progressBar = new Janus.Windows.EditControls.UIProgressBar();
            this.btnRestore = new Janus.Windows.EditControls.UIButton();
            this.ofDialog = new System.Windows.Forms.OpenFileDialog();
            this.rtfImportInfo = new System.Windows.Forms.RichTextBox();
            this.grpBack = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.grpBack)).BeginInit();
            this.grpBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtDiagramFile
            // 
            this.txtDiagramFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDiagramFile.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.txtDiagramFile.Location = new System.Drawing.Point(5, 23);
            this.txtDiagramFile.Name = "txtDiagramFile";
            this.txtDiagramFile.ReadOnly = true;
            this.txtDiagramFile.Size = new System.Drawing.Size(373, 20);
            this.txtDiagramFile.TabIndex = 1;
            this.txtDiagramFile.ButtonClick += new System.EventHandler(this.txtBackupFile_ButtonClick);
            // 
            // lblDiagramFile
            // 
            this.lblDiagramFile.AutoSize = true;
            this.lblDiagramFile.BackColor = System.Drawing.Color.Transparent;
            this.lblDiagramFile.Location = new System.Drawing.Point(2, 8);
            this.lblDiagramFile.Name = "lblDiagramFile";
            this.lblDiagramFile.Size = new System.Drawing.Size(164, 13);
            this.lblDiagramFile.TabIndex = 0;
            this.lblDiagramFile.Text = "Quelle (Diagrammdatei) angeben:";
            // 
            // chkAddFigures
            // 
            this.chkAddFigures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAddFigures.Location = new System.Drawing.Point(5, 216);
            this.chkAddFigures.Name = "chkAddFigures";
            this.chkAddFigures.Size = new System.Drawing.Size(373, 23);
            this.chkAddFigures.TabIndex = 6;
            this.chkAddFigures.Text = "Systemvariablen anlegen";
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusLabel.AutoEllipsis = true;
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.SystemColors.InfoText;
            this.statusLabel.Location = new System.Drawing.Point(103, 296);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(275, 18);
            this.statusLabel.TabIndex = 2;
            this.statusLabel.Text = "Status";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusLabel.UseCompatibleTextRendering = true;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar.Location = new System.Drawing.Point(5, 294);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(93, 22);
            this.progressBar.TabIndex = 1;
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.Location = new System.Drawing.Point(5, 244);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(373, 47);
            this.btnRestore.TabIndex = 9;
            this.btnRestore.Text = "Diagram importierten...";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // ofDialog
            // 
            this.ofDialog.DefaultExt = "xplant";
            this.ofDialog.Filter = "Anlagensicherung|*.xplant";
            this.ofDialog.Title = "Anlagensicherung auswählen";
            // 
            // rtfImportInfo
            // 
            this.rtfImportInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtfImportInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtfImportInfo.Location = new System.Drawing.Point(5, 52);
            this.rtfImportInfo.Name = "rtfImportInfo";
            this.rtfImportInfo.Size = new System.Drawing.Size(373, 158);
            this.rtfImportInfo.TabIndex = 2;
            this.rtfImportInfo.Text = "";
            // 
            // grpBack
            // 
            this.grpBack.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBack.BackColor = System.Drawing.Color.Transparent;
            this.grpBack.Controls.Add(this.rtfImportInfo);
            this.grpBack.Controls.Add(this.lblDiagramFile);
            this.grpBack.Controls.Add(this.chkAddFigures);
            this.grpBack.Controls.Add(this.txtDiagramFile);
            this.grpBack.Controls.Add(this.btnRestore);
            this.grpBack.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(382, 293);
            this.grpBack.TabIndex = 0;
            // 
            // ImportDiagramForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 322);
            this.Controls.Add(this.grpBack);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.progressBar);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 320);
            this.Name = "ImportDiagramForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schemadiagramm importieren";
            ((System.ComponentModel.ISupportInitialize)(this.grpBack)).EndInit();
            this.grpBack.ResumeLayout(false);
            this.grpBack.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }

}
