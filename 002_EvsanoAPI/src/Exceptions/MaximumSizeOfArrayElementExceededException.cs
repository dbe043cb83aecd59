/*
 * Formats the maximum size and the element name as arguments 0 and 1 of the
 * MaximumSizeOfArrayElementExceeded resource string. Both are readonly fields set once by the
 * constructor, so the text cannot change after construction.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class MaximumSizeOfArrayElementExceededException : System.ApplicationException
    {
        private readonly string element;

        private readonly int maximumSizeOfArrayElement;

        public MaximumSizeOfArrayElementExceededException(string element, int maximumSizeOfArrayElement)
        {
            this.element = element;

            this.maximumSizeOfArrayElement = maximumSizeOfArrayElement;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.MaximumSizeOfArrayElementExceeded, this.maximumSizeOfArrayElement, this.element);
            }
        }
    }
}
