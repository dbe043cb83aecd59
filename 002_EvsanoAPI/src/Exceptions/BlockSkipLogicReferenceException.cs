/*
 * Carries an item, a variable name and a block name, all settable. On every Message read it
 * formats them as arguments 0, 1 and 2 of the BlockSkipLogicConflict resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class BlockSkipLogicReferenceException : ApplicationException
    {
        public string Item { get; set; }
        public string VariableName { get; set; }
        public string BlockName { get; set; }

        public BlockSkipLogicReferenceException(string _item, string _variableName, string _blockName)
        {
            this.Item = _item;
            this.VariableName = _variableName;
            this.BlockName = _blockName;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.BlockSkipLogicConflict, Item, VariableName, BlockName);
            }
        }
    }
}
