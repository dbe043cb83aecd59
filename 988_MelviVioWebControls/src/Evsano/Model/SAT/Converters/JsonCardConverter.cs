// Written from its callers (card sort and carrousel managers read posted cards with it): a card
// from its JSON, its hide-if logic read by the skip-logic converter.
using System;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Model.SAT.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evsano.Model.SAT.Converters
{
    public class JsonCardConverter : JsonCreationConverter<LocalizedCardSettings>
    {
        public JsonCardConverter(IQuestionnaireContext context) : base(context) { }

        protected override LocalizedCardSettings Create(Type objectType, JObject jsonObject)
        {
            // A missing or null Id becomes 0; the text fields and the New flag are read through
            // the base converter's helpers.
            var card = new LocalizedCardSettings
            {
                Id = jsonObject.Value<int?>("Id") ?? 0,
                Name = GetValue(jsonObject, "Name"),
                Text = GetValue(jsonObject, "Text"),
                Group = GetValue(jsonObject, "Group"),
                Color = GetValue(jsonObject, "Color"),
                ImageUrl = GetValue(jsonObject, "ImageUrl"),
                New = GetBoolean(jsonObject, "New")
            };
            // Only an object-valued HideIf is read; a missing, null or non-object one leaves the
            // card's HideIf unassigned.
            if (jsonObject["HideIf"] is JObject hideIf)
            {
                // The logic is turned back into text and parsed by a new skip-logic converter that
                // shares this converter's context.
                card.HideIf = JsonConvert.DeserializeObject<ISkipLogic>(hideIf.ToString(), new JsonSkipLogicConverter(context));
            }
            return card;
        }

        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
