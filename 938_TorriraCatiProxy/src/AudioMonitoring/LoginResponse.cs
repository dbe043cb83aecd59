/*
 * Turns the outcome of a supervisor sign-on into flat public fields for callers. The frame
 * constructor takes one of three paths: a null frame gives an internal-error result, a
 * ResponseFrame is unpacked through its supervisor sign-on parameters, and any other frame is
 * treated as a send failure. For remote stations it then picks a waiting-dialog tag and builds a
 * confirmation text from fields already filled in. A second constructor stores caller-supplied
 * values directly.
 */
using System.Linq;
using Torrira.CatiProxy.Parameter;
using Torrira.CatiProxy.AudioMonitoring;
using Torrira.CatiProxy.Frame;

namespace Torrira.CatiProxy.AudioMonitoring
{
	public class LoginResponse
	{
		public bool m_bSuccess            =false;
		public bool m_bLocalStation       = false;
		public string m_szLoginType       = "";
		public string m_szDialog          = "";
		public string m_szWaitingDialogTag= "";
		public string m_szPhoneNumber     = "";
		public string m_szAuthenticationRequiered ="";
		public string m_szPeerName        = "";
		public string m_szAgentId         = "";
		public string m_szCmd             = "";		
		public string m_szSecureAccessCode= "";
		public string m_szProntoNo        = "";
		public string m_szReason          ="";
		public string m_szTimeout = "";
		
		public LoginResponse(string szCmd,string szPeerName,string szAgentId, IFrame message)
		{
			m_szPeerName = szPeerName;
			
			// Null input: success stays false, and only command, agent, peer, reason and an
			// explanatory dialog are set.
			if (message == null)
			{
				m_szDialog = string.Format("Not able to set request result properly for command {0}. The request or the response  message is null",szCmd);
				m_szCmd  = szCmd;
				m_szAgentId = szAgentId;
				m_szReason = "internal-error.nullresponse";
				return;
			}
			if (message is ResponseFrame == true)
			{
				ResponseFrame response = (ResponseFrame)message;
				m_bSuccess = response.isRequestSuccess();
				SupervisorSignonResponse sgonresponse   = response.getSupervisorSignonParameters();	
				m_szPhoneNumber = sgonresponse.getPhoneNumber();
				m_szLoginType = sgonresponse.getStationType();
				m_szProntoNo = sgonresponse.getProntoNo();
				m_bLocalStation = sgonresponse.isLocalStation();
				m_szCmd = response.getCmdName();
				m_bSuccess = response.isRequestSuccess();
				m_szReason = response.getReason();
				m_szAgentId = response.getUserContextId();
				// Appends three zeros to the timeout text, so "30" becomes "30000"; an empty
				// timeout gives "000".
				m_szTimeout = sgonresponse.getInboundTimeout()+"000";
				m_szAuthenticationRequiered = sgonresponse.isAuthenticationRequiered();
				m_szSecureAccessCode = sgonresponse.getSecureAccessCode();	
				// Both helpers read fields assigned above (access code, authentication flag, phone
				// number), so those assignments must stay before these calls; local stations leave
				// tag and dialog empty.
				if (m_bLocalStation == false)
				{
					m_szWaitingDialogTag = determine_waiting_dialogtag(sgonresponse.getStationType());
					m_szDialog = determine_confirm_dialog(sgonresponse.getStationType(),response.getUserContextId());
				}
				return;
			}
			
			// Any other frame type, such as a failure frame: success comes from isSentSuccess, and
			// the agent id field stays empty.
			m_bSuccess = message.isSentSuccess();
			m_szCmd = szCmd;
			m_szReason = message.getReason();
			m_szDialog = string.Format("We failed to login supervisor {0} -- reason: {1}", szAgentId, m_szReason);
		}
		
		/// <summary>
		/// Chooses a tag from station type, authentication flag and access code; only an exact,
		/// case-sensitive "ora" gets one of the four ora tags, and any other type, including empty,
		/// gets an ira tag. Example: "ora", authentication "false", code "1234" gives
		/// waiting.ora.noauthentication.accesscode.
		/// </summary>
		string determine_waiting_dialogtag(string stationType)
		{
			string szDialogTag = string.Empty;
			bool   bAccessCode = (string.IsNullOrWhiteSpace(m_szSecureAccessCode) ==false);
			if (string.Compare(stationType, "ora") == 0)
			{
				if (bAccessCode == true)
				{//user waits for authentication page and access code response from peer server
					szDialogTag = (string.Compare(m_szAuthenticationRequiered,"true") == 0) ? "waiting.ora.authentication.accesscode":"waiting.ora.noauthentication.accesscode";
				}
				else
				{//user waits for authentication page and don't want access code
					szDialogTag = (string.Compare(m_szAuthenticationRequiered,"true") == 0) ? "waiting.ora.authentication.noaccesscode": "waiting.ora.noauthentication.noaccesscode";
				}
			}
			else
			{
				szDialogTag = (bAccessCode == true)?"waiting.ira.accesscode":"waiting.ira.noaccesscode"; 
			}
			return szDialogTag;
		}
		
		/// <summary>
		/// Builds the instruction text for the remote agent, ending with the user context id
		/// appended without a separator; for "ora" the outbound text replaces the default text.
		/// </summary>
		string determine_confirm_dialog(string stationType,string userContextId)
		{
			string szLongDialog = string.Format("You have been identified has remote inbound agent. Please dial the extension number {0} and after the beeps enter the following code:",m_szPhoneNumber) + string.Format("{0}",userContextId);
			if (string.Compare(stationType, "ora") == 0)
			{
				szLongDialog = string.Format("You have been identified has remote outbound agent.The system will call you at number {0}. Please press confirm if this information is correct...",m_szPhoneNumber);
				szLongDialog += string.Format("{0}",userContextId);
			}
			
			return szLongDialog;
		}
		
		public LoginResponse(bool bSuccess,string szCmd, string szPeerName, string szReason, string szDialog)
		{
			m_bSuccess = bSuccess;
			m_szReason = szReason;
			m_szDialog = szDialog;
			m_szCmd = szCmd;
			m_szPeerName = szPeerName;
		}
	}
}
