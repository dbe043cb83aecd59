/*
 * Page model for a survey's distributions. It holds the survey id and name, plus flags for what
 * the user may do and which distribution features are on. The caller sets every value, and the
 * class has no logic.
 */
using Evsano.API.Survey;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using A4Survey.ValidationAttributes;
using Resources;
using Evsano.API.DTO;
using A4Survey.Controllers;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class DistributionModel
    {
        public bool CanModify { get; set; }
        public int SurveyId { get; set; }
        public string SurveyName { get; set; }
        public bool CanSendEmails { get; set; }
        public bool CanCreateSMSDistribution { get; set; }
        public bool IsAmazonSES { get; set; }
        public bool EnableEnhancedDistributionStatuses { get; set; }
    }
}
