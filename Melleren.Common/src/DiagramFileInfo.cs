/*
 * Describes an exported diagram file: client program and version, database version, machine,
 * export date and user, plant and remarks. It converts this record to and from XML with
 * XmlSerializer, either on a caller-supplied stream or through a UTF-8 string.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace Melleren.Common.Data
{
    public class DiagramFileInfo
    {
        /// <summary>
        /// Initial values survive deserialization for any element the XML omits. For example,
        /// ExportDate reads DateTime.MaxValue and PlantGuid reads Guid.Empty when they are absent.
        /// </summary>
        public string DiagramType = string.Empty;
        public string ClientProgram = "";
        public string ClientVersion = "0.0.0.0";
        public string DbVersion = "0.0";
        public string ComputerName = string.Empty;
        public DateTime ExportDate = DateTime.MaxValue;
        public string ExportUser = string.Empty;
        public Guid PlantGuid = System.Guid.Empty;
        public string PlantName = string.Empty;
        public string Remarks = string.Empty;

        
        public void Save(Stream stream)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(DiagramFileInfo));
            // Writes at the stream's current position and leaves the stream open for the caller.
            xmlSer.Serialize(stream, this);
        }

        public string SaveAsXmlString()
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                this.Save(memStream);
                // ToArray takes the full buffer, so the position left by Save does not matter.
                return Encoding.UTF8.GetString(memStream.ToArray());
            }
        }

        public static DiagramFileInfo Create(Stream stream)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(DiagramFileInfo));
            return (DiagramFileInfo)xmlSer.Deserialize(stream);
        }

        public static DiagramFileInfo Create(string xmlString)
        {
            using (MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
            {
                return Create(memStream);
            }
        }
    }
}
