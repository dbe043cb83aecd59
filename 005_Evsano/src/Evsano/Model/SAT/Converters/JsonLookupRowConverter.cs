/*
 * Builds a LocalizedLookupRowDTO from a JSON object, reading Visible and Searchable through
 * GetBoolean and the other fields, Width included, as text.
 */
using Evsano.API.SAT;
using Evsano.Model.SAT.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Evsano.Model.SAT.Converters
{
    public class JsonLookupRowConverter : JsonCreationConverter<LocalizedLookupRowDTO>
    {
        public JsonLookupRowConverter(IQuestionnaireContext context) : base(context) { }

        protected override LocalizedLookupRowDTO Create(Type objectType, JObject jsonObject)
        {
            // Id must be present as integer text, because a missing key makes the JObject indexer
            // return null and ToString throw.
            return new LocalizedLookupRowDTO()
            {
                Id = Convert.ToInt32(jsonObject["Id"].ToString()),
                Name = GetValue(jsonObject, "Name"),
                ColumnName = GetValue(jsonObject, "ColumnName"),
                Text = GetValue(jsonObject, "Text"),
                Visible = GetBoolean(jsonObject, "Visible"),
                Searchable = GetBoolean(jsonObject, "Searchable"),
                Width = GetValue(jsonObject, "Width")
            };
        }

        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
