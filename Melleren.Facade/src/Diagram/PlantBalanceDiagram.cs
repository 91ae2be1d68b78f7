using System;
using System.Drawing;
using ZenlaRen.Diagram;
using static Melleren.Common.PlantDocumentData;
using Melleren.Facade.Properties;
using Melleren.Common;

namespace Melleren.Facade.Diagram
{
	public class PlantBalanceDiagram : PlantDiagram
	{
		public PlantBalanceDiagram(PlantDocument plantDoc) : base(plantDoc)
		{
		}

		/// <summary>
		/// The balance diagram is made once per document; if there is no row, one is created and
		/// added.
		/// </summary>
		protected override DiagramRow GetDiagramRow()
		{
			// fetch diagram data from database
			DiagramRow row = m_PlantDoc.Diagram.FindPlantBalanceRow();

			//not found -> create new record
			if(row == null)
			{
				row = m_PlantDoc.Diagram.NewDiagramRow();
				row.DiagramType = DiagramType.PlantBalance.ToString();
				row.Name = Resources.PlantBalance;
				row.Description = Resources.PlantBalanceDescription;

				row.DocumentGuid = Guid.NewGuid();
				// A new balance diagram has no stored document content yet, only a fresh GUID.
				row.SetDocumentNull();
                      
				m_PlantDoc.Diagram.AddDiagramRow(row); 
			}

			return row;
		}

		protected override void ApplyDefaultDiagramSettings()
		{
			base.ApplyDefaultDiagramSettings ();

			// A fixed 150x100 canvas; nodes and links must stay inside it and it can't be resized.
			m_DiagramDoc.Bounds = new RectangleF(0.0f, 0.0f, 150.0f, 100.0f);
			m_DiagramDoc.BoundsMode = DocumentBoundsMode.FixedSize;

			//not allow any link outside the borders
			m_DiagramDoc.AllowOutsideLinks = false;

			//not allow any node outside the borders
			m_DiagramDoc.AllowOutsideNodes = false;

			// dont resize the document canvas
			AllowSizeBounds = false;	
		}
	}
}
