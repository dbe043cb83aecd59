/*
 * Converts skip logic rules to and from JSON and picks the concrete rule type from the type
 * Newtonsoft asks for. Reading, Create parses the rule's own fields, builds an empty rule through
 * one of the four AsSerializable factories, then adds each entry of "Conditions" after parsing it
 * with JsonSkipLogicConditionConverter. Writing, Serialize emits the same property names that
 * Create reads, and delegates each condition to that converter, so output can be read back. The
 * context passed to the constructor is shared with the condition converter and is used to resolve
 * condition variables; without it, conditions keep variables rebuilt from the JSON id and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Torrira.SAT.DAL.Entities;

namespace Evsano.Model.SAT.Converters
{
    /// <summary>
    /// Represents a JSON converter for a Skip Logic entity.
    /// </summary>
    public class JsonSkipLogicConverter : JsonCreationConverter<ISkipLogic>
    {
        /// <summary>
        /// constructor
        /// </summary>
        public JsonSkipLogicConverter():base(null)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="context">activate database access context</param>
        public JsonSkipLogicConverter(IQuestionnaireContext context):base(context)
        {
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="jsonObject"></param>
        /// <returns></returns>
        protected override ISkipLogic Create(Type objectType, JObject jsonObject)
        {
            ISkipLogic skipLogic = null;

            // A missing "ConditionType" defaults to And. A present value must be an enum name or
            // number, or Enum.Parse throws.
            var conditionOperator = jsonObject["ConditionType"] != null
                ? (ConditionType)Enum.Parse(typeof(ConditionType), jsonObject["ConditionType"].ToString())
                : ConditionType.And;
            // A missing "SyntaxType" defaults to Generic, with the same parsing rule as above.
            var skipLogicSyntaxType = jsonObject["SyntaxType"] != null
                ? (SkipLogicSyntaxType)Enum.Parse(typeof(SkipLogicSyntaxType), jsonObject["SyntaxType"].ToString())
                : SkipLogicSyntaxType.Generic;

            // The JSON itself carries no subtype, so the requested type alone picks the class. Any
            // other type, including the null passed by Create(string), yields a plain SkipLogic.
            if (objectType == typeof(IQuestionActionExecutionCondition))
            {
                // The JSON key "CustomCondition" becomes the Syntax property of the new object.
                skipLogic = ActionExecutionConditionAsSerializable(conditionOperator,
                                                                   GetValue(jsonObject, "CustomCondition"),
                                                                   skipLogicSyntaxType);
            }
            else if (objectType == typeof(IChoiceSkipLogic))
            {
                skipLogic = ChoiceSkipLogicAsSerializable(conditionOperator,
                                                          GetValue(jsonObject, "CustomCondition"),
                                                          skipLogicSyntaxType);
            }
            else if (objectType == typeof(IChoiceDisplayLogic))
            {
                skipLogic = ChoiceDisplayLogicAsSerializable(conditionOperator,
                                                             GetValue(jsonObject, "CustomCondition"),
                                                             skipLogicSyntaxType);
            }
            else
            {
                skipLogic = SkipLogicAsSerializable(conditionOperator,
                                                    GetValue(jsonObject, "CustomCondition"),
                                                    skipLogicSyntaxType);
            }

            // This always holds, because each branch above returns a new object. It guards the Id
            // and condition steps that follow.
            if (skipLogic != null)
            {
                // An absent or empty "Id" leaves the object's default Id. A present value that is
                // not numeric makes Convert.ToInt32 throw.
                if (jsonObject["Id"] != null &&
                    !string.IsNullOrEmpty(jsonObject["Id"].ToString()))
                {
                    skipLogic.Id = Convert.ToInt32(jsonObject["Id"].ToString());
                }

                if (jsonObject["Conditions"] != null)
                {
                    // The array is re-serialized to text and parsed again with the condition
                    // converter, which sees the same context and turns each entry into a
                    // SkipLogicCondition.
                    foreach ( var c in JsonConvert.DeserializeObject<IEnumerable<SkipLogicCondition>>(jsonObject["Conditions"].ToString(),
                                                                        new JsonSkipLogicConditionConverter(context)) )
                    {
                        IVariable varToEval = null;
                        // The id is looked up only when a context exists. Without one, or if the
                        // id is unknown, the next branch decides.
                        if ( context != null && (varToEval = context.Variables.GetById(c.VariableToEvaluateId)) != null )
                        {
                            // A resolved variable replaces the placeholder built by the condition
                            // converter. The JSON condition Id is copied onto the condition that
                            // AddCondition returns.
                            skipLogic.AddCondition(varToEval, c.Operator, c.Value).Id = c.Id;
                        }
                        else if ( c.VariableToEvaluate != null &&
                                  !String.IsNullOrEmpty(c.VariableToEvaluate.Name) )
                        {
                            // As a fallback, the placeholder variable is kept, holding only the
                            // JSON id and name. The condition's Id is not copied here. Entries
                            // with neither a resolvable id nor a name are dropped without error.
                            skipLogic.AddCondition(c.VariableToEvaluate, c.Operator, c.Value);
                        }
                    }
                }
            }

            return skipLogic;
        }

        /// <summary>
        /// Create serializable skiplogics with @expression
        /// </summary>
        /// <param name="expression">Skip logic expression to serialize</param>
        /// <returns>A Skip logic object</returns>
        public ISkipLogic Create(string expression)
        {
            // JObject.Parse throws on text that is not a JSON object.
            JObject jsonObject = JObject.Parse(expression);

            // Passing null as the type makes Create build a plain SkipLogic. For example,
            // {"ConditionType":"Or","Conditions":[{"VariableId":7,"VariableName":"Q1"}]} with no
            // context gives an Or rule, Generic syntax, and one Equals condition on a variable
            // with Id 7 and Name "Q1".
            return Create(null, jsonObject);
        }
        
        /// <summary>
        /// Make a serializable SkipLogic object
        /// </summary>
        /// <param name="_conditionOperator">aggregation operator (cf. Torrira.SAT.DAL.Entities.SkipLogic::ConditionOperator)</param>
        /// <param name="_syntax">syntax (cf. Torrira.SAT.DAL.Entities.SkipLogic::Syntax)</param>
        /// <param name="_syntaxType">syntax type (cf. Torrira.SAT.DAL.Entities.SkipLogic::SyntaxType)</param>
        /// <returns>A serializable SkipLogic object</returns>
        public ISkipLogic SkipLogicAsSerializable(ConditionType _conditionOperator, string _syntax, SkipLogicSyntaxType _syntaxType)
        {
            // The four factories differ only in the concrete class they create. Each returns an
            // object with no conditions and a default Id, and Create fills those in.
            return new SkipLogic()
            {
                ConditionOperator = _conditionOperator,
                Syntax = _syntax,
                SkipLogicSyntaxType = _syntaxType
            };
        }

        /// <summary>
        /// Make a serializable ChoiceSkipLogic object
        /// </summary>
        /// <param name="_conditionOperator">aggregation operator (cf. Torrira.SAT.DAL.Entities.SkipLogic::ConditionOperator)</param>
        /// <param name="_syntax">syntax (cf. Torrira.SAT.DAL.Entities.SkipLogic::Syntax)</param>
        /// <param name="_syntaxType">syntax type (cf. Torrira.SAT.DAL.Entities.SkipLogic::SyntaxType)</param>
        /// <returns>A serializable ChoiceSkipLogic object</returns>
        public IChoiceSkipLogic ChoiceSkipLogicAsSerializable(ConditionType _conditionOperator, string _syntax, SkipLogicSyntaxType _syntaxType)
        {
            return new ChoiceSkipLogic()
            {
                ConditionOperator = _conditionOperator,
                Syntax = _syntax,
                SkipLogicSyntaxType = _syntaxType
            };
        }

        /// <summary>
        /// Make a serializable ChoiceDisplayLogic object
        /// </summary>
        /// <param name="_conditionOperator">aggregation operator (cf. Torrira.SAT.DAL.Entities.SkipLogic::ConditionOperator)</param>
        /// <param name="_syntax">syntax (cf. Torrira.SAT.DAL.Entities.SkipLogic::Syntax)</param>
        /// <param name="_syntaxType">syntax type (cf. Torrira.SAT.DAL.Entities.SkipLogic::SyntaxType)</param>
        /// <returns>A serializable ChoiceDisplayLogic object</returns>
        public IChoiceDisplayLogic ChoiceDisplayLogicAsSerializable(ConditionType _conditionOperator, string _syntax, SkipLogicSyntaxType _syntaxType)
        {
            return new ChoiceDisplayLogic()
            {
                ConditionOperator = _conditionOperator,
                Syntax = _syntax,
                SkipLogicSyntaxType = _syntaxType
            };
        }

        /// <summary>
        /// Make a serializable ActionExecutionCondition object
        /// </summary>
        /// <param name="_conditionOperator">aggregation operator (cf. Torrira.SAT.DAL.Entities.SkipLogic::ConditionOperator)</param>
        /// <param name="_syntax">syntax (cf. Torrira.SAT.DAL.Entities.SkipLogic::Syntax)</param>
        /// <param name="_syntaxType">syntax type (cf. Torrira.SAT.DAL.Entities.SkipLogic::SyntaxType)</param>
        /// <returns>A serializable ActionExecutionCondition object</returns> 
        public IQuestionActionExecutionCondition ActionExecutionConditionAsSerializable(ConditionType _conditionOperator, string _syntax, SkipLogicSyntaxType _syntaxType)
        {
            return new QuestionActionExecutionCondition()
            {
                ConditionOperator = _conditionOperator,
                Syntax = _syntax,
                SkipLogicSyntaxType = _syntaxType
            };
        }
        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The condition converter gets this converter's context, so both converters work
            // against the same questionnaire.
            var skipLogicConditionConverter = new JsonSkipLogicConditionConverter(context);
            // This cast yields null for an object that is not an ISkipLogic, and the first
            // property access below would then fail.
            var skipLogic = value as ISkipLogic;

            writer.WriteStartObject();

            writer.WritePropertyName("Id");
            serializer.Serialize(writer, skipLogic.Id);

            writer.WritePropertyName("ConditionType");
            // Enum values are written as names, which the Enum.Parse calls in Create accept back.
            serializer.Serialize(writer, skipLogic.ConditionOperator.ToString());

            writer.WritePropertyName("CustomCondition");
            // Syntax is written under "CustomCondition", the key Create reads it from.
            serializer.Serialize(writer, skipLogic.Syntax);

            writer.WritePropertyName("SyntaxType");
            serializer.Serialize(writer, skipLogic.SkipLogicSyntaxType.ToString());

            writer.WritePropertyName("Conditions");
            // The array is opened and closed outside the guard, so a rule without conditions still
            // writes "Conditions": [].
            writer.WriteStartArray();

            if ( skipLogic.SkipLogicConditions.Count() > 0 )
            {
                foreach (var skipLogicCondition in skipLogic.SkipLogicConditions)
                {
                    // Each condition is written inside this rule's object as Id, VariableId,
                    // VariableName, Operator and Value, the keys the condition converter's Create
                    // reads. Its VariableToEvaluate must be set, because its Name is read.
                    skipLogicConditionConverter.SerializeForSkipLogic(writer, skipLogicCondition, serializer);
                }
            }

            writer.WriteEndArray();

            writer.WriteEndObject();
        }

        /// <summary>
        /// Export a serialized SkipLogic @skipLogic to @writer
        /// </summary>
        /// <param name="writer">JSON writer stream</param>
        /// <param name="value">Skip logic object to serialize</param>
        /// <param name="serializer">Json serializer object</param>
        public void SerializeSkipLogic(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // This public wrapper exposes the protected Serialize, so other code can write a skip
            // logic object into a JSON stream it is already building.
            Serialize(writer, value, serializer);
        }
    }
}
