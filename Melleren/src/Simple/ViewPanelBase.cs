using System;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Melleren.Common;
using Melleren.Documents;

namespace Melleren.Simple
{
	/// <summary>
	/// Base of the panels of the simple view. A panel works on the plant document that is active
	/// when it is created (SimpleMainForm builds its panels anew for each document), and reports
	/// progress through the simple main form.
	/// </summary>
	public class ViewPanelBase : UserControl
	{
		internal UiPlantDocument _doc;

		public ViewPanelBase()
		{
			if (MellerenApplication.Current != null && MellerenApplication.Current.Documents != null)
				_doc = MellerenApplication.Current.Documents.ActiveDocument as UiPlantDocument;
		}

		/// <summary>
		/// The simple main form the panel is shown in; null when the application has none.
		/// </summary>
		internal SimpleMainForm SimpleMainForm
		{
			get { return MellerenApplication.Current == null ? null : MellerenApplication.Current.SimpleMainForm; }
		}

		/// <summary>
		/// Fills a period combo the way the main window does: a "no period" entry (-1) first, then
		/// the document's periods by first day, each with its PeriodId, and selects the plant's
		/// period when it is in the list.
		/// </summary>
		internal void UpdatePeriodCombo(UIComboBox combo)
		{
			combo.Items.Clear();
			combo.SelectedValue = null;
			combo.Items.Add(Melleren.Properties.StringResources.NoPeriodSelected, -1);
			combo.SelectedValue = -1;

			if (_doc == null)
				return;

			foreach (System.Data.DataRow row in _doc.Period.Select(string.Empty, "FirstDay"))
			{
				PlantDocumentData.PeriodRow periodRow = (PlantDocumentData.PeriodRow)row;
				combo.Items.Add(string.Format("{0:d}-{1:d}", periodRow.FirstDay, periodRow.LastDay), periodRow.PeriodId);
			}

			if (!_doc.ThePlant.IsSelectedPeriodNull() && combo.Items.Contains(_doc.ThePlant.SelectedPeriod))
				combo.SelectedValue = _doc.ThePlant.SelectedPeriod;
		}

		/// <summary>
		/// Shows a status text and progress (fraction 0..1) in the simple main form; returns the
		/// previous state for ShowStatus(ProgressInfo).
		/// </summary>
		internal ProgressInfo ShowStatus(string msg, double progress)
		{
			SimpleMainForm form = SimpleMainForm;
			return form == null ? null : form.ShowStatus(msg, progress);
		}

		internal ProgressInfo ShowStatus(ProgressInfo info)
		{
			SimpleMainForm form = SimpleMainForm;
			return form == null ? null : form.ShowStatus(info);
		}
	}
}
