/*
 * Adds a response body to an exception; ToString appends it on a new line after the standard
 * exception text.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class WebAPIException : ApplicationException
    {
        public string ResponseBody { get; set; }


        /// <summary>
        /// Uses UnexpectedError as the message and leaves ResponseBody null, which ToString prints
        /// as empty.
        /// </summary>
        public WebAPIException() : base(Resources.Exceptions.UnexpectedError) { }
        public WebAPIException(string message, Exception innerException, string responseBody) : base(message, innerException)
        {
            this.ResponseBody = responseBody;
        }

        public override string ToString()
        {
            return string.Format("{0}\r\nResponse Body: {1}", base.ToString(), this.ResponseBody);
        }
    }
}
