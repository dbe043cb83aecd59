// Written from its callers (question managers and the portal's questionnaire editor): a question
// action from its JSON, a pre-load or a post-answer action as the requested type says, its named
// properties and its execution condition (read by the skip-logic converter); and back to JSON.
using System;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Torrira.SAT.DAL.Entities;

namespace Evsano.Model.SAT.Converters
{
    public class JsonActionConverter : JsonCreationConverter<IQuestionAction>
    {
        public JsonActionConverter(IQuestionnaireContext context) : base(context) { }

        protected override IQuestionAction Create(Type objectType, JObject jsonObject)
        {
            // Any requested type assignable to IQuestionPostAnswerAction gets a post-answer
            // action; every other type, IQuestionAction itself included, gets a pre-load action.
            IQuestionAction action = typeof(IQuestionPostAnswerAction).IsAssignableFrom(objectType)
                ? (IQuestionAction)new QuestionPostAnswerAction()
                : new QuestionPreLoadAction();

            // A missing or null Id or Position becomes 0.
            action.Id = jsonObject.Value<int?>("Id") ?? 0;
            action.Position = jsonObject.Value<int?>("Position") ?? 0;
            action.Condition = GetValue(jsonObject, "Condition");
            // A named Action wins over the numeric ActionType: when Action is present, ActionType
            // in the JSON is not read at all.
            string actionName = GetValue(jsonObject, "Action");
            if (!string.IsNullOrEmpty(actionName))
            {
                // Enum.Parse here is case-sensitive and throws on a name QuestionActionType lacks,
                // such as "Foo"; a numeric string such as "2" is taken as that value.
                action.Action = (QuestionActionType)Enum.Parse(typeof(QuestionActionType), actionName);
            }
            else
            {
                action.ActionType = jsonObject.Value<byte?>("ActionType") ?? 0;
            }

            // A missing or non-array Properties adds no properties, and OfType skips any array
            // entry that is not a JSON object.
            foreach (JObject property in (jsonObject["Properties"] as JArray ?? new JArray()).OfType<JObject>())
            {
                action.SetPropertyValue(GetValue(property, "Name"), GetValue(property, "Value"));
            }

            // Only an object-valued ExecutionCondition is read; it is turned back into text and
            // parsed by a new skip-logic converter that shares this converter's context.
            if (jsonObject["ExecutionCondition"] is JObject condition)
            {
                action.ExecutionCondition = JsonConvert.DeserializeObject<IQuestionActionExecutionCondition>(condition.ToString(), new JsonSkipLogicConverter(context));
            }
            return action;
        }

        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var action = (IQuestionAction)value;
            // Action is written as its name and ActionType as its number, so reading this JSON
            // back through Create uses the name and ignores ActionType.
            var json = new JObject
            {
                ["Id"] = action.Id,
                ["Position"] = action.Position,
                ["Action"] = action.Action.ToString(),
                ["ActionType"] = action.ActionType,
                ["Condition"] = action.Condition,
                ["Properties"] = new JArray((action.Properties ?? Enumerable.Empty<IQuestionActionProperty>())
                    .Select(p => new JObject { ["Name"] = p.Name, ["Value"] = p.Value }))
            };
            // A null condition leaves the key out, so Create finds no JObject and assigns no
            // ExecutionCondition.
            if (action.ExecutionCondition != null)
            {
                json["ExecutionCondition"] = JToken.Parse(JsonConvert.SerializeObject(action.ExecutionCondition, new JsonSkipLogicConverter(context)));
            }
            json.WriteTo(writer);
        }
    }
}
