/*
 * Runs the wizard form modally and refreshes the document manager when it ends with OK.
 */
using System;
using System.Windows.Forms;
using System.Resources;

using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Trackers;

namespace ZenlaRen.Diagram.Wizard
{
	class ZenlaRenWizard
	{
		internal NDocumentManager	m_DiagramCore;

		public ZenlaRenWizard(NDocumentManager	core)
		{
			m_DiagramCore = core;
		}

		public void	ShowDialog()
		{
			try
			{
				ZenlaRenWizardForm form = new ZenlaRenWizardForm(m_DiagramCore);
				if (form.ShowDialog() == DialogResult.OK)
					m_DiagramCore.Refresh();
			}
			catch (Exception ex)
			{
				// On any failure the history is cleared before the error text is shown.
				m_DiagramCore.m_Document.m_History.Clear();
				MessageBox.Show(ex.ToString());
			}
		}


	}
}
