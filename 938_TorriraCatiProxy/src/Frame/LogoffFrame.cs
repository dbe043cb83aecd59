/*
 * Builds the agent-signoff request: the constructor fixes the command name before Serialize writes
 * it into the type element and stores the XML with Set.
 */
using System.Xml.Serialization;
using System.Text;
using Torrira.CatiProxy.Parameter;


namespace Torrira.CatiProxy.Frame
{
	/// <summary>
	/// LogoffFrame
	/// </summary>
	public class LogoffFrame : IFrame
	{
		
		public LogoffFrame(RequestParameters Request):base("logoff",UserFrameId.logout)
		{
			m_szCmdName = "agent-signoff";
			Serialize(Request);
		}
		
		public override void Serialize(object Parameter)
		{
			RequestParameters Request = (RequestParameters)Parameter;
			// Each Serialize call takes a transaction id from TransactionIdGenerator, which Id()
			// then returns.
			m_iTransactionId   = TransactionIdGenerator.Get();
			m_szUserContextId = Request.Get("agentid","");
			StringBuilder tmpStr = new StringBuilder();
			tmpStr.Append("<interface-message>");
			tmpStr.Append(string.Format(@"<id>{0}</id>",m_iTransactionId));
			tmpStr.Append(string.Format(@"<timestamp>{0}</timestamp>",getTimeStamp())); 
			tmpStr.Append(string.Format(@"<type>{0}</type>",m_szCmdName));
			tmpStr.Append(string.Format(@"<agent-id>{0}</agent-id>",m_szUserContextId));
			// extension-pid is always written, even when workstationid is absent, unlike in the
			// login frame.
			tmpStr.Append(string.Format(@"<extension-pid>{0}</extension-pid>",Request.Get("workstationid","")));
			// bad-closing is always sent as false.
			tmpStr.Append(string.Format(@"<bad-closing>{0}</bad-closing>","false"));
			tmpStr.Append("</interface-message>");
			Set(tmpStr.ToString());
		}

	}
}
