/*
 * Reads, sends and soft-deletes user messages. The read and delete methods open the system SQL
 * connection, run parameterised commands against MessageInbox or MessageOutbox, and map rows
 * through MessagingConverter. Sending goes through DataManager.MailData instead. A delete only
 * sets Deleted = 1, which GetMessages filters out and GetMessage does not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters.Messaging;
using Torrira.Data;

namespace CommandCenter.WebAPI
{
	public static class MessagingHelper
	{
		public static IEnumerable<Messaging> GetMessages(MessageTypes messageTypes, string sort, int contextId, int userId)
		{
			var connection = Torrira.Service.ProviderFactory.Instance.GetSystemDBConnection() as SqlConnection;
			try
			{
				var orderBy = sort ?? "";
				// Dashes are stripped and the rest is used as a column name; the sort direction is
				// fixed per box, ascending for the inbox and descending for the outbox. The
				// aliases messagedate (in any case) and shortmessage map to real columns, so
				// "-messageDate" on the inbox sorts by [DateReceived].
				orderBy = orderBy.Replace("-", "").Trim();
				if (sort != null && sort.ToLower().Replace("-", "").Trim() == "messagedate" && messageTypes == MessageTypes.Inbox)
					orderBy = "DateReceived";
				if (sort != null && sort.ToLower().Replace("-", "").Trim() == "messagedate" && messageTypes == MessageTypes.Outbox)
					orderBy = "CreationDate";
				if (sort != null && sort.ToLower().Replace("-", "").Trim() == "shortmessage")
					orderBy = sort = "Body";

				// The joins through tblPages, USM_User and tblAgents tie the user to the context.
				// Inbox rows are limited to this recipient, not deleted, and sent from the same
				// context; outbox rows are this sender's undeleted messages.
				var command = new SqlCommand(messageTypes == MessageTypes.Inbox
					? string.Format(@"SELECT * FROM 
                        (select ROW_NUMBER() OVER(ORDER BY {0}) as RowNum, MsgId, mi.SenderName, Subject, Body, DateReceived, MsgRead 
                        FROM [tblPages] AS ctxPg
                        INNER JOIN [USM_User] AS us ON us.[ContextId]=CAST (ctxPg.[StaticValue] AS INT)
                        INNER JOIN [tblPages] AS usPg ON usPg.[StaticValue]=LTRIM(STR(us.[UserId]))
                        INNER JOIN [tblAgents] AS ag ON ag.[k_Id]=usPg.[k_Id]
	                    INNER JOIN MessageInbox as mi ON mi.RecipientId = @userId
                        WHERE ctxPg.[k_Id]=@contextId AND ctxPg.[Kind]=10025 AND usPg.[Name]='USMId' AND usPg.[Kind]=10020 AND ag.[k_Id] = @userId AND mi.Deleted=0 AND mi.SenderContextId = @contextId) source", QuoteIdentifier(orderBy))
					: string.Format("SELECT * FROM (select ROW_NUMBER() OVER(   ORDER BY {0} DESC) as RowNum\t\t,  MsgId, Subject, Body, CreationDate, RecipientsNames,SenderName From MessageOutbox where SenderId = @userId AND Deleted=0) source", QuoteIdentifier(orderBy)));
				command.Parameters.AddWithValue("@userId", userId);
				command.Parameters.AddWithValue("@contextId", contextId);
				command.Connection = connection;
				if (connection != null)
					connection.Open();
				var reader = command.ExecuteReader();
				var table = new DataTable();
				table.Load(reader);
				if (connection != null)
					connection.Close();
				return MessagingConverter.Convert(table, messageTypes);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public static Guid SendMessage(Messaging messaging, int contextId, int userId)
		{
			// StoreMessage saves one message with all recipients and returns its Id; each
			// recipient's inbox is then filled by a separate call.
			messaging.Id = DataManager.MailData.StoreMessage(Convert.ToInt32(contextId), userId, messaging.Subject, messaging.Body, messaging.Recipients.ToList(), messaging.RecipientsNames);
			foreach (var recipient in messaging.Recipients.ToList())
				DataManager.MailData.AddAllNewSentMessagesToInbox(Convert.ToInt32(contextId), recipient);
			return messaging.Id;
		}

		public static Messaging GetMessage(MessageTypes messageTypes, Guid messageId)
		{
			var connection = Torrira.Service.ProviderFactory.Instance.GetSystemDBConnection() as SqlConnection;
			try
			{
				var command = new SqlCommand(string.Format("SELECT * FROM {0} WHERE MsgId = @msgId", messageTypes == MessageTypes.Inbox ? "MessageInbox" : "MessageOutbox"));
				command.Parameters.AddWithValue("@msgId", messageId);
				command.Connection = connection;
				if (connection != null)
					connection.Open();
				var reader = command.ExecuteReader();
				var table = new DataTable();
				table.Load(reader);
				// The read flag is set after the row was loaded, so the returned message still
				// shows its previous MsgRead value.
				if (messageTypes == MessageTypes.Inbox)
				{
					var updateCommand = new SqlCommand("UPDATE MessageInbox SET MsgRead = 1 WHERE MsgId = @msgId") { Connection = connection };
					updateCommand.Parameters.AddWithValue("@msgId", messageId);
					updateCommand.ExecuteNonQuery();
				}
				if (connection != null)
					connection.Close();
				// When no message has this Id, Rows[0] throws.
				return MessagingConverter.Convert(table.Rows[0], messageTypes);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public static void DeleteMessage(MessageTypes messageTypes, Guid messageId)
		{
			var connection = Torrira.Service.ProviderFactory.Instance.GetSystemDBConnection() as SqlConnection;
			try
			{
				// This is a soft delete: the row stays in the table and only GetMessages hides it.
				var command = new SqlCommand(string.Format("UPDATE {0} SET Deleted = 1 WHERE MsgId = @msgId", messageTypes == MessageTypes.Inbox ? "MessageInbox" : "MessageOutbox"));
				command.Parameters.AddWithValue("@msgId", messageId);
				command.Connection = connection;
				if (connection != null)
					connection.Open();
				command.ExecuteNonQuery();
				if (connection != null)
					connection.Close();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		private static string QuoteIdentifier(string name)
		{
			// Wraps the name in brackets and doubles any closing bracket, so "a]b" becomes
			// "[a]]b]" and the whole text stays one identifier.
			return "[" + name.Replace("]", "]]") + "]";
		}
	}
}
