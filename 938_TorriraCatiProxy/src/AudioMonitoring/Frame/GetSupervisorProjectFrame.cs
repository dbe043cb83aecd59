/*
 * Builds the XML request that asks for a supervisor's project, with frame code 1007 and message
 * type mng-get-supervisor-project. Both constructors set the command name before calling
 * Serialize, because Serialize writes that name into the type element. Serialize draws a fresh
 * transaction id and puts the request's monitorid value, with an empty default, into agent-id. It
 * then passes the finished interface-message string to the base class through Set.
 */
using System;
using System.Text;
using Torrira.CatiProxy.Frame;
using Torrira.CatiProxy.Parameter;

namespace Torrira.CatiProxy.AudioMonitoring.Frame
{
	class GetSupervisorProjectFrame : IFrame
	{
		public GetSupervisorProjectFrame(RequestParameters Request)
			: base("GetSupervisorProjectFrame", 1007)
		{
			m_szCmdName = "mng-get-supervisor-project";
			Serialize(Request);
		}

		public GetSupervisorProjectFrame()
			: base("GetSupervisorProjectFrame", 1007)
		{
			m_szCmdName = "mng-get-supervisor-project";
			Serialize(null);
		}

		public override string getCmdName(){
			return m_szCmdName;
		}
		public override void Serialize(Object Parameter)
		{
			RequestParameters oParams = (RequestParameters)Parameter;

			m_iTransactionId = TransactionIdGenerator.Get();
			m_szUserContextId = oParams.Get("monitorid", "");
			StringBuilder sb = new StringBuilder();
			sb.Append("<interface-message>");
			sb.Append(string.Format("<id>{0}</id>", m_iTransactionId));
			sb.Append(string.Format("<timestamp>{0}</timestamp>", getTimeStamp()));
			sb.Append(string.Format("<type>{0}</type>", m_szCmdName));
			sb.Append(string.Format("<agent-id>{0}</agent-id>", m_szUserContextId));
			sb.Append("</interface-message>");

			Set(sb.ToString());
		}
	}
}
