/*
 * Builds Questionnaire control pages on demand. Each static method takes no arguments, creates one
 * page class with new and returns it typed as object, so a caller must cast it before reaching
 * page members such as Execute. No method keeps a reference to what it creates, and the factory
 * holds no fields. Each call therefore yields a separate page that carries its own model and view
 * data from one rendering. The private constructor leaves the static members as the only way in.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano;
    
    /// <summary>
    /// All members are private and static, and the class declares no fields, so its methods share
    /// nothing among themselves or across calls.
    /// </summary>
    internal class FastObjectFactory_app_web_emj2owwl {
        /// <summary>
        /// Private and empty, so no code outside this class can create an instance; nothing here
        /// needs one.
        /// </summary>
        private FastObjectFactory_app_web_emj2owwl() {
        }
        /// <summary>
        /// Returns a new RandomizationOptions page on every call. Nothing is cached, so two calls
        /// give two distinct objects.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__RandomizationOptions_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__RandomizationOptions_cshtml();
        }
        /// <summary>
        /// Same shape as the method above, for ContinuousVariableEditor. The new expression
        /// compiles only because that page class has an accessible parameterless constructor.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__ContinuousVariableEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__ContinuousVariableEditor_cshtml();
        }
        /// <summary>
        /// Builds CommonOptions; the result is only widened to object, and its real type stays the
        /// page class.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__CommonOptions_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__CommonOptions_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__EliminateIf_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__EliminateIf_cshtml();
        }
        /// <summary>
        /// Builds ChoiceListContainer, a separate class from ChoiceListContent and
        /// ChoiceListEditor, which have their own methods.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContainer_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContainer_cshtml();
        }
        /// <summary>
        /// Builds QuestionsRandomizationEditor. QuestionRandomizationItem has its own method
        /// further down and is created independently.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__QuestionsRandomizationEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__QuestionsRandomizationEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__MinMaxValueSelector_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__MinMaxValueSelector_cshtml();
        }
        /// <summary>
        /// Builds the page that loops over Model.Choices and writes one Controls/_ChoiceListRow
        /// partial per choice. That row view's page class also has a factory method below.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContent_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContent_cshtml();
        }
        /// <summary>
        /// Builds DimensionSelector as a fresh instance, with no model yet; one is attached before
        /// Execute runs.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__DimensionSelector_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__DimensionSelector_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__OpenEndSettingsEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__OpenEndSettingsEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__WidthSizeSelector_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__WidthSizeSelector_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__QuestionMinMaxSettings_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__QuestionMinMaxSettings_cshtml();
        }
        /// <summary>
        /// Builds the row page named by ChoiceListContent in its Html.Partial call. Each
        /// ChoiceListRowModel it receives carries a position counted from 1.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListRow_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListRow_cshtml();
        }
        /// <summary>
        /// Builds CommonActions. CommonActionsRevision is a different class with its own method, so
        /// neither call ever returns the other page.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__CommonActions_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__CommonActions_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListAnswerTypeSection_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListAnswerTypeSection_cshtml();
        }
        /// <summary>
        /// Builds ChoiceListEditor. LargeChoiceListEditor and SystemChoiceListEditor are distinct
        /// classes created by their own methods.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__QuestionRandomizationItem_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__QuestionRandomizationItem_cshtml();
        }
        /// <summary>
        /// Builds SliderStyleEditor, the first of three slider style pages; SliderStyleSelector and
        /// SliderStylePreview follow separately.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__SliderStyleEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__SliderStyleEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__LargeChoiceListEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__LargeChoiceListEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__DisableDateControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__DisableDateControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__AdvanceSection_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__AdvanceSection_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__DisplayOptions_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__DisplayOptions_cshtml();
        }
        /// <summary>
        /// Builds SliderStyleSelector as its own new object, unrelated to any editor instance
        /// created earlier.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__SliderStyleSelector_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__SliderStyleSelector_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__CarrouselNavigation_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__CarrouselNavigation_cshtml();
        }
        /// <summary>
        /// Builds SliderStylePreview. Like every method here, it takes no input, so nothing from a
        /// previous call can reach the new page.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__SliderStylePreview_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__SliderStylePreview_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__ResetOptions_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__ResetOptions_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__SentimentAnalysis_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__SentimentAnalysis_cshtml();
        }
        /// <summary>
        /// Builds CommonActionsRevision, separate from the CommonActions page created above.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__CommonActionsRevision_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__CommonActionsRevision_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__VariableTypeOptions_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__VariableTypeOptions_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__UseSameAsPanel_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__UseSameAsPanel_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__RevisionSection_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__RevisionSection_cshtml();
        }
        /// <summary>
        /// Builds NpsFeedbackQuestion and hands it back as object; callers cast to reach its
        /// members.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__NpsFeedbackQuestion_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__NpsFeedbackQuestion_cshtml();
        }
        /// <summary>
        /// Builds SystemChoiceListEditor, a class distinct from ChoiceListEditor and
        /// LargeChoiceListEditor.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__SystemChoiceListEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__SystemChoiceListEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__SizeSelector_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__SizeSelector_cshtml();
        }
        /// <summary>
        /// Builds QuestionBasic. The order of these methods has no effect, since each is
        /// independent and none calls another.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_Controls__QuestionBasic_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_Controls__QuestionBasic_cshtml();
        }
    }
}
