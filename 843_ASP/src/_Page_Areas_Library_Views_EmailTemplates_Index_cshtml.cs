namespace ASP
{
    #line 1 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using A4Survey.Models;
    using A4Survey.Helpers;
    
    #line 2 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
    using A4Survey.Areas.Library.Models;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/EmailTemplates/Index.cshtml")]
    public class _Page_Areas_Library_Views_EmailTemplates_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Library.Models.EmailTemplateModel>
    {
        public _Page_Areas_Library_Views_EmailTemplates_Index_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            this.DefineSection("scripts", new System.Web.WebPages.SectionWriter(() => {
                this.WriteLiteral("\r\n");
                this.WriteLiteral("    ");
                
                #line 8 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
Write(Scripts.Render("~/bundles/library/emailTemplates"));
                
                #line default
                #line hidden
                this.WriteLiteral("\r\n\r\n    <script");
                this.WriteLiteral(" type=\"text/javascript\"");
                this.WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");
                
                #line 12 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
               Write(Html.Raw(Resources.Labels.Id));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Name\": \"");
                
                #line 13 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Name));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Subject\": \"");
                
                #line 14 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.Subject));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"CreatedOn\": \"");
                
                #line 15 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                     Write(Html.Raw(Resources.Labels.CreatedOn));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"LastModifiedOn\": \"");
                
                #line 16 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                          Write(Html.Raw(Resources.Labels.LastModifiedOn));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Delete\": \"");
                
                #line 17 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Delete));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Rename\": \"");
                
                #line 18 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Rename));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Add\": \"");
                
                #line 19 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Add));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Manage\": \"");
                
                #line 20 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Manage));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Edit\": \"");
                
                #line 21 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Edit));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Copy\": \"");
                
                #line 22 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Copy));
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"SearchEmailTemplates\": \"");
                
                #line 23 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                               Write(Html.Raw(Resources.Labels.SearchEmailTemplates));
                
                #line default
                #line hidden
                this.WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteTemplateResources = {\r\n            " +
                        "\"Title\": \"");
                
                #line 27 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                    Write(Resources.Titles.DeleteItems);
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Message\": \"");
                
                #line 28 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                     Write(Resources.BlockTexts.DeleteItems);
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
                
                #line 29 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                          Write(Resources.Labels.Delete);
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
                
                #line 30 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                        Write(Resources.InlineTexts.DeleteItemsConfirmation);
                
                #line default
                #line hidden
                this.WriteLiteral("\"\r\n        };\r\n\r\n");
                this.WriteLiteral("        ");
                
                #line 36 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
   Write(SecurityHelper.WriteCanModify(Model.CanModify));
                
                #line default
                #line hidden
                this.WriteLiteral("\r\n    </script>\r\n");
            }
            ));
            this.WriteLiteral("\r\n<div");
            this.WriteLiteral(" id=\"main-header\"");
            this.WriteLiteral(">\r\n");
            this.WriteLiteral("    ");
            
            #line 42 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
Write(Html.Partial("_MainHeader"));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
            
            #line 44 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
     if (Model.CanModify)
    {
        
    
    #line default
    #line hidden
            this.WriteLiteral("    <div");
            this.WriteLiteral(" class=\"toolbar\"");
            this.WriteLiteral(">\r\n        <div");
            this.WriteLiteral(" class=\"button important h-newTemplate button-new\"");
            this.WriteLiteral(">");
            
            #line 47 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
                                                                                  Write(Resources.Labels.New);
            
            #line default
            #line hidden
            this.WriteLiteral("</div>\r\n    </div>\r\n");
            
            #line 49 "..\..\Areas\Library\Views\EmailTemplates\Index.cshtml"
    }
    
    #line default
    #line hidden
            this.WriteLiteral("</div>\r\n<div");
            this.WriteLiteral(" class=\"main-content\"");
            this.WriteLiteral(">\r\n    <div");
            this.WriteLiteral(" class=\"templates-table h-templatesTable\"");
            this.WriteLiteral("></div>\r\n</div>");
        }
    }
}
