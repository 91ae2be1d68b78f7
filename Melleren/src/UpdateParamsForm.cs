/*
 * Dialog that lets the user pick which parameter properties to take over from the application's
 * RB13 template. The indexes of the checked list map one to one to the utility's update flags. OK
 * refuses an empty choice, then builds the utility from the template, sets the flags and runs the
 * update on the document under a wait cursor. Success shows a note and closes the dialog with OK;
 * an exception is shown and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Melleren.Common;
using Melleren.Facade;

namespace Melleren
{
	/// <summary>
	/// Updates the RB13 parameters of the document from the program's RB13 template
	/// (RB13Params.xls): the checked properties are copied from the template to every parameter
	/// of the template and its numbered copies.
	/// </summary>
	internal class UpdateParamsForm : Form
	{
		/// <summary>
		/// Taken from the current application once, when the form is built; only its RB13Template
		/// is used.
		/// </summary>
		private MellerenApplication m_App = MellerenApplication.Current;
		private PlantDocument m_Doc;

		private Label lblInfo;
		private CheckedListBox lstProperties;
		private UIButton btnAll;
		private UIButton btnOK;
		private UIButton btnCancel;

		/// <summary>
		/// Property names as shown, in the order of the flags set in ApplyFlags.
		/// </summary>
		private static readonly string[] PropertyNames =
		{
			"Name", "Beschreibung", "Einheit", "Spaltenüberschrift", "Formel", "Pflichtfeld",
			"Formatierung", "Aggregation", "Minimalwert", "Maximalwert", "Parametertyp"
		};

		public UpdateParamsForm(PlantDocument doc)
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
			m_Doc = doc;
			foreach (string name in PropertyNames)
				lstProperties.Items.Add(name, false);
		}

		private bool IsChecked(int index)
		{
			return lstProperties.GetItemChecked(index);
		}

		/// <summary>
		/// Adding a property needs a name in PropertyNames and a line here at the same index;
		/// otherwise a box sets the wrong flag.
		/// </summary>
		private void ApplyFlags(RB13ParamUtility utility)
		{
			utility.UpdateName = IsChecked(0);
			utility.UpdateDescription = IsChecked(1);
			utility.UpdateParamUnit = IsChecked(2);
			utility.UpdateColCaption = IsChecked(3);
			utility.UpdateExpression = IsChecked(4);
			utility.UpdateIsMandatory = IsChecked(5);
			utility.UpdateFormatString = IsChecked(6);
			utility.UpdateAggregation = IsChecked(7);
			utility.UpdateMinValue = IsChecked(8);
			utility.UpdateMaxValue = IsChecked(9);
			utility.UpdateParamType = IsChecked(10);
		}

		private void btnAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < lstProperties.Items.Count; i++)
				lstProperties.SetItemChecked(i, true);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (lstProperties.CheckedItems.Count == 0)
			{
				MellerenApplication.ShowWarning("Bitte wählen Sie mindestens eine Eigenschaft aus, die aktualisiert werden soll!", HelpId.NoHelpAvailiable, this);
				return;
			}
			Cursor oldCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				RB13ParamUtility utility = new RB13ParamUtility(m_App.RB13Template);
				ApplyFlags(utility);
				utility.UpdateParams(m_Doc);
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Aktualisieren der Parameter!", ex, this);
				// Returning here skips the success note and leaves the dialog open; the finally
				// block still restores the cursor.
				return;
			}
			finally
			{
				Cursor = oldCursor;
			}
			MellerenApplication.ShowInfo("Die Parameter wurden aktualisiert.", HelpId.NoHelpAvailiable, this);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.lblInfo = new Label();
			this.lstProperties = new CheckedListBox();
			this.btnAll = new UIButton();
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			this.SuspendLayout();

			this.lblInfo.Location = new Point(12, 9);
			this.lblInfo.Size = new Size(320, 30);
			this.lblInfo.Text = "Folgende Eigenschaften der RB13-Parameter aus der Vorlage übernehmen:";

			this.lstProperties.CheckOnClick = true;
			this.lstProperties.Location = new Point(12, 42);
			this.lstProperties.Size = new Size(320, 184);
			this.lstProperties.Name = "lstProperties";

			this.btnAll.Location = new Point(12, 236);
			this.btnAll.Size = new Size(90, 23);
			this.btnAll.Text = "Alle auswählen";
			this.btnAll.Click += new EventHandler(this.btnAll_Click);

			this.btnOK.Location = new Point(176, 236);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(257, 236);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Abbrechen";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(344, 271);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.lstProperties);
			this.Controls.Add(this.btnAll);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Parameter aktualisieren";
			this.Name = "UpdateParamsForm";
			this.ResumeLayout(false);
		}
	}
}
