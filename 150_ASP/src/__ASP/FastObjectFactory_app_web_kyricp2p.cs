/*
 * Creates the editor-structure view pages by direct construction. Each private static Create
 * method builds exactly one page class with `new` and returns it typed as object. The class has no
 * fields and cannot be instantiated from outside, so it only groups these methods. Every call
 * yields a fresh page. This matters because each page carries per-request state, such as its
 * Model, Context and output writer, which must not be shared between renders.
 */
namespace __ASP {
    /// <summary>
    /// Internal, so only code in the same assembly can name this class; all of its members are
    /// private and static.
    /// </summary>
    internal class FastObjectFactory_app_web_kyricp2p {

        /// <summary>
        /// Private, empty constructor: no instance can be created from outside the class, and none
        /// is needed because every method is static.
        /// </summary>
        private FastObjectFactory_app_web_kyricp2p() {
        }

        #pragma warning disable 1591
        /// <summary>
        /// Returns the timer page as object; a caller must cast it to the page type or to
        /// WebViewPage before using it.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__TimerEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__TimerEditor_cshtml();
        }

        /// <summary>
        /// Like every Create method here, this one is independent of the others; their order in the
        /// class carries no meaning for the shown code.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ImageAreaEvaluatorEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ImageAreaEvaluatorEditor_cshtml();
        }

        /// <summary>
        /// New image-area page on each call; nothing is cached or reused between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ImageAreaEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ImageAreaEditor_cshtml();
        }

        /// <summary>
        /// Returns a new date page, whose Execute writes the type row and the display-options row.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DateEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DateEditor_cshtml();
        }

        /// <summary>
        /// Returns a new file-upload page, whose Execute writes nothing.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__FileUploadEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__FileUploadEditor_cshtml();
        }

        /// <summary>
        /// Returns a new choice page, which shows the MinMaxSettings limits.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ChoiceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ChoiceEditor_cshtml();
        }

        /// <summary>
        /// Returns a new respondent-metadata page, whose Execute writes nothing.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__RespondentMetaDataEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__RespondentMetaDataEditor_cshtml();
        }

        /// <summary>
        /// Returns a new card-sort page; its rendering reads MinMaxSettings from the model it is
        /// given.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__CardSortEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__CardSortEditor_cshtml();
        }

        /// <summary>
        /// Returns a new carrousel page; a new instance per call keeps one render's model away from
        /// another.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__CarrouselEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__CarrouselEditor_cshtml();
        }

        /// <summary>
        /// Returns a new numeric page, which shows the minimum, maximum and decimals rows.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__NumericEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__NumericEditor_cshtml();
        }

        /// <summary>
        /// Returns a new text page, which shows the single length-limit row.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__TextEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__TextEditor_cshtml();
        }

        /// <summary>
        /// Returns a new lookup-table page, which shows the table-name row and the two limit rows.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__LookupTableEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__LookupTableEditor_cshtml();
        }

        /// <summary>
        /// Returns a new description page, whose Execute writes nothing.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DescriptionEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DescriptionEditor_cshtml();
        }

        /// <summary>
        /// Returns a new grid page, whose Execute writes nothing.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__GridEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__GridEditor_cshtml();
        }

        /// <summary>
        /// Returns a new custom page, whose Execute writes nothing.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__CustomEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__CustomEditor_cshtml();
        }

        /// <summary>
        /// Returns a new system-choice page, whose Execute writes nothing.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__SystemChoiceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__SystemChoiceEditor_cshtml();
        }

        /// <summary>
        /// Returns a new slider page, which shows the type row and the two label rows.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__SliderEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__SliderEditor_cshtml();
        }

        /// <summary>
        /// Returns a new drill-down page, which shows the single display-order row.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DrillDownEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DrillDownEditor_cshtml();
        }

        /// <summary>
        /// Returns a new ranking page. Each of the nineteen page classes here has exactly one
        /// Create method.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_EditorsStructure__RankingEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_EditorsStructure__RankingEditor_cshtml();
        }
    }
}
#pragma warning restore 1591
