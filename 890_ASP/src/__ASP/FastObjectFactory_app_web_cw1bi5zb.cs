/*
 * Holds a private static method that creates the StatisticsInterviewerCustomColumnDTO
 * editor-template page; the private constructor stops instances of the holder being created.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_cw1bi5zb {
        private FastObjectFactory_app_web_cw1bi5zb() {
        }
        private static object Create_ASP__Page_Areas_Project_Views_Home_EditorTemplates_StatisticsInterviewerCustomColumnDTO_cshtml() {
            return new ASP._Page_Areas_Project_Views_Home_EditorTemplates_StatisticsInterviewerCustomColumnDTO_cshtml();
        }
    }
}
