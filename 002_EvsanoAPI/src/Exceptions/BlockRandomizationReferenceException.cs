/*
 * Holds a block name and a section and, each time Message is read, formats them as arguments 0 and
 * 1 of the DeleteBlockRandomizationConflict resource string. The base message is never used.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class BlockRandomizationReferenceException : ApplicationException
    {
        public string BlockName { get; set; }
        public string Section { get; set; }

        public BlockRandomizationReferenceException(string blockName, string section)
        {
            BlockName = blockName;
            Section = section;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.DeleteBlockRandomizationConflict,
                    this.BlockName,
                    this.Section);
            }
        }
    }
}
