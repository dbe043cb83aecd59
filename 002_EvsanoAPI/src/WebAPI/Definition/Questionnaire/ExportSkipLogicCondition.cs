/*
 * One exported skip-logic condition: its operator as a byte code, the comparison value, ids of the
 * evaluated variable and of a shortcut, and links to its parent skip logic and to the variable
 * object.
 */
using System;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class ExportSkipLogicCondition: ISkipLogicCondition
    {
        public int Id { get; set; }

        public int Version { get; set; }

        public byte OperatorType { get; set; }

        public string Value { get; set; }

        public int ShortcutId { get; set; }
        
        public int VariableToEvaluateId { get; set; }

        public ISkipLogic SkipLogic { get; set; }

        public IVariable VariableToEvaluate { get; set; }

        /// <summary>
        /// Enum view over the OperatorType byte; setting it stores the enum's numeric value there.
        /// </summary>
        public OperatorType Operator { get => (OperatorType) OperatorType; set => OperatorType = (byte) value; }
        /// <summary>
        /// Needs VariableToEvaluate to be set; when it is null, reading this throws
        /// NullReferenceException.
        /// </summary>
        public string VariableName => this.VariableToEvaluate.Name;


        IEntity IEntity.CreateCopy()
        {
            throw new NotImplementedException();
        }

        IEntity IEntity.CreateDeepCopy()
        {
            throw new NotImplementedException();
        }
    }  
}
