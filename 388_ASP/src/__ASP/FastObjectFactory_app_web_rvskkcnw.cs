/*
 * Holds one private static method per view page, each building a new instance of that page and
 * returning it typed as object. Every method takes no arguments and does nothing else, so each
 * call yields a separate page object. The private constructor keeps the class from being
 * instantiated, leaving the static methods as its only members in use.
 */
using System.Web.WebPages;

namespace __ASP
{
    internal class FastObjectFactory_app_web_rvskkcnw
    {
        /// <summary>
        /// With every other member static, this private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private FastObjectFactory_app_web_rvskkcnw()
        {
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__PrintResponsesButtonControl_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__PrintResponsesButtonControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__ProgressBarControl_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__ProgressBarControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__SeparatorControl_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__SeparatorControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__ShortcutsControl_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__ShortcutsControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__NavigationBarControl_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__NavigationBarControl_cshtml();
        }
        /// <summary>
        /// Builds the language selector page from the other file. Its constructor is empty, so the
        /// returned page does nothing until Execute runs.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__LanguageSelectorControl_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__LanguageSelectorControl_cshtml();
        }
    }
}
