/*
 * The plant diagram used for the energy balance. It finds the document's energy-balance diagram
 * row, or creates and adds a new one with resource name and description, a fresh GUID and no
 * stored document. Its settings fix the document size and keep nodes and links inside it.
 */
using System;
using ZenlaRen.Diagram;
using static Melleren.Common.PlantDocumentData;
using Melleren.Common;
using Melleren.Framework;
using Melleren.Facade.Properties;

namespace Melleren.Facade.Diagram
{
	public class PlantEnergyDiagram : PlantDiagram
	{
		public PlantEnergyDiagram(PlantDocument plantDoc)
			: base(plantDoc)
		{
			// Energy symbols then calculate their balances with an empty layer key instead of the
			// selected layer.
			this.UseCommonLayerFigureValue = true;
		}

		#region override methods

		protected override DiagramRow GetDiagramRow()
		{
			// An existing energy row is reused, so only one is created per plant document.
			DiagramRow rowDiagram = m_PlantDoc.Diagram.FindPlantEnergyRow(); ;
			if (rowDiagram == null)
			{
				rowDiagram = m_PlantDoc.Diagram.NewDiagramRow();
				rowDiagram.DiagramType = DiagramType.EnergyBalance.ToString();
				rowDiagram.Name = Resources.PlantEnergy;
				rowDiagram.Description = Resources.PlantEnergyDescription;
				rowDiagram.DocumentGuid = Guid.NewGuid();
				// A new row has no stored diagram content yet.
				rowDiagram.SetDocumentNull();
				m_PlantDoc.Diagram.AddDiagramRow(rowDiagram);
			}

			return rowDiagram;
		}

        protected override void ApplyDefaultDiagramSettings()
        {
            base.ApplyDefaultDiagramSettings();

            // Fixed document bounds with outside nodes and links forbidden keep every object
            // inside the page.
            m_DiagramDoc.BoundsMode = ZenlaRen.Diagram.DocumentBoundsMode.FixedSize;
            m_DiagramDoc.AllowOutsideLinks = false;
            m_DiagramDoc.AllowOutsideNodes = false;
        }

        #endregion override methods
	}
}
