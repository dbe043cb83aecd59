/*
 * Rendering engine that resolves the manager for a question type and returns that manager's
 * standard control. GetSurveyControl with a data provider also initializes the control with the
 * manager's data provider built from the given one, and Render renders that initialized control.
 * The overload that takes only a question type returns an uninitialized control.
 */
using System.Web;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using MelviVio.Web.Controls.Manager;

namespace Torrira.SurveyEngine.Web.Rendering
{
    public class SimulationRenderingEngine : IRenderingEngine
    {
        public string Render(Evsano.API.IControlDataProvider provider)
        {
            return (GetSurveyControl(provider)).Render();        
        }

        public ISurveyControl GetSurveyControl(Evsano.API.IControlDataProvider provider)
        {
            var manager = QuestionTypeManagerFactory.Instance.GetManager(provider.GetQuestionType());
            var control = manager.GetStandardControl();
            control.Initialize(manager.GetDataProvider(provider));
            return control;
        }

        public ISurveyControl GetSurveyControl(IQuestionType questionType)
        {
            return QuestionTypeManagerFactory.Instance.GetManager(questionType).GetStandardControl();
        }
    }
}
