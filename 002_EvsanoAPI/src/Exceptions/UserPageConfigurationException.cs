/*
 * Message returns base.Message, which is the framework default text because no constructor sets a
 * message.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class UserPageConfigurationException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return base.Message;
            }
        }
    }
}
