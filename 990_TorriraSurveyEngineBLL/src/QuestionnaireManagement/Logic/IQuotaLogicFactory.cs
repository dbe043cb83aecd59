/*
 * Builds QuotaLogic for a question from that question's list of QuestionAction items.
 */
using Evsano.API.Entities;
using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
    public interface IQuotaLogicFactory
    {
        QuotaLogic Extract(IQuestion question, IEnumerable<QuestionAction> questionActions);
    }
}
