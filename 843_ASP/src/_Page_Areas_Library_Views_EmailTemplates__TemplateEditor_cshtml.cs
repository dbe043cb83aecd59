namespace ASP
{
    #line 1 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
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
    
    #line 2 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
    using A4Survey.Areas.Library.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/EmailTemplates/_TemplateEditor.cshtml")]
    public class _Page_Areas_Library_Views_EmailTemplates__TemplateEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Library.Models.EmailTemplateEditorModel>
    {
        public _Page_Areas_Library_Views_EmailTemplates__TemplateEditor_cshtml()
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
            
            #line 1 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
  
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

    
    #line default
    #line hidden
            this.WriteLiteral("\r\n\r\n");
            this.DefineSection("scripts", new System.Web.WebPages.SectionWriter(() => {
                this.WriteLiteral("\r\n");
                this.WriteLiteral("    ");
                
                #line 10 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
Write(Scripts.Render("~/bundles/library/emailTemplates/editor"));
                
                #line default
                #line hidden
                this.WriteLiteral("\r\n\r\n    <script>\r\n        var emailTemplateId = ");
                
                #line 13 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                        Write(Model.TemplateId);
                
                #line default
                #line hidden
                this.WriteLiteral(";\r\n\r\n        var resources = {\r\n            \"NameRequired\": \"");
                
                #line 16 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                        Write(Resources.ErrorMessages.NameRequired);
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"SubjectRequired\": \"");
                
                #line 17 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                            Write(Resources.ErrorMessages.SubjectRequired);
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"RequiredField\": \"");
                
                #line 18 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                         Write(Resources.ErrorMessages.RequiredField);
                
                #line default
                #line hidden
                this.WriteLiteral("\"\r\n        }\r\n\r\n        var confirmDeleteCategoriesResources = {\r\n            " +
                        "\"Title\": \"");
                
                #line 22 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                    Write(Resources.Titles.DeleteItems);
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"Message\": \"");
                
                #line 23 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                     Write(Resources.BlockTexts.DeleteItems);
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
                
                #line 24 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                          Write(Resources.Labels.Delete);
                
                #line default
                #line hidden
                this.WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
                
                #line 25 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                        Write(Resources.InlineTexts.DeleteItemsConfirmation);
                
                #line default
                #line hidden
                this.WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
            }
            ));
            this.WriteLiteral("\r\n");
            this.DefineSection("styles", new System.Web.WebPages.SectionWriter(() => {
                this.WriteLiteral("\r\n");
                this.WriteLiteral("    ");
                
                #line 30 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));
                
                #line default
                #line hidden
                this.WriteLiteral("\r\n");
                this.WriteLiteral("    ");
                
                #line 31 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
Write(Styles.Render("~/Content/Style/Library/css"));
                
                #line default
                #line hidden
                this.WriteLiteral("\r\n");
            }
            ));
            this.WriteLiteral("\r\n<div");
            this.WriteLiteral(" class=\"email-template-editor modernEditor compact\"");
            this.WriteLiteral(">\r\n    <div");
            this.WriteLiteral(" class=\"header v-header fixed\"");
            this.WriteLiteral(">\r\n");
            
            #line 36 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
         if (Model.TemplateId != 0)
        {

    
    #line default
    #line hidden
            this.WriteLiteral("            <div");
            this.WriteLiteral(" class=\"title\"");
            this.WriteLiteral(">");
            
            #line 38 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                                          Write(string.Format(Resources.Titles.EditingEmailTemplate, Model.TemplateName));
            
            #line default
            #line hidden
            this.WriteLiteral("</div>\r\n");
            
            #line 39 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
        }
        else
        {

    
    #line default
    #line hidden
            this.WriteLiteral("            <div");
            this.WriteLiteral(" class=\"title\"");
            this.WriteLiteral(">");
            
            #line 42 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                                          Write(Resources.Titles.AddEmailTemplate);
            
            #line default
            #line hidden
            this.WriteLiteral("</div>\r\n");
            
            #line 43 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
        }
    
    #line default
    #line hidden
            this.WriteLiteral("    </div>\r\n    <div");
            this.WriteLiteral(" class=\"content\"");
            this.WriteLiteral(">\r\n");
            this.WriteLiteral("        ");
            
            #line 45 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
   Write(Html.SectionTextBoxFor(x => x.TemplateName, Resources.Labels.Name, new { @class = "v-name v-requiredField input-name" }));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
            this.WriteLiteral("        ");
            
            #line 47 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
   Write(Html.SectionTextBoxFor(x => x.TemplateSubject, Resources.Labels.Subject, new { @class = "v-subject v-requiredField" }));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n        <div");
            this.WriteLiteral(" class=\"email-content-type clearfix\"");
            this.WriteLiteral(">\r\n            <div");
            this.WriteLiteral(" class=\"tabs primary h-emailContentTypeSelector\"");
            this.WriteLiteral(">\r\n                <ul>\r\n                    <li");
            this.WriteLiteral(" class=\"selected\"");
            this.WriteLiteral(" data-editor=\"html\"");
            this.WriteLiteral(">");
            
            #line 51 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                                                    Write(Resources.Labels.HTMLContent);
            
            #line default
            #line hidden
            this.WriteLiteral("</li>\r\n                    <li");
            this.WriteLiteral(" data-editor=\"text\"");
            this.WriteLiteral(">");
            
            #line 52 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                                           Write(Resources.Labels.TextContent);
            
            #line default
            #line hidden
            this.WriteLiteral("</li>\r\n                </ul>\r\n            </div>\r\n            <div");
            this.WriteLiteral(" class=\"v-contentContainer\"");
            this.WriteLiteral(" data-editor=\"html\"");
            this.WriteLiteral(">\r\n                <div");
            this.WriteLiteral(" class=\"content-container design-content-container v-contentContainer\"");
            this.WriteLiteral(">\r\n");
            this.WriteLiteral("                    ");
            
            #line 56 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
               Write(Html.TextAreaFor(x => x.TemplateHTMLBody));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div");
            this.WriteLiteral(" class=\"content-container v-contentContainer\"");
            this.WriteLiteral(" data-editor=\"text\"");
            this.WriteLiteral(" style=\"display: none;\"");
            this.WriteLiteral(">\r\n");
            this.WriteLiteral("                ");
            
            #line 59 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
           Write(Html.TextAreaFor(x => x.TemplateTextBody));
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n");
            
            #line 63 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
         if (Model.TemplateId != 0)
        {
        
    
    #line default
    #line hidden
            
            #line 65 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
   Write(Html.RevisionSection(Model.CreatedBy, Model.CreatedOn, Model.LastModifiedBy, Model.LastModifiedOn));
            
            #line default
            #line hidden
            
            #line 66 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
        }
    
    #line default
    #line hidden
            this.WriteLiteral("    </div>\r\n    <div");
            this.WriteLiteral(" class=\"footer fixed v-footer\"");
            this.WriteLiteral(">\r\n        <input");
            this.WriteLiteral(" type=\"submit\"");
            this.WriteLiteral(" id=\"submit\"");
            this.WriteLiteral(" class=\"button primary h-saveButton button-save\"");
            this.WriteAttribute("value", Tuple.Create(" value=\"", 2825), Tuple.Create("\"", 2855)
            
            #line 68 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
, Tuple.Create(Tuple.Create("", 2833), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save, 2833), false)
            
            #line default
            #line hidden
            );
            this.WriteLiteral(" />\r\n        <span");
            this.WriteLiteral(" class=\"link-button h-cancelButton button-cancel\"");
            this.WriteLiteral(" onclick=\"return modalDialog.close()\"");
            this.WriteLiteral(">");
            
            #line 69 "..\..\Areas\Library\Views\EmailTemplates\_TemplateEditor.cshtml"
                                                                                            Write(Resources.Labels.Cancel);
            
            #line default
            #line hidden
            this.WriteLiteral("</span>\r\n    </div>\r\n</div>");
        }
    }
}
