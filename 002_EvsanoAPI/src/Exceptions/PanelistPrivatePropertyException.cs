/*
 * Formats the property name as argument 0 of the PanelistPrivateProperty resource string. The name
 * is a private property, so callers can see it only through Message.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistPrivatePropertyException : ApplicationException
    {
        private string PropertyName { get; set; }

        public PanelistPrivatePropertyException(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.PanelistPrivateProperty, this.PropertyName);
            }
        }
    }
}
