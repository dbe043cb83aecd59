/*
 * Converts a choice list to and from the JSON object kept as its compiled form. Serialize writes
 * the list's ids, each choice's settings and each choice's texts under fixed property names.
 * Create reads those same names back into a new ChoiceList of Choice and ChoiceText objects, so a
 * list written here can be read back here. Both methods are reached through the base converter's
 * ReadJson and WriteJson.
 */
using System;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Torrira.SAT.DAL.Entities;

namespace Evsano.Model.SAT.Converters
{
    /// <summary>
    /// Writes a choice list, with its choices and their texts, as the compiled JSON kept on the list
    /// (ChoiceList.CompiledJSON), and builds a detached choice list back from it for the caches.
    /// </summary>
    public class JsonChoiceListConverter : JsonCreationConverter<IChoiceList>
    {
        public JsonChoiceListConverter(IQuestionnaireContext context) : base(context) { }

        /// <summary>
        /// A missing Choices or Texts array gives an empty collection, and entries that are not
        /// JSON objects are skipped.
        /// </summary>
        protected override IChoiceList Create(Type objectType, JObject jsonObject)
        {
            var choiceList = new ChoiceList
            {
                Id = jsonObject.Value<int>("Id"),
                MaxChoicesCodeLength = jsonObject.Value<int>("MaxChoicesCodeLength"),
                QuestionnaireVersionId = jsonObject.Value<int?>("QuestionnaireVersionId")
            };

            foreach (JObject item in (jsonObject["Choices"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var choice = new Choice();
                IChoice c = choice;
                c.Id = item.Value<int>("Id");
                // A choice's JSON carries no list id, so it is taken from the list's Id, which the
                // initializer above has already set.
                c.ChoiceListId = choiceList.Id;
                c.Value = GetValue(item, "Value");
                c.Position = item.Value<int>("Position");
                c.ParentValue = GetValue(item, "ParentValue");
                // GetBoolean turns an absent or unparseable flag into false. A JSON true reads as
                // the text "True", which bool.TryParse accepts.
                c.Available = GetBoolean(item, "Available");
                c.Exclusive = GetBoolean(item, "Exclusive");
                c.Fixed = GetBoolean(item, "Fixed");
                c.Default = GetBoolean(item, "Default");
                c.Visible = GetBoolean(item, "Visible");
                c.OpenEndType = item.Value<byte>("OpenEndType");
                c.OpenEndHeight = GetValue(item, "OpenEndHeight");
                c.OpenEndWidth = GetValue(item, "OpenEndWidth");
                c.OpenEndMaxLength = item.Value<int?>("OpenEndMaxLength");
                c.OpenEndMinLength = item.Value<int?>("OpenEndMinLength");
                c.OpenEndSize = GetValue(item, "OpenEndSize");
                c.OpenEndLines = item.Value<int?>("OpenEndLines");
                // Nullable settings stay null when the property is missing, unlike the flags read
                // through GetBoolean.
                c.EnforceOpenEnd = item.Value<bool?>("EnforceOpenEnd");
                c.OpenEndDisplayWhenSelected = item.Value<bool?>("OpenEndDisplayWhenSelected");

                foreach (JObject text in (item["Texts"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    // Each text gets its back-reference to the choice here, because the text JSON
                    // holds only Language and Text.
                    choice.Texts.Add(new ChoiceText { Language = GetValue(text, "Language"), Text = GetValue(text, "Text"), Choice = choice });
                }

                choiceList.AddChoice(choice);
            }

            return choiceList;
        }

        /// <summary>
        /// Writes exactly the names that Create reads. The list id of each choice and the
        /// back-reference of each text are left out, since Create rebuilds them. A null string is
        /// written as JSON null, which GetValue reads back as null.
        /// </summary>
        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var choiceList = (IChoiceList)value;
            var json = new JObject
            {
                ["Id"] = choiceList.Id,
                ["MaxChoicesCodeLength"] = choiceList.MaxChoicesCodeLength,
                ["QuestionnaireVersionId"] = choiceList.QuestionnaireVersionId,
                ["Choices"] = new JArray(choiceList.Choices.Select(c => new JObject
                {
                    ["Id"] = c.Id,
                    ["Value"] = c.Value,
                    ["Position"] = c.Position,
                    ["ParentValue"] = c.ParentValue,
                    ["Available"] = c.Available,
                    ["Exclusive"] = c.Exclusive,
                    ["Fixed"] = c.Fixed,
                    ["Default"] = c.Default,
                    ["Visible"] = c.Visible,
                    ["OpenEndType"] = c.OpenEndType,
                    ["OpenEndHeight"] = c.OpenEndHeight,
                    ["OpenEndWidth"] = c.OpenEndWidth,
                    ["OpenEndMaxLength"] = c.OpenEndMaxLength,
                    ["OpenEndMinLength"] = c.OpenEndMinLength,
                    ["OpenEndSize"] = c.OpenEndSize,
                    ["OpenEndLines"] = c.OpenEndLines,
                    ["EnforceOpenEnd"] = c.EnforceOpenEnd,
                    ["OpenEndDisplayWhenSelected"] = c.OpenEndDisplayWhenSelected,
                    ["Texts"] = new JArray(c.Texts.Select(t => new JObject { ["Language"] = t.Language, ["Text"] = t.Text }))
                }))
            };
            json.WriteTo(writer);
        }
    }
}
