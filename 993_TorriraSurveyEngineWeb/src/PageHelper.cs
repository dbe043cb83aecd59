using System.Collections.Generic;
using System.Linq;
using Evsano.API;

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// What a rendered page shows of its questions.
    /// </summary>
    public static class PageHelper
    {
        /// <summary>
        /// The names of the question's variables the respondent sees: those left after elimination,
        /// less those whose hide-if logic holds.
        /// </summary>
        public static IEnumerable<string> GetQuestionVisibleVariableNames(IControlDataProvider provider)
        {
            return provider.GetVariables(true)
                .Where(variable =>
                {
                    var hideIf = provider.GetHideIfLogic(variable.Name);
                    return hideIf == null || !provider.ExecuteLogic(hideIf);
                })
                .Select(variable => variable.Name)
                .ToList();
        }
    }
}
