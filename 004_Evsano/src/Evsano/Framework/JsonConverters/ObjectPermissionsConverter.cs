using System;
using System.Text;
using Evsano.API.DTO;
using Newtonsoft.Json;

namespace Evsano.Framework.JsonConverters
{
    /// <summary>
    /// Writes a user's permissions on an object (MultiModeObjectPermissionsDTO, as folders and
    /// modules carry them) as the page holds them in its "user-permissions" field
    /// (SecurityHelper.SecurityInfo): their JSON, Base64 encoded, and reads them back.
    /// Written from its callers (A4Survey and S2 JsonNetActionResult).
    /// </summary>
    public class ObjectPermissionsConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(MultiModeObjectPermissionsDTO).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            string json = Encoding.UTF8.GetString(Convert.FromBase64String((string)reader.Value));
            return JsonConvert.DeserializeObject(json, objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string json = JsonConvert.SerializeObject(value);
            writer.WriteValue(Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));
        }
    }
}
