/*
 * Carries no data; Message always returns the fixed QuestionnaireLocked resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class QuestionnaireLockedException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.QuestionnaireLocked;
            }
        }
    }
}
