/*
 * Builds the complete-remote-signon request: the constructor fixes the command name, then
 * Serialize writes the interface-message XML and stores it with Set.
 */
using System.Text;
using Torrira.CatiProxy.Parameter;
namespace Torrira.CatiProxy.Frame
{
	public class CompleteSignonFrame : IFrame
	{
		public CompleteSignonFrame(RequestParameters Request):base("CompleteSignonFrame",UserFrameId.completesignon)
		{
			// Must be set before Serialize, which writes it into the type element.
			m_szCmdName = "complete-remote-signon";//pronto request
			Serialize(Request);
		}
		
		public override string getCmdName()
		{
			return m_szCmdName;
		}
		
		public override void Serialize(object Parameter)
		{
			RequestParameters Request = (RequestParameters)Parameter; 
			m_iTransactionId  = TransactionIdGenerator.Get();
			m_szUserContextId = Request.Get("agentid","");
			StringBuilder tmpStr = new StringBuilder();
			tmpStr.Append("<interface-message>");
			tmpStr.Append(string.Format(@"<id>{0}</id>",m_iTransactionId));
			tmpStr.Append(string.Format(@"<timestamp>{0}</timestamp>",getTimeStamp())); 
			tmpStr.Append(string.Format(@"<type>{0}</type>",m_szCmdName));
			tmpStr.Append(string.Format(@"<agent-id>{0}</agent-id>",m_szUserContextId));
			// proceed-logon carries the confirmsignon parameter, with "true" given as the second
			// argument to Get.
			tmpStr.Append(string.Format(@"<proceed-logon>{0}</proceed-logon>",Request.Get("confirmsignon","true")));
			tmpStr.Append("</interface-message>");
			Set(tmpStr.ToString());
		}
	}
	
}
