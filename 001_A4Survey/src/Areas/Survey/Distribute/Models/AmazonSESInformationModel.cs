using Evsano.API.MultiMode;
using Evsano.Data;
using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    /// <summary>
    /// Sending quota and delivery counters for the account. Limits are doubles and counts are whole
    /// numbers.
    /// </summary>
    public class AmazonSESInformationModel
    {
        public double MaxDailyLimit { get; set; }    //Daily Max email in a 24hours period
        public double MaxSendRate { get; set; }     //Rate at which email are sent per second
        public double DayTotalSent { get; set; }
        public long Bounces { get; set; }    //number of rejected emails
        public long Complaints { get; set; }     //number of email marked as spam
        public long Delivered { get; set; }  //total number of email sent that were delivered
        public long Rejected { get; set; }
    }
}
