/*
 * Reply frame of message type 2; the byte constructor decodes every byte but the last as ASCII, so
 * it needs at least one byte.
 */
using System.Xml.Serialization;
using Torrira.CatiProxy.Parameter;
using System.Text;
using Torrira.CatiProxy.AudioMonitoring;
namespace Torrira.CatiProxy.Frame
{
	//Reply Message sent to peer server
	public class ReplyMessage : IFrame
	{
		public ReplyMessage():base("ReplyMessage",SystemFrameId.replyframeid)
		{
			m_iMessageType = 2;
		}
		public ReplyMessage(byte[] message):base("ReplyMessage",SystemFrameId.replyframeid)
		{
			Set(Encoding.ASCII.GetString(message,0,message.Length-1));
			m_iMessageType = 2;
		}
	}
	
}
