using System;
using Evsano.API.SAT;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evsano.Model.SAT.Converters
{
    /// <summary>
    /// Base of the converters that build T from a JSON object: the derived converter creates the
    /// object from the parsed JSON and writes it back. The questionnaire context, when given, lets
    /// it resolve ids to the questionnaire's own objects.
    /// </summary>
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        protected readonly IQuestionnaireContext context;

        protected JsonCreationConverter(IQuestionnaireContext context)
        {
            this.context = context;
        }

        protected abstract T Create(Type objectType, JObject jsonObject);

        protected abstract void Serialize(JsonWriter writer, object value, JsonSerializer serializer);

        public override bool CanConvert(Type objectType)
        {
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            return Create(objectType, JObject.Load(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Serialize(writer, value, serializer);
        }

        /// <summary>The property's text, or null where it is missing or null.</summary>
        protected string GetValue(JObject jsonObject, string propertyName)
        {
            JToken token = jsonObject[propertyName];
            return token == null || token.Type == JTokenType.Null ? null : token.ToString();
        }

        /// <summary>The property as a boolean; missing or unreadable is false.</summary>
        protected bool GetBoolean(JObject jsonObject, string propertyName)
        {
            bool value;
            return bool.TryParse(GetValue(jsonObject, propertyName), out value) && value;
        }
    }
}
