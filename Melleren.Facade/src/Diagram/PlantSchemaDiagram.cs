/*
 * Supplies the plant schema variant of a diagram: it finds or creates the single plant schema
 * diagram row in the plant document and adds schema-specific bounds settings on top of the base
 * defaults.
 */
using System;
using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using ZenlaRen.Diagram;
using Melleren.Facade.Properties;

namespace Melleren.Facade.Diagram
{
    /// <summary>
    /// A plant schema diagram
    /// </summary>
    public class PlantSchemaDiagram : PlantDiagram
    {
        /// <summary>
        /// Creates a new PlantSchema
        /// </summary>
        /// <param name="plantDoc"></param>
        public PlantSchemaDiagram (PlantDocument plantDoc)
            : base(plantDoc)
        {
        }

        /// <summary>
        /// Return the diagram row options for this diagram type
        /// </summary>
        protected override DiagramRow GetDiagramRow()
        {
            // An existing plant schema row is reused, so repeated calls never add a second one.
            DiagramRow row = this.m_PlantDoc.Diagram.FindPlantShemaRow();

            if (null == row)
            {
                row = this.m_PlantDoc.Diagram.NewDiagramRow();
                row.DiagramType = DiagramType.PlantSchema.ToString();
                row.Name = Properties.Resources.PlantSchema;
                row.Description = Properties.Resources.PlantSchemaDescription;
                // A new row gets a fresh GUID and no stored document content.
                row.DocumentGuid = Guid.NewGuid();
                row.SetDocumentNull();

                this.m_PlantDoc.Diagram.AddDiagramRow(row);
            }

            return row;
        }

        protected override void ApplyDefaultDiagramSettings()
        {
            base.ApplyDefaultDiagramSettings();
            // Bounds follow the content, and links and nodes cannot be placed outside them.
            m_DiagramDoc.BoundsMode = DocumentBoundsMode.Automatic;
            m_DiagramDoc.AllowOutsideLinks = false;
            m_DiagramDoc.AllowOutsideNodes = false;
        }
    }
}
