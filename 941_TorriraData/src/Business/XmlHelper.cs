using System.IO;
using System.Xml.Serialization;

namespace Torrira.Business.DataContracts
{
    /// <summary>
    /// Values sent between the web applications as XML text: the login web service writes them,
    /// the information center reads them back.
    /// </summary>
    public static class XmlHelper
    {
        public static string Serialize<T>(T _value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, _value);
                return writer.ToString();
            }
        }

        public static T Deserialize<T>(string _xml)
        {
            using (StringReader reader = new StringReader(_xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
