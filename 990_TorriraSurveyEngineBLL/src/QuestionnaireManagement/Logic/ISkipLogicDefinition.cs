/*
 * Skip-logic rule with an id that runs against respondent and quota providers. It can be converted
 * to client-side logic or formatted for a culture.
 */
using Evsano.API.SurveyEngine;
using System.Globalization;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
    public interface ISkipLogicDefinition
    {
        int Id { get; }

        bool Execute(IParserRespondentProvider _respondentProvider, IParserQuotasProvider _quotaProvider);

        CompiledClientSideLogic ConvertToClientSide();

        string ToString(CultureInfo cultureInfo);

    }
}
