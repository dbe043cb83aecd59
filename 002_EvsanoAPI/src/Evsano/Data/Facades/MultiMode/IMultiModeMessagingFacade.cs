using Evsano.API.DTO;
using Evsano.API.Message;
using Evsano.API.Message.DTO;
using System;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Multimode messaging facade
    /// </summary>
    public interface IMultiModeMessagingFacade
    {
        /// <summary>
        /// Deletes outbox/sentItems message
        /// </summary>
        void DeleteMessage(MessageType type, Guid messageId);

        /// <summary>
        /// Gets detail messaging
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        MessagingDTO GetMessage(Guid id, MessageType type = MessageType.Received);

        /// <summary>
        /// Gets the list of messages
        /// </summary>
        /// <param name="tableParams"></param>
        /// <returns></returns>
        DataTableResultDTO GetMessages(DataTableParamsDTO tableParams);

        /// <summary>
        /// Gets the number of inboxed messages
        /// </summary>
        /// <returns></returns>
        int GetMessagesCount();

        /// <summary>
        /// Sends a message
        /// </summary>
        /// <param name="messagingDto"></param>
        /// <returns></returns>
        Guid SendMessage(MessagingDTO messagingDto);
    }
}
