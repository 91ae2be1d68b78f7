/*
 * Records metadata about a plant backup: client and database versions, machine, backup date and
 * user, plant identity, first and last record timestamps, record count and remarks. It converts
 * this record to and from XML with XmlSerializer, through a stream or a UTF-8 string.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace Melleren.Common.Data
{
    public class PlantBackupInfo
    {
        public string ClientProgram = "";
        public string ClientVersion = "0.0.0.0";
        public string DbVersion = "0.0";
        public string ComputerName = string.Empty;
        /// <summary>
        /// BackupDate starts at DateTime.MaxValue, FirstRecValue and LastRecValue at
        /// DateTime.MinValue, and RecValueCount at zero. These values stay in place when loaded XML
        /// lacks the matching element.
        /// </summary>
        public DateTime BackupDate = DateTime.MaxValue;
        public string BackupUser = string.Empty;
        public Guid PlantGuid = System.Guid.Empty;
        public string PlantName = string.Empty;
        public DateTime FirstRecValue = DateTime.MinValue;
        public DateTime LastRecValue = DateTime.MinValue;
        public int RecValueCount = 0;
        public string Remarks = string.Empty;

        
        public void Save(Stream stream)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(PlantBackupInfo));
            // Writes at the stream's current position and does not close the stream.
            xmlSer.Serialize(stream, this);
        }

        public string SaveAsXmlString()
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                this.Save(memStream);
                // ToArray returns every byte written, independent of where Save left the position.
                return Encoding.UTF8.GetString(memStream.ToArray());
            }
        }

        public static PlantBackupInfo Create(Stream stream)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(PlantBackupInfo));
            // Reads from the stream's current position and leaves the stream open for the caller.
            return (PlantBackupInfo)xmlSer.Deserialize(stream);
        }

        public static PlantBackupInfo Create(string xmlString)
        {
            using (MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
            {
                return Create(memStream);
            }
        }
    }
}
