/*
 * Builds a LocalizedCategorySettings from a JSON object using the base converter's GetValue and
 * GetBoolean helpers. It parses the nested HideIf skip-logic string with a JsonSkipLogicConverter
 * that shares the same questionnaire context.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Model.SAT.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Evsano.Model.SAT.Converters
{
    public class JsonCategoryConverter : JsonCreationConverter<LocalizedCategorySettings>
    {
        public JsonCategoryConverter(IQuestionnaireContext context) : base(context){}

        protected override LocalizedCategorySettings Create(Type objectType, JObject jsonObject)
        {
            // Id must be present and hold integer text, because a missing key makes the JObject
            // indexer return null and ToString throw. Visible is read as text here, not as a
            // boolean.
            LocalizedCategorySettings computeFieldData = new LocalizedCategorySettings()
            {
                Id = Convert.ToInt32(jsonObject["Id"].ToString()),
                New = GetBoolean(jsonObject, "New"),
                Name = GetValue(jsonObject, "Name"),
                Text = GetValue(jsonObject, "Text"),
                Color = GetValue(jsonObject, "Color"),
                Visible = GetValue(jsonObject, "Visible")
            };

            // HideIf arrives as a JSON string; if it is null or empty, HideIf stays null.
            var hideIf = GetValue(jsonObject, "HideIf");
            if (!string.IsNullOrEmpty(hideIf))
                computeFieldData.HideIf = JsonConvert.DeserializeObject<ISkipLogic>(hideIf, new JsonSkipLogicConverter(context));

            return computeFieldData;
        }

        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
