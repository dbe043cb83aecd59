// Written from its callers (the question managers read posted choices with it): a choice entity
// from its JSON, its skip and display logic read by the skip-logic converter.
using System;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Torrira.SAT.DAL.Entities;

namespace Evsano.Model.SAT.Converters
{
    public class JsonChoiceConverter : JsonCreationConverter<IChoice>
    {
        public JsonChoiceConverter(IQuestionnaireContext context) : base(context) { }

        protected override IChoice Create(Type objectType, JObject item)
        {
            // choice and c are the same object: scalar fields are set through the IChoice view,
            // texts are added through the concrete Choice, and that same object is returned.
            var choice = new Choice();
            IChoice c = choice;
            // A missing Id, Position or OpenEndType becomes 0, while the open-end length, line,
            // enforce and display-when-selected values stay null when absent.
            c.Id = item.Value<int?>("Id") ?? 0;
            c.Value = GetValue(item, "Value");
            c.Position = item.Value<int?>("Position") ?? 0;
            c.ParentValue = GetValue(item, "ParentValue");
            c.Available = GetBoolean(item, "Available");
            c.Exclusive = GetBoolean(item, "Exclusive");
            c.Fixed = GetBoolean(item, "Fixed");
            c.Default = GetBoolean(item, "Default");
            c.Visible = GetBoolean(item, "Visible");
            c.OpenEndType = item.Value<byte?>("OpenEndType") ?? 0;
            c.OpenEndHeight = GetValue(item, "OpenEndHeight");
            c.OpenEndWidth = GetValue(item, "OpenEndWidth");
            c.OpenEndMaxLength = item.Value<int?>("OpenEndMaxLength");
            c.OpenEndMinLength = item.Value<int?>("OpenEndMinLength");
            c.OpenEndSize = GetValue(item, "OpenEndSize");
            c.OpenEndLines = item.Value<int?>("OpenEndLines");
            c.EnforceOpenEnd = item.Value<bool?>("EnforceOpenEnd");
            c.OpenEndDisplayWhenSelected = item.Value<bool?>("OpenEndDisplayWhenSelected");

            foreach (JObject text in (item["Texts"] as JArray ?? new JArray()).OfType<JObject>())
            {
                // Each text gets a back-reference to the choice it belongs to. A missing Texts
                // array, or an entry that is not a JSON object, adds nothing.
                choice.Texts.Add(new ChoiceText { Language = GetValue(text, "Language"), Text = GetValue(text, "Text"), Choice = choice });
            }

            // One skip-logic converter, sharing this converter's context, reads both the skip
            // logic and the display logic. Either one is read only when it is a JSON object;
            // otherwise it stays unassigned.
            var skipLogicConverter = new JsonSkipLogicConverter(context);
            if (item["SkipLogic"] is JObject skipLogic)
            {
                c.SkipLogic = JsonConvert.DeserializeObject<IChoiceSkipLogic>(skipLogic.ToString(), skipLogicConverter);
            }
            if (item["DisplayLogic"] is JObject displayLogic)
            {
                c.DisplayLogic = JsonConvert.DeserializeObject<IChoiceDisplayLogic>(displayLogic.ToString(), skipLogicConverter);
            }

            return choice;
        }

        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
