/*
 * Converts an object to an indented XML string with XmlSerializer and back. Both directions encode
 * through an in-memory UTF-16 (Encoding.Unicode) byte buffer, so a string produced by Serialize
 * can be passed straight to Deserialize.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class SerializerToXml
    {
        public static string Serialize<T>(T item)
        {
            var memoryStream = new MemoryStream();

            using (var xmlWriter = new XmlTextWriter(memoryStream, Encoding.Unicode))
            {
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 4;

                var xs = new XmlSerializer(typeof (T));
                xs.Serialize(xmlWriter, item);
                memoryStream = xmlWriter.BaseStream as MemoryStream;
            }

            // The buffer is read only after the writer's using block has closed it;
            // MemoryStream.ToArray still works on a closed stream.
            return memoryStream != null ? Encoding.Unicode.GetString(memoryStream.ToArray()) : null;
        }

        public static T Deserialize<T>(string xmlString)
        {
            // Null or empty input yields default(T), which is null for reference types, instead of
            // a parse error.
            if (string.IsNullOrEmpty(xmlString))
                return default(T);

            using (var memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(xmlString)))
            {
                var xs = new XmlSerializer(typeof (T));
                return (T) xs.Deserialize(memoryStream);
            }
        }
    }
}
