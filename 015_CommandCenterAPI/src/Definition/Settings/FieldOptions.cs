/*
 * FieldOptions is a flat serializable set of interview and project options. Its InstalationItem
 * attribute pairs each property with a Section and Ident key, spread over OPTIONS, PROJECT,
 * TRACKRESPONSE, TRACKHISTORICRESPONSE, VOICE and CALLBACKS. Property names often differ from
 * their keys, so the attribute, not the name, is what links a property to its stored setting.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    [DataContract]
    public class FieldOptions
    {
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "AUTO CLEANING")]
        public bool AutomaticCleaning { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "ALLOW LOWER CASE IN OPENEND")]
        public bool LowerCaseInOpenEnds { get; set; }
        /// <summary>
        /// The key BufferTraceDetailEnabled does not match the property name, and renaming the
        /// property leaves the key unchanged.
        /// </summary>
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "BufferTraceDetailEnabled")]
        public bool TraceCaseDistributionDetails { get; set; }
        [DataMember]
        [InstalationItem(Section = "PROJECT", Ident = "ALIAS CALL NOTE HISTO QUESTION")]
        public string CallNoteAlias { get; set; }
        [DataMember]
        [InstalationItem(Section = "PROJECT", Ident = "TRACK RESPONSE MODIFICATIONS")]
        public TrackResponseModificationsType TrackResponseModifications { get; set; }
        /// <summary>
        /// TrackResponseModificationsQuestions and IncludeInCallHistory both use the Ident
        /// QUESTION, so only their sections, TRACKRESPONSE and TRACKHISTORICRESPONSE, keep them
        /// apart. Both are arrays and are null unless set.
        /// </summary>
        [DataMember]
        [InstalationItem(Section = "TRACKRESPONSE", Ident = "QUESTION")]
        public string[] TrackResponseModificationsQuestions { get; set; }
        [DataMember]
        [InstalationItem(Section = "TRACKHISTORICRESPONSE", Ident = "QUESTION")]
        public string[] IncludeInCallHistory { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "ALLOW NO ANSWER")]
        public bool AllowNoAnswer { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "REVIEW OPEN ENDS")]
        public bool ReviewOpenEnds { get; set; }
        /// <summary>
        /// Review maps to ALLOW REVIEW, separate from ReviewOpenEnds above, which has its own key.
        /// </summary>
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "ALLOW REVIEW")]
        public bool Review { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "AutoSubmit")]
        public bool AutoSubmit { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "ALLOWED BACKWARDS JUMPS")]
        public bool BackwardJumpsAllowed { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "DISPLAY ALIAS")]
        public bool DisplayAlias { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "AutoCheckOpenEnd")]
        public bool AutoCheckOpenEnds { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "ALLOW FORWARD JUMPS")]
        public bool ForwardJumpsAllowed { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "DisableNextNavigationOnBrowse")]
        public bool DisableNextNavigationOnBrowse { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "AUTO DIALING")]
        public bool AutoDialing { get; set; }
        /// <summary>
        /// Despite the OpenEnds property name, the key is ACTIVE VOICE CAPTURE under OPTIONS, while
        /// the recording path and extension below sit under VOICE.
        /// </summary>
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "ACTIVE VOICE CAPTURE")]
        public bool OpenEndsVoiceRecording { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "PERMANENT MESSAGE")]
        public string StatusBarMessage { get; set; }
        [DataMember]
        [InstalationItem(Section = "VOICE", Ident = "RECORD PATH")]
        public string VoiceRecordingDirectory { get; set; }
        [DataMember]
        [InstalationItem(Section = "VOICE", Ident = "RECORD EXT")]
        public string VoiceRecordingFileExtension { get; set; }
        /// <summary>
        /// DoNotCallList is an enum setting, and DoNotCallListExpiration is an int under its own
        /// key; no unit is stated in the code.
        /// </summary>
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "DNC")]
        public DoNotCallListType DoNotCallList { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "DNCREGISTRATIONEXPIRINGPERIOD")]
        public int DoNotCallListExpiration { get; set; }
        [DataMember]
        [InstalationItem(Section = "CALLBACKS", Ident = "LEEWAY_PERIOD")]
        public int LeewayPeriod { get; set; }
        /// <summary>
        /// ReassignCodes and PIIVariables are each kept as one string rather than as an array like
        /// the question lists above.
        /// </summary>
        [DataMember]
        [InstalationItem(Section = "CALLBACKS", Ident = "REASSIGN_CODES")]
        public string ReassignCodes { get; set; }
        [DataMember]
        [InstalationItem(Section = "OPTIONS", Ident = "PIIVariables")]
        public string PIIVariables { get; set; }
    }
}
