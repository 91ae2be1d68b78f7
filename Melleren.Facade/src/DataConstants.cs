using System;
using ZenlaRen.Utility;

namespace Melleren.Common
{
    /// <summary>
    /// Values shared by the program's diagram documents. It stands in the Facade, beside the
    /// diagrams, since it names a ZenlaRen type, which Melleren.Common does not reference.
    /// </summary>
    public static class DataConstants
    {
        /// <summary>
        /// The measurement unit of the plant's diagram documents (PlantDiagram, the report images).
        /// </summary>
        public static readonly MeasurementUnit DefaultMeasurementUnit = MeasurementUnit.Millimeter;
    }
}
