/*
 * Subclasses the Nevron chart control so that every instance is built with the class's static
 * licence key, which is passed to the base constructor.
 */
using System.Windows.Forms;
using Nevron.NChart;
using Nevron.Utilities;
using Nevron.GraphicsCore;

namespace Melleren.Simple.Controls
    {
    public class LicensedChartControl : NChartControl
        {
        private static string sLicenceKey = "YOUR-NEVRON-LICENSE-KEY";

        public LicensedChartControl()
            : base(LicensedChartControl.sLicenceKey)
            {
            }
        }
    }
