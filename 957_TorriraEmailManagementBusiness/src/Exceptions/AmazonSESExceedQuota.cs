/*
 * Exception that takes no arguments and whose Message is always the same fixed marker string,
 * however it is thrown.
 */
using Torrira.Resources;
using System;

namespace Torrira.EmailManagement.Business.Exceptions
{
    public class AmazonSESExceedQuota : Exception
    {
        public AmazonSESExceedQuota()
        {
        }

        public override string Message
        {
            get
            {
                return string.Format("##ErrorMessage_AmazonSESExceedQuota##");
            }
        }
    }
}
