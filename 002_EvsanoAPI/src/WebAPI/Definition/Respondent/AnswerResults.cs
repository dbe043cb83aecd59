/*
 * Pairs summary statistics for an answer with its list of per-value details.
 */
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    public class AnswerResults
    {
        public AnswerStatistics Statistics { get; set; }

        public List<AnswerDetail> Details { get; set; }
    }
}
