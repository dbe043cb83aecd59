/*
 * Keeps a field name, set only by the constructor, and leaves Message at the framework default.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class UniqueFieldException : Exception
    {
        public string FieldName { get; private set; }
        public UniqueFieldException(string fieldName)
        {
            this.FieldName = fieldName;
        }
    }
}
