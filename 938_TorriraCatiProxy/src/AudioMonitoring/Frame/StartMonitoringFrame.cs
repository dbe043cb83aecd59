/*
 * Builds the monitor-start request, frame code 1002, that asks the peer to begin monitoring.
 * Serialize writes the usual id, timestamp, type and agent-id header and then a monitor block. The
 * request's monitorid fills agent-id, while agentid fills mon-id inside that block.
 * MonitoringSession.Start supplies all four keys.
 */
using System;
using System.Text;
using Torrira.CatiProxy.Frame;
using Torrira.CatiProxy.Parameter;

namespace Torrira.CatiProxy.AudioMonitoring.Frame
{
	public class StartMonitoringFrame : IFrame
	{
		public StartMonitoringFrame(RequestParameters Request)
			: base("StartMonitoringFrame", 1002)
		{
			m_szCmdName = "monitor-start";
			Serialize(Request);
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
			sb.Append(string.Format("<monitor>"));
			sb.Append(string.Format("<type-monitor>{0}</type-monitor>", oParams.Get("monitortype", "")));
			sb.Append(string.Format("<mon-id>{0}</mon-id>", oParams.Get("agentid", "")));
			// When no mode is supplied, the request defaults to "monitor"; all other keys default
			// to an empty string.
			sb.Append(string.Format("<mode>{0}</mode>", oParams.Get("mode", "monitor")));
			sb.Append(string.Format("</monitor>"));

			sb.Append("</interface-message>");

			Set(sb.ToString());
		}
	}
}
