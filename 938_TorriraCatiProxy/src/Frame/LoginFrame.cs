/*
 * Builds a sign-on request whose command name comes from the signoncmd parameter rather than being
 * fixed, so one frame type serves different sign-on commands. Serialize assembles the
 * interface-message XML and stores it with Set.
 */
using System.Text;
using Torrira.CatiProxy.Parameter;
namespace Torrira.CatiProxy.Frame
{
	/// <summary>
	/// Login frame to peer server. Includes remote login and local agent login
	/// </summary>
	public class LoginFrame : IFrame
	{
		public LoginFrame(RequestParameters Request):base("Login",UserFrameId.login)
		{
			Serialize(Request);
		}
		
		public override void Serialize(object Parameter)
		{
			RequestParameters Request = (RequestParameters)Parameter;
			// Also written into the type element below, so getCmdName and the message agree.
			m_szCmdName = Request.Get("signoncmd","");
			m_iTransactionId  = TransactionIdGenerator.Get();
			m_szUserContextId = Request.Get("monitorid","");
			StringBuilder tmpStr = new StringBuilder();
			tmpStr.Append("<interface-message>");
			tmpStr.Append(string.Format(@"<id>{0}</id>",m_iTransactionId));
			tmpStr.Append(string.Format(@"<timestamp>{0}</timestamp>",getTimeStamp()));
			tmpStr.Append(string.Format(@"<agent-id>{0}</agent-id>",m_szUserContextId));
			// extension-pid is written only when workstationid is present; the logoff frame always
			// writes it.
			if (Request.isPresent("workstationid"))//ActiveScanIp,workstationid
			{
				tmpStr.Append(string.Format(@"<extension-pid>{0}</extension-pid>",Request.Get("workstationid","")));
			}
			tmpStr.Append(string.Format(@"<type>{0}</type>",Request.Get("signoncmd","")));
			tmpStr.Append("<login-agent-info>");
			// The agent id appears twice, at top level and inside login-agent-info; forced is
			// always false.
			tmpStr.Append(string.Format(@"<agent-id>{0}</agent-id>",m_szUserContextId));
			tmpStr.Append(string.Format(@"<session-guid>{0}</session-guid>",Request.Get("sessionguid","")));
			tmpStr.Append(string.Format(@"<forced>{0}</forced>","false"));
			tmpStr.Append("</login-agent-info>");
			tmpStr.Append("<projects-list>");
			tmpStr.Append(string.Format(@"<pronto-no>{0}</pronto-no>",Request.Get("prontono","")));
			// A projectid adds a single project-def; without it the list holds only pronto-no.
			if (Request.isPresent("projectid") == true)
			{//individual login
				tmpStr.Append(string.Format(@"<project-def><project-pid>{0}</project-pid></project-def>",Request.Get("projectid","")));
			}
			tmpStr.Append("</projects-list></interface-message>");
			Set(tmpStr.ToString());
		}

	}
}
