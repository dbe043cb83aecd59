/*
 * Picks a survey control for a question type by asking the type's manager for either its mobile or
 * its standard control. The provider overload reads two settings from the provider, lets the
 * helper choose, then initializes the control with the manager's own data provider. The
 * question-type overload uses the helper's defaults (mobile on, desktop mobile off) and returns
 * the control without initializing it.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using MelviVio.Web.Controls.Manager;

namespace Torrira.SurveyEngine.Web.Rendering
{
    public class Engine : IRenderingEngine
    {
        #region Interface

        public ISurveyControl GetSurveyControl(IControlDataProvider provider)
        {
            bool enableMobileRendering = provider.GetSetting<bool>("EnableMobileRendering");
            bool useMobileRenderingForDesktop = provider.GetSetting<bool>("UseMobileRenderingForDesktop");

            IQuestionTypeManager manager = QuestionTypeManagerFactory.Instance.GetManager(provider.GetQuestionType());
            ISurveyControl control = GetSurveyControl(manager, enableMobileRendering, useMobileRenderingForDesktop);
            control.Initialize(manager.GetDataProvider(provider));

            return control;
        }

        public ISurveyControl GetSurveyControl(IQuestionType questionType)
        {
            IQuestionTypeManager manager = QuestionTypeManagerFactory.Instance.GetManager(questionType);
            // The control comes back uninitialized, so callers must call Initialize before
            // rendering it.
            ISurveyControl control = GetSurveyControl(manager);

            return control;
        }

        #endregion

        #region Helpers

        private ISurveyControl GetSurveyControl(IQuestionTypeManager manager, bool enableMobileRendering = true, bool useMobileRenderingForDesktop = false)
        {
            ISurveyControl control;
            // Mobile wins when mobile rendering is on and either desktop mobile is forced or the
            // interview supports mobile and the question is not a grid that lacks mobile grid
            // support. Example: enable=true, forDesktop=false, IsMobileSupported=true, grid
            // manager with grid support off gives the standard control.
            if (enableMobileRendering && (useMobileRenderingForDesktop ||
                (MobileSurveyPageInterview.IsMobileSupported && !(
                    manager is GridQuestionManager && !MobileSurveyPageInterview.IsMobileGridRenderingSupported)
                    )))
            {
                control = manager.GetMobileControl();
            }
            else
            {
                control = manager.GetStandardControl();
            }

            return control;
        }

        #endregion
    }
}
