/*
 * Holds the session settings form; only TimeOut carries validation, while the concurrency limit,
 * resume and start questions and flags are taken as posted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Evsano.API.Settings;

namespace A4Survey.Areas.Survey.Models
{
    public class SettingsSessionModel
    {
        public int QuestionnaireId { get; set; }
        public bool IsReadonly { get; set; }
        /// <summary>
        /// The range is 1 to 21 * 60, that is 1260, both ends inclusive, so 0 fails.
        /// </summary>
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        [Range(1, 21 * 60, ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RangeValidation")]
        public int TimeOut { get; set; }
        public int? MaxConcurrentRespondent { get; set; }

        public QuestionModel ResumeCompletedAt { get; set; }
        public QuestionModel ResumeNotCompletedAt { get; set; }
        public QuestionModel StartQuestion { get; set; }

        public bool PreventIndexing { get; set; }

        public bool ExecuteAdvancedActionsOnResume { get; set; }
    }
}
