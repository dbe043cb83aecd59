/*
 * Builds Messaging objects from DataTable rows, and messageType decides which columns are read.
 * Inbox reads MsgRead and DateReceived, Outbox reads RecipientsNames, and every type other than
 * Inbox takes its date from CreationDate. Null text columns become empty strings. The table and
 * single-row overloads repeat the same mapping, so a change to one must be made in both.
 */
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.Messaging
{
    public class MessagingConverter : DataTableConverter
    {

        /// <summary>
        /// Converts the specified dt.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <returns></returns>
        public static IEnumerable<CommandCenter.API.Definition.Messaging> Convert(System.Data.DataTable dt, CommandCenter.API.Enums.MessageTypes messageType)
        {
            // Rows are mapped lazily, so a missing column or a null MsgId or date throws when the
            // caller enumerates, not when this returns.
            return from System.Data.DataRow row in
                       dt.Rows
                   select new CommandCenter.API.Definition.Messaging
                   {
                       Body = row.Field<string>("Body") ?? "",
                       Id = row.Field<Guid>("MsgId"),
                       MsgRead = messageType == MessageTypes.Inbox ? row.Field<bool?>("MsgRead") ?? false : false,
                       SenderName = row.Field<string>("SenderName") ?? "",
                       Subject = row.Field<string>("Subject") ?? "",
                       RecipientsNames = messageType == MessageTypes.Outbox ? row.Field<string>("RecipientsNames") ?? "" : "",
                       MessageDate = messageType == MessageTypes.Inbox ? row.Field<DateTime>("DateReceived") : row.Field<DateTime>("CreationDate"),
                       MessageType = messageType
                   };
        }
        /// <summary>
        /// Converts the specified row.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <returns></returns>
        public static CommandCenter.API.Definition.Messaging Convert(System.Data.DataRow row, CommandCenter.API.Enums.MessageTypes messageType)
        {
            // Eager one-row version of the mapping above, with the same column rules per
            // messageType.
            return new CommandCenter.API.Definition.Messaging
            {
                Body = row.Field<string>("Body") ?? "",
                Id = row.Field<Guid>("MsgId"),
                MsgRead = messageType == MessageTypes.Inbox ? row.Field<bool?>("MsgRead") ?? false : false,
                SenderName = row.Field<string>("SenderName") ?? "",
                Subject = row.Field<string>("Subject") ?? "",
                RecipientsNames = messageType == MessageTypes.Outbox ? row.Field<string>("RecipientsNames") ?? "" : "",
                MessageDate = messageType == MessageTypes.Inbox ? row.Field<DateTime>("DateReceived") : row.Field<DateTime>("CreationDate"),
                MessageType = messageType
            };
        }


    }
}
