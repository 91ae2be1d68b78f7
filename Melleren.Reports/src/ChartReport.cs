/*
 * Builds a report for one chart shown in a live NChartControl. When the template asks for the
 * image "Chart", the control's current state is saved to a memory stream and rendered by
 * ChartImageBuilder at its default DPI. Other names go to the base class.
 */
using System;
using System.Drawing;
using Nevron.NChart;
using System.Windows.Forms;

using Melleren.Framework;
using Melleren.Facade;
using Melleren.Common;
using Obrotro.Reporting;
using System.IO;

namespace Melleren.Reports
{
    public class ChartReport : PlantDocumentReport
    {
        private NChartControl m_ChartControl;
        /// <summary>
        /// Initialisiert ein Bericht für eine einzelne Grafik
        /// </summary>
        public ChartReport(Permissions perms, NChartControl chartControl, PlantDocument doc):
            base(Melleren.Reports.Properties.Resources.ChartReport, perms, doc, new SyberixReportProcessor())
        {
            this.m_ChartControl = chartControl;
            InitInfo();
        }

        private void InitInfo()
        {
            m_reportProcessor.Info.Title = "Diagramm";
        }

        protected override Image ProcessGetImage(string name, float width, float height)
        {
            if (name.Equals("Chart"))
                return GetChartImage(width, height);
            return base.ProcessGetImage(name, width, height);
        }


        private Image GetChartImage(float width, float height)
        {
            Image image = null;
            // Without a height, the height follows the control's aspect ratio: for a client area
            // of 800x400 and a width of 160, the height is 400/800*160 = 80.
            if (height <= 0)
                height = (float)this.m_ChartControl.ClientSize.Height / (float)this.m_ChartControl.ClientSize.Width * width;
            using (MemoryStream stream = new MemoryStream())
            {
                m_ChartControl.State.SaveToStream(stream);
                // Rewinds the stream so LoadFromStream reads the state that was just written from
                // its start.
                stream.Position = 0;
                ChartImageBuilder builder = new ChartImageBuilder();
                image = builder.BuildImage(stream, width, height);
            }
            return image;
        }
    }
}
