using System;

namespace Evsano.API.Exceptions
{
    /// <summary>
    /// An error whose message is shown to the user as it is: a resource text, or a "##Key##" marker
    /// that the page translates.
    /// </summary>
    [Serializable]
    public class TorriraTranslatableException : Exception
    {
        public TorriraTranslatableException(string errorMessage)
            : base(errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; set; }
    }
}
