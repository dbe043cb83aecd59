using Evsano.Model.ClientDatabase;

namespace Evsano.Model.ClientDatabase
{
    /// <summary>
    /// The following are the activity types that can be logged to the ChangeLog
    /// table.  DO NOT CHANGE THE OLD VALUES or MODIFY EXISTING VALUES.  Only
    /// ADD new values at the bottom of the list
    /// </summary>
    public enum ChangeLogEventType
    {
        /// <summary>
        /// An object (Questionnaire, report, etc) was created
        /// </summary>
        Create = 1,

        /// <summary>
        /// An object (Questionnaire, report, etc) was update
        /// </summary>
        Update = 2,

        /// <summary>
        /// An object (Questionnaire, report, etc) was deleted
        /// </summary>
        Delete = 3,

        /// <summary>
        /// An object (Questionnaire, report, etc) was copied
        /// </summary>
        Copy = 4,

        /// <summary>
        /// A questionnaire moved to the distribution state
        /// </summary>
        Deploy = 5,

        /// <summary>
        /// A questionnaire moved to the design state
        /// </summary>
        Reset = 6,

        /// <summary>
        /// A questionnaire was restored (undelete)
        /// </summary>
        Restore = 7,

        /// <summary>
        /// A find and replace was performed on a questionnaire for a given language
        /// row
        /// </summary>
        FindAndReplace = 8,

        /// <summary>
        /// Activate an object
        /// </summary>
        Activate = 9,

        /// <summary>
        /// DeActivate an object
        /// </summary>
        Deactivate = 10,

        /// <summary>
        /// An object has started
        /// </summary>
        Started = 11,

        /// <summary>
        /// An object has finished
        /// </summary>
        Completed = 12,

        /// <summary>
        /// An error has occurred
        /// </summary>
        Error = 13,

        /// <summary>
        /// Clearing transient logs
        /// </summary>
        Clear = 14,

        /// <summary>
        /// Manual panel synchronization
        /// </summary>
        ManualPanelSync = 15,

        /// <summary>
        /// Anonymize
        /// </summary>
        Anonymize = 16,
        AnonymizeRespondents = 17,
        ClearRecord = 18,
        Insert = 19,
        ResetSurveyResponse = 20,
        StateChanged = 21,
        Survey_Changed = 22,
        UpdateResponse = 23,
    }
}
