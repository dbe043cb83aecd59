/*
 * Flat result of a command sent to the peer server, built either from a reply frame or from values
 * the caller supplies. The field defaults describe an unsent request, so a null frame gives
 * failure with reason internal-error-nullmsg.
 */
using Torrira.CatiProxy.Parameter;
using Torrira.CatiProxy.AudioMonitoring;
using Torrira.CatiProxy.Frame;

namespace Torrira.CatiProxy.AudioMonitoring 
{
	public class ResponseResult 
	{
		public bool m_bSuccess =false;
		public string m_szReason = "internal-error-nullmsg";
		public string m_szCmd    = "";
		public string m_szAgentId = "";
		public string m_szDialog = "Internal error: No request sent to peer server";
		public string m_szPeerName = "";
		public string m_szWorktstaionId = "";
		public ResponseResult(string szAgentId,string szCmd, string szPeerName, IFrame  message)
		{
			m_szCmd = szCmd;
			m_szAgentId = szAgentId;
			m_szPeerName = szPeerName;
			//null response -- ex server does not handle the cmd
			if (message == null)
				return;
			m_szReason = message.getReason();
			m_bSuccess = message.isRequestSuccess();
			// The dialog echoes command and reason either way; for example, command "stop" failing
			// with reason "timeout" gives "Command stop failed -- reason:timeout".
			if (m_bSuccess  == false)
			{
				m_szDialog = string.Format("Command {0} failed -- reason:{1}", szCmd, m_szReason);				
			}
			else
				m_szDialog = string.Format("Command {0} is successful -- reason:{1}", szCmd,m_szReason);
			
		}
		/// <summary>
		/// Caller-supplied result; the agent id stays empty here and in the workstation overload
		/// below.
		/// </summary>
		public ResponseResult(bool bSuccess, string szCmd, string szPeerName, string szReason, string szDialog)
		{
			m_bSuccess = bSuccess;
			m_szPeerName = szPeerName;
			m_szCmd = szCmd;
			m_szDialog = szDialog;
			m_szReason = szReason;
		}
		
		public ResponseResult(bool bSuccess, string szCmd, string szPeerName, string szReason, string workstattionid, string szDialog)
		{
			m_bSuccess = bSuccess;
			m_szPeerName = szPeerName;
			m_szCmd = szCmd;
			m_szDialog = szDialog;
			m_szReason = szReason;
			m_szWorktstaionId = workstattionid;
		}
		
	}
}
