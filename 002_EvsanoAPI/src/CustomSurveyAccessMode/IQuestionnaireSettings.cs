/*
 * Settings an access mode can override; AllowSaveAndContinue is nullable, so it may be left unset.
 */
using Evsano.API.Settings;

namespace Evsano.API.CustomSurveyAccessMode
{
    public interface IQuestionnaireSettings
    {
        AllowSaveNContinueOptions? AllowSaveAndContinue { get; }

        bool DisableSaveAndContinue { get; }

    }
}
