/*
 * Represents one flat export row holding a skip logic's header fields and at most one condition,
 * and rebuilds ExportSkipLogic objects from such rows. ToSkipLogic copies the header and attaches
 * the row's condition when there is one; ToSkipLogicCondition alone serves later rows of the same
 * skip logic, which Enumerate appends to the first row's object.
 */
namespace Evsano.API.WebAPI.Definition.Questionnaire.DTO
{
    public class ExportSkipLogicDTO
    {
        public int Id { get; set; }

        public int Version { get; set; }

        public string Syntax { get; set; }

        public byte ConditionType { get; set; }

        public byte SyntaxType { get; set; }

        public int? QuestionnaireId { get; set; }

        public int? ConditionId { get; set; }
        
        public byte? OperatorType { get; set; }

        public string Value { get; set; }

        public int? VariableToEvaluateId { get; set; }

        public string VariableToEvaluateName { get; set; }

        public ExportSkipLogic ToSkipLogic()
        {
            ExportSkipLogic skipLogic = new ExportSkipLogic()
            {
                Id = this.Id,
                Version = this.Version,
                Syntax = this.Syntax,
                ConditionType = (byte)ConditionType,
                SyntaxType = (byte)SyntaxType,
                QuestionnaireId = this.QuestionnaireId,
            };

            ExportSkipLogicCondition condition = this.ToSkipLogicCondition();
            // A row without a full condition yields a skip logic with no conditions.
            if(condition != null)
            {
                skipLogic.AddCondition(condition);
            }


            return skipLogic;
        }

        public ExportSkipLogicCondition ToSkipLogicCondition()
        {
            // ConditionId, OperatorType and VariableToEvaluateId must all be present; if any is
            // null the row carries no condition. Value and VariableToEvaluateName may still be
            // null.
            if (ConditionId.HasValue && OperatorType.HasValue && VariableToEvaluateId.HasValue)
            {
                // The condition and its variable both take the row's Version, and ShortcutId is
                // set from the skip logic's Id.
                return new ExportSkipLogicCondition() {
                    Id = ConditionId.Value,
                    Version = this.Version,
                    OperatorType = OperatorType.Value,
                    Value = Value,
                    ShortcutId = Id,
                    VariableToEvaluateId = VariableToEvaluateId.Value,
                    VariableToEvaluate = new ExportSkipLogicConditionVariable()
                    {
                        Id = VariableToEvaluateId.Value,
                        Version = this.Version,
                        Name = VariableToEvaluateName
                    }
                };
            }
            else
            {
                return null;
            }
            
        }
    }
}
