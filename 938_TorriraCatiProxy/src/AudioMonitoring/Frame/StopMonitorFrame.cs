/*
 * Builds the monitor-stop request, frame code 1003: a header holding only a fresh transaction id,
 * timestamp, type and agent-id. Here agent-id comes from the request's agentid key.
 * MonitoringSession.Stop therefore stores the monitor id under agentid.
 */
using System;
using System.Text;
using Torrira.CatiProxy.Frame;
using Torrira.CatiProxy.Parameter;

namespace Torrira.CatiProxy.AudioMonitoring.Frame
{
	public class StopMonitorFrame : IFrame
	{
		public StopMonitorFrame(RequestParameters Request) : base("StopMonitorFrame", 1003)
		{
			m_szCmdName = "monitor-stop";
			Serialize(Request);
		}

		public override void Serialize(Object Parameter)
		{
			RequestParameters oParams = (RequestParameters)Parameter;

			m_iTransactionId = TransactionIdGenerator.Get();
			m_szUserContextId = oParams.Get("agentid", "");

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
