using System;

namespace Evsano.Data.Exceptions.Survey {
    /// <summary>
    /// Respondent already exists
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class RespondentAlreadyExistsException : Exception {
    }
}
