/*
 * Answers a plant document's template requests for images and texts. Image names are matched by
 * prefix: "PlantSchema" and "PlantBalance" may carry ".layer", "PlantEnergy" must match exactly,
 * and "Chart.key" selects a stored chart. The three diagrams are created on first use, prepared
 * for printing and reused for all later images. For schema and balance images, the requested layer
 * is written into the plant row before rendering, so the document's selected layer changes as a
 * side effect. Texts add the report period code and the plant name to what the base class answers.
 */
using System;
using System.Drawing;

using Obrotro.Reporting;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Framework;
using Melleren.Common;

namespace Melleren.Reports
{
	public class DefaultReport : PlantDocumentReport
	{
		#region private const

		private const string Image_PlantSchema = "PlantSchema";
		private const string Image_PlantBalance = "PlantBalance";
		private const string Image_PlantEnergy = "PlantEnergy";
		
		private const string Image_Chart = "Chart";

		#endregion

		#region private fields

		private PlantSchemaDiagram m_SchemaDiagram;
		private PlantBalanceDiagram m_BalanceDiagram;
		private PlantEnergyDiagram m_EnergyDiagram;

		/// <summary>
		/// Cache for ReportName, filled on the first read.
		/// </summary>
		private string m_ReportName;

		#endregion

		#region constructor
		/// <summary>
		/// Initialisiert ein DefaultReport
		/// </summary>
		public DefaultReport(string name, Permissions perms, PlantDocument plantDocument, IReportProcessor reportProcessor)
			: base(name, perms, plantDocument, reportProcessor)
		{
			InitInfo();
		}

		private void InitInfo()
		{
			// Reading ReportName here fills the cache during construction, so the title and name
			// keep the period selected at that moment.
			m_reportProcessor.Info.Title = this.ReportName;
		}
		#endregion


		#region overrides

		public override string ReportName 
		{
			get 
			{
				if (m_ReportName == null)
				{
					// The name is built once and cached, so later changes to the plant name or the
					// selected period are not reflected. The base name already ends with the plant name.
					m_ReportName = base.ReportName;

                    string periodCode = null;
                    // With no selected period, or an empty code, the name keeps no suffix.
                    // Otherwise it becomes, for example, "Report - Plant (code)".
                    if (m_plantDoc.SelectedPeriodRow != null)
                    {
                        periodCode = FWUtil.GetPeriodCode(m_plantDoc.SelectedPeriodRow.FirstDay, m_plantDoc.SelectedPeriodRow.LastDay);
                    }
					if (!String.IsNullOrEmpty(periodCode))
						m_ReportName += " (" + periodCode + ")";
				}
				return m_ReportName;
			}
		}

		protected override Image ProcessGetImage(string name, float width, float height)
		{
			// For "PlantSchema.L1" (length 14), the character at index 11 is '.', so layer =
			// Substring(12, 2) = "L1". "PlantSchema" and "PlantSchema." leave the layer null.
			if (name.StartsWith(Image_PlantSchema))
			{
				string layer = null;
				if (name.Length > Image_PlantSchema.Length + 1 && name[Image_PlantSchema.Length] == '.')
					layer = name.Substring(Image_PlantSchema.Length+1, name.Length-Image_PlantSchema.Length-1);
				return GetSchemaImage(layer);
			}
			if (name.StartsWith(Image_PlantBalance))
			{
				string layer = null;
				if (name.Length > Image_PlantBalance.Length + 1 && name[Image_PlantBalance.Length] == '.')
					layer = name.Substring(Image_PlantBalance.Length+1, name.Length-Image_PlantBalance.Length-1);
				return GetBalanceImage(layer);
			}
			// The energy diagram has no layer and is matched only by the exact name.
			if (name.Equals(Image_PlantEnergy))
				return GetEnergyImage();
			// "Chart" alone, or a name without a dot after it, leaves chartKey null.
			if (name.StartsWith(Image_Chart))
			{
				string chartKey = null;
				if (name.Length > Image_Chart.Length + 1 && name[Image_Chart.Length] == '.')
					chartKey = name.Substring(Image_Chart.Length+1, name.Length-Image_Chart.Length-1);
				return GetChartImage(chartKey, width, height);
			}
			return base.ProcessGetImage(name, width, height);
		}

		protected override string ProcessGetText(string name)
		{
			if (name.Equals("Report.PeriodCode"))
				return GetReportPeriodCode();
			if (name.Equals("Plant.Name"))
				return m_plantDoc.PlantName;
			return base.ProcessGetText(name);
		}
		#endregion

		#region private properties
		/// <summary>
		/// The grid is hidden and sankey display is turned on before PreparePrinting, once for the
		/// lifetime of this report.
		/// </summary>
		private PlantSchemaDiagram SchemaDiagram
		{
			get
			{
				if (m_SchemaDiagram == null)
				{
					m_SchemaDiagram = new PlantSchemaDiagram(m_plantDoc);
					m_SchemaDiagram.DiagramDocument.Grid.Visible = false;
					m_SchemaDiagram.ShowSankey = true;
					m_SchemaDiagram.PreparePrinting();
				}
				return m_SchemaDiagram;
			}
		}
		private PlantBalanceDiagram BalanceDiagram
		{
			get
			{
				if (m_BalanceDiagram == null)
				{
					m_BalanceDiagram = new PlantBalanceDiagram(m_plantDoc);
					m_BalanceDiagram.DiagramDocument.Grid.Visible = false;
					m_BalanceDiagram.ShowSankey = true;
					m_BalanceDiagram.PreparePrinting();
				}
				return m_BalanceDiagram;
			}
		}
		private PlantEnergyDiagram EnergyDiagram
		{
			get
			{
				if (m_EnergyDiagram == null)
				{
					m_EnergyDiagram = new PlantEnergyDiagram(m_plantDoc);
					m_EnergyDiagram.DiagramDocument.Grid.Visible = false;
					m_EnergyDiagram.ShowSankey = true;
					m_EnergyDiagram.PreparePrinting();
				}
				return m_EnergyDiagram;
			}
		}
		#endregion

		#region private methods
		/// <summary>
		///  Drawing-Objekt mit dem AnlagenSchaubild auf der Facade wird zum Bildobjekt konvertiert.
		/// </summary>
        private Image GetSchemaImage(string layer)
		{
            // An unknown layer key gives no image at all. A null or empty layer stores DBNull,
            // which clears the selection.
            if (!String.IsNullOrEmpty(layer) && m_plantDoc.Layer.FindByLayerKey(layer) == null)
                return null;
            // This write to the plant row stays after the call, and the schema and balance images
            // share the same column, so each request sets the layer again.
            m_plantDoc.ThePlant[m_plantDoc.Plant.SelectedLayerColumn] = String.IsNullOrEmpty(layer) ? (object)DBNull.Value : layer;

			SchemaImageBuilder builder = new SchemaImageBuilder();
			return builder.BuildImage(SchemaDiagram.DiagramDocument);
		}
		/// <summary>
		///  Drawing-Objekt mit dem AnlagenSchaubild auf der Facade wird zum Bildobjekt konvertiert.
		/// </summary>
        private Image GetBalanceImage(string layer)
		{
            if (!String.IsNullOrEmpty(layer) && m_plantDoc.Layer.FindByLayerKey(layer) == null)
                return null;
            m_plantDoc.ThePlant[m_plantDoc.Plant.SelectedLayerColumn] = String.IsNullOrEmpty(layer) ? (object)DBNull.Value : layer;

            // The balance diagram is rendered with the same SchemaImageBuilder as the schema
            // diagram.
            SchemaImageBuilder builder = new SchemaImageBuilder();
			return builder.BuildImage(BalanceDiagram.DiagramDocument);
		}
		/// <summary>
		/// Drawing-Objekt mit dem Energie-Schaubild auf der Facade wird zum Bildobjekt konvertiert.
		/// </summary>
		private Image GetEnergyImage()
		{
			SchemaImageBuilder builder = new SchemaImageBuilder();
			return builder.BuildImage(EnergyDiagram.DiagramDocument);
		}

		/// <summary>
		///  Das Diagramm mit dem Kennzeichen chartKey wird zum Bild konvertiert.
		/// </summary>
		private Image GetChartImage(string chartKey, float width, float height)
		{
			Image image = null;
            PlantDocumentData.ChartRow chartRow = m_plantDoc.Chart.FindByChartKey(chartKey);
            // A missing row or definition gives null without a trace here. Exceptions from
            // building are traced and swallowed, so one failing chart leaves an empty image
            // instead of stopping the report.
            if (chartRow != null && !chartRow.IsSettingsNull())
			{
				try
				{
                    ChartImageBuilder builder = new ChartImageBuilder();
					image = builder.BuildImage(m_plantDoc, chartKey, width, height);
				}
				catch(Exception ex)
				{
                    FWTrace.TraceException(ex, String.Format("Fehler beim Erstellen des Diagramms '{0}!", chartKey));
				}
			}
			return image;
		}

        private string GetReportPeriodCode()
        {
            if (m_plantDoc.SelectedPeriodRow != null)
                return FWUtil.GetPeriodCode(m_plantDoc.SelectedPeriodRow.FirstDay, m_plantDoc.SelectedPeriodRow.LastDay, "yyyy", "MMMM, yyyy", "d");
            return null;
        }
		#endregion
	}
}
