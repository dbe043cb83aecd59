/*
 * Renders an edit fragment for a ProntoModuleModel. It writes, in order, two autocomplete
 * sections, two text boxes, a check box, a further text box and a line-assignment block, and the
 * partial Controls/_LineGroupsEditor fills that block's field. Values are bound through expression
 * lambdas handed to SectionHelpers. Model.Status is read here only to set one flag, and the model
 * is otherwise passed on unchanged.
 */
namespace ASP {
    using System.Transactions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebSockets;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.ComponentModel.DataAnnotations;
    using Evsano.API.MultiMode;
    using A4Survey.StateManagement;
    using A4Survey.Models;
    using A4Survey.Helpers;
    using System.Web;
    using System.Web.Mvc;
    using A4Survey.Areas.Project.Models;
    using A4Survey.Helpers;
    using Resources;
    
    public class _Page_Areas_Settings_Views_MultiMode__EditRemoteAgent_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.ProntoModuleModel> {
        #line hidden
        
        public _Page_Areas_Settings_Views_MultiMode__EditRemoteAgent_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
// Pairs the displayed ProntoName with the nullable key ProntoNo. The third argument to
// GetHtmlAttributes is true only when Status is 2 or 3; for example Status 1 gives false.
Write(SectionHelpers.SectionAutoCompleteFor<ProntoModuleModel, string, int?>(Html, x => x.ProntoName, x => x.ProntoNo, Resources.Labels.TelephonyServer, ViewHelpers.GetHtmlAttributes(Html, "h-prontoServers-autocomplete", Model.Status == 3 || Model.Status == 2, false)));

WriteLiteral("\r\n");

WriteLiteral("\r\n");

// The key here is a non-nullable int, and both flags passed to GetHtmlAttributes are fixed at
// false.
Write(SectionHelpers.SectionAutoCompleteFor<ProntoModuleModel, string, int>(Html, 
                x => x.PhoneTemplate, x => x.PhoneTemplateId, 
                Resources.Labels.PhoneTemplate, ViewHelpers.GetHtmlAttributes(Html, "h-phoneTemplate-autocomplete", false, false)));

WriteLiteral("\r\n");

WriteLiteral("\r\n");

// Binds through the nested ProntoRemoteAgentModel, so the generated field name carries that
// prefix. No extra attributes are passed.
Write(SectionHelpers.SectionTextBoxFor<ProntoModuleModel, string>(Html, x => x.ProntoRemoteAgentModel.AccessPhoneNumber, Resources.Labels.AccessPhoneNumber));

WriteLiteral("\r\n");

WriteLiteral("\r\n");

Write(SectionHelpers.SectionTextBoxFor<ProntoModuleModel, string>(Html, x => x.OriginatingPhoneNumber, Resources.Labels.OriginatingPhoneNumber, ViewHelpers.GetHtmlAttributes(Html, "input-phone")));

WriteLiteral("\r\n");

WriteLiteral("\r\n");

// The third argument is null and the anonymous object sets onclick to the literal "SecureAccess".
Write(SectionHelpers.SectionCheckBoxFor<ProntoModuleModel>(Html, x => x.ProntoRemoteAgentModel.SecureAccess, 
                Resources.Labels.SecureAccess, 
                null, 
                new {
                    onclick = "SecureAccess"
                }));

WriteLiteral("\r\n");

WriteLiteral("\r\n");

// The text box gets onclick "ValidateCode" in its anonymous attribute object.
Write(SectionHelpers.SectionTextBoxFor<ProntoModuleModel, string>(Html, x => x.ProntoRemoteAgentModel.ValidateCode, 
                Resources.Labels.ValidateCode, 
                new {
                    onclick = "ValidateCode"
                }));

WriteLiteral("\r\n");

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"specialcontent h-remoteagent-lineassignment\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

// The label text is the LinesAssignment resource with a colon appended.
Write(Html.LabelFor(x => x.LineAssignment, Resources.Labels.LinesAssignment + ":"));

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(" id=\"LineGroupsEditorContainer\"");

WriteLiteral(">\r\n");

                // RenderPartial writes the partial directly into the output instead of returning a
                // string, which is why it is not wrapped in Write. It receives the same Model.
                Html.RenderPartial("Controls/_LineGroupsEditor", Model);

WriteLiteral("\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
