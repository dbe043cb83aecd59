/*
 * Holds a block name and formats it as argument 0 of the DeleteBlockShortcutConflict resource
 * string whenever Message is read. The base message is never used.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class BlockShortcutReferenceException : ApplicationException
    {
        public string BlockName { get; set; }

        public BlockShortcutReferenceException(string blockName)
        {
            BlockName = blockName;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.DeleteBlockShortcutConflict,
                    this.BlockName);
            }
        }
    }
}
