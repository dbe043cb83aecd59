#pragma warning disable 1591

namespace ASP {
    #line 1 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Helpers;
    
    #line 4 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    
    #line 5 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    #line 6 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 7 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using System.Web.WebPages.Html;
    
    #line default
    #line hidden
    
    #line 8 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using Telerik.Web.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 9 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using A4Survey.Extentions;
    
    #line default
    #line hidden
    
    #line 10 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using A4Survey.Code;
    
    #line default
    #line hidden
    
    #line 11 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using A4Survey.Pages;
    
    #line default
    #line hidden
    
    #line 12 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
    using A4Survey.Areas.Panel.Models;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/Panelists/EditorTemplates/AttributeDefinitionItemModel.cshtml")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Panel_Views_Panelists_EditorTemplates_AttributeDefinitionItemModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.Models.AttributeDefinitionItemModel> {
        #line hidden
        
        public _Page_Areas_Panel_Views_Panelists_EditorTemplates_AttributeDefinitionItemModel_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

            
            #line 7 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 8 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.AttributeDefinitionId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 9 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.Position));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 10 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.Label));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 11 "c:\Desktop_files\OBTALIX_-_JALROTRA_BACKUP_10_10_2025\Fusion_Broker_Updated\A4Survey\Areas\Panel\Views\Panelists\EditorTemplates\AttributeDefinitionItemModel.cshtml"
Write(Html.HiddenFor(x => x.Value));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
