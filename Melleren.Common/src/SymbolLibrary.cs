/*
 * Holds a named, Guid-keyed library of symbol and link definitions, each carrying a property list,
 * and saves it to or loads it from an XML file with XmlSerializer. Symbol images are stored in the
 * XML as Base64 strings. XmlSerializer writes the public read-write Base64 properties, and on load
 * their setters decode the text into Bitmap objects that the read-only image properties expose.
 * Private fields and get-only properties are not serialized, so only the Base64 form is stored.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;

namespace Melleren.Common.Data
{
    public class SymbolLibrary
    {
        public Guid Key = Guid.Empty;
        public string Name = string.Empty;
        public string Description = string.Empty;

        public Symbol[] Symbols;
        public Link[] Links;

        public void Save(string filename)
        {
            // File.Create truncates any existing file with this name.
            Stream stream = File.Create(filename);
            XmlSerializer xmlSer = new XmlSerializer(typeof(SymbolLibrary));
            xmlSer.Serialize(stream, this);
            stream.Close();
        }

        public static SymbolLibrary Load(string filename)
        {
            using (Stream stream = File.OpenRead(filename))
            {
                XmlSerializer xmlSer = new XmlSerializer(typeof(SymbolLibrary));
                return (SymbolLibrary)xmlSer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Symbol is a value type, so copying it copies its fields. The Image objects and the
        /// Properties array are still shared references between copies.
        /// </summary>
        public struct Symbol
        {
            public string BaseType;
            public string KeyPrefix;
            public string Name;
            public string Description;
            private string _base64Image64x64;
            private Image _image64x64;
            private string _base64DragImage;
            private Image _dragImage;
            public SizeF DragSize;
            public SizeF DefaultSize;
            public Property[] Properties;

            public string Base64Image64x64
            {
                get { return _base64Image64x64; }
                set 
                {
                    _base64Image64x64 = value;
                    // Rebuilds the image on every assignment, including during deserialization, so
                    // the decoded bitmap follows the stored string.
                    BuildImage64x64();
                }
            }
            public System.Drawing.Image Image64x64
            {
                get
                {
                    // Falls back to the resource image when no Base64 text has been set or it was
                    // empty. The full namespace is spelled out because the bare name Properties
                    // would resolve to this struct's Properties field.
                    if (_image64x64 != null)
                        return _image64x64;
                    else
                        return Melleren.Common.Data.Properties.Resources.ImgEmptySymbol64x64;
                }
            }
            public string Base64DragImage
            {
                get { return _base64DragImage; }
                set 
                {
                    _base64DragImage = value;
                    BuildDragImage();
                }
            }
            public System.Drawing.Image DragImage
            {
                get
                {
                    // Unlike Image64x64, this returns null when no drag image is set.
                    return _dragImage;
                }
            }
            private void BuildImage64x64()
            {
                // Null or empty text clears the cached image instead of decoding, so assigning an
                // empty string removes a previously built image.
                if (string.IsNullOrEmpty(_base64Image64x64))
                {
                    _image64x64 = null;
                    return;
                }
                MemoryStream memStream = new MemoryStream();
                // Convert.FromBase64String throws FormatException on invalid text, which then
                // surfaces from the property setter and from deserialization.
                byte[] bytes = Convert.FromBase64String(_base64Image64x64);
                memStream.Write(bytes, 0, bytes.Length);

                _image64x64 = new Bitmap(memStream);
            }
            private void BuildDragImage()
            {
                if (string.IsNullOrEmpty(_base64DragImage))
                {
                    _dragImage = null;
                    return;
                }
                MemoryStream memStream = new MemoryStream();
                byte[] bytes = Convert.FromBase64String(_base64DragImage);
                memStream.Write(bytes, 0, bytes.Length);

                _dragImage = new Bitmap(memStream);
            }

            /// <summary>
            /// Default struct value, with every field null or zero.
            /// </summary>
            public static Symbol Empty = new Symbol();
        }

        public struct Link
        {
            public string BaseType;
            public string KeyPrefix;
            public string Name;
            public string Description;
            public Property[] Properties;

            public static Link Empty = new Link();
        }

        /// <summary>
        /// Describes one editable property. Its value, limits, type and unit are all kept as
        /// strings, so parsing is left to the consumer.
        /// </summary>
        public struct Property
        {
            public string PropertyKey;
            public bool IsSystem;
            public bool IsReadOnly;
            public bool IsHidden;
            public string Name;
            public string Description;
            public string PropValue;
            public string PropMinValue;
            public string PropMaxValue;
            public string PropType;
            public string PropUnit;
            public bool IsMandatory;
            public bool IsSelection;
            public string SelectionList;
        }

    }
}
