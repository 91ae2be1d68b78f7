using System;
using Obrotro.Reporting;
using Melleren.Facade;
using Melleren.Framework;

namespace Melleren.Reports
{
	/// <summary>
	/// Base report for a plant document; adds macro texts ("@...") and calculated values ("#...")
	/// to the template texts.
	/// </summary>
	public abstract class PlantDocumentReport : ReportBase
	{
		#region private const

		private const char ExpressionToken = '#';

		#endregion

		#region fields
        /// <summary>
        /// AnlagenDokument.
        /// </summary>
        protected PlantDocument m_plantDoc;
		protected MacroText m_TextProcessor;
        
        private ExpressionCalculator m_Calculator;
        #endregion

        #region constructor

		/// <summary>
        /// Fuehrt die Initialisierung eines neuen Reports uebr das Elektronische Dokument aus.
        /// </summary>
        /// <param name="perms">Berechtigungen des aktuellen Anwenders</param>
        /// <param name="plantDoc">das Dokument. mit dem der Report initialisiert wird werden soll</param>
        /// <param name="reportProcessor">das Report-Processor-Objekt zur Erzeugung des Reports exisitert auf der PlantFacade</param>
		public PlantDocumentReport(string name, Permissions perms, PlantDocument plantDoc, IReportProcessor reportProcessor)
			: base(name, perms, reportProcessor)
		{
			m_plantDoc = plantDoc;
			m_TextProcessor = new MacroText(plantDoc);
		}
		#endregion

		#region private properties
		/// <summary>
		/// m_ReportName
		/// </summary>
        public override string ReportName
        {
            get
            {
                // Appends the plant name on every call, e.g. "Bilanz - Anlage 1".
                return String.Format("{0} - {1}", base.ReportName, m_plantDoc.PlantName);
            }
        }

		/// <summary>
		/// Aktiviert für das Dokument die Bearbeitung der Eigenschaften
		/// </summary>
        public virtual bool IsEditSettingsSupported
        {
            get { return false; }
        }
		#endregion

		#region overrides

        protected override string ProcessGetText(string name)
		{
            // Only a leading '@' selects macro substitution; the whole name, including the '@', is
            // passed on.
            if (name.IndexOf('@') == 0)
                return m_TextProcessor.Substitute(name);
            if (name.IndexOf(ExpressionToken) == 0)
                return ExpressionCalculator.Calculate(name.Trim(ExpressionToken));
            return base.ProcessGetText (name);
		}

        #endregion

        #region protected properties

        protected ExpressionCalculator ExpressionCalculator
        {
            get
            {
                // The calculator is created on first use and reused for all expressions of the
                // report.
                if (m_Calculator == null)
                    m_Calculator = new ExpressionCalculator(m_plantDoc);
                return m_Calculator;
            }
        }
        #endregion
    }
}
