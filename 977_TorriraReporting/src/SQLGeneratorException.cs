/*
 * Exception that carries only a message, passed to Exception.
 */
using System;

namespace Torrira.Reporting
{
    public class SQLGeneratorException : Exception
    {
        public SQLGeneratorException(string _message)
            : base(_message)
        {

        }
    }
}
