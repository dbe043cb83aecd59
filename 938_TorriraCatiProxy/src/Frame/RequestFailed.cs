/*
 * Failure frame with message type 1 and status 2, so success checks return false; the byte
 * overload keeps the whole message as ASCII text.
 */
using System.Text;
using System.Xml.Serialization;
namespace Torrira.CatiProxy.Frame
{
	 public class RequestFailed:IFrame
	 {
		public RequestFailed(string reason)
			:base("ReplyFailed",SystemFrameId.replyframeid)
		{
			m_iMessageType = 1;
			m_iStatus = 2;
			this.Reason(reason);
		}
		
		public RequestFailed(byte[] message, string reason)
			:base("ReplyFailed",SystemFrameId.replyframeid)
		{
			this.Set(System.Text.ASCIIEncoding.ASCII.GetString(message));
			m_iMessageType = 1;
			this.Reason(2,reason);
		}
	 }
	
}
