/*
 * Holds the settings that bind chart series, axis labels, axis lines and axis stripes to
 * expression strings, and converts the whole tree to and from XML with XmlSerializer. Save and
 * Create(Stream) do the serialization, and SaveAsXmlString and Create(string) wrap them with an
 * in-memory UTF-8 buffer. XmlSerializer builds each object through its parameterless constructor
 * and then assigns only the elements present. Field initializers therefore act as defaults for XML
 * that omits them, and each nested class keeps a public parameterless constructor for that reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace Melleren.Common.Data
{
    public class ChartBindingData
    {
        /// <summary>
        /// Per-series binding. Every expression and option field is kept as a plain string here, so
        /// its meaning is decided by whatever code reads it.
        /// </summary>
        public class SeriesItem
        {
            public int SeriesIndex;
            public string ExpYValue;
            public string ExpXValue;
            public string ExpOpenValue;
            public string ExpCloseValue;
            public string ExpHighValue;
            public string ExpLowValue;
            public string Sort;
            public bool SkipNullValues;
            public string Name;
            public string LabelType;
            public string LabelFormat;
            public string Aggregate;
            public string Period;
            public bool IsTemplate;
            public string TemplateRemark;

            public SeriesItem()
            {
                this.SkipNullValues = false;
            }

            /// <summary>
            /// Leaves every field other than the index and the X/Y expressions at its default, so
            /// SkipNullValues and IsTemplate are false and the other strings are null.
            /// </summary>
            public SeriesItem(int seriesIndex, string expYValue, string expXValue)
            {
                this.SeriesIndex = seriesIndex;
                this.ExpYValue = expYValue;
                this.ExpXValue = expXValue;
            }

            /// <summary>
            /// Copies all sixteen fields one by one. Every field is a string, int or bool, so the
            /// clone shares nothing mutable with the original. A field added to SeriesItem must
            /// also be added here, or clones will drop it.
            /// </summary>
            public SeriesItem Clone()
            {
                return new SeriesItem() { SeriesIndex = this.SeriesIndex, ExpYValue = this.ExpYValue, ExpXValue = this.ExpXValue, ExpOpenValue = this.ExpOpenValue, ExpCloseValue = this.ExpCloseValue, ExpHighValue = this.ExpHighValue, ExpLowValue = this.ExpLowValue, Sort = this.Sort, SkipNullValues = this.SkipNullValues, Name = this.Name, LabelType = this.LabelType, LabelFormat = this.LabelFormat, Aggregate = this.Aggregate, Period = this.Period, IsTemplate = this.IsTemplate, TemplateRemark = this.TemplateRemark };
            }
        }

        public class AxisLabel
        {
            public int AxisIndex;
            public int LabelIndex;
            public string Format;
            public string ExpValue;

            public AxisLabel()
            {
            }

            public AxisLabel(int axisIndex, int labelIndex, string fmt, string expValue)
            {
                this.AxisIndex = axisIndex;
                this.LabelIndex = labelIndex;
                this.Format = fmt;
                this.ExpValue = expValue;
            }
        }

        public class AxisLine
        {
            public int AxisIndex;
            public int LineIndex;
            public string ExpValue;

            public AxisLine()
            {
            }

            public AxisLine(int axisIndex, int lineIndex, string expValue)
            {
                this.AxisIndex = axisIndex;
                this.LineIndex = lineIndex;
                this.ExpValue = expValue;
            }
        }

        public class AxisStripe
        {
            public int AxisIndex;
            public int StripeIndex;
            public string ExpFrom;
            public string ExpTo;

            public AxisStripe()
            {
            }

            public AxisStripe(int axisIndex, int stripeIndex, string expFrom, string expTo)
            {
                this.AxisIndex = axisIndex;
                this.StripeIndex = stripeIndex;
                this.ExpFrom = expFrom;
                this.ExpTo = expTo;
            }
        }

        /// <summary>
        /// Groups the per-axis entries. Each list holds items for every axis, told apart by their
        /// AxisIndex, and starts empty rather than null.
        /// </summary>
        public class AxisProperties
        {
            public List<AxisLabel> Labels = new List<AxisLabel>();
            public List<AxisLine> Lines = new List<AxisLine>();
            public List<AxisStripe> Stripes = new List<AxisStripe>();

            public AxisProperties()
            {
            }
        }



        /// <summary>
        /// These defaults remain in effect when loaded XML has no element for them.
        /// </summary>
        public string Period = "SelectedPeriod";
        public string ValueBase = "Day";
        public string ChartType = "Standard";
        /// <summary>
        /// Starts empty, and XmlSerializer fills it from repeated elements on load.
        /// </summary>
        public List<SeriesItem> Series = new List<SeriesItem>();
        public AxisProperties Axes = new AxisProperties();

        public void Save(Stream stream)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(ChartBindingData));
            xmlSer.Serialize(stream, this);
        }

        public string SaveAsXmlString()
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                this.Save(memStream);
                // ToArray copies the whole written buffer regardless of the stream position, so no
                // rewind is needed before decoding.
                return Encoding.UTF8.GetString(memStream.ToArray());
            }
        }

        public static ChartBindingData Create(Stream stream)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(ChartBindingData));
            // Throws InvalidOperationException when the XML does not match this type's shape.
            return (ChartBindingData)xmlSer.Deserialize(stream);
        }

        public static ChartBindingData Create(string xmlString)
        {
            // Encodes as UTF-8 to match the decoding in SaveAsXmlString, so a string produced
            // there can be read back here.
            using (MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
            {
                return Create(memStream);
            }
        }

    }
}
