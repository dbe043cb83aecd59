/*
 * Renders a dialog form for editing a client's notification settings. It picks a dialog layout,
 * then opens a form holding the client id as a hidden field and an anti-forgery token. The form
 * also shows a localized title, the editor for the model's Settings, and a footer with a confirm
 * submit button and a cancel link that closes the modal dialog. A factory class provides a static
 * method that builds a new instance of this page.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;

#nullable disable


namespace ASP
{
    public class _Page_Areas_Admin_Views_Notification_Edit_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.NotificationSettingsViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_Edit_cshtml()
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

            #line 3 "..\..\Areas\Admin\Views\Notification\Edit.cshtml"
  
    // The layout is set before any output, so the markup below renders inside the dialog layout.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            // Disposing the form writes its closing tag only after the footer, which keeps the
            // submit button inside the form.
            using (Html.BeginForm())
            {

            #line 6 "..\..\Areas\Admin\Views\Notification\Edit.cshtml"
// ClientId is posted back with the form, so the submitted settings can be matched to their client.
Write(Html.HiddenFor(x => x.ClientId));

#line default
#line hidden

            #line 7 "..\..\Areas\Admin\Views\Notification\Edit.cshtml"
Write(Html.AntiForgeryToken());

#line default
#line hidden
WriteLiteral("    <div id=\"ClientEditor\" class=\"modernEditor compact\">\r\n        <div class=\"header v-" +
"header\">\r\n            <div class=\"title\">");

#line 10 "..\..\Areas\Admin\Views\Notification\Edit.cshtml"
                          Write(Resources.Titles.NotificationSettings);

#line default
#line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div id=\"ClientEditorContainer\" class=\"content" +
"\">\r\n");

WriteLiteral("            ");

#line 14 "..\..\Areas\Admin\Views\Notification\Edit.cshtml"
       // The editor markup comes from the template chosen for the type of Settings.
       Write(Html.EditorFor(x => x.Settings));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n\r\n        <div class=\"footer fixed\">\r\n            <input " +
"type=\"submit\" id=\"submit\" class=\"button primary v-confirmButton button-confirm" +
"\"");

WriteAttribute("value", Tuple.Create(" value=\"", 680), Tuple.Create("\"", 713)
, Tuple.Create(Tuple.Create("", 688), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Confirm
, 688), false)
);
WriteLiteral(" />\r\n            <span class=\"link-button button-cancel\" onclick=\"return modalDia" +
"log.close()\">");

#line 19 "..\..\Areas\Admin\Views\Notification\Edit.cshtml"
                                                        // Cancel is a span rather than a button, so clicking
                                                        // it never submits the form.
                                                        Write(Resources.Labels.Cancel);

#line default
#line hidden
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            }
}
}
}


namespace __ASP
{
    using System;

    #nullable disable

    internal class FastObjectFactory_app_web_xeg14rf1
    {
        private FastObjectFactory_app_web_xeg14rf1()
        {
        }
        /// <summary>
        /// Takes no arguments and returns a fresh page object as a plain Object.
        /// </summary>
        private static Object Create_ASP__Page_Areas_Admin_Views_Notification_Edit_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Notification_Edit_cshtml();
        }
    }
}
#pragma warning restore 1591
