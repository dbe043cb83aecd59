// Written from its caller (the drill-down manager reads posted dropdowns with it): a dropdown
// column from its JSON.
using System;
using Evsano.API.Enums;
using Evsano.API.Questionnaire_Model.DTO;
using Evsano.API.SAT;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evsano.Model.SAT.Converters
{
    public class JsonDropdownConverter : JsonCreationConverter<LocalizedDropdownDTO>
    {
        public JsonDropdownConverter(IQuestionnaireContext context) : base(context) { }

        protected override LocalizedDropdownDTO Create(Type objectType, JObject jsonObject)
        {
            // Name and Text go to the constructor. An absent MinAnswers or MaxAnswers becomes 1
            // and an absent Id becomes 0, while the other numbers stay null.
            var dropdown = new LocalizedDropdownDTO(GetValue(jsonObject, "Name"), GetValue(jsonObject, "Text"))
            {
                Id = jsonObject.Value<int?>("Id") ?? 0,
                Width = jsonObject.Value<int?>("Width"),
                Height = jsonObject.Value<int?>("Height"),
                MinAnswers = jsonObject.Value<int?>("MinAnswers") ?? 1,
                MaxAnswers = jsonObject.Value<int?>("MaxAnswers") ?? 1,
                PatternGroupCount = jsonObject.Value<int?>("PatternGroupCount"),
                PatternSyncWith = jsonObject.Value<int?>("PatternSyncWith"),
                EliminateIf = GetValue(jsonObject, "EliminateIf"),
                EliminateIfNot = GetValue(jsonObject, "EliminateIfNot"),
                SharedListId = jsonObject.Value<int?>("SharedListId"),
                New = GetBoolean(jsonObject, "New")
            };
            // Pattern is set only for a non-empty name; otherwise the dropdown keeps whatever
            // Pattern its constructor gave it.
            string pattern = GetValue(jsonObject, "Pattern");
            if (!string.IsNullOrEmpty(pattern))
            {
                // The name must match a RandomizationPattern member exactly in case, or Enum.Parse
                // throws. A numeric string such as "1" is taken as that value even if no member
                // has it.
                dropdown.Pattern = (RandomizationPattern)Enum.Parse(typeof(RandomizationPattern), pattern);
            }
            return dropdown;
        }

        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
