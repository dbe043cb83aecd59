/*
 * Renders the hybrid grid question translator as general settings, settings filtered by the
 * model's excluded list, grid rows and grid columns. It has no choices section.
 */
using A4Survey.Areas.Survey.Translate.Models;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Translate_Editors__HybridGridQuestionTranslatorEditor_cshtml : WebViewPage<HybridGridQuestionTranslatorEditorModel>
    {
        /// <summary>
        /// The row and column partials receive models already held on the editor model. The first
        /// two partials get models built here from the question and shared translate model.
        /// </summary>
        public override void Execute()
        {
            // General Settings
            Html.RenderPartial("Editors/Translators/_GeneralSettingsTranslator", new GeneralSettingsTranslator(Model.Question, Model.BaseTranslateModel));

            // Settings
            Html.RenderPartial("Editors/Translators/_SettingsTranslator", new SettingsTranslatorModel(Model.Question, Model.BaseTranslateModel, Model.ExcludedSettings));

            // Grid Rows Translations
            Html.RenderPartial("Editors/Translators/_GridRowsTranslator", Model.GridRowsTranslatorModel);

            // Grid Columns Translations
            Html.RenderPartial("Editors/Translators/_GridColumnsTranslator", Model.GridColumnsTranslatorModel);
        }
    }
}
