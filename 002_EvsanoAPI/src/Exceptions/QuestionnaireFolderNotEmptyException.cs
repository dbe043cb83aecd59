/*
 * Carries no data; Message always returns the fixed QuestionnaireFolderNotEmpty resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class QuestionnaireFolderNotEmptyException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.QuestionnaireFolderNotEmpty;
            }
        }
    }
}
