using System;
using static Melleren.Common.PlantDocumentData;

namespace Melleren.Facade.Diagram
{
    /// <summary>
    /// A tank: a symbol whose balance field watches its incoming and outgoing flows. Each
    /// refresh of the balance also brings back the text and the balance field its properties
    /// ask for, since derived tanks (CommonTank) replace them while no layer is selected.
    /// </summary>
    public class Tank : EnergySymbol
    {
        internal override void RefreshBalanceValue()
        {
            base.RefreshBalanceValue();

            PropertyRow row = GetProperty("ShowBalanceSymbol");
            if (row != null && !row.IsPropValueNull())
            {
                OnPropertyChanged(row);
            }
            OnAfterUpdateVars();
        }
    }
}
