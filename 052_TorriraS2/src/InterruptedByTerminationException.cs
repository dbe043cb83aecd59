using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;

namespace Torrira.S2
{
    /// <summary>
    /// The interview ended with a termination (a redirect, the end of the survey): the browser is
    /// handed the termination to carry out.
    /// </summary>
    public class InterruptedByTerminationException : SurveyEngineException
    {
        public InterruptedByTerminationException(Termination termination)
        {
            Value = termination;
        }

        public Termination Value { get; private set; }

        public override MessageCodeType ErrorMessageCode => Value?.MessageCode ?? MessageCodeType.CompletedTerminationMessage;
    }
}
