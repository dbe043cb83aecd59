/*
 * Renders the offline messaging list page for a MessagingModel, though the page never reads the
 * model. Execute first registers a "scripts" section, which loads the offline messaging script
 * bundle and declares JavaScript objects filled with localized labels. It then writes a page shell
 * holding a header partial, a "new" button and an empty table container. The server writes no
 * message rows; the markup only gives containers with hook classes such as h-messagesTable and
 * h-newMessage.
 */
namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    #line 1 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
using Resources;

    
    #line default
    #line hidden
    using A4Survey;
    using A4Survey.Areas.Messaging;
    using A4Survey.Areas.Messaging.Models.Offline;
    
    #line 2 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Messaging_Views_Offline_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Messaging.Models.Offline.MessagingModel>
    {
        public _Page_Areas_Messaging_Views_Offline_Index_cshtml()
        {
        }

        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Output is written in call order, but the lambda handed to DefineSection is only
        /// registered here; the layout runs it wherever it calls RenderSection for "scripts".
        /// </summary>
        public override void Execute()
        {

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");


// Scripts.Render emits the script tags for this bundle, as separate files or one combined file
// depending on the bundling settings.
Write(Scripts.Render("~/bundles/messaging/offline"));

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Html.Raw writes each resource string without HTML encoding, so the label text lands verbatim
// between the double quotes of a JavaScript string literal.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");


            #line 7 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
              Write(Html.Raw(Resources.Labels.Id));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Read\": \"");


            #line 8 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Read));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"IsRead\": \"");


            #line 9 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.IsRead));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");


            #line 10 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Delete));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SenderName\": \"");


            #line 11 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.SenderName));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"RecipientNames\": \"");


            #line 12 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                          Write(Html.Raw(Resources.Labels.Recipients));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");


            #line 13 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                     Write(Html.Raw(Resources.Labels.Message));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Sent\": \"");


            #line 14 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Sent));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Received\": \"");


            #line 15 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.Received));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchMessages\": \"");


            #line 16 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                           Write(Html.Raw(Resources.Labels.SearchMessages));

            #line default
            #line hidden
// Received and sent messages each get their own object with the same SingularName and PlurialName
// keys, so one shape serves both lists.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteReceivedMessageResources = {\r\n" +
"            \"SingularName\": \"");


            #line 20 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                          Write(Html.Raw(Resources.Labels.ReceivedMessage));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PlurialName\": \"");


            #line 21 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.ReceivedMessages));

            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteSentMessageResources = {\r\n        " +
"    \"SingularName\": \"");


            #line 25 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                          Write(Html.Raw(Resources.Labels.SentMessage));

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PlurialName\": \"");


            #line 26 "..\..\Areas\Messaging\Views\Offline\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.SentMessages));

            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

// Everything from here on is the visible page body, written where the layout renders the body.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-offlineMessaging\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");


   // Html.Partial renders the _MainHeader view inline inside the header div, passing it this
   // page's model and view data.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"button important h-newMessage button-new\"");

WriteLiteral(">");


                                                    // Write HTML-encodes the label, unlike the Html.Raw
                                                    // calls in the scripts section.
                                                    Write(Resources.Labels.New);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

// The table div is left empty, so any message rows must come from client script.
WriteLiteral(" class=\"messages-table h-messagesTable\"");

WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
