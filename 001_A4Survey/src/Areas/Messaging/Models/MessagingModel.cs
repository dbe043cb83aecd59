/*
 * Carries one message between the messaging views and the API's MessagingDTO. The DTO constructor
 * copies every field, shifts the UTC MessageDate into the caller's time zone and swaps a null
 * recipient list for an empty one. Convert goes the other way: it parses the string Id back into a
 * Guid and turns a null subject or body into an empty string. Recipients is the one store for
 * recipient ids, and RecipientsJson reads and writes that same list through AutoCompleteHelper.
 */
using Evsano.API.Enums;
using Evsano.API.Message;
using Evsano.API.Message.DTO;
using A4Survey.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Resources;

namespace A4Survey.Areas.Messaging.Models
{
  public class MessagingModel
  {
    #region Properties

    public MessageType MessageType { get; set; }

    public string Id { get; set; }

    public int RecepientId { get; set; }

    public int SenderId { get; set; }

    public string Subject { get; set; }

    public string Body { get; set; }

    public bool Deleted { get; set; }

    public DateTime? MessageDate { get; set; }

    public bool MsgRead { get; set; }

    public string SenderName { get; set; }

    public int SenderContextId { get; set; }

    public List<int> Recipients { get; set; }

    /// <summary>
    /// String form of Recipients for a form field; the setter replaces the whole list with the
    /// parsed ids rather than adding to it.
    /// </summary>
    public string RecipientsJson
    {
      get
      {
        return AutoCompleteHelper.ToString(Recipients);
      }
      set
      {
        Recipients = AutoCompleteHelper.FromString(value).ToList();
      }
    }

    /// <summary>
    /// Validation requires only the display names; no attribute checks the id list itself.
    /// </summary>
    [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
    public string RecipientsNames { get; set; }

    public string RecipientsObjectJson { get; set; }

    public RecipientType RecipientType { get; set; }

    #endregion Properties

    #region Constructor

    /// <summary>
    /// Starts with an empty recipient list so RecipientsJson and Convert work on a list from the
    /// start.
    /// </summary>
    public MessagingModel()
    {
      Recipients = new List<int>();
    }

    public MessagingModel(MessagingDTO messaging, TimeZoneInfo timeZone)
    {
      MessageType = messaging.Type;
      Id = messaging.Id.ToString();
      RecepientId = messaging.RecepientId;
      SenderId = messaging.SenderId;
      Subject = messaging.Subject;
      Body = messaging.Body;
      Deleted = messaging.Deleted;
      // A null date stays null; otherwise the stored UTC value is shown in timeZone, so 12:00 UTC
      // becomes 14:00 for a zone at UTC+2.
      MessageDate = messaging.MessageDate != null ? TimeZoneInfo.ConvertTimeFromUtc(messaging.MessageDate.Value, timeZone) : messaging.MessageDate;
      MsgRead = messaging.MsgRead;
      SenderName = messaging.SenderName;
      SenderContextId = messaging.SenderContextId;
      // ToList builds a new list, so later edits to this model's recipients do not change the
      // DTO's collection.
      Recipients = messaging.Recipients == null ? new List<int>() : messaging.Recipients.ToList();
      RecipientsNames = messaging.RecipientsNames;
    }

    #endregion Constructor
    /// <summary>
    /// Converts MessagingModel into MessagingDTO
    /// </summary>
    /// <returns></returns>
    public MessagingDTO Convert()
    {
      MessagingDTO message = new MessagingDTO();
      // A null or empty Id maps to Guid.Empty; a non-empty Id that is not a Guid string makes the
      // Guid constructor throw.
      message.Id = !string.IsNullOrEmpty(Id) ? new Guid(Id) : default(Guid);
      message.Body = Body != null ? Body : "";
      message.Deleted = Deleted;
      // No time-zone shift is applied here, so the date goes back exactly as the model holds it.
      message.MessageDate = MessageDate;
      message.MessageType = (int)MessageType;
      message.MsgRead = MsgRead;
      message.RecepientId = RecepientId;
      message.RecipientsNames = RecipientsNames;
      message.SenderContextId = SenderContextId;
      message.Recipients = Recipients;
      message.SenderId = SenderId;
      message.SenderName = SenderName;
      message.Subject = Subject != null ? Subject : "";

      return message;
    }
  }
}
