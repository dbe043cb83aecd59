/*
 * Routes message reads, sends and deletes to the command center through CommandCenterProxy, using
 * the inherited Token. A MessageType value picks the mailbox: Received maps to the inbox route and
 * any other value maps to the outbox.
 */
using System;
using Evsano.API.DTO;
using Evsano.API.Message;
using Evsano.API.Message.DTO;
using Evsano.Data.DataGrid;
using Newtonsoft.Json;

namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModeMessagingFacade : MultiModeFacade, IMultiModeMessagingFacade
    {
        public MultiModeMessagingFacade(MultiModeContext context) : base(context)
        {
        }

        public DataTableResultDTO GetMessages(DataTableParamsDTO tableParams)
        {
            // The "type" quick filter is read as an int and cast, so a value that is not Received
            // pages the outbox.
            var type = (MessageType) tableParams.GetQuickFilterParam<int>("type");
            return CommandCenterProxy.ExecuteDataTableRequest<MessagingDTO>($"messages/{(type == MessageType.Received ? "inbox" : "outbox")}", Token, tableParams);
        }

        /// <summary>
        /// An empty response yields a new, empty MessagingDTO instead of null.
        /// </summary>
        public MessagingDTO GetMessage(Guid id, MessageType type = MessageType.Received)
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"messages/{(type == MessageType.Received ? "inbox" : "outbox")}/{id}", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return new MessagingDTO();
            }
            return JsonConvert.DeserializeObject<MessagingDTO>(queryResult);
        }

        public Guid SendMessage(MessagingDTO messagingDto)
        {
            // Sending always posts to the outbox route, and the new message's Guid is read from
            // the typed result.
            return CommandCenterProxy.ExecutePostRequest<MessagingDTO>($"messages/outbox", Token, messagingDto).Id;
        }

        /// <summary>
        /// Counts unread inbox messages, and an empty response counts as 0.
        /// </summary>
        public int GetMessagesCount()
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"messages/inbox/unread", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return 0;
            }
            return JsonConvert.DeserializeObject<int>(queryResult);
        }

        public void DeleteMessage(MessageType type, Guid messageId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"messages/{(type == MessageType.Received ? "inbox" : "outbox")}/{messageId}", Token);
        }
    }
}
