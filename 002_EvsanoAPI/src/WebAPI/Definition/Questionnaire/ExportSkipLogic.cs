/*
 * Carries an exported skip-logic rule: ids, syntax text, byte-coded condition and syntax types,
 * and a typed list of conditions. Explicit ISkipLogic members map the interface's condition
 * sequence onto that list, and AddCondition attaches a condition with its back-reference set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class ExportSkipLogic: ISkipLogic
    {
        public int Id { get; set; }

        public int Version { get; set; }

        public string Syntax { get; set; }
        
        public byte ConditionType { get; set; }

        public byte SyntaxType { get; set; }

        public int? QuestionnaireId { get; set; }

        public IList<ExportSkipLogicCondition> Conditions { get; set; } 

        IEnumerable<ISkipLogicCondition> ISkipLogic.SkipLogicConditions
        {
            // A null list reads as an empty sequence, so callers can enumerate without a null
            // check.
            get { return Conditions ?? Enumerable.Empty<ISkipLogicCondition>(); }
            // Keeps only ExportSkipLogicCondition items in a new list: of three assigned
            // conditions, two of this type, two are kept. A null value throws
            // ArgumentNullException.
            set { Conditions = value.OfType<ExportSkipLogicCondition>().ToList(); }
        }

        IQuestionnaireVersion ISkipLogic.QuestionnaireVersion { get; set; }

        /// <summary>
        /// Enum views over the stored bytes, so the byte and enum forms never disagree.
        /// </summary>
        public SkipLogicSyntaxType SkipLogicSyntaxType { get => (SkipLogicSyntaxType) SyntaxType; set => SyntaxType = (byte) value; }
        public ConditionType ConditionOperator { get => (ConditionType)ConditionType; set => ConditionType = (byte)value; }
        

        bool ISkipLogic.HasExtendedOperators { get; set; }


        // Methods

        public void AddCondition(ExportSkipLogicCondition condition)
        {
            if (Conditions == null)
            {
                Conditions = new List<ExportSkipLogicCondition>();
            }

            // The back-reference is set before adding; the same instance added twice is listed
            // twice.
            condition.SkipLogic = this;
            Conditions.Add(condition);
        }

        IEntity IEntity.CreateCopy()
        {
            throw new NotImplementedException();
        }

        IEntity IEntity.CreateDeepCopy()
        {
            throw new NotImplementedException();
        }

        ISkipLogicCondition ISkipLogic.AddCondition(IVariable _variableToEvaluate, OperatorType _operator, string _value)
        {
            throw new NotImplementedException();
        }

        ISkipLogicCondition ISkipLogic.UpdateCondition(int _conditionId, IVariable _variableToEvaluate, OperatorType _operator, string _value)
        {
            throw new NotImplementedException();
        }

        bool ISkipLogic.IsEmpty()
        {
            throw new NotImplementedException();
        }
    }
}
