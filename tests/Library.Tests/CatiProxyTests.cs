/*
 * Checks the XML that LoginFrame builds from request parameters for a supervisor sign-on.
 */
using System.Text.RegularExpressions;
using Torrira.CatiProxy.Frame;
using Torrira.CatiProxy.Parameter;
using Xunit;

namespace Library.Tests
{
    public class CatiProxyTests
    {
        [Fact]
        public void SupervisorLoginFrameCarriesAgentWorkstationAndProject()
        {
            var request = new RequestParameters();
            request.Set("signoncmd", "supervisor-signon");
            request.Set("monitorid", "sup7");
            request.Set("workstationid", 42);
            request.Set("sessionguid", "g-1");
            request.Set("prontono", 2);
            request.Set("projectid", 1001);

            var frame = new LoginFrame(request);

            // The monitor id serves as the user context, and the sign-on command serves as the
            // command name.
            Assert.Equal("sup7", frame.getUserContextId());
            Assert.Equal("supervisor-signon", frame.getCmdName());
            // The timestamp element changes with each call, so it is removed before comparing.
            string xml = Regex.Replace(frame.Get(), "<timestamp>[^<]*</timestamp>", "");
            // The monitor id fills both agent-id elements, the workstation id becomes
            // extension-pid and the command becomes type. The pronto number and project id fill
            // the projects list, and forced is false because no value was set for it.
            Assert.Equal("<interface-message><id>" + frame.Id() + "</id><agent-id>sup7</agent-id><extension-pid>42</extension-pid>" +
                         "<type>supervisor-signon</type><login-agent-info><agent-id>sup7</agent-id><session-guid>g-1</session-guid>" +
                         "<forced>false</forced></login-agent-info><projects-list><pronto-no>2</pronto-no>" +
                         "<project-def><project-pid>1001</project-pid></project-def></projects-list></interface-message>", xml);
        }
    }
}
