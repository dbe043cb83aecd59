/*
 * Tests the rules under the console's jobs: page lookup by path, sign-in records, login query
 * strings, and what messaging and preference saving do when the database does not answer. Each
 * test runs its code through AgentWeb.Call in a request of a signed-in agent's session and
 * compares one joined result string.
 */
using System.Threading;
using System.Web;
using Torrira.Agent;
using Xunit;

namespace Agent.Tests
{
    /// <summary>The rules and error paths the console's jobs rest on.</summary>
    public class AgentRuleTests
    {
        [Fact]
        public void PageFactory_FindsTheCompiledClassByPathAndAnswers404Otherwise()
        {
            // A "~/" path gives the generated class named from the lowercased file name with the
            // dot turned into an underscore, so Login.aspx gives ASP.login_aspx.
            Assert.Equal(typeof(ASP.login_aspx), CompiledPageHandlerFactory.GetPageType("~/Login.aspx"));
            Assert.Equal(typeof(ASP.ira_instructions_aspx), CompiledPageHandlerFactory.GetPageType("~/IRA_Instructions.aspx"));
            Assert.Null(CompiledPageHandlerFactory.GetPageType("~/Missing.aspx"));
            // The user controls are no pages to serve.
            Assert.Null(CompiledPageHandlerFactory.GetPageType("~/SentMsg.ascx"));
            // The catch has to be inside the lambda, because AgentHost.Call turns any exception
            // that escapes into an InvalidOperationException carrying only its text.
            Assert.Contains("404", AgentWeb.Call("Missing.aspx", "", () =>
            {
                try
                {
                    AgentHost.RunPage();
                    return "served";
                }
                catch (HttpException ex)
                {
                    return ex.GetHttpCode().ToString();
                }
            }));
        }

        [Fact]
        public void SignIn_AgentComingBackIsRecordedAgainFromTheLatestSession()
        {
            Assert.Equal("1 2 2 10.0.0.9", AgentWeb.Call("Login.aspx", "", () =>
            {
                // Agent 42 is also recorded by other tests, so the record is removed before and
                // after this test.
                AgentDataStore.Remove(42);
                int first = Global.CheckUser(42, "127.0.0.1", "agent-host", "/Login.aspx");
                int again = Global.CheckUser(42, "127.0.0.1", "agent-host", "/Login.aspx");
                // Without IP security the login from elsewhere replaces the record.
                int elsewhere = Global.CheckUser(42, "10.0.0.9", "other-host", "/Login.aspx");
                string address = AgentDataStore.Get(42).m_AgentSession.m_szIpAddress;
                AgentDataStore.Remove(42);
                return first + " " + again + " " + elsewhere + " " + address;
            }));
        }

        [Fact]
        public void SignIn_QueryStringTellsSingleSignOnRemoteAndSwitching()
        {
            // With sso=1, remote=on, AllowSwitchProject=1 and a username, the first three answers
            // must be true and redirect false; a plain "remote=no" request must make all three
            // checks false.
            Assert.Equal("True True True False|False False False", AgentWeb.Call("Login.aspx", "sso=1&remote=on&AllowSwitchProject=1&username=agent1", () =>
            {
                AgentLoginQueryString query = new AgentLoginQueryString(HttpContext.Current.Server, HttpContext.Current.Request);
                return query.isSSO() + " " + query.m_bRemote + " " + query.isAutoLogin() + " " + query.isRedirect() + "|" + ForPlainLogin();
            }));
        }

        private static string ForPlainLogin()
        {
            // This builds a separate HttpRequest outside the current context and reuses only the
            // context's server utility.
            AgentLoginQueryString query = new AgentLoginQueryString(HttpContext.Current.Server, new HttpRequest("Login.aspx", "http://127.0.0.1/Login.aspx", "remote=no"));
            return query.isSSO() + " " + query.m_bRemote + " " + query.isCredentialPresent();
        }

        [Fact]
        public void Messaging_SendingWithoutTheDatabaseGivesTheErrorText()
        {
            string error = AgentWeb.Call("DisplayMsg.aspx", "", () =>
            {
                string errMsg;
                Messaging.SendMessage(3, 7, "Subject", "Body", out errMsg);
                return errMsg;
            });
            // Only the presence of some error text is checked, not its wording.
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Fact]
        public void Preferences_WriterKeepsGoingWhenTheDatabaseFails()
        {
            // The expected "True 0" requires that the queued task is counted and then leaves the
            // queue even though the database at port 1 fails, with a one-second connect timeout.
            Assert.Equal("True 0", AgentWeb.Call("VerticalTb.aspx", "", () =>
            {
                UpdatePrefs prefs = UpdatePrefs.Instance;
                prefs.AddNewTask(42, true, false);
                int queued = prefs.PendingCount;
                prefs.Start("Data Source=127.0.0.1,1;Initial Catalog=Torrira;User ID=sa;Password=;Connect Timeout=1");
                // This polls at most 100 times 50 ms, about 5 seconds, and stops early once
                // nothing is pending.
                for (int i = 0; i < 100 && prefs.PendingCount > 0; i++)
                {
                    Thread.Sleep(50);
                }
                prefs.Stop();
                return (queued > 0) + " " + prefs.PendingCount;
            }));
        }
    }
}
