/*
 * Plain data shapes that the survey application and the server exchange as JSON. InterviewModel
 * arrives with a Next, while PreflightModel and NavigationResultModel go back out, nesting the
 * page, answer, quota, validation error, respondent and device shapes. They hold no logic. The
 * converters in this program fill the pages, quotas, validation errors and answer lists from
 * survey engine objects.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Enums;

namespace Torrira.S2.Models
{
    /// <summary>
    /// What the browser posts with Next: the page's answers and the respondent's language.
    /// </summary>
    public class InterviewModel
    {
        /// <summary>
        /// AnswersConverter turns these back into an engine AnswerCollection; a null list gives an
        /// empty collection.
        /// </summary>
        public IList<AnswerModel> Answers { get; set; }
        public RespondentModel Respondent { get; set; }
    }

    /// <summary>
    /// The state the survey application starts from (Respondent/Preflight).
    /// </summary>
    public class PreflightModel
    {
        public RespondentModel Respondent { get; set; }
        public DeviceModel Device { get; set; }
        public IEnumerable<AnswerModel> Answers { get; set; }
        public IEnumerable<AnswerModel> TrackedAnswers { get; set; }
        /// <summary>
        /// This is the shape QuotaConverter builds from the engine's strata.
        /// </summary>
        public IEnumerable<QuotaModel> Strata { get; set; }
        /// <summary>
        /// PageDefinitionConverter returns null for a null page definition, so this can be null.
        /// </summary>
        public PageModel CurrentPage { get; set; }
        public bool PreventIndexing { get; set; }
        public string SurveyTitle { get; set; }
        public string CustomHead { get; set; }
    }

    /// <summary>
    /// The answer of a navigation (next, back, shortcut, go to, answers updated).
    /// </summary>
    public class NavigationResultModel
    {
        public bool IsSuccessful { get; set; }
        public PageModel CurrentPage { get; set; }
        public RespondentModel Respondent { get; set; }
        public IEnumerable<QuotaModel> Strata { get; set; }
        public IEnumerable<AnswerModel> Answers { get; set; }
        /// <summary>
        /// There is one entry per error per variable, so the same VariableName can appear several
        /// times.
        /// </summary>
        public IEnumerable<ValidationErrorModel> Errors { get; set; }
    }

    /// <summary>
    /// The page to display: its questions in order, each with the variables it answers.
    /// </summary>
    public class PageModel
    {
        /// <summary>
        /// BlockId and Matrix are copied unchanged from the engine's page definition.
        /// </summary>
        public int BlockId { get; set; }
        public int Matrix { get; set; }
        public string Language { get; set; }
        public bool IsFirstPage { get; set; }
        public bool IsLastPage { get; set; }
        /// <summary>
        /// Questions keep the page definition's order.
        /// </summary>
        public IEnumerable<PageQuestionModel> Questions { get; set; }
    }

    public class PageQuestionModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Type is the question type's name, not an id.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Computed variables are left out.
        /// </summary>
        public IEnumerable<PageVariableModel> Variables { get; set; }
    }

    public class PageVariableModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class ValidationErrorModel
    {
        public string VariableName { get; set; }
        public MessageCodeType Code { get; set; }
        /// <summary>
        /// This is the error's own text if it has one; otherwise it is the survey's message for
        /// Code in the page language, or in "en" when the language is null.
        /// </summary>
        public string Message { get; set; }
        public bool IsSoftPrompt { get; set; }
    }

    public class RespondentModel
    {
        public string Id { get; set; }
        public int RespondentId { get; set; }
        public int SurveyId { get; set; }
        public int SurveyVersion { get; set; }
        public bool Simulated { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string TimeZone { get; set; }
        public string Pin { get; set; }
        public string Language { get; set; }
        public DispositionCode DispositionCode { get; set; }
        /// <summary>
        /// Being a non-nullable DateTime, it is DateTime.MinValue when never set.
        /// </summary>
        public DateTime AppointmentDate { get; set; }
        public string LastAnsweredQuestion { get; set; }
        public int Seed { get; set; }
        public bool IsNew { get; set; }
        public bool IgnoreForcedQuit { get; set; }
        public string IpAddress { get; set; }
        public int AccessCount { get; set; }
        public string InputAccess { get; set; }
        public int PanelistId { get; set; }
        public int SampleId { get; set; }
        public int PanelistPoints { get; set; }
    }

    public class DeviceModel
    {
        public string Model { get; set; }
        public int Browser { get; set; }
        public string Os { get; set; }
        public string Version { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// One stratum of the survey's quotas, as the page's quota logic reads it.
    /// </summary>
    public class QuotaModel
    {
        public int Id { get; set; }
        public string Expression { get; set; }
        /// <summary>
        /// Quota, Frequency, Online and Status are copied unchanged from the engine stratum.
        /// </summary>
        public int Quota { get; set; }
        public int Frequency { get; set; }
        public int Online { get; set; }
        public int Status { get; set; }
    }

    public class ShortcutModel
    {
        public string BlockName { get; set; }
        public bool ExitToNextQuestion { get; set; }
    }
}
