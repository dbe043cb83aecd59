using System.Linq;
using Evsano.API.Enums;
using Evsano.API.Entities;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evsano.API.Analyze.DTO
{
    /// <summary>
    /// A data object to store skiplogic information for filtering purpose
    /// </summary>
    public class FilterDefinitionDTO : ISkipLogic
    {

        /// <summary>
        /// The skip logic identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The skip logic version
        /// </summary>
        [JsonIgnore]
        public int Version { get { return 0; } }

        /// <summary>
        /// <para>Gets or sets the custom condition string you can use AND and OR as operators</para>
        /// <para>this CustomConditions if set has the priority on the 'Conditions' list of 'IFilterCondition'</para>
        /// </summary>
        [JsonProperty("CustomCondition")]
        public string Syntax { get; set; }

        /// <summary>
        /// the conditions list operator type (AND or OR)
        /// </summary>
        [JsonProperty("ConditionType")]
        public ConditionType ConditionOperator { get; set; }

        /// <summary>
        /// the conditions list operator type (AND or OR)
        /// </summary>
        [JsonIgnore]
        public byte ConditionType
        {
            get
            {
                // The byte form mirrors ConditionOperator for the ISkipLogic contract; JSON
                // carries only the enum under "ConditionType".
                return (byte)ConditionOperator;
            }
            set
            {
                // Any byte is cast without checking that it names a ConditionType member.
                ConditionOperator = (ConditionType)value;
            }
        }

        /// <summary>
        /// the syntax type to which allow user to decide if he want to write is own custom caondition string
        /// </summary>
        [JsonProperty("SyntaxType")]
        public SkipLogicSyntaxType SkipLogicSyntaxType { get; set; }

        /// <summary>
        /// the syntax type to which allow user to decide if he want to write is own custom caondition string
        /// </summary>
        [JsonIgnore]
        public byte SyntaxType
        {
            get
            {
                // Byte view of SkipLogicSyntaxType for the interface; serialization uses the enum
                // under "SyntaxType".
                return (byte)SkipLogicSyntaxType;
            }

            set
            {
                // Values are cast without a range check.
                SkipLogicSyntaxType = (SkipLogicSyntaxType)value;
            }
        }

        /// <summary>
        /// the skiplogic conditions
        /// </summary>
        [JsonIgnore]
        public IEnumerable<ISkipLogicCondition> SkipLogicConditions
        {
            get
            {
                // Returns the same list instance, so null here when Conditions has not been set.
                return Conditions;
            }
            set
            {
                // Only FilterConditionDTO items are kept; conditions of other ISkipLogicCondition
                // types are dropped silently. A null value throws from OfType.
                Conditions = value.OfType<FilterConditionDTO>().ToList();
            }
        }

        /// <summary>
        /// The list of condition attached to this skip logic
        /// </summary>
        [JsonProperty("Conditions")]
        public List<FilterConditionDTO> Conditions { get; set; }

        /// <summary>
        /// The questionnaire version id
        /// </summary>
        [JsonIgnore]
        public int? QuestionnaireId { get; set; }

        /// <summary>
        /// The questionnaire version to which belong the skiplogic
        /// </summary>
        [JsonIgnore]
        public IQuestionnaireVersion QuestionnaireVersion { get; set; }

        /// <summary>
        /// add a new skiplogic condition
        /// </summary>
        /// <param name="_variableToEvaluate">variable to evaluate for the condition</param>
        /// <param name="_operator">the condition operator</param>
        /// <param name="_value">the condition value</param>
        public ISkipLogicCondition AddCondition(IVariable _variableToEvaluate, OperatorType _operator, string _value)
        {
            // Always returns null and adds nothing; conditions can only be supplied through
            // Conditions or SkipLogicConditions.
            return null;
        }

        /// <summary>
        /// add a new skiplogic condition
        /// </summary>
        /// <param name="_conditionId">the condition id</param>
        /// <param name="_variableToEvaluate">the variable to evaluate for the condition</param>
        /// <param name="_operator">the condition operator</param>
        /// <param name="_value">the condition value</param>
        public ISkipLogicCondition UpdateCondition(int _conditionId, IVariable _variableToEvaluate, OperatorType _operator, string _value)
        {
            // Always returns null and changes nothing.
            return null;
        }

        /// <summary>
        /// valid if the skip logic is empty
        /// </summary>
        public bool IsEmpty()
        {
            // Always false, even with no conditions; FilterDTO.IsEmpty checks the conditions
            // itself instead of calling this.
            return false;
        }

        /// <summary>
        /// create a copy of this object
        /// </summary>
        public IEntity CreateCopy()
        {
            // Always null, as in CreateDeepCopy below.
            return null;
        }

        /// <summary>
        /// create a deep copy of this object
        /// </summary>
        public IEntity CreateDeepCopy()
        {
            return null;
        }

        /// <summary>
        /// Indicates whether the skip logic uses extended operators
        /// </summary>
        [JsonIgnore]
        public bool HasExtendedOperators { get; set; }
    }
}
