/*
 * Form input for a named recipient list. The addresses arrive as one block of text, and
 * EmailAddressesList splits them into separate entries.
 */
using System;
using System.ComponentModel.DataAnnotations;
using A4Survey.ValidationAttributes;
using Resources;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class CreateRecipientListModel
    {
        public int Id { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Name { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string EmailAddresses { get; set; }

        public string[] EmailAddressesList
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(EmailAddresses))
                    return EmailAddresses.Split(new string[] { "\r\n", ";", ",", " " }, StringSplitOptions.RemoveEmptyEntries);
                else
                    return new string[0];
            }
        }

    }
}
