/*
 * Rendering data provider for one question. It is built from the project, session, logic provider
 * and current page of RespondentContext.Current at construction time, so that context must already
 * hold a project and a session.
 */
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API;
using Evsano.API.Entities;

namespace Torrira.SurveySimulator
{
    public class SimulationQuestionDataProvider : RenderingDataProvider
    {
        public SimulationQuestionDataProvider(IQuestion question,string language)
            : base(RespondentContext.Current.Project, RespondentContext.Current.Session, RespondentContext.Current.Project.LogicProvider, RespondentContext.Current.CurrentPage, question, null, null, language)
        { }


    }
}
