/*
 * Formats the property name as argument 0 of the PanelistUnknownProperty resource string. The name
 * is a private property, so callers can see it only through Message.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistUnknownPropertyException : ApplicationException
    {
        private string PropertyName { get; set; }

        public PanelistUnknownPropertyException(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.PanelistUnknownProperty, this.PropertyName);
            }
        }
    }
}
