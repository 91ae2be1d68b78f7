using System;
using ZenlaRen.Diagram;
using static Melleren.Common.Data.SymbolLibrary;
using static Melleren.Common.PlantDocumentData;

namespace Melleren.Facade.Diagram
{
    public class Plant : PlantSymbolBase
    {
        #region Symbol Life Cycle

        /// <summary>
        /// Plant properties are stored once per plant, by its GUID, and not per shape.
        /// </summary>
        internal override PropertyRow GetProperty(string key)
        {
            return m_PlantDoc.Property.GetByPlantKey(m_PlantDoc.ThePlant.PlantGuid, key);
        }

        internal override PropertyRow[] GetProperties()
        {
            return m_PlantDoc.ThePlant.GetPropertyRows();
        }

        protected override void CreatePropertyRows(Symbol symbol)
        {
            m_PlantDoc.CreatePlantPropertyRows(symbol);

            m_sTooltip = BuildDescription();
        }

        /// <summary>
        /// Plant properties are shared by every shape of this type and are only deleted with the
        /// last one.
        /// </summary>
        internal override void RemoveFromDiagram()
        {
            //Nur löschen wenn das letzte Symbol gelöscht wird
            //Damit die Balance und owPower nicht durcheinander kommen.
            if(IsLastShapeOfPlantType())
                m_PlantDoc.DeletePlantPropertyRows();

            base.RemoveFromDiagram();
        }

        internal override void PreparePrinting()
        {
            // The plant symbol is hidden for printing.
            m_ShapeNode.Visible = false;

            base.PreparePrinting();
        }

        #endregion

        #region private helper methods

        /// <summary>
        /// gibt true zurück wenn es sich um das letzte Shape dieses Typs in der gesamten Anlage
        /// handelt.
        /// </summary>
        private bool IsLastShapeOfPlantType()
        {
            Type type = this.GetType();

            string filter = string.Format("ShapeType = '{0}'",type.FullName);

            // The count still includes this shape, so fewer than 2 means it is the only one.
            return m_PlantDoc.Shape.Select(filter).Length < 2;
        }
        #endregion
    }
}
