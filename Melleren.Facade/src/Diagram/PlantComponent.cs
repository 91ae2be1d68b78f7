/*
 * Hides this component's shape node, then runs the base print preparation.
 */
using Melleren.Common;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Diagram;

namespace Melleren.Facade.Diagram
{
    class PlantComponent : PlantSymbolBase
    {

        internal override void PreparePrinting()
        {
            m_ShapeNode.Visible = false;
            base.PreparePrinting();
        }
    }
}
