/*
 * Renders charts into bitmaps whose pixel size comes from a millimetre size and the DPI in m_Dpi,
 * which is 300 unless set. One BuildImage reads a serialized chart state from a stream and renders
 * it as is. The other looks up a chart definition by key in the plant document's Chart table,
 * loads it, lets a ChartBinder fill the active chart with data, and then renders it. Both load the
 * state into a new NChartControl through CreateChartControl, render into a new Bitmap and dispose
 * the control. In the keyed path, a missing row, a missing definition or an invalid active chart
 * index is traced and returns null.
 */
using System;
using System.Drawing;
using Nevron.NChart;
using System.Windows.Forms;
using System.IO;

using Melleren.Framework;
using Melleren.Facade;
using Melleren.Common;
using Melleren.Common.Data;
using Obrotro.Reporting;

namespace Melleren.Reports
{
    internal class ChartImageBuilder
    {
        /// <summary>
        /// Dots per inch used to turn millimetre sizes into pixel counts.
        /// </summary>
        private float m_Dpi;

        public ChartImageBuilder()
        {
            this.m_Dpi = 300;
        }

        public ChartImageBuilder(float dpi)
        {
            this.m_Dpi = dpi;
        }

        internal float Dpi
        {
            get
            {
                return m_Dpi;
            }
            set
            {
                this.m_Dpi = value;
            }
        }

        private NChartControl CreateChartControl(Stream stream, float widthMM, float heightMM)
        {
            NChartControl ctrl = new NChartControl("<NEVRON-LICENSE-GUID>");
            // Reads from the stream's current position, so a caller that has just written the
            // state must rewind first, as ChartReport does.
            ctrl.State.LoadFromStream(stream);   
            // here we define a global scaling for all chart objects in all charts
            ctrl.Settings.Scale2DObjects = 3;
            return ctrl;
        }

        internal Bitmap BuildImage(Stream stream, float widthMM, float heightMM)
        {
            // Both dimensions use the same m_Dpi, so raising Dpi enlarges the bitmap for the same
            // millimetre area.
            int widthPixel = FWUtil.MillimeterToPixel(widthMM, m_Dpi);
            int heightPixel = FWUtil.MillimeterToPixel(heightMM, m_Dpi);
            Bitmap bitmap = new Bitmap(widthPixel, heightPixel);
            NChartControl ctrl = CreateChartControl(stream, widthPixel, heightPixel);            
            try
            {
                // The try/finally disposes the control even if rendering throws, and the caller
                // owns the returned bitmap.
                ctrl.ImageExport.RenderToBitmap(bitmap);
            }
            finally
            {
                ctrl.Dispose();
            }
            return bitmap;
        }

        /// <summary>
        /// Erstellt für das Diagramm, welches für das Kennzeichen passend zum Dokument verfügbar ist ein Bild.
        /// </summary>
        internal Bitmap BuildImage(PlantDocument doc, string chartKey, float widthMM, float heightMM)
        {
            // The two early returns tell apart an unknown key and a row that has no stored
            // definition.
            PlantDocumentData.ChartRow chartRow = doc.Chart.FindByChartKey(chartKey);
            if (chartRow == null)
            {
                FWTrace.TraceError(String.Format("ChartImageBuilder: Es gibt kein Diagramm mit dem Kennzeichen '{0}'!", chartKey));
                return null;
            }
            if (chartRow.IsSettingsNull())
            {
                FWTrace.TraceError(String.Format("ChartImageBuilder: Es gibt keine Diagrammdefinition dem Kennzeichen '{0}'!", chartKey));
                return null;
            }

            int widthPixel = FWUtil.MillimeterToPixel(widthMM, m_Dpi);
            int heightPixel = FWUtil.MillimeterToPixel(heightMM, m_Dpi);
            NChartControl ctrl;
            // The stream can be disposed right after this block because the state has already been
            // read into the control.
            using (MemoryStream stream = new MemoryStream(chartRow.Settings))
            {                
                ctrl = CreateChartControl(stream, widthPixel, heightPixel);
            }
            // ActiveChart is checked against the loaded Charts collection before it is used as an
            // index.
            if (ctrl.Charts.ActiveChart < 0 || ctrl.Charts.ActiveChart >= ctrl.Charts.Count)
            {
                FWTrace.TraceError(String.Format("ChartImageBuilder: Es existiert kein 'Charts[0]' in dem Diagramm dem Kennzeichen '{0}'!", chartKey));
                ctrl.Dispose();
                return null;
            }
            // ChartBinder.Create may return null, and the chart is then rendered with the values
            // it was stored with.
            ChartBinder binder = ChartBinder.Create(chartRow, ctrl.Charts[ctrl.Charts.ActiveChart], doc);
            if (binder != null)
            {
                binder.RefreshChartData(chartKey);
            }
            Bitmap bitmap = new Bitmap(widthPixel, heightPixel);
            ctrl.ImageExport.RenderToBitmap(bitmap);
            ctrl.Dispose();
            return bitmap;
        }
    }
}
