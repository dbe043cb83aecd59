/*
 * Renders the live monitoring sessions page for a project. The page puts its scripts into a
 * "scripts" section that the layout places. That section loads the monitoring script bundle, then
 * an inline script that builds a global `resources` object mapping fixed keys to localized labels
 * and messages. The page body is a container that carries the model's workstation id in a data
 * attribute. Inside it are the shared main header, a toolbar with a recorded-sessions button, and
 * two empty panels for project folders and the sessions table.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using A4Survey.Areas.Project.Models;

namespace ASP
{
    /// <summary>
    /// Razor view page typed to `MonitoringModel`, so `Model` inside `Execute` is that type; the
    /// only model member read here is `WorkstationId`.
    /// </summary>
    public class _Page_Areas_Project_Views_Monitoring_LiveSessions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.MonitoringModel>
    {
        /// <summary>
        /// Empty constructor; all output is produced in `Execute`.
        /// </summary>
        public _Page_Areas_Project_Views_Monitoring_LiveSessions_cshtml()
        {
        }

        /// <summary>
        /// Exposes the running application instance as `global_asax`; the cast throws
        /// `InvalidCastException` if the application object is of another type, and nothing in this
        /// page reads it.
        /// </summary>
        protected global_asax ApplicationInstance => (global_asax) Context.ApplicationInstance;

        /// <summary>
        /// Writes the page body to the response and registers the "scripts" section; text is
        /// emitted in exactly the order of the calls below, so reordering them reorders the markup.
        /// </summary>
        public override void Execute()
        {
            // The lambda is only registered here and runs when the layout renders the "scripts"
            // section, so its output lands wherever the layout places that section, not before the
            // page body.
            DefineSection("scripts", () =>
            {
                WriteLiteral("\r\n");

                WriteLiteral("    ");

                // Emits the script references for the monitoring bundle ahead of the inline block,
                // so the bundle's tags come before the `resources` object in the markup.
                Write(Scripts.Render("~/bundles/project/monitoring"));

                WriteLiteral("\r\n\r\n    <script");

                WriteLiteral(" type=\"text/javascript\"");

                // Opens the `resources` object literal; each entry is a key written as a literal
                // followed by a localized value, and the key spelled in the literal is the name
                // scripts use, independent of the resource property name.
                WriteLiteral(">\r\n        var resources = {\r\n            \"Active\": \"");

                // `Html.Raw` writes the resource text without HTML encoding, so the string goes
                // into the JavaScript literal exactly as stored and sits between the double quotes
                // written on either side.
                Write(Html.Raw(Resources.Labels.Active));

                WriteLiteral("\",\r\n            \"UserName\": \"");

                Write(Html.Raw(Resources.Labels.UserName));

                WriteLiteral("\",\r\n            \"NotAvailable\": \"");

                Write(Html.Raw(Resources.Labels.NotAvailable));

                WriteLiteral("\",\r\n            \"Project\": \"");

                Write(Html.Raw(Resources.Labels.Project));

                WriteLiteral("\",\r\n            \"Yes\": \"");

                Write(Html.Raw(Resources.Labels.Yes));

                WriteLiteral("\",\r\n            \"No\": \"");

                Write(Html.Raw(Resources.Labels.No));

                WriteLiteral("\",\r\n            \"Close\": \"");

                Write(Html.Raw(Resources.Labels.Close));

                WriteLiteral("\",\r\n            \"View\": \"");

                Write(Html.Raw(Resources.Labels.View));

                WriteLiteral("\",\r\n            \"Interviewer\": \"");

                Write(Html.Raw(Resources.Labels.Interviewer));

                WriteLiteral("\",\r\n            \"Module\": \"");

                Write(Html.Raw(Resources.Labels.Module));

                WriteLiteral("\",\r\n            \"SessionStartAt\": \"");

                // The key and the resource differ here: script code reads `SessionStartAt`, while
                // the value comes from `Labels.SessionStarted`; the same applies to
                // `InterviewStartAt` below, which takes `InterviewStarted`.
                Write(Html.Raw(Resources.Labels.SessionStarted));

                WriteLiteral("\",\r\n            \"InInterview\": \"");

                Write(Html.Raw(Resources.Labels.InInterview));

                WriteLiteral("\",\r\n            \"InterviewStartAt\": \"");

                Write(Html.Raw(Resources.Labels.InterviewStarted));

                WriteLiteral("\",\r\n            \"CurrentQuestion\": \"");

                Write(Html.Raw(Resources.Labels.CurrentQuestion));

                WriteLiteral("\",\r\n            \"CurrentRecord\": \"");

                Write(Html.Raw(Resources.Labels.CurrentRecord));

                WriteLiteral("\",\r\n            \"IpAddress\": \"");

                Write(Html.Raw(Resources.Labels.IpAddress));

                WriteLiteral("\",\r\n            \"Port\": \"");

                Write(Html.Raw(Resources.Labels.Port));

                WriteLiteral("\",\r\n            \"ProntoServer\": \"");

                Write(Html.Raw(Resources.Labels.ProntoServer));

                WriteLiteral("\",\r\n            \"MSILine\": \"");

                Write(Html.Raw(Resources.Labels.MSILine));

                WriteLiteral("\",\r\n            \"Monitor\": \"");

                Write(Html.Raw(Resources.Labels.Monitor));

                WriteLiteral("\",\r\n            \"Whisper\": \"");

                Write(Html.Raw(Resources.Labels.Whisper));

                WriteLiteral("\",\r\n            \"Join\": \"");

                Write(Html.Raw(Resources.Labels.Join));

                WriteLiteral("\",\r\n            \"Confirm\": \"");

                Write(Html.Raw(Resources.Labels.Confirm));

                // From here the values come from `Resources.InlineTexts` rather than
                // `Resources.Labels`; the keys with the `PH_` prefix keep the same name as their
                // resource property.
                WriteLiteral("\",\r\n            \"PH_IRANotice\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_IRANotice));

                WriteLiteral("\",\r\n            \"PH_IRAPleaseCall\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_IRAPleaseCall));

                WriteLiteral("\",\r\n            \"PH_SUPBeep\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPBeep));

                WriteLiteral("\",\r\n            \"PH_ORANotice\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_ORANotice));

                WriteLiteral("\",\r\n            \"PH_ConfirmORA\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_ConfirmORA));

                WriteLiteral("\",\r\n            \"PH_LocalStationWrongLocation\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_LocalStationWrongLocation));

                // Some messages are split into numbered parts (`Part1`, `Part2`, and later three
                // parts for the request timeout), each sent as a separate key.
                WriteLiteral("\",\r\n            \"PH_SUPReloginPart1\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPReloginPart1));

                WriteLiteral("\",\r\n            \"PH_SUPReloginPart2\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPReloginPart2));

                WriteLiteral("\",\r\n            \"PH_SUPInvalidAgentId\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPInvalidAgentId));

                WriteLiteral("\",\r\n            \"PH_Reason\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_Reason));

                WriteLiteral("\",\r\n            \"PH_SUPProjectDenied\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPProjectDenied));

                WriteLiteral("\",\r\n            \"PH_SUPInternalError\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPInternalError));

                WriteLiteral("\",\r\n            \"PH_HttpError\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_HttpError));

                WriteLiteral("\",\r\n            \"PH_TCPServerDownPart1\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_TCPServerDownPart1));

                WriteLiteral("\",\r\n            \"PH_TCPServerDownPart2\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_TCPServerDownPart2));

                WriteLiteral("\",\r\n            \"PH_SUPrequestTimeoutPart1\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPrequestTimeoutPart1));

                WriteLiteral("\",\r\n            \"PH_SUPrequestTimeoutPart2\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPrequestTimeoutPart2));

                WriteLiteral("\",\r\n            \"PH_SUPrequestTimeoutPart3\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPrequestTimeoutPart3));

                WriteLiteral("\",\r\n            \"PH_SUPNotASuppervisor\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPNotASuppervisor));

                WriteLiteral("\",\r\n            \"PH_SUPSupervisorProjectNotFound\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPSupervisorProjectNotFound));

                WriteLiteral("\",\r\n            \"PH_SUPExtensionWrong\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPExtensionWrong));

                WriteLiteral("\",\r\n            \"PH_SUPAcessDenied\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPAcessDenied));

                // `Command` has no `PH_` prefix, yet it is read from `InlineTexts`, not from
                // `Labels` like the unprefixed keys above.
                WriteLiteral("\",\r\n            \"Command\": \"");

                Write(Html.Raw(Resources.InlineTexts.Command));

                WriteLiteral("\",\r\n            \"PH_SUPCommandNotSupported\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPCommandNotSupported));

                WriteLiteral("\",\r\n            \"PH_NoConferenceResource\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_NoConferenceResource));

                WriteLiteral("\",\r\n            \"PH_ConferenceAlreadyWhisper\":\"");

                Write(Html.Raw(Resources.InlineTexts.PH_ConferenceAlreadyWhisper));

                WriteLiteral("\",\r\n            \"PH_ConferenceAlreadyJoin\":\"");

                Write(Html.Raw(Resources.InlineTexts.PH_ConferenceAlreadyJoin));

                WriteLiteral("\",\r\n            \"PH_ConferenceModeUnknown\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_ConferenceModeUnknown));

                WriteLiteral("\",\r\n            \"PH_ConferencePlayConflict\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_ConferencePlayConflict));

                WriteLiteral("\",\r\n            \"PH_SUPORAWaiting\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPORAWaiting));

                WriteLiteral("\",\r\n            \"PH_SUPIraWaiting\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPIraWaiting));

                WriteLiteral("\",\r\n            \"PH_SUPValidateAccessCodeOrPIN\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPValidateAccessCodeOrPIN));

                WriteLiteral("\",\r\n            \"PH_SUPValidatePIN\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPValidatePIN));

                WriteLiteral("\",\r\n            \"PH_SUPNotRegistered\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPNotRegistered));

                WriteLiteral("\",\r\n            \"PH_SUPSupervisorNotSignon\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPSupervisorNotSignon));

                WriteLiteral("\",\r\n            \"PH_SUPProntoDialerNotAvailable\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPProntoDialerNotAvailable));

                WriteLiteral("\",\r\n            \"PH_SUPNoRemotePhoneNumber\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPNoRemotePhoneNumber));

                WriteLiteral("\",\r\n            \"PH_MonitoringStopDenied\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_MonitoringStopDenied));

                WriteLiteral("\",\r\n            \"PH_SUPProjectWrong\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_SUPProjectWrong));

                WriteLiteral("\",\r\n            \"PH_NoServerFound\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_NoServerFound));

                WriteLiteral("\",\r\n            \"PH_CannotLoginProject\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_CannotLoginProject));

                WriteLiteral("\",\r\n            \"PH_AgentNotOnline\": \"");

                Write(Html.Raw(Resources.InlineTexts.PH_AgentNotOnline));

                // The last two entries switch back to `Resources.Labels` for the search texts.
                WriteLiteral("\",\r\n            \"SearchSessions\": \"");

                Write(Html.Raw(Resources.Labels.SearchSessions));

                WriteLiteral("\",\r\n            \"SearchProjects\": \"");

                Write(Html.Raw(Resources.Labels.SearchProjects));

                // Closes the final value without a trailing comma, ends the object literal and the
                // script element; any new key added after this one needs the comma moved onto the
                // previous literal.
                WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
            });
            // Main page body, written where the layout renders the body, separate from the section
            // above.
            WriteLiteral("\r\n");

            WriteLiteral("<div");

            WriteLiteral(" class=\"v-sessions\"");

            WriteLiteral(">\r\n    <span");

            WriteLiteral(" id=\"workstationId\"");

            // Puts the workstation id in a `data-workstationId` attribute on an empty span;
            // `Write` HTML-encodes the value, so quotes or angle brackets in it cannot break out
            // of the attribute.
            WriteLiteral(" data-workstationId=\"");

            Write(Model.WorkstationId);

            WriteLiteral("\"");

            WriteLiteral("></span>\r\n    <div");

            // The header wrapper holds both the shared header partial and the toolbar, so they
            // share one `main-header` element.
            WriteLiteral(" id=\"main-header\"");

            WriteLiteral(">\r\n");


            WriteLiteral("        ");

            // Renders the `_MainHeader` partial inline, with the same view data as this page, into
            // the header wrapper.
            Write(Html.Partial("_MainHeader"));

            WriteLiteral("\r\n        <div");

            WriteLiteral(" class=\"toolbar\"");

            WriteLiteral(">\r\n            <div");

            // The recorded-sessions toolbar entry is a `div` styled as a button with no link or
            // handler attached here; its caption is HTML-encoded by `Write`.
            WriteLiteral(" class=\"button h-recordedSessions\"");

            WriteLiteral(">");

            Write(Resources.Labels.RecordedSessions);

            WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n    <div");

            // The content area uses `full-width` and contains two panels side by side, a left
            // panel and a right panel.
            WriteLiteral(" class=\"main-content full-width\"");

            WriteLiteral(">\r\n        <div");

            // The project folders panel is written empty; this page puts no content into it, and
            // it is identified only by its `h-projectFolders` class.
            WriteLiteral(" class=\"left-panel h-projectFolders\"");

            WriteLiteral("></div>\r\n        <div");

            // The right panel wraps the sessions table container; the outer `v-tableContainer` and
            // inner `h-sessionsTable` are separate elements so each can be targeted by its own
            // class.
            WriteLiteral(" class=\"right-panel v-tableContainer\"");

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"h-sessionsTable\"");

            // Closes the table container, the right panel, the content area and the outer
            // `v-sessions` element in that order, matching the elements opened above.
            WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>");
        }
    }
}
