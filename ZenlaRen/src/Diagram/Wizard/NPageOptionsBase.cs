using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.Diagram.Templates;

namespace ZenlaRen.Diagram.Wizard
{
	internal class NPageOptionsBase : NPageBase
	{
		internal ZenlaRenTemplateBase m_DiagramTemplate;

		private System.ComponentModel.IContainer components;

		public NPageOptionsBase()
		{
			InitializeComponent();
		}

		public NPageOptionsBase(ZenlaRenWizardForm form)
			: base(form)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// NPageOptionsBase
			// 
			this.Name = "NUCOptionsBase";
			this.Size = new System.Drawing.Size(364, 336);
		}
		#endregion
		
		internal override void UpdateDiagramFromPage()
		{
			// Without a template selection page there is no template to read, so the preview is
			// left as it is.
			if ( m_WizardForm.SelectTemplatePage == null )
				return;

			// get selected dialog template
			m_DiagramTemplate = ((NPageDiagramSelect)m_WizardForm.SelectTemplatePage.Controls[0]).m_DiagramTemplate;

			// set settings
			UpdateSettings(m_DiagramTemplate);

			// draw template
			m_DiagramTemplate.StartUpdate(m_Control);
			// Update runs between StartUpdate and EndUpdate, and the description label is set
			// before EndUpdate, so the template must stay open until then.
			m_DiagramTemplate.Update(m_Control);
			
			// The wizard's description label only changes when this page shows a preview.
			if (m_bPreview)
			{
				// get the description label
				m_WizardForm.m_DescriptionLabel.Text = m_DiagramTemplate.GetDescription();
			}

			m_DiagramTemplate.EndUpdate(m_Control);

		}

		internal virtual void UpdateControls( int index)
		{
		}
		internal virtual void UpdateSettings( ZenlaRenTemplateBase template )
		{
		}
		/// <summary>
		/// Without a preview, only the settings are written to the template the page already holds,
		/// and nothing is redrawn. That template is null until UpdateDiagramFromPage has run at
		/// least once.
		/// </summary>
		internal virtual void UpdateDiagram()
		{
			if ( !m_bPreview )
				UpdateSettings(m_DiagramTemplate);
			else
				UpdateDiagramFromPage();
		}
	}
}
