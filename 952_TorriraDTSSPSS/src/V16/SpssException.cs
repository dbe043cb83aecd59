/*
 * Exception that carries an SPSS ReturnCode, with the usual Exception constructors plus one that
 * builds its message from a function name and a code.
 */
using System;

namespace Torrira.DTS.SPSS.V16
{
    [Serializable]
    public class SpssException : Exception
    {
        private ReturnCode spssResultCode;

        public SpssException()
        {
        }

        protected SpssException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public SpssException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SpssException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message joins the function name with the code's ToString text; only this constructor
        /// sets SpssResultCode, and the others leave it at its default.
        /// </summary>
        public SpssException(ReturnCode spssResultCode, string spssFunction)
            : base("SPSS function " + spssFunction + " returned error code " + spssResultCode.ToString())
        {
            this.spssResultCode = spssResultCode;
        }

        // Public access to result code.
        public ReturnCode SpssResultCode
        {
            get { return (spssResultCode); }
        }
    }
}
