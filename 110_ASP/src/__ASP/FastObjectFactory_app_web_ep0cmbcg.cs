/*
 * Holds private static methods that each build one panelist editor-template page and return it as
 * a plain object, so callers must cast the result.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_ep0cmbcg
    {
        /// <summary>
        /// A private constructor with no static method needing an instance means the class is never
        /// instantiated.
        /// </summary>
        private FastObjectFactory_app_web_ep0cmbcg()
        {
        }

        private static object Create_ASP__Page_Areas_Panel_Views_Panelists_EditorTemplates_PanelistAttributeModel_cshtml()
        {
            return new ASP._Page_Areas_Panel_Views_Panelists_EditorTemplates_PanelistAttributeModel_cshtml();
        }

        private static object Create_ASP__Page_Areas_Panel_Views_Panelists_EditorTemplates_SurveyAssignmentFilterCondition_cshtml()
        {
            return new ASP._Page_Areas_Panel_Views_Panelists_EditorTemplates_SurveyAssignmentFilterCondition_cshtml();
        }

        /// <summary>
        /// Builds the page that renders AttributeDefinitionItemModel items as hidden fields.
        /// </summary>
        private static object Create_ASP__Page_Areas_Panel_Views_Panelists_EditorTemplates_AttributeDefinitionItemModel_cshtml()
        {
            return new ASP._Page_Areas_Panel_Views_Panelists_EditorTemplates_AttributeDefinitionItemModel_cshtml();
        }
    }
}
