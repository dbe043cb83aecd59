/*
 * Gives each listed advance-editor view page a parameterless static method that builds a new
 * instance and returns it as object. All the methods share that one shape, so any of them can
 * stand behind the same Func<object> delegate, and the caller creates pages by a direct
 * constructor call. The class keeps no state; each call returns a separate instance.
 */
namespace __ASP {
    using System.Web;
    
    
    // Factory class for creating objects without using reflection.
    internal class FastObjectFactory_app_web_1bhy4pnx {
        
        /// <summary>
        /// The private constructor means no instance can be made from outside the class, so only
        /// the static methods are used.
        /// </summary>
        private FastObjectFactory_app_web_1bhy4pnx() {
        }

        /// <summary>
        /// Every creator follows this pattern: a direct new of one page type, returned as object,
        /// so the caller must cast it back to the page type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__LookupTableAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__LookupTableAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CarrouselAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CarrouselAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__NumericAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__NumericAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__FileUploadAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__FileUploadAdvanceEditor_cshtml();
        }

        /// <summary>
        /// Creates the custom-question editor page, whose Execute writes only the error-message
        /// field.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CustomAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CustomAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ImageAreaSelectorAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ImageAreaSelectorAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__HeatMapAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__HeatMapAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DateAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DateAdvanceEditor_cshtml();
        }

        /// <summary>
        /// Creates the choice-question editor page, whose output depends on the model flags it
        /// reads.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ChoiceAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ChoiceAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DescriptionAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DescriptionAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TimerAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TimerAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__AutoCompleteAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__AutoCompleteAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__RankingAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__RankingAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TextAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TextAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__GridAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__GridAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__StarRatingAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__StarRatingAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__SliderAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__SliderAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DrillDownAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DrillDownAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__SignatureAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__SignatureAdvanceEditor_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TextHighlighterAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TextHighlighterAdvanceEditor_cshtml();
        }

        /// <summary>
        /// A new editor page needs its own creator like the ones above, since each method is bound
        /// to exactly one type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CardSortAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CardSortAdvanceEditor_cshtml();
        }
    }
}
