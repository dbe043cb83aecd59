/*
 * Checks one job of the console per test through AgentWeb, which runs each check inside a request
 * of a signed-in agent's session in the hosted application. Page tests render a compiled page and
 * search its HTML. Call tests run a lambda in that request and join its results into one string,
 * which is compared with a fixed expected answer. The assembly attribute below turns off parallel
 * runs for every test class, so only one test at a time uses the single hosted application that
 * AgentWeb starts on first use.
 */
using System.Web;
using Torrira.Agent;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agent.Tests
{
    /// <summary>One test per job of the console (JOBS.md 2.5), on what runs without its hosts.</summary>
    public class AgentJobTests
    {
        [Fact]
        public void SignIn_LoginPageGivesASaltAndTheWorkstationChoiceChecksTheName()
        {
            string html = AgentWeb.Page("Login.aspx");
            // The salt field's value must be exactly 32 lowercase hex digits, and the error
            // section must be present but hidden.
            Assert.Matches("id=\"saltValue\"[^>]*value=\"[0-9a-f]{32}\"", html);
            Assert.Contains("id=\"errMsgSection\" class=\"validation-summary-errors\" style=\"display: none;\"", html);

            // Without single sign-on the workstation is not checked; with it, a name is required.
            Assert.Equal("True|", AgentWeb.Call("GetWorkStation.aspx", "", () =>
            {
                Result result = GetWorkStation.Accept("");
                // Success and error text are joined with "|", and a null error text concatenates
                // as empty, so "True|" means success with no error text.
                return result.m_bSuccess + "|" + result.m_szErrormsg;
            }));
            Assert.Equal("False|##PH_EnterWrkStId##", AgentWeb.Call("GetWorkStation.aspx", "", () =>
            {
                UserSession.UsrSession.ServerSession.SingleSignOn = true;
                Result result = GetWorkStation.Accept("");
                return result.m_bSuccess + "|" + result.m_szErrormsg;
            }));
            // The legal notice accepted leads to the console layout.
            Assert.Equal("/FrameLayout.aspx", AgentWeb.Call("LegalNoticeAuthorization.aspx", "LegalNoticeAckStatus=ACCEPT", AgentHost.RunPageRedirect));
        }

        [Fact]
        public void SelectProject_ForcedLoginIsKeptInTheSession()
        {
            // The expected "False True False 0" traces as: forced login starts false, reads true
            // after being set to true, reads false after being set back, and the current project
            // id is 0.
            Assert.Equal("False True False 0", AgentWeb.Call("SelectProjects.aspx", "", () =>
            {
                string before = SelectProjects.GetForcedLogin().ToString();
                SelectProjects.SetForcedLogin(true);
                string allowed = SelectProjects.GetForcedLogin().ToString();
                SelectProjects.SetForcedLogin(false);
                return before + " " + allowed + " " + SelectProjects.GetForcedLogin() + " " + SelectProjects.GetCurrentProjectId();
            }));
        }

        [Fact]
        public void RemotePhoneSignOn_AnsweredWithAnErrorWhenTheTelephonyServiceIsDown()
        {
            string answer = AgentWeb.Call("ORA_Confirm.aspx", "", () =>
            {
                // A context that AgentHost builds straight from a worker request has no
                // application instance, so one is given here before the page code reads
                // Application.
                HttpContext.Current.ApplicationInstance = new HttpApplication();
                // The proxy address points at port 1 on the loopback, where no telephony service
                // is expected to answer.
                HttpContext.Current.Application["TorriraAgentWebServiceProxy"] = "http://127.0.0.1:1/torrira.agent.webservice";
                UserSession.UsrSession.loginSession.ProjectSignedOn = true;
                string respond = ORA_Confirm.EstablishPhoneConnection(true);
                IRA_Instructions.CancelConnection();
                return respond + "|" + UserSession.UsrSession.loginSession.ProjectSignedOn;
            });
            Assert.StartsWith("ERR;", answer);
            // Besides the "ERR;" reply, the agent's signed-on flag must have been turned from true
            // to false by the failed connection.
            Assert.EndsWith("|False", answer);
        }

        [Fact]
        public void Messaging_NewMessageEditorIsEmptyAndOpenToInput()
        {
            string html = AgentWeb.Page("MessageEditor.aspx", "MsgType=NEWMSG");
            Assert.Contains("PH_Send", html);
            // The editor for a new message must show the send label and contain no readonly
            // attribute anywhere in its HTML.
            Assert.DoesNotContain("readonly", html);
        }

        [Fact]
        public void Preferences_PageMethodsKeepToolbarLanguageAndLogo()
        {
            // The lowercase "top,fr,nologo" is expected back upper-cased, and setting null is
            // expected to give "LEFT,EN,LOGO".
            Assert.Equal("TOP,FR,NOLOGO|LEFT,EN,LOGO", AgentWeb.Call("VerticalTb.aspx", "", () =>
            {
                VerticalTb.SetPreferences("top,fr,nologo");
                string set = VerticalTb.GetPreferences();
                VerticalTb.SetPreferences(null);
                return set + "|" + VerticalTb.GetPreferences();
            }));
        }

        [Fact]
        public void SessionClosing_CloseSessionPageForgetsTheAgent()
        {
            // The expected "1 True False" traces as: CheckUser answers 1 for agent 42, the agent
            // is then in AgentDataStore, and running CloseSession.aspx, the page of this request,
            // removes it.
            Assert.Equal("1 True False", AgentWeb.Call("CloseSession.aspx", "", () =>
            {
                int check = Global.CheckUser(42, "127.0.0.1", "agent-host", "/Login.aspx");
                bool recorded = AgentDataStore.Get(42) != null;
                AgentHost.RunPage();
                return check + " " + recorded + " " + (AgentDataStore.Get(42) != null);
            }));
        }

        [Fact]
        public void Diagnostics_ServerVariablesAreListed()
        {
            // Only the two column headings are checked, not any variable's value.
            string html = AgentWeb.Page("ServerVars.aspx");
            Assert.Contains("VARIABLES", html);
            Assert.Contains("VALUES", html);
        }
    }
}
