/*
 * The answers given by one respondent, keyed by that respondent's id.
 */
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    public class RespondentAnswers
    {
        public int RespondentId { get; set; }

        public IEnumerable<Answer> Answers { get; set; }
    }
}
