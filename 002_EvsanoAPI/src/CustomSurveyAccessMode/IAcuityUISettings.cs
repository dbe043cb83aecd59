/*
 * Lets a custom access mode supply its label, its CSS classes, a SAML support flag and overrides
 * for questionnaire settings.
 */
using Evsano.API.CustomSurveyAccessMode;

namespace Evsano.API.CustomSurveyAccessMode
{
    public interface IAcuityUISettings
    {
        string GetAccessModeLabel();

        string GetCustomAccessModeCssClasses();

        bool SupportSAML { get; }
       
        IQuestionnaireSettings GetSettingsOverrides();
       
    }
}
