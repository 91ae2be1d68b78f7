/*
 * Persists a list of auto-import entries to a named XML file and reads it back. Each entry pairs a
 * plant Guid and an import definition id with last-run dates.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Melleren.Common.Data
{
    public class DraleRioData
    {
        /// <summary>
        /// Null until assigned or loaded, so a fresh instance has no entries and readers should
        /// allow for null.
        /// </summary>
        public DraleRioData.AutoImportItem[] AutoImportItems;

        public void Save(string filename)
        {
            // File.Create replaces any existing file of that name.
            using (Stream stream = File.Create(filename))
            {
                XmlSerializer xmlSer = new XmlSerializer(typeof(DraleRioData));
                xmlSer.Serialize(stream, this);
                stream.Close();
            }
        }

        public static DraleRioData Load(string filename)
        {
            using (Stream stream = File.OpenRead(filename))
            {
                XmlSerializer xmlSer = new XmlSerializer(typeof(DraleRioData));
                DraleRioData utilData = (DraleRioData)xmlSer.Deserialize(stream);
                stream.Close();
                return utilData;
            }
        }

        
        public class AutoImportItem
        {
            public Guid PlantGuid;
            public int ImportDefId;
            /// <summary>
            /// Both dates start at DateTime.MinValue, which is also the value an entry keeps when
            /// it is loaded without these elements.
            /// </summary>
            public DateTime LastRun = DateTime.MinValue;
            public DateTime LastDayImported = DateTime.MinValue;
        }
    }
}
