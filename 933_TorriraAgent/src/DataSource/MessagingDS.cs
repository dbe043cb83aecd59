/*
 * Static message calls for pages. Each fills in the signed-in agent's id, name or the session's
 * UTC offset from UserSession, forwards them with its own arguments to BLManager, and returns the
 * result unchanged.
 */
using System.Collections.Generic;
using System.Data;

using Torrira.Agent.Business;

namespace Torrira.Agent.DataSource
{
	public class MessagingDS : BasePage
	{
		public static DataTable GetReceivedMessages()
		{
            return BLManager.GetReceivedMessages(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.ServerSession.UserUTCDtimeOffset);
		}

		public static int GetAgentNewMessagesCount()
		{
			return BLManager.GetAgentNewMessagesCount(UserSession.UsrSession.loginSession.UserId);
		}

		public static bool SendAgentMessage(List<uint> _recipientIdList, string _subject, string _body)
		{
            // The sender's name is passed along with the id.
            return BLManager.SendAgentMessage(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.UserName, _recipientIdList, _subject, _body);
		}

		public static DataTable GetReceivedMessageByID(string _msgId, uint _senderId)
		{
            return BLManager.GetReceivedMessageByID(_msgId, _senderId, UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.ServerSession.UserUTCDtimeOffset);
		}

		public static DataTable GetSentMessages()
		{
            return BLManager.GetSentMessages(UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.ServerSession.UserUTCDtimeOffset);
		}

		public static DataTable GetSentMessageByID(string _msgId, uint _senderId)
		{
            // Unlike GetReceivedMessageByID, this does not pass the current user's id. Only the
            // given sender id and the offset are sent.
            return BLManager.GetSentMessageByID(_msgId, _senderId, UserSession.UsrSession.ServerSession.UserUTCDtimeOffset);
		}
	}
}
