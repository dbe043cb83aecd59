/*
 * Stores a size limit, an element and a list of languages in readonly fields, and formats them as
 * arguments 0, 1 and 2 of the MaximumRequestSizeExceeded resource string.
 */
using System.Collections.Generic;

namespace Evsano.API.Exceptions
{
    public class MaximumRequestSizeExceededException : System.ApplicationException
    {
        private readonly string element;
        private readonly IEnumerable<string> languages;

        private readonly int maximumRequestSize;

        public MaximumRequestSizeExceededException(string element, IEnumerable<string> languages, int maximumRequestSize)
        {
            this.element = element;
            this.languages = languages;

            this.maximumRequestSize = maximumRequestSize;
        }

        public override string Message
        {
            get
            {
                // Languages are joined with a comma and a space, so en and fr give en, fr. A null
                // sequence makes string.Join throw when Message is read.
                return string.Format(Resources.Exceptions.MaximumRequestSizeExceeded, this.maximumRequestSize, this.element, string.Join(", ", this.languages));
            }
        }
    }
}
