/*
 * Converts values to and from strings and JSON. The generic JSON methods share one lazily created
 * JavaScriptSerializer, while ToJSON and FromJSON build a new DataContractJsonSerializer on each
 * call.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using acjson = System.Web.Script.Serialization;

namespace Evsano.Utilities
{
    public class Serialization
    {
        private static readonly Lazy<acjson.JavaScriptSerializer> serializer = new Lazy<acjson.JavaScriptSerializer>();
        public static T ConvertValueFromString<T>(string _value)
        {
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                // Types with a string converter are parsed with the invariant culture; other types
                // are read as JSON, and any exception from either path yields default(T).
                if (converter.CanConvertFrom(typeof(string))) //We need to check for types that can be converted before converting
                    return (T)converter.ConvertFromInvariantString(_value);
                else //We need to check for types that can be deserialized
                    return DeserializeJson<T>(_value);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static string ConvertValueToString<T>(T _value)
        {
            // Uses the invariant culture, as ConvertValueFromString does, so both directions agree
            // on number and date formats.
            return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(_value);
        }

        public static object DeserializeJsonObject(string _value)
        {
            return Serialization.serializer.Value.DeserializeObject(_value);
        }

        public static T DeserializeJson<T>(string _value)
        {
            return Serialization.serializer.Value.Deserialize<T>(_value);
        }

        public static T ConvertJsonObject<T>(object _value)
        {
            return Serialization.serializer.Value.ConvertToType<T>(_value);
        }

        public static string SerializeJson<T>(T _value)
        {
            return Serialization.serializer.Value.Serialize(_value);
        }

        public static string ToJSON<T>(T obj) where T : class
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T FromJSON<T>(string json) where T : class
        {
            // The JSON text is encoded as UTF-16 here, while ToJSON produces UTF-8;
            // Dictionary<string, string> is registered as a known type for the reader, and a
            // result that is not a T comes back as null.
            using (var ms = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                var obj = new DataContractJsonSerializer(typeof(T), new Type[] { typeof(System.Collections.Generic.Dictionary<string, string>) }).ReadObject(ms) as T;
                return obj;
            }
        }
    }
}
