/*
 * Serializes an object to XML with an XmlSerializer built for its runtime type, returning the
 * writer's text once serialization ends.
 */
using System.IO;
using System.Xml.Serialization;

namespace Crosstales.Helpers
{
    public static class XmlHelper
    {
        public static string SerializeToString(object obj)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);

                return writer.ToString();
            }
        }
    }
}
