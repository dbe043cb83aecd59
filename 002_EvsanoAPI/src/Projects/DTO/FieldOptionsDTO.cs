/*
 * Holds a project's field-work options as flat properties: interview navigation and review flags,
 * open-end handling, voice recording, call history contents, do-not-call list settings and
 * response-change tracking.
 */
using System.Collections.Generic;

namespace Evsano.API.Projects.DTO
{
    public class FieldOptionsDTO
    {
        public bool AutomaticCleaning { get; set; }
        public bool LowerCaseInOpenEnds { get; set; }
        public bool TraceCaseDistributionDetails { get; set; }
        public string CallNoteAlias { get; set; }
        public TrackResponseModificationsType TrackResponseModifications { get; set; }
        public IEnumerable<string> TrackResponseModificationsQuestions { get; set; }
        public IEnumerable<string> IncludeInCallHistory { get; set; }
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
        /// <summary>
        /// DoNotCallList picks the list type. DoNotCallListExpiration is a separate int, and this
        /// class gives it no unit.
        /// </summary>
        public DoNotCallListType DoNotCallList { get; set; }
        public int DoNotCallListExpiration { get; set; }
        public int LeewayPeriod { get; set; }
        /// <summary>
        /// ReassignCodes and PIIVariables are single strings, unlike the IEnumerable&lt;string&gt;
        /// lists above. No splitting happens in this class.
        /// </summary>
        public string ReassignCodes { get; set; }
        public string PIIVariables { get; set; }

    }
}
