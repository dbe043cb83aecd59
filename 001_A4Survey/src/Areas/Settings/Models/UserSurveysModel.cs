using System.Web;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Model used to perform update on portal users to create/delete survey rights
    /// </summary>
    public class UserSurveysModel
    {
        /// <summary>
        /// UserId
        /// </summary>
        public int UserId { get; set; }
        
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get; set; }
    }
}
