/*
 * Contract for sending messages, testing and closing the connection, and reading the last message
 * id and server response.
 */
using System.Net.Mail;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient
{
    public interface ISendEmails
    {
        bool SendEmail(TorriraEmailMessage mailMessage, int? respondentId=null, int? taskId=null);
        bool TestConnection();
        void CloseConnection();
        string LastMessageId { get; set; }
        string LastMessageResponse { get; set; }
    }
}
