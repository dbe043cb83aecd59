using System;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.SAT;

namespace TelvoTia.Areas.Survey.Models
{
    /// <summary>
    /// Set-loop-row settings, as the question action editor (QuestionActionModel) builds them and the
    /// Logic/_SetLoopRowEditor view shows them: the looping block (its id, and its name for the block
    /// picker) and the row to set, given as a number or a variable. The survey engine reads the same
    /// stored properties (BlockId, Row).
    /// </summary>
    public class SetLoopRowActionModel
    {
        public SetLoopRowActionModel(IQuestionnaireContext context, IQuestionAction action, bool load = false)
        {
            // A new action, or a stored value type that does not parse, gives an absolute row.
            ValueType = QuestionActionValueType.Absolute;

            if (!load)
            {
                return;
            }

            BlockId = action.GetPropertyValue<SetLoopRowProperties>(SetLoopRowProperties.BlockId);

            Row = action.GetPropertyValue<SetLoopRowProperties>(SetLoopRowProperties.Row);

            QuestionActionValueType valueType;
            if (Enum.TryParse(action.GetPropertyValue<SetLoopRowProperties>(SetLoopRowProperties.ValueType), out valueType))
            {
                ValueType = valueType;
            }

            int blockId;
            if (int.TryParse(BlockId, out blockId))
            {
                IBlock block = context.Blocks.GetById(blockId);
                BlockName = block != null ? block.Name : null;
            }
        }

        public string BlockId { get; set; }

        public string BlockName { get; set; }

        public QuestionActionValueType ValueType { get; set; }

        public string Row { get; set; }
    }
}
