/*
 * Converts objects to and from UTF-8 XML text with XmlSerializer. When deserializing, the type is
 * found by its full name in any assembly loaded in the current AppDomain.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

namespace Torrira.Util
{
	public class Serializer
	{
		/// <summary>
		/// Serializes into a memory buffer through a UTF-8 XmlTextWriter, then decodes the buffer
		/// back to a string.
		/// </summary>
		public static string Serialize(Object _object)
		{
			MemoryStream stream = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
			XmlSerializer serializer = new XmlSerializer(_object.GetType());
			serializer.Serialize(writer, _object);
			stream = (MemoryStream)writer.BaseStream;	
            return new UTF8Encoding().GetString(stream.ToArray());
		}

		public static object Deserialize(string _xmlString, string _type)
		{
            // Checks each loaded assembly in turn and uses the first one that defines _type. _type
            // must be the namespace-qualified name. If no assembly defines it, the method returns
            // null.
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(_type);

                if (t != null)
                {
                    MemoryStream fs = new MemoryStream(new UTF8Encoding().GetBytes(_xmlString));
                    XmlTextWriter writer = new XmlTextWriter(fs, Encoding.UTF8);
                    XmlSerializer serializer = new XmlSerializer(assembly.GetType(_type));

                    // Reads the UTF-8 bytes of _xmlString directly from the memory stream.
                    return serializer.Deserialize(fs);
                }
            }
            return null;
		}
	}
}
