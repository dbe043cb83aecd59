using System;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Torrira.SAT.DAL.Entities;

namespace Evsano.Model.SAT.Converters
{
    /// <summary>
    /// Represents a JSON converter for a Skip Logic condition.
    /// </summary>
    public class JsonSkipLogicConditionConverter : JsonCreationConverter<ISkipLogicCondition>
    {
        /// <summary>
        /// context
        /// </summary>
        /// <param name="context"></param>
        public JsonSkipLogicConditionConverter(IQuestionnaireContext context) : base(context)
        {
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="jsonObject"></param>
        /// <returns></returns>
        protected override ISkipLogicCondition Create(Type objectType, JObject jsonObject)
        {
            // A missing Operator defaults to Equal, but a present value must match an OperatorType
            // member name exactly, or Enum.Parse throws and the whole read fails.
            var op = jsonObject["Operator"] != null
                ? (OperatorType)Enum.Parse(typeof(OperatorType), jsonObject["Operator"].ToString())
                : OperatorType.Equals;
            // A missing VariableName becomes an empty string, which the skip logic reader treats
            // as having no usable variable.
            var variableName = jsonObject["VariableName"] != null ? (string)jsonObject["VariableName"] : String.Empty;

            // A missing Id or VariableId yields 0, because Convert.ToInt32 maps a null string to
            // 0; a non-numeric value throws instead.
            return
                SkipLogicConditionAsSerializable(Convert.ToInt32(jsonObject["Id"]?.ToString()),
                                                 Convert.ToInt32(jsonObject["VariableId"]?.ToString()), variableName, op,
                                                 GetValue(jsonObject, "Value"));
        }
        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Only ISkipLogicCondition values are expected; any other type makes this null and the
            // first property access throws.
            var skipLogicCondition = value as ISkipLogicCondition;

            writer.WriteStartObject();

            writer.WritePropertyName("Id");
            serializer.Serialize(writer, skipLogicCondition.Id);

            writer.WritePropertyName("VariableId");
            serializer.Serialize(writer, skipLogicCondition.VariableToEvaluateId);

            writer.WritePropertyName("VariableName");
            // VariableToEvaluate must be loaded, since its Name is written alongside the id so the
            // condition can be relinked by name when the id is unknown.
            serializer.Serialize(writer, skipLogicCondition.VariableToEvaluate.Name);

            writer.WritePropertyName("Operator");
            // The operator is written as its enum name, matching the Enum.Parse in Create, so a
            // renamed member breaks reading older JSON.
            serializer.Serialize(writer, skipLogicCondition.Operator.ToString());

            writer.WritePropertyName("Value");
            serializer.Serialize(writer, skipLogicCondition.Value);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Export a serialized SkipLogic @skipLogicCondition to @writer
        /// </summary>
        /// <param name="writer">JSON writer stream</param>
        /// <param name="value">skip logic condition to serialize</param>
        /// <param name="serializer">Json serializer object</param>
        public void SerializeForSkipLogic(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Serialize(writer, value, serializer);
        }

        /// <summary>
        /// Factory method that creates a serializable SkipLogicCondition object
        /// </summary>
        /// <param name="id">skip logic condition id</param>
        /// <param name="variableId">variable id (cf. SkipLogicCondition::VariableToEvaluateId)</param>
        /// <param name="variableName">variable name (cf. SkipLogicCondition::Variable::Name)</param>
        /// <param name="operatorType">operator type (cf. Torrira.SAT.DAL.Entities.SkipLogicCondition::Operator)</param>
        /// <param name="value">expected value (cf. @value)</param>
        /// <returns>A SkipLogicCondition serializable object</returns>
        public ISkipLogicCondition SkipLogicConditionAsSerializable(int id, int variableId, string variableName,
                                                                    OperatorType operatorType, string value)
        {
            // The variable built here is detached, holding only the id and name from the JSON and
            // never looked up in the context.
            var variableToEvaluate = new Variable()
            {
                Id = variableId,
                Name = variableName
            };

            return new SkipLogicCondition()
            {
                Id = id,
                VariableToEvaluateId = variableId,
                VariableToEvaluate = variableToEvaluate,
                Operator = operatorType,
                Value = value
            };
        }
    }
}
