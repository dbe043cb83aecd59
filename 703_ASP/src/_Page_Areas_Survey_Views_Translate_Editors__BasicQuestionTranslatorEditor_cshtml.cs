/*
 * Renders the translation editor for a basic question as four partial views in a fixed order:
 * general settings, settings, choices and variables. Each partial's model is built here from the
 * same question and shared translate model.
 */
using A4Survey.Areas.Survey.Translate.Models;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Translate_Editors__BasicQuestionTranslatorEditor_cshtml : WebViewPage<BasicQuestionTranslatorEditorModel>
    {
        public override void Execute()
        {
            // Lookup-table labels stay translatable only when UseS2 is set and
            // EnableLookUpTableUpgrades equals true. In every other case these four setting names
            // are handed to the settings partial as excluded settings.
            var excludedSettings = Model.BaseTranslateModel.UseS2 && Model.BaseTranslateModel.EnableLookUpTableUpgrades == true ?  new string[0] : new string[] {"LookupTableAll", "LookupTableSelected", "LookupTableUnselected", "LookupTableAddChoiceButtonLabel" };

            // General Settings
            Html.RenderPartial("Editors/Translators/_GeneralSettingsTranslator", new GeneralSettingsTranslator(Model.Question, Model.BaseTranslateModel));

            // Settings
            Html.RenderPartial("Editors/Translators/_SettingsTranslator", new SettingsTranslatorModel(Model.Question, Model.BaseTranslateModel, excludedSettings));

            // Choices Translations
            Html.RenderPartial("Editors/Translators/_ChoicesTranslator", new ChoicesTranslatorModel(Model.Question, Model.BaseTranslateModel));

            // Variables Translations
            Html.RenderPartial("Editors/Translators/_VariablesTranslator", new VariablesTranslatorModel(Model.Question, Model.BaseTranslateModel));
        }
    }
}
