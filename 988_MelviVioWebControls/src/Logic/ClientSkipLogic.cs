using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Newtonsoft.Json;

namespace MelviVio.Web.Controls.Logic
{
    /// <summary>
    /// Skip logic detached from the database, in the form the browser receives and sends back:
    /// its syntax, how its conditions are joined and the conditions themselves.
    /// </summary>
    public class ClientSkipLogic : ISkipLogic, IEntity
    {
        public ClientSkipLogic()
        {
            Conditions = new ClientSkipLogicCondition[0];
        }

        public ClientSkipLogic(ISkipLogic _skipLogic)
        {
            Id = _skipLogic.Id;
            Syntax = _skipLogic.Syntax;
            ((ISkipLogic)this).ConditionType = _skipLogic.ConditionType;
            SyntaxType = _skipLogic.SyntaxType;
            QuestionnaireId = _skipLogic.QuestionnaireId;
            HasExtendedOperators = _skipLogic.HasExtendedOperators;
            Conditions = (_skipLogic.SkipLogicConditions ?? Enumerable.Empty<ISkipLogicCondition>())
                .Select(condition => condition as ClientSkipLogicCondition ?? new ClientSkipLogicCondition(condition)).ToArray();
        }

        public int Id { get; set; }

        public string Syntax { get; set; }

        /// <summary>How the conditions are joined, by name ("And", "Or", "Custom").</summary>
        public string ConditionType
        {
            get { return ConditionOperator.ToString(); }
            set
            {
                Evsano.API.Enums.ConditionType conditionType;
                if (Enum.TryParse<Evsano.API.Enums.ConditionType>(value, out conditionType))
                    ConditionOperator = conditionType;
            }
        }

        [ScriptIgnore]
        [JsonIgnore]
        byte ISkipLogic.ConditionType { get; set; }

        public byte SyntaxType { get; set; }

        public int? QuestionnaireId { get; set; }

        public bool HasExtendedOperators { get; set; }

        public ClientSkipLogicCondition[] Conditions { get; set; }

        [ScriptIgnore]
        [JsonIgnore]
        public IEnumerable<ISkipLogicCondition> SkipLogicConditions
        {
            get { return Conditions; }
            set { Conditions = (value ?? Enumerable.Empty<ISkipLogicCondition>()).Select(condition => condition as ClientSkipLogicCondition ?? new ClientSkipLogicCondition(condition)).ToArray(); }
        }

        [ScriptIgnore]
        [JsonIgnore]
        public IQuestionnaireVersion QuestionnaireVersion { get; set; }

        [ScriptIgnore]
        [JsonIgnore]
        public SkipLogicSyntaxType SkipLogicSyntaxType
        {
            get { return (SkipLogicSyntaxType)SyntaxType; }
            set { SyntaxType = (byte)value; }
        }

        [ScriptIgnore]
        [JsonIgnore]
        public Evsano.API.Enums.ConditionType ConditionOperator
        {
            get { return (Evsano.API.Enums.ConditionType)((ISkipLogic)this).ConditionType; }
            set { ((ISkipLogic)this).ConditionType = (byte)value; }
        }

        public ISkipLogicCondition AddCondition(IVariable _variableToEvaluate, OperatorType _operator, string _value)
        {
            var condition = new ClientSkipLogicCondition
            {
                VariableToEvaluate = _variableToEvaluate,
                VariableId = _variableToEvaluate != null ? _variableToEvaluate.Id : 0,
                VariableName = _variableToEvaluate != null ? _variableToEvaluate.Name : null,
                Value = _value,
                SkipLogic = this
            };
            ((ISkipLogicCondition)condition).Operator = _operator;
            Conditions = Conditions.Concat(new[] { condition }).ToArray();
            return condition;
        }

        public ISkipLogicCondition UpdateCondition(int _conditionId, IVariable _variableToEvaluate, OperatorType _operator, string _value)
        {
            var condition = Conditions.FirstOrDefault(c => c.Id == _conditionId);
            if (condition == null)
                return null;
            condition.VariableToEvaluate = _variableToEvaluate;
            condition.VariableId = _variableToEvaluate != null ? _variableToEvaluate.Id : 0;
            condition.VariableName = _variableToEvaluate != null ? _variableToEvaluate.Name : null;
            ((ISkipLogicCondition)condition).Operator = _operator;
            condition.Value = _value;
            return condition;
        }

        public bool IsEmpty()
        {
            return string.IsNullOrWhiteSpace(Syntax) && (Conditions == null || Conditions.Length == 0);
        }

        [ScriptIgnore]
        [JsonIgnore]
        public int Version
        {
            get { throw new NotSupportedException(); }
        }

        public IEntity CreateCopy()
        {
            throw new NotSupportedException();
        }

        public IEntity CreateDeepCopy()
        {
            throw new NotSupportedException();
        }
    }
}
