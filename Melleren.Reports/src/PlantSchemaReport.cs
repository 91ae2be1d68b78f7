using System;
using System.Drawing;

using Obrotro.Reporting;
using Melleren.Facade;
using Melleren.Facade.Diagram;

namespace Melleren.Reports
{
	/// <summary>
	/// Report for one diagram shown on screen (plant schema, balance or energy flow): the
	/// templates PlantSchema.xrtp and EnergySchema.xrtp ask for its image.
	/// </summary>
	public class PlantSchemaReport : PlantDocumentReport
	{
		#region private const

		private const string Image_PlantSchema = "PlantSchema";
		private const string Image_PlantEnergy = "PlantEnergy";

		#endregion

		private PlantDiagram m_Diagram;

		/// <summary>
		/// Initialisiert einen Bericht für das angegebene Schaubild.
		/// </summary>
		public PlantSchemaReport(Permissions perms, PlantDiagram diagram) :
			base(Melleren.Reports.Properties.Resources.PlantSchemaReport, perms, diagram.PlantDocument, new SyberixReportProcessor())
		{
			m_Diagram = diagram;
			m_reportProcessor.Info.Title = this.ReportName;
		}

		protected override Image ProcessGetImage(string name, float width, float height)
		{
			if (name.Equals(Image_PlantSchema) || name.Equals(Image_PlantEnergy))
			{
				SchemaImageBuilder builder = new SchemaImageBuilder();
				return builder.BuildImage(m_Diagram.DiagramDocument);
			}
			return base.ProcessGetImage(name, width, height);
		}
	}
}
