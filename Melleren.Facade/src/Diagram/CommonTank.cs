/*
 * Refreshes a tank's balance display and, when no layer key is selected, shows it as a solid shape
 * labelled with its name (or its key if the name is empty) and hides the balance shape.
 */
using System;
using ZenlaRen.GraphicsCore;
using Melleren.Common;

namespace Melleren.Facade.Diagram
{
    public class CommonTank : Tank
    {
        internal override void RefreshBalanceValue()
        {
            base.RefreshBalanceValue();
            if (m_PlantDoc.SelcetedLayerKey.Length <= 0)
            {
                m_ShapeNode.FillEffect.Type = FillEffectType.Solid;
                m_ShapeNode.Text = String.IsNullOrEmpty(m_sName) ? m_sKey : m_sName;
                balanceShape.Visible = false;
            }
        }
    }
}
