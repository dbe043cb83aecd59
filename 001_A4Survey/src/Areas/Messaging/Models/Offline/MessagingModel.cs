/*
 * Holds form data for messages in the offline messaging area. MessageModel keeps recipient ids in
 * RecipientIds and exposes them as the string RecipientsJson through AutoCompleteHelper; both that
 * string and the body are required when the form is posted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using A4Survey.Helpers;
using System.Linq;
using Resources;

namespace A4Survey.Areas.Messaging.Models.Offline
{
  public class MessagingModel
  {
  }

  public class MessageModel
  {
    public int Id { get; set; }

    public List<string> Recipients { get; set; }

    public string RecipientsLabel { get; set; }

    public List<int> RecipientIds { get; set; }
    /// <summary>
    /// The setter replaces RecipientIds with the parsed ids, so model binding fills the list from
    /// this one string.
    /// </summary>
    [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
    public string RecipientsJson
    {
      get { return AutoCompleteHelper.ToString(RecipientIds); }
      set { RecipientIds = AutoCompleteHelper.FromString(value).ToList(); }
    }

    [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
    public string Body { get; set; }

    public string CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public DateTime? ReadOn { get; set; }

  }
}
