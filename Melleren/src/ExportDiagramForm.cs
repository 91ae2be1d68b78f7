/*
 * Offers a choice of diagram, target file and remarks, then writes the chosen diagram through
 * DiagramExport. Changing the selection in cboDiagram calls UpdateFileName, which proposes a path,
 * and the ellipsis button opens the save dialog. The Export button runs StartExport: it checks the
 * path, asks before overwriting, and runs the export on the UI thread. While it runs, progress
 * events are passed to the status label and the bar. On success the folder is remembered and the
 * form closes; on failure the error is shown and the form stays open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Properties;

namespace Melleren
{
	/// <summary>
	/// Counterpart of ImportDiagramForm: writes one diagram of the document (plant schema, balance
	/// or energy diagram) with remarks into a diagram file (DiagramExport).
	/// </summary>
	internal class ExportDiagramForm : Form
	{
		private UiPlantDocument m_Doc;
		private MellerenApplication m_App = MellerenApplication.Current;

		private Label lblDiagram;
		private UIComboBox cboDiagram;
		private Label lblDiagramFile;
		private EditBox txtDiagramFile;
		private Label lblRemarks;
		private TextBox txtRemarks;
		private UIGroupBox grpBack;
		private Label statusLabel;
		private UIProgressBar progressBar;
		private UIButton btnExport;
		private UIButton btnClose;
		private SaveFileDialog sfDialog;

		internal ExportDiagramForm(UiPlantDocument doc)
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
			m_Doc = doc;

			// SaveFileDialog.DefaultExt takes the extension without its dot, while the filter
			// pattern below needs it with the dot.
			sfDialog.DefaultExt = AlyFiles.DefaultDiagramExtension.Trim('.');
			sfDialog.Filter = String.Format("Schemadiagramm|*{0}", AlyFiles.DefaultDiagramExtension);

			cboDiagram.Items.Add(StringResources.DiagramType_PlantShema, DiagramType.PlantShema);
			cboDiagram.Items.Add(StringResources.DiagramType_PlantBalance, DiagramType.PlantBalance);
			// The energy diagram is offered only when the licence includes it, as for the import.
			if (m_App.Perms.ShowEnergySchema)
				cboDiagram.Items.Add(StringResources.DiagramType_PlantEnergy, DiagramType.EnergyBalance);
			// Moving the selection to the first entry raises SelectedValueChanged, so
			// UpdateFileName proposes a file name before the form appears.
			cboDiagram.SelectedIndex = 0;

			// Progress 0 keeps the bar hidden, so only the status text shows.
			ShowProgress(StringResources.Ready, 0f);
		}

		private DiagramType SelectedDiagramType
		{
			// SelectedValue is the DiagramType passed as each item's value in the constructor.
			get { return (DiagramType)cboDiagram.SelectedValue; }
		}

		/// <summary>
		/// Proposes "plant name-diagram name" in the diagram folder (or the folder chosen before).
		/// </summary>
		private void UpdateFileName()
		{
			if (cboDiagram.SelectedItem == null)
				return;
			// Keeps the folder of the current path when it is valid, so switching the diagram only
			// replaces the name: "C:\Plans\A-Schema.x" keeps "C:\Plans". Otherwise the diagram
			// directory from the settings is used.
			string folder = txtDiagramFile.Text.Length > 0 && FileSystem.IsValidPath(txtDiagramFile.Text)
				? Path.GetDirectoryName(txtDiagramFile.Text)
				: Settings.Default.GetDiagramDirectory();
			// The name combines the plant name with the shown text of the diagram entry, and
			// FileSystem.BuildValidFileName turns it into the file name used.
			string name = FileSystem.BuildValidFileName(String.Format("{0}-{1}{2}", m_Doc.PlantName, cboDiagram.SelectedItem.Text, AlyFiles.DefaultDiagramExtension));
			txtDiagramFile.Text = Path.Combine(folder, name);
		}

		private void SelectExportFile()
		{
			string file = txtDiagramFile.Text.Trim();
			// Only a valid path preselects the folder and name in the dialog; otherwise the dialog
			// opens with its own defaults.
			if (FileSystem.IsValidPath(file))
			{
				sfDialog.InitialDirectory = Path.GetDirectoryName(file);
				sfDialog.FileName = Path.GetFileName(file);
			}
			if (sfDialog.ShowDialog(this) == DialogResult.OK)
				txtDiagramFile.Text = sfDialog.FileName;
		}

		private void StartExport()
		{
			if (cboDiagram.SelectedItem == null)
				return;
			string fileName = txtDiagramFile.Text.Trim();
			// The target folder must already exist; a valid path into a missing folder is rejected
			// with the same warning.
			if (!FileSystem.IsValidPath(fileName) || !Directory.Exists(Path.GetDirectoryName(fileName)))
			{
				MellerenApplication.ShowWarning("Ungültiger Dateiname für den Diagrammexport!", HelpId.NoHelpAvailiable, this);
				return;
			}
			// An existing file is overwritten only after an explicit Yes; any other answer ends
			// without exporting.
			if (File.Exists(fileName) && MellerenApplication.ShowYesNoQuestion(
				String.Format("Die Datei '{0}' existiert bereits. Soll sie überschrieben werden?", fileName),
				MessageType.Warning, HelpId.NoHelpAvailiable, this) != DialogResult.Yes)
			{
				return;
			}

			string diagName = cboDiagram.SelectedItem.Text;
			DiagramExport export = new DiagramExport(m_Doc, Application.ProductName, Application.ProductVersion, Environment.MachineName);
			// The handler is removed again in the finally block, whatever the outcome.
			export.Progress += new ProgressEventHandler(export_Progress);
			try
			{
				Cursor = Cursors.WaitCursor;
				// Disabling grpBack locks all inputs, including Export and Close, while
				// ShowProgress pumps messages, so a second export cannot start.
				grpBack.Enabled = false;
				ShowProgress(String.Format("Das {0} wird exportiert...", diagName), 0f);

				export.Export(fileName, SelectedDiagramType, txtRemarks.Text);

				ClearProgress();
				// Only a successful export updates the remembered folder.
				Settings.Default.LastSavedAsDirectory = Path.GetDirectoryName(fileName);
				MellerenApplication.ShowInfo(StringResources.MsgDiagramExportOK, HelpId.NoHelpAvailiable, this);
				// The finally block still runs after Close and restores the cursor and grpBack.
				Close();
			}
			catch (Exception ex)
			{
				ClearProgress();
				// The form stays open after an error so the user can change the target and try
				// again.
				MellerenApplication.ShowException("Fehler beim Exportieren!", ex, this);
			}
			finally
			{
				Cursor = Cursors.Default;
				grpBack.Enabled = true;
				export.Progress -= new ProgressEventHandler(export_Progress);
			}
		}

		private void export_Progress(object sender, ProgressEventArgs args)
		{
			ShowProgress(args.Message, args.Progress);
		}

		private void ShowProgress(string msg, float progress)
		{
			statusLabel.Text = msg;
			// Progress is a fraction scaled to percent and clamped: 0.456 gives 45, 1.3 gives 100,
			// a negative value gives 0.
			progressBar.Value = (int)Math.Max(0, Math.Min(progress * 100, 100));
			// The bar is visible only for non-zero progress, so ClearProgress and the initial
			// "Ready" state hide it.
			progressBar.Visible = progress != 0f;
			// The repaint is forced right away because the UI thread is busy inside Export and
			// would not paint otherwise.
			progressBar.Refresh();
			statusLabel.Refresh();
			// The export runs on the UI thread; grpBack is disabled meanwhile.
			Application.DoEvents();
		}

		private void ClearProgress()
		{
			ShowProgress(string.Empty, 0f);
		}

		private void InitializeComponent()
		{
			this.lblDiagram = new Label();
			this.cboDiagram = new UIComboBox();
			this.lblDiagramFile = new Label();
			this.txtDiagramFile = new EditBox();
			this.lblRemarks = new Label();
			this.txtRemarks = new TextBox();
			this.grpBack = new UIGroupBox();
			this.statusLabel = new Label();
			this.progressBar = new UIProgressBar();
			this.btnExport = new UIButton();
			this.btnClose = new UIButton();
			this.sfDialog = new SaveFileDialog();
			this.grpBack.SuspendLayout();
			this.SuspendLayout();

			this.lblDiagram.AutoSize = true;
			this.lblDiagram.Location = new Point(2, 8);
			this.lblDiagram.Text = "1) Diagramm auswählen:";

			this.cboDiagram.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cboDiagram.ComboStyle = ComboStyle.DropDownList;
			this.cboDiagram.Location = new Point(16, 24);
			this.cboDiagram.Size = new Size(354, 20);
			this.cboDiagram.Name = "cboDiagram";
			this.cboDiagram.SelectedValueChanged += delegate { UpdateFileName(); };

			this.lblDiagramFile.AutoSize = true;
			this.lblDiagramFile.Location = new Point(2, 54);
			this.lblDiagramFile.Text = "2) Ziel (Diagrammdatei) angeben:";

			this.txtDiagramFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtDiagramFile.ButtonStyle = EditButtonStyle.EllipsisButton;
			this.txtDiagramFile.Location = new Point(16, 70);
			this.txtDiagramFile.Size = new Size(354, 20);
			this.txtDiagramFile.Name = "txtDiagramFile";
			this.txtDiagramFile.ButtonClick += delegate { SelectExportFile(); };

			this.lblRemarks.AutoSize = true;
			this.lblRemarks.Location = new Point(2, 100);
			this.lblRemarks.Text = "3) Bemerkungen:";

			this.txtRemarks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtRemarks.Location = new Point(16, 116);
			this.txtRemarks.Multiline = true;
			this.txtRemarks.ScrollBars = ScrollBars.Vertical;
			this.txtRemarks.Size = new Size(354, 90);
			this.txtRemarks.Name = "txtRemarks";

			this.btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnExport.Location = new Point(214, 216);
			this.btnExport.Size = new Size(75, 23);
			this.btnExport.Text = "Exportieren";
			this.btnExport.Click += delegate { StartExport(); };

			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(295, 216);
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.Text = "Schließen";

			this.grpBack.Controls.Add(this.lblDiagram);
			this.grpBack.Controls.Add(this.cboDiagram);
			this.grpBack.Controls.Add(this.lblDiagramFile);
			this.grpBack.Controls.Add(this.txtDiagramFile);
			this.grpBack.Controls.Add(this.lblRemarks);
			this.grpBack.Controls.Add(this.txtRemarks);
			this.grpBack.Controls.Add(this.btnExport);
			this.grpBack.Controls.Add(this.btnClose);
			this.grpBack.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grpBack.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grpBack.Location = new Point(5, 5);
			this.grpBack.Size = new Size(376, 246);

			this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.progressBar.Location = new Point(5, 260);
			this.progressBar.Size = new Size(93, 18);

			this.statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.statusLabel.AutoEllipsis = true;
			this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.statusLabel.Location = new Point(103, 260);
			this.statusLabel.Size = new Size(278, 18);

			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(386, 284);
			this.Controls.Add(this.grpBack);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.statusLabel);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Diagramm exportieren";
			this.Name = "ExportDiagramForm";
			this.grpBack.ResumeLayout(false);
			this.grpBack.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
