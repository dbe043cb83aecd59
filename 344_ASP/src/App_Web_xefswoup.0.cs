namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_xefswoup class.
    ///
    ///This class provides methods to create a new instance of a given type without using reflection. 
    ///It was generated automatically by a tool. Please do not change or remove any part of this file unless you know 
    ///what you are doing. Modifications to this file may cause incorrect behavior and will be lost if
    ///the code is regenerated.
    ///</summary>
    internal class FastObjectFactory_app_web_xefswoup {
        /// <summary>
        /// Private so the type is never instantiated; pages are only created through the static
        /// methods below.
        /// </summary>
        private FastObjectFactory_app_web_xefswoup() {
        }
        /// <summary>
        /// Each factory method constructs its page directly with new, so creating a page costs no
        /// reflection lookup.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views_Shared_TaskHistory_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_TaskHistory_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_MediaSelector_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_MediaSelector_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_UserProfile_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_UserProfile_cshtml();
        }
        /// <summary>
        /// The leading underscore in the page name is kept as is; this entry must match the
        /// generated page type exactly or it will not compile.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views_Shared__MediaUpload_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared__MediaUpload_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared__Layout_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared__Layout_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_EditCategory_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_EditCategory_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared_Error_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_Error_cshtml();
        }
        private static object Create_ASP__Page_Areas_Home_Views_Shared__LoginLayout_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared__LoginLayout_cshtml();
        }
    }
}

#pragma warning disable 1591

namespace ASP
{
    #line hidden
    
    /// <summary>
    /// _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml
    /// </summary>
    public class _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Models.ScheduleDefinitionModel>
    {
        public _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

		#line hidden

#line 2 "..\..\Areas\Home\Views\Shared\ScheduleEditor.cshtml"
/// <summary>
/// Emits the lightbox style bundle into the page's styles section, surrounded by line breaks and
/// indented four spaces.
/// </summary>
private void WriteStylesSection()
{
            this.WriteLiteral("\r\n");
            // Styles.Render writes either one bundled link or one link per file, depending on
            // whether optimization is enabled.
            this.WriteLiteral("    "); this.Write(System.Web.Optimization.Styles.Render("~/Content/Style/Fancybox/css"));
            this.WriteLiteral("\r\n");
}

#line default
#line hidden

		#line hidden

#line 1 "..\..\Areas\Home\Views\Shared\ScheduleEditor.cshtml"
/// <summary>
/// Emits the scheduling script bundle into the scripts section; the layout decides where in the
/// page that section is placed.
/// </summary>
private void WriteScriptsSection()
{
            this.WriteLiteral("\r\n");
            // Scripts.Render outputs script tags for every file in the "~/bundles/schedule"
            // bundle, which must be registered under that exact virtual path.
            this.WriteLiteral("    "); this.Write(System.Web.Optimization.Scripts.Render("~/bundles/schedule"));
            this.WriteLiteral("\r\n");
}

#line default
#line hidden
    }
}

#pragma warning restore 1591
