using Evsano.API.Enums;
using Evsano.API.Entities;
using Newtonsoft.Json;

namespace Evsano.API.Analyze.DTO
{
    /// <summary>
    /// a skip logic condition definition
    /// </summary>
    public class FilterConditionDTO : ISkipLogicCondition
    {
        /// <summary>
        /// condition identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// condition index in the skiplogic
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Entity Version
        /// </summary>
        [JsonIgnore]
        public int Version { get { return 0; } }

        /// <summary>
        /// the condition operator type
        /// </summary>
        public OperatorType Operator { get; set; }

        /// <summary>
        /// the condition operator type
        /// </summary>
        [JsonIgnore]
        public byte OperatorType
        {
            get
            {
                // The byte form mirrors Operator for the ISkipLogicCondition contract and is
                // hidden from JSON, so only Operator is serialized.
                return (byte)Operator;
            }
            set
            {
                // No range check: any byte is cast, so values that match no OperatorType member
                // are stored as they are.
                Operator = (OperatorType)value;
            }
        }

        /// <summary>
        /// the condition value
        /// any condition is evaluate against a value, ex: if(V1 = 'value'), 'value' is the condition value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// currently not used!
        /// </summary>
        [JsonIgnore]
        public int ShortcutId { get; set; }

        /// <summary>
        /// the variable to evaluate for the given condition, this also stand for put the variableid in an internal mutable form 
        /// </summary>
        [JsonProperty("VariableId")]
        public int VariableToEvaluateId { get; set; }

        /// <summary>
        /// the variable to evaluate for the given condition, this also stand for put the variableid in an internal mutable form 
        /// </summary>
        [JsonProperty("VariableName")]
        public string VariableToEvaluateName { get; set; }

        /// <summary>
        /// the variable name 
        /// </summary>
        [JsonIgnore]
        public string VariableName { get { return VariableToEvaluateName; } }

        private IVariable variableToEvaluate = null;

        /// <summary>
        /// the variable to evaluate for the given condition
        /// </summary>
        [JsonIgnore]
        public IVariable VariableToEvaluate
        {
            get
            {
                return variableToEvaluate;
            }
            set
            {
                // A null assignment is ignored, so the previous variable and VariableToEvaluateId
                // stay in place; there is no way to clear the variable through this setter.
                if (value != null)
                {
                    // The id is copied from the variable so that the serialized "VariableId"
                    // follows the assigned variable; VariableToEvaluateName is not updated here.
                    VariableToEvaluateId = value.Id;
                    variableToEvaluate = value;
                }
            }
        }

        /// <summary>
        /// the skip logic to which belong the condition
        /// </summary>
        [JsonIgnore]
        public ISkipLogic SkipLogic { get { return null; } set { } }

        /// <summary>
        /// create a copy of this object
        /// </summary>
        public IEntity CreateCopy()
        {
            // Always returns null; callers that copy conditions through IEntity get no copy from
            // this type.
            return null;
        }

        /// <summary>
        /// create a deep copy of this object
        /// </summary>
        public IEntity CreateDeepCopy()
        {
            return null;
        }
    }
}
