#pragma warning disable 1591

namespace __ASP {
    using ASP;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_45c5s1se class.
    ///</summary>
    ///<remarks>
    ///This class provides methods to create instance of the following types, which derive from System.Web.WebPages.WebPage class:
    ///- ASP.areas_admin_views_notification_editortemplates_clientsettingviewmodel_cshtml
    ///</remarks>
    internal class FastObjectFactory_app_web_45c5s1se {
        
        /// <summary>
        /// The private constructor means the class is used only through its static member.
        /// </summary>
        private FastObjectFactory_app_web_45c5s1se() {
        }
        
        /// <summary>
        ///Function to create an instance of ASP.areas_admin_views_notification_editortemplates_clientsettingviewmodel_cshtml
        ///</summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            // Every call returns a new page object, so no instance is shared between callers.
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}

#pragma warning restore 1591
