/*
 * Client-facing form of a skip-logic condition that JavaScriptSerializer can turn into JSON and
 * back. The operator enum is held in the explicit ISkipLogicCondition.Operator property, and the
 * public Operator string and OperatorType byte are both views over it. Members marked ScriptIgnore
 * stay out of serialized output, so the JSON carries Id, Operator, VariableName, VariableId and
 * Value.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using System;
using System.Web;
using System.Web.Script.Serialization;

namespace MelviVio.Web.Controls.Logic
{
    public class ClientSkipLogicCondition : ISkipLogicCondition, IEntity
    {
        public ClientSkipLogicCondition()
        {
        }

        public ClientSkipLogicCondition(ISkipLogicCondition _condition)
        {
            Id = _condition.Id;
            ((ISkipLogicCondition)this).Operator = _condition.Operator;
            VariableToEvaluateId = _condition.VariableToEvaluateId;
            VariableToEvaluate = _condition.VariableToEvaluate;
            Value = _condition.Value;
        }

        public int Id { set; get; }

        /// <summary>
        /// Reads as the enum member name. On set, text that Enum.TryParse cannot parse, name or
        /// number, is ignored and the previous operator stays.
        /// </summary>
        public string Operator
        {
            get
            {
                return ((ISkipLogicCondition)this).Operator.ToString();
            }
            set
            {
                OperatorType op;
                if (Enum.TryParse<OperatorType>(value, out op))
                {
                    ((ISkipLogicCondition)this).Operator = op;
                }
            }
        }

        public string VariableName { set; get; }

        public int VariableId { set; get; }

        public string Value { set; get; }

        [ScriptIgnore]
        public byte OperatorType
        {
            get
            {
                return (byte)((ISkipLogicCondition)this).Operator;
            }
            set
            {
                ((ISkipLogicCondition)this).Operator = (OperatorType)value;
            }
        }

        [ScriptIgnore]
        OperatorType ISkipLogicCondition.Operator { set; get; }

        [ScriptIgnore]
        public int VariableToEvaluateId { get { return VariableId; } set { VariableId = value; } }

        [ScriptIgnore]
        public int ShortcutId { set; get; }
        [ScriptIgnore]
        public ISkipLogic SkipLogic { set; get; }
        [ScriptIgnore]
        public IVariable VariableToEvaluate { set; get; }
        /// <summary>
        /// Version and both copy methods throw NotSupportedException, so this type cannot be copied
        /// or versioned as an entity.
        /// </summary>
        [ScriptIgnore]
        public int Version
        {
            get
            {
                throw new NotSupportedException();
            }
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
