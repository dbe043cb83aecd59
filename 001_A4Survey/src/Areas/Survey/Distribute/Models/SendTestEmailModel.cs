/*
 * Input for sending test emails of one distribution. The address text splits on CRLF, semicolon,
 * comma or space into EmailAddressesList, with empty pieces dropped and blank input giving an
 * empty array.
 */
using System;
using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class SendTestEmailModel
    {
        public int SurveyId { get; set; }
        public int DistributionId { get; set; }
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
