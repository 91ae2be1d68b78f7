using System;

namespace Melleren.Common
{
    /// <summary>
    /// The three diagrams of a plant document. The name of a value is stored in the Diagram
    /// table (DiagramRow.DiagramType) and in exported diagram files, so ToString must give
    /// PlantSchema, PlantBalance and EnergyBalance. The other names used by the parts stand as
    /// aliases: schema (Schema, Plant, PlantShema, EnergySchema, Structure), balance (Balance,
    /// BalanceView) and energy diagram (Energy, EnergyView, EnergyFlow).
    /// </summary>
    /// <remarks>
    /// Inside one value the order of the names matters: Enum.ToString picks a name by a binary
    /// search over the names sorted by value, and this order makes it give the stored names.
    /// </remarks>
    public enum DiagramType
    {
        Schema = 0,
        Plant = 0,
        PlantSchema = 0,
        PlantShema = 0,
        EnergySchema = 0,
        Structure = 0,
        PlantBalance = 1,
        Balance = 1,
        BalanceView = 1,
        EnergyBalance = 2,
        Energy = 2,
        EnergyView = 2,
        EnergyFlow = 2
    }
}
