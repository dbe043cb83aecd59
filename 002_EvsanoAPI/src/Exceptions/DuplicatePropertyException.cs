/*
 * Keeps the property name as a public property, but Message returns only the fixed
 * DuplicatedProperty text, without the name formatted in.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class DuplicatePropertyException : ApplicationException
    {
        public string PropertyName { get; set; }

        public DuplicatePropertyException(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override string Message
        {
            get
            {
                return Resources.Exceptions.DuplicatedProperty;
            }
        }
    }
}
