/*
 * Parses a supervisor sign-on reply from children of a dialer-message XML root into text getters
 * that LoginResponse reads. The station type decides locality, and the phone number is read only
 * for non-local stations.
 */
using System.Xml;
using Torrira.CatiProxy.AudioMonitoring;

namespace Torrira.CatiProxy.Parameter
{
	public class SupervisorSignonResponse
	{
		bool m_bOra;
		string m_szStationType = "";
		string m_szPhoneNumber = "";
		string m_szProntoId = "";
		/// <summary>
		/// Defaults to "true", so a reply without authentication-required is treated as requiring
		/// authentication.
		/// </summary>
		string m_szAuthenticationRequired = "true";
		string m_szInboundTimeout = "";
		string m_szSecureAccessCode = "";
		
		public SupervisorSignonResponse(XmlDocument document)
		{
			XmlNode node = document.SelectSingleNode(@"dialer-message/extension-type");
			if (node != null)
			{
				m_szStationType = node.InnerText;
				// Any type other than an exact "local" counts as remote, for example "ora" or
				// "ira"; with no extension-type element, m_bOra stays false and the station
				// reports local.
				m_bOra = (string.Compare(node.InnerText,"local")==0)?false:true;
			}
			if (m_bOra==true)
			{
				node = document.SelectSingleNode(@"dialer-message/remote-agent-phone");
				if (node != null)
				{
					m_szPhoneNumber = node.InnerText;
				}
				
			}
			node = document.SelectSingleNode(@"dialer-message/authentication-required");
			if (node != null)
				m_szAuthenticationRequired = node.InnerText;
			
			node = document.SelectSingleNode(@"dialer-message/remote-inbound-timeout");
			if (node != null)
				m_szInboundTimeout = node.InnerText;
			
			node = document.SelectSingleNode(@"dialer-message/remote-agent-code");
			if (node != null)
				m_szSecureAccessCode = node.InnerText;
			
			node = document.SelectSingleNode(@"dialer-message/pronto-no");
			if (node != null)
				m_szProntoId = node.InnerText;
		}
		
		/// <summary>
		/// Returns the raw text, not a bool; callers compare it with "true".
		/// </summary>
		public string isAuthenticationRequiered()
		{
			return m_szAuthenticationRequired;
		}
		public string getProntoNo()
		{
			return m_szProntoId;
		}
		
		
		public string getInboundTimeout()
		{
			return m_szInboundTimeout;
		}
		
		public bool getOra()
		{
			return m_bOra;
		}
		public bool isLocalStation()
		{
			return !m_bOra;
		}
		
		public string getStationType()
		{
			return m_szStationType;
		}
		
		public string getPhoneNumber()
		{
			return m_szPhoneNumber;
		}
		
		public string getSecureAccessCode()
		{
			return m_szSecureAccessCode;
		}
	}
}
