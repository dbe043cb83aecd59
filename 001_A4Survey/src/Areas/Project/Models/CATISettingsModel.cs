/*
 * Flattens project CATI settings, including the nested monitoring goals, into one form model whose
 * attributes keep each count at zero or more. The DTO constructor first copies the connection
 * settings, then copies monitoring values only when MonitoringGoals is present; otherwise those
 * stay 0 and null. The caller sets ProjectId, QuestionnaireId, CanViewMonitoringGoals and
 * PageModuleEnabled. Validate adds nothing beyond the attributes.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace A4Survey.Areas.Project.Models;

public class CATISettingsModel : IValidatableObject
{
    public CATISettingsModel()
    {
    }

    public CATISettingsModel(CATISettingsDTO settings)
    {
        IdleTimeOut = settings.IdleTimeout;
        SimultaneousConnections = settings.SimultaneousConnections;
        CallDelay = settings.CallDelay;

        if (settings.MonitoringGoals is not null)
        {
            InterviewsToMonitor = settings.MonitoringGoals.InterviewsToMonitor;
            MonitoringType = settings.MonitoringGoals.MonitoringType;
            QuestionsToCompleteInterview = settings.MonitoringGoals.QuestionsToCompleteInterview;
            MinSessionDuration = settings.MonitoringGoals.MinSessionDuration;
            MaxInterviewsPerDay = settings.MonitoringGoals.MaxInterviewsPerDay;
            // The question list is stored as comma-separated text, so [4, 9, 12] gives "4,9,12".
            QuestionsThatCount = string.Join(",", settings.MonitoringGoals.QuestionsThatCount);
        }
    }

    public int ProjectId { get; set; }
    public int QuestionnaireId { get; set; }
    public bool CanViewMonitoringGoals { get; set; }

    [Required, Range(0, int.MaxValue)]
    public int IdleTimeOut { get; set; }

    [Required, Range(0, int.MaxValue)]
    public int SimultaneousConnections { get; set; }

    /// <summary>
    /// CallDelay is a long, so its range upper bound is long.MaxValue rather than int.MaxValue.
    /// </summary>
    [Required, Range(0, long.MaxValue)]
    public long CallDelay { get; set; }

    [Required, Range(0, int.MaxValue)]
    public int InterviewsToMonitor { get; set; }
    public MonitoringType MonitoringType { get; set; }

    /// <summary>
    /// Only required when MonitoringType is QuestionsThatCount; otherwise 0 is accepted.
    /// </summary>
    [RequiredWhen(nameof(MonitoringType), MonitoringType.QuestionsThatCount)]
    public int QuestionsToCompleteInterview { get; set; }

    /// <summary>
    /// Only required for MinDuration monitoring, and never negative.
    /// </summary>
    [Range(0, int.MaxValue)]
    [RequiredWhen(nameof(MonitoringType), MonitoringType.MinDuration)]
    public int MinSessionDuration { get; set; }

    [Required, Range(0, int.MaxValue)]
    public int MaxInterviewsPerDay { get; set; }

    /// <summary>
    /// Holds the comma-joined question list as plain text; no attribute limits its format.
    /// </summary>
    public string QuestionsThatCount { get; set; }
    /// <summary>
    /// The DTO constructor does not fill the completion counters, so they stay 0 unless the caller
    /// sets them.
    /// </summary>
    public int CompletedToDate { get; set; }
    public int CompletedToday { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        return Enumerable.Empty<ValidationResult>();
    }


    public Evsano.API.MultiMode.ModuleEnabled PageModuleEnabled { get; set; }
}
