/*
 * Maps project field options from a FieldOptionsDTO into a form model. List values become
 * comma-separated text, and values that depend on other settings are normalised. The constructor
 * assigns in order, so DoNotCallListExpiration is computed after DoNotCallList is set. Validate
 * adds two cross-field checks on top of the attributes: the call note alias must not contain a
 * reserved keyword, and Selected tracking needs a question list.
 */
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.RegularExpressions;

namespace A4Survey.Areas.Project.Models;

public class FieldOptionsModel : IValidatableObject
{
    /// <summary>
    /// Starts true for every instance, and neither constructor changes it.
    /// </summary>
    public bool CopiedAllQuestions { get; set; } = true;


    public FieldOptionsModel()
    {
    }

    public FieldOptionsModel(FieldOptionsDTO fieldOptions)
    {
        AutomaticCleaning = fieldOptions.AutomaticCleaning;
        LowerCaseInOpenEnds = fieldOptions.LowerCaseInOpenEnds;
        TraceCaseDistributionDetails = fieldOptions.TraceCaseDistributionDetails;
        CallNoteAlias = fieldOptions.CallNoteAlias;
        TrackResponseModifications = fieldOptions.TrackResponseModifications;

        if (fieldOptions.TrackResponseModificationsQuestions != null)
        {
            TrackResponseModificationsQuestions = string.Join(",", fieldOptions.TrackResponseModificationsQuestions);
        }

        if (fieldOptions.IncludeInCallHistory != null)
        {
            IncludeInCallHistory = string.Join(",", fieldOptions.IncludeInCallHistory);
        }

        AllowNoAnswer = fieldOptions.AllowNoAnswer;
        ReviewOpenEnds = fieldOptions.ReviewOpenEnds;
        Review = fieldOptions.Review;
        AutoSubmit = fieldOptions.AutoSubmit;
        BackwardJumpsAllowed = fieldOptions.BackwardJumpsAllowed;
        DisplayAlias = fieldOptions.DisplayAlias;
        AutoCheckOpenEnds = fieldOptions.AutoCheckOpenEnds;
        ForwardJumpsAllowed = fieldOptions.ForwardJumpsAllowed;
        DisableNextNavigationOnBrowse = fieldOptions.DisableNextNavigationOnBrowse;
        OpenEndsVoiceRecording = fieldOptions.OpenEndsVoiceRecording;
        StatusBarMessage = fieldOptions.StatusBarMessage;
        VoiceRecordingDirectory = fieldOptions.VoiceRecordingDirectory;
        DoNotCallList = fieldOptions.DoNotCallList;
        // The DTO expiration is kept only for EnforceWithExpiration. Any other mode stores 0,
        // which also fits the 0 to 9999 range.
        DoNotCallListExpiration = (DoNotCallList != DoNotCallListType.EnforceWithExpiration) ? 0 : fieldOptions.DoNotCallListExpiration;
        // A zero or negative DTO value falls back to 5, the lowest value the range accepts. For
        // example, 0 gives 5 and 30 stays 30, while 300 is kept but then fails the 5 to 240 range.
        LeewayPeriod = fieldOptions.LeewayPeriod > 0 ? fieldOptions.LeewayPeriod : 5;
        // Null becomes an empty string and semicolons become commas, so "1;2;3" is shown as
        // "1,2,3".
        ReassignCodes = fieldOptions.ReassignCodes == null ? string.Empty : fieldOptions.ReassignCodes.Replace(";", ",");
        PIIVariables = fieldOptions.PIIVariables;
    }

    public int ProjectId { get; set; }
    public int QuestionnaireId { get; set; }
    public bool EnableCAPI { get; set; }
    public bool EnableCATI { get; set; }
    public bool CanReadPII { get; set; }

    public bool AutomaticCleaning { get; set; }
    public bool LowerCaseInOpenEnds { get; set; }
    public bool TraceCaseDistributionDetails { get; set; }

    /// <summary>
    /// Both the 12-character limit and the keyword check in Validate apply to the alias; an empty
    /// alias passes both.
    /// </summary>
    [StringLength(12)]
    public string CallNoteAlias { get; set; }
    public TrackResponseModificationsType TrackResponseModifications { get; set; }
    public string TrackResponseModificationsQuestions { get; set; }
    public string IncludeInCallHistory { get; set; }
    public bool AllowNoAnswer { get; set; }
    public bool ReviewOpenEnds { get; set; }
    public bool Review { get; set; }
    public bool AutoSubmit { get; set; }
    public bool BackwardJumpsAllowed { get; set; }
    public bool DisplayAlias { get; set; }
    public bool AutoCheckOpenEnds { get; set; }
    public bool ForwardJumpsAllowed { get; set; }
    public bool DisableNextNavigationOnBrowse { get; set; }
    public bool OpenEndsVoiceRecording { get; set; }
    public string StatusBarMessage { get; set; }
    public string VoiceRecordingDirectory { get; set; }
    public DoNotCallListType DoNotCallList { get; set; }

    [Range(0, 9999)]
    public int DoNotCallListExpiration { get; set; }

    [Range(5, 240)]
    public int LeewayPeriod { get; set; }

    public string ReassignCodes { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // Each keyword is bounded by \b and matching is case-sensitive. So "INT12" and "MY NAME"
        // match, while "INTERVIEW" and "name" do not.
        var reservedWords = @"\b(INT\d\d|INTRO|INTQT|INT|CB|RV|NAME|LANG|TZONE|NOTES|F6|F11|PANID|PGUID|EMAIL|PIN|S_DIM|S_VIM|S_RES|LASTQ|END|PIN01|TEL\d\d)\b";
        string expression = $"(?<RESKEYWD>({reservedWords}))";

        if (!string.IsNullOrEmpty(CallNoteAlias) && Regex.IsMatch(CallNoteAlias, expression))
        {
            // The error is keyed to "Alias", not to the CallNoteAlias property name.
            yield return new(Resources.ErrorMessages.InvalidExpression, ["Alias"]);
        }

        // Choosing Selected requires a non-blank question list.
        if (TrackResponseModifications == TrackResponseModificationsType.Selected &&
            string.IsNullOrWhiteSpace(TrackResponseModificationsQuestions))
        {
            yield return new(Resources.ErrorMessages.AtLeastOneQuestion, ["TrackResponseModificationsQuestions"]);
        }
    }
    public string PIIVariables { get; set; }
}
