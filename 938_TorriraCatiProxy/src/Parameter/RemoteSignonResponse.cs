/*
 * Reads remote sign-on details from optional children of a dialer-message XML root; a missing
 * element leaves its field at the default, empty text or false.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Torrira.CatiProxy.Parameter
{
	public class RemoteSignonResponse
	{
		bool m_bOra;
		string m_szServerPhoneNumber = "";
		string m_szProjectId = "";
		string m_szInboundTimeout = "";
		string m_szSecureAccessCode = "";
		string m_szProntoNo = "";
		
		/// <summary>
		/// The paths start from the document's root element, so a document with a different root
		/// matches nothing and every field keeps its default.
		/// </summary>
		public RemoteSignonResponse(XmlDocument document)
		{
			XmlNode node = document.SelectSingleNode(@"dialer-message/remote-type-ora");
			if (node != null)
			{
				// Only the exact text "false" gives false; any other text, including empty, means
				// ora, while an absent element leaves false.
				m_bOra = ((string.Compare(node.InnerText,"false") == 0 ) ? false : true);
			}
			node = document.SelectSingleNode(@"dialer-message/remote-agent-phone");
			if (node != null)
			{
				m_szServerPhoneNumber = node.InnerText;
			}
			node = document.SelectSingleNode(@"dialer-message/remote-inbound-timeout");
			if (node != null)
				m_szInboundTimeout  = node.InnerText;
			node = document.SelectSingleNode(@"dialer-message/remote-agent-code");
			if (node != null)
				m_szSecureAccessCode  = node.InnerText;
			node = document.SelectSingleNode(@"dialer-message/pronto-no");
			if (node != null)
				m_szProntoNo = node.InnerText;
		}
		
		public string getProntoNo()
		{
			return m_szProntoNo;
		}
		/// <summary>
		/// Returns the timeout text as received, without conversion.
		/// </summary>
		public string getInboudTimeout()
		{
			return m_szInboundTimeout;
		}
		
		public bool getOra()
		{
			return m_bOra;
		}
		
		public string getProjectId()
		{
			return m_szProjectId;
		}
		
		public string getServerPhoneNumber()
		{
			return m_szServerPhoneNumber;
		}
	}
}
