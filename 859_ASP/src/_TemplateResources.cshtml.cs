#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.API;
    using Evsano.Resources;
    
    #line 5 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
    using A4Survey.Controllers;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/_TemplateResources.cshtml")]
    public class _Page_Areas_Home_Views_Shared_ThemeEditor__TemplateResources_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        #line hidden
        public _Page_Areas_Home_Views_Shared_ThemeEditor__TemplateResources_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    if (typeof (themeEditor) !== \'undefined\')\r\n    {\r\n        themeEditor.sele" +
"ctRowTitle = \"");

            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                   Write(Resources.Labels.SelectRow);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\r\n        themeEditor.resources = {\r\n            \"Back\": \"");

            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                Write(Resources.Labels.Back);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Next\": \"");

            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                Write(Resources.Labels.Next);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Quit\": \"");

            
            #line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                Write(Resources.Labels.Quit);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Submit\": \"");

            
            #line 15 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                Write(Resources.Labels.Submit);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Ok\": \"");

            
            #line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
              Write(Resources.Labels.Ok);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Cancel\": \"");

            
            #line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Yes\": \"");

            
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                Write(Resources.Labels.Yes);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"No\": \"");

            
            #line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
               Write(Resources.Labels.No);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Save\": \"");

            
            #line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                Write(Resources.Labels.Save);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"TemplateTitle\": \"");

            
            #line 21 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                          Write(Resources.Labels.TemplateTitle);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SavedChangeSuccess\": \"");

            
            #line 22 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                              Write(Resources.InlineTexts.SavedChangeSuccess);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SavedTemplate\": \"");

            
            #line 23 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                          Write(Resources.InlineTexts.SavedTemplate);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"OverwriteTemplate\": \"");

            
            #line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                             Write(Resources.ErrorMessages.OverwriteTemplate);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NameIsRequired\": \"");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                            Write(Resources.ErrorMessages.NameRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CategoryIsRequired\": \"");

            
            #line 26 "..\..\Areas\Home\Views\Shared\ThemeEditor\_TemplateResources.cshtml"
                                Write(Resources.ErrorMessages.CategoryRequired);

            
            #line default
            #line hidden
WriteLiteral("\"            \r\n        };\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
