using Evsano.API.DTO;
using Evsano.API.Message.DTO;
using System;
using System.Collections.Generic;

namespace Evsano.Data.Facades.Message
{
    /// <summary>
    /// Offline messages for a user. The read, deleted and update lists take an optional from date,
    /// and a null date means no date filter. Clients are expected to keep their local copy in sync
    /// through these incremental calls, then push their own edits back through
    /// UpdateOfflineMessages, which returns the ids of messages whose updates conflicted.
    /// </summary>
    public interface IMessageFacade
    {
        /// <summary>
        /// Checks if a message recipient has permission to read a message
        /// </summary>
        /// <param name="recipientId"></param>
        /// <param name="messageId"></param>
        /// <returns>true if recipient can read</returns>
        bool CanReadMessage(int recipientId, int messageId);
        /// <summary>
        /// Loads an offline message for a user if the user has permission
        /// </summary>
        /// <param name="messageId"></param>
        /// <returns></returns>
        OfflineMessageDTO GetOfflineMessageById(int messageId);
        /// <summary>
        /// Gets the list of offline messages for a user,
        /// optionally filtering to only return
        /// messages sent or modified after a specified date
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="from"></param>
        /// <returns></returns>
        IEnumerable<OfflineMessageDTO> GetOfflineMessages(int userId, DateTime? from = null);

        /// <summary>
        /// Gets the list of messages for the specified user
        /// </summary>
        /// <param name="tableParams"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        DataTableResultDTO GetOfflineMessages(DataTableParamsDTO tableParams, int userId);

        /// <summary>
        /// Gets the list of offline messages which were deleted for a user,
        /// optionally filtering to only return
        /// messages sent or modified after a specified date
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="from"></param>
        /// <returns></returns>
        IEnumerable<int> GetOfflineMessagesDeleted(int userId, DateTime? from = null);

        /// <summary>
        /// Gets the list of offline messages which were read for a user,
        /// optionally filtering to only return
        /// messages sent or modified after a specified date
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="from"></param>
        /// <returns></returns>
        IEnumerable<int> GetOfflineMessagesRead(int userId, DateTime? from = null);

        /// <summary>
        /// Count of unread offline messages addressed to a user
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        int GetOfflineMessagesUnreadCount(int userId);

        /// <summary>
        /// Gets the list of message updates which have changed for a user,
        /// optionally filtering to only return
        /// messages sent or modified after a specified date
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="from"></param>
        /// <returns></returns>
        OfflineMessageUpdatesDTO GetOfflineMessageUpdates(int userId, DateTime? from = null);

        /// <summary>
        /// Reports whether the given recipient is on the message; note that the argument order here
        /// is message id first, while CanReadMessage takes the recipient id first.
        /// </summary>
        bool MessageRecipientExists(int messageId, int recipientId);

        /// <summary>
        /// Sends an offline message
        /// </summary>
        /// <param name="senderId"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        OfflineMessageDTO SendOfflineMessage(int senderId, MessageDTO message);

        /// <summary>
        /// Receive the list of updates to be applied to the server
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="updates"></param>
        /// <returns>returns list of message ids for conflicting updates</returns>
        IEnumerable<int> UpdateOfflineMessages(int userId, MessageUpdatesDTO updates);
    }
}
