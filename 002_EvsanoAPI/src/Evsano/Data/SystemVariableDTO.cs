/*
 * Describes system variables: each has several names, a dollar-prefixed token, a field length, a
 * PII flag and an optional SQL field and table mapping. The base type keeps these values in
 * protected fields behind plain get/set properties and can be copied through its copy constructor
 * or Clone. Each derived class is a preset whose parameterless constructor overwrites the fields
 * with fixed values after the empty base constructor has run. The presets hide the base Clone with
 * their own, which returns a newly constructed default object rather than a copy. So the Clone
 * that runs, and whether setter changes survive it, depends on the static type of the reference.
 */
using System;
namespace Evsano.Data
{
    /// <summary>
    /// Fields are protected rather than private so each preset constructor can assign them
    /// directly. IsPII has no such field and is set through its property. Nothing is validated, so
    /// null names, empty mappings and any field length are accepted.
    /// </summary>
    public class SystemVariableDTO
    {
        protected string name;
        protected string shortName;
        protected string displayName;
        protected string dollarName;
        /// <summary>
        /// Every preset here sets a positive length. Objects built with the parameterless or
        /// two-argument constructor keep 0 until FieldLength is set.
        /// </summary>
        protected int fieldLength;
        /// <summary>
        /// Set independently of sqlFieldName and sqlTableName. Every preset except the record line
        /// number one sets it true, including several that leave both SQL names as empty strings.
        /// </summary>
        protected bool isSqlBase;
        protected string sqlFieldName;
        protected string sqlTableName;

        /// <summary>
        /// Leaves all strings null, fieldLength 0 and both flags false. Each preset's constructor
        /// implicitly runs this one first and then overwrites every protected field, so the preset
        /// values always win.
        /// </summary>
        public SystemVariableDTO()
        {
        }

        /// <summary>
        /// Fills only the name and display name. The short name, dollar name and SQL names stay
        /// null, the length stays 0 and both flags stay false, so callers must set anything else
        /// they need through the properties.
        /// </summary>
        public SystemVariableDTO(string _name, string _displayName)
        {
            name = _name;
            displayName = _displayName;
        }

        /// <summary>
        /// Copies all nine values one by one. The strings are shared references, but .NET strings
        /// are immutable, so later changes to either object never reach the other through them. A
        /// null argument throws NullReferenceException at the first field read.
        /// </summary>
        public SystemVariableDTO(SystemVariableDTO variable)
        {
            name = variable.name;
            shortName = variable.shortName;
            displayName = variable.displayName;
            dollarName = variable.dollarName;
            fieldLength = variable.fieldLength;
            isSqlBase = variable.isSqlBase;
            sqlFieldName = variable.sqlFieldName;
            sqlTableName = variable.sqlTableName;
            // IsPII has no protected field, so it is copied through the property. Without this
            // line every copy and every base Clone would come back with the flag reset to false.
            IsPII = variable.IsPII;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public string DollarName
        {
            get { return dollarName; }
            set { dollarName = value; }
        }

        public int FieldLength
        {
            get { return fieldLength; }
            set { fieldLength = value; }
        }

        public string SqlFieldName
        {
            get { return sqlFieldName; }
            set { sqlFieldName = value; }
        }

        public string SqlTableName
        {
            get { return sqlTableName; }
            set { sqlTableName = value; }
        }

        public bool IsSqlBase
        {
            get { return isSqlBase; }
            set { isSqlBase = value; }
        }
        /// <summary>
        /// An auto-property that defaults to false. Only the email, phone and geolocation presets
        /// set it to true.
        /// </summary>
        public bool IsPII { get; set; }

        /// <summary>
        /// Goes through the copy constructor, so the result is always a plain SystemVariableDTO,
        /// even when the source is a derived preset. Derived classes hide this method with new
        /// instead of overriding it, so a call through a SystemVariableDTO reference runs this
        /// version and keeps the current values. A call through the derived type runs the preset's
        /// own Clone.
        /// </summary>
        public SystemVariableDTO Clone()
        {
            return new SystemVariableDTO(this);
        }
    }

    /// <summary>
    /// IsSqlBase is true, yet SqlFieldName and SqlTableName are empty strings rather than null.
    /// Code that checks the mapping has to test for empty, not only for null.
    /// </summary>
    public class SystemVariableProjectName : SystemVariableDTO
    {
        public SystemVariableProjectName()
        {
            name = "SurveyName";
            shortName = "PNAME";
            displayName = "SurveyName";
            fieldLength = 255;
            dollarName = "$PNAME";
            isSqlBase = true;
            sqlFieldName = "";
            sqlTableName = "";
        }

        /// <summary>
        /// Builds a new preset instead of copying this one, so values changed through setters after
        /// construction are lost. Every preset's Clone below likewise constructs a new object
        /// rather than copying.
        /// </summary>
        public new SystemVariableProjectName Clone()
        {
            return new SystemVariableProjectName();
        }
    }

    /// <summary>
    /// Name, ShortName and DisplayName are one string here, while the SQL column name is a
    /// different one. Code that matches a variable to a column must use SqlFieldName, not Name.
    /// </summary>
    public class SystemVariableRecordNo : SystemVariableDTO
    {
        public SystemVariableRecordNo()
        {
            name = "CaseId";
            shortName = "CaseId";
            displayName = "CaseId";
            fieldLength = 10;
            dollarName = "$Q";
            isSqlBase = true;
            sqlFieldName = "resRespondent";
            sqlTableName = "Respondent";
        }

        public new SystemVariableRecordNo Clone()
        {
            return new SystemVariableRecordNo();
        }
    }

    /// <summary>
    /// Name carries a seconds suffix that the SQL column name lacks, another case where Name and
    /// SqlFieldName differ.
    /// </summary>
    public class SystemVariableTotalDuration : SystemVariableDTO
    {
        public SystemVariableTotalDuration()
        {
            name = "TotalDurationSec";
            shortName = "TotalDurationSec";
            displayName = "TotalDurationSec";
            fieldLength = 10;
            dollarName = "$TOTDUR";
            isSqlBase = true;
            sqlFieldName = "TotalDuration";
            sqlTableName = "Respondent";
        }

        public new SystemVariableTotalDuration Clone()
        {
            return new SystemVariableTotalDuration();
        }
    }

    /// <summary>
    /// Here Name equals SqlFieldName, while ShortName, DisplayName and DollarName are three other
    /// strings. A lookup must use the same property the variable was keyed on.
    /// </summary>
    public class SystemVariableLanguage : SystemVariableDTO
    {
        public SystemVariableLanguage()
        {
            name = "ResLanguage";
            shortName = "LANG";
            displayName = "Language";
            fieldLength = 2;
            dollarName = "$L";
            isSqlBase = true;
            sqlFieldName = "ResLanguage";
            sqlTableName = "Respondent";
        }

        public new SystemVariableLanguage Clone()
        {
            return new SystemVariableLanguage();
        }
    }

    /// <summary>
    /// Reads the same column and table as the week-day and start-time presets below. Only the
    /// names, the DollarName and the field length (10, 2 and 8) tell the three apart.
    /// </summary>
    public class SystemVariableLastCallDate : SystemVariableDTO
    {
        public SystemVariableLastCallDate()
        {
            name = "LastConnectionDate";
            shortName = "LtConnDt";
            displayName = "LastConnectionDate";
            fieldLength = 10;
            dollarName = "$LCD";
            isSqlBase = true;
            sqlFieldName = "ResLastCallDate";
            sqlTableName = "Respondent";
        }

        public new SystemVariableLastCallDate Clone()
        {
            return new SystemVariableLastCallDate();
        }
    }

    /// <summary>
    /// Same SQL mapping as the last-call-date preset, but with a field length of 2.
    /// </summary>
    public class SystemVariableLastCallWeekDay : SystemVariableDTO
    {
        public SystemVariableLastCallWeekDay()
        {
            name = "LastConnectionWeek";
            shortName = "LtConnWd";
            displayName = "LastConnectionWeek";
            fieldLength = 2;
            dollarName = "$LCWD";
            isSqlBase = true;
            sqlFieldName = "ResLastCallDate";
            sqlTableName = "Respondent";
        }

        public new SystemVariableLastCallWeekDay Clone()
        {
            return new SystemVariableLastCallWeekDay();
        }
    }

    /// <summary>
    /// Its field length of 1 is shared only with the manual-dialing preset. Name and DisplayName
    /// use the same two words in opposite order.
    /// </summary>
    public class SystemVariableStatusQuota : SystemVariableDTO
    {
        public SystemVariableStatusQuota()
        {
            name = "StatusQuota";
            shortName = "StatusQ";
            displayName = "QuotaStatus";
            fieldLength = 1;
            dollarName = "$O";
            isSqlBase = true;
            sqlFieldName = "ResBlocked";
            sqlTableName = "Respondent";
        }

        public new SystemVariableStatusQuota Clone()
        {
            return new SystemVariableStatusQuota();
        }
    }

    /// <summary>
    /// The third preset mapped to the same last-call column. With a field length of 8 it differs
    /// from the date preset's 10.
    /// </summary>
    public class SystemVariableLastCallStartTime : SystemVariableDTO
    {
        public SystemVariableLastCallStartTime()
        {
            name = "LastConnectionStartTime";
            shortName = "LtCallST";
            displayName = "LastConnectionStartTime";
            fieldLength = 8;
            dollarName = "$LCST";
            isSqlBase = true;
            sqlFieldName = "ResLastCallDate";
            sqlTableName = "Respondent";
        }

        public new SystemVariableLastCallStartTime Clone()
        {
            return new SystemVariableLastCallStartTime();
        }
    }

    /// <summary>
    /// Has a DollarName and a field length but no SQL column or table, although IsSqlBase is true.
    /// The minutes preset below is built the same way with its own names.
    /// </summary>
    public class SystemVariableCallDurationInSeconds : SystemVariableDTO
    {
        public SystemVariableCallDurationInSeconds()
        {
            name = "ConnectionDurationInSeconds";
            shortName = "CallDurS";
            displayName = "ConnectionDurationInSeconds";
            fieldLength = 5;
            dollarName = "$LCDS";
            isSqlBase = true;
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableCallDurationInSeconds Clone()
        {
            return new SystemVariableCallDurationInSeconds();
        }
    }

    public class SystemVariableCallDurationInMinutes : SystemVariableDTO
    {
        public SystemVariableCallDurationInMinutes()
        {
            name = "ConnectionDurationInMinutes";
            shortName = "CallDurM";
            displayName = "ConnectionDurationInMinutes";
            fieldLength = 5;
            dollarName = "$LCDM";
            isSqlBase = true;
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableCallDurationInMinutes Clone()
        {
            return new SystemVariableCallDurationInMinutes();
        }
    }

    /// <summary>
    /// Allows 255 characters, the same length as the project name and the device and URL presets.
    /// It maps to the resLastCompQuest column.
    /// </summary>
    public class SystemVariableLastQuestionFilled : SystemVariableDTO
    {
        public SystemVariableLastQuestionFilled()
        {
            name = "LastQuestionFilled";
            shortName = "LtQuestF";
            displayName = "LastQuestionFilled";
            fieldLength = 255;
            dollarName = "$LCQ";
            isSqlBase = true;
            sqlFieldName = "resLastCompQuest";
            sqlTableName = "Respondent";
        }

        public new SystemVariableLastQuestionFilled Clone()
        {
            return new SystemVariableLastQuestionFilled();
        }
    }

    /// <summary>
    /// A field length of 2 is shared by the language, week-day, wave-number and last-call-result
    /// presets.
    /// </summary>
    public class SystemVariableCallCount : SystemVariableDTO
    {
        public SystemVariableCallCount()
        {
            name = "NumberOfConnections";
            shortName = "CallCnt";
            displayName = "NumberOfConnections";
            fieldLength = 2;
            dollarName = "$A";
            isSqlBase = true;
            sqlFieldName = "resCallCount";
            sqlTableName = "Respondent";
        }

        public new SystemVariableCallCount Clone()
        {
            return new SystemVariableCallCount();
        }
    }
    /// <summary>
    /// Sets isSqlBase before dollarName, unlike the presets above. Each line writes a separate
    /// field, so the order has no effect on the result.
    /// </summary>
    public class SystemVariableWaveNo : SystemVariableDTO
    {
        public SystemVariableWaveNo()
        {
            name = "WaveNo";
            shortName = "WaveNo";
            displayName = "WaveNo";
            fieldLength = 2;
            isSqlBase = true;
            dollarName = "$WN";
            sqlFieldName = "resCallCount";
            sqlTableName = "Respondent";
        }

        public new SystemVariableCallCount Clone()
        {
            return new SystemVariableCallCount();
        }
    }
    /// <summary>
    /// Name is the raw column string, identical to SqlFieldName. DisplayName is a shorter label,
    /// and ShortName is a third, abbreviated form.
    /// </summary>
    public class SystemVariableLastCallResult : SystemVariableDTO
    {
        public SystemVariableLastCallResult()
        {
            name = "resDisposition";
            shortName = "LtCallR";
            displayName = "Disposition";
            fieldLength = 2;
            dollarName = "$R";
            isSqlBase = true;
            sqlFieldName = "resDisposition";
            sqlTableName = "Respondent";
        }

        public new SystemVariableLastCallResult Clone()
        {
            return new SystemVariableLastCallResult();
        }
    }

    /// <summary>
    /// The only preset with IsSqlBase false. Its SQL field and table names are empty strings, as in
    /// the presets that set the flag true without a mapping.
    /// </summary>
    public class SystemVariableRecordLineNumber : SystemVariableDTO
    {
        public SystemVariableRecordLineNumber()
        {
            name = "RecordLineNumber";
            shortName = "RcLineN";
            displayName = "RecordLineNumber";
            fieldLength = 3;
            dollarName = "$RLN";
            isSqlBase = false;
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableRecordLineNumber Clone()
        {
            return new SystemVariableRecordLineNumber();
        }
    }

    /// <summary>
    /// One of only three presets that set IsPII to true. The flag survives the copy constructor and
    /// the base Clone because the copy constructor assigns it explicitly.
    /// </summary>
    public class SystemVariableEmail : SystemVariableDTO
    {
        public SystemVariableEmail()
        {
            name = "ResEmail";
            shortName = "EMAIL";
            displayName = "Email";
            fieldLength = 320;
            isSqlBase = true;
            dollarName = "$EMAIL";
            sqlFieldName = "resEmail";
            sqlTableName = "Respondent";
            IsPII = true;
        }

        public new SystemVariableCallCount Clone()
        {
            return new SystemVariableCallCount();
        }
    }

    /// <summary>
    /// Flagged as PII like the email preset, and mapped to a column on the same table.
    /// </summary>
    public class SystemVariablePhone : SystemVariableDTO
    {
        public SystemVariablePhone()
        {
            name = "ResPhone";
            shortName = "PHONE";
            displayName = "Phone";
            fieldLength = 32;
            isSqlBase = true;
            dollarName = "$PHONE";
            sqlFieldName = "resPhone";
            sqlTableName = "Respondent";
            IsPII = true;
        }

        public new SystemVariableCallCount Clone()
        {
            return new SystemVariableCallCount();
        }
    }

    /// <summary>
    /// Never assigns IsPII, so it stays false from the property default.
    /// </summary>
    public class SystemVariablePanelistId : SystemVariableDTO
    {
        public SystemVariablePanelistId()
        {
            name = "PanelistId";
            shortName = "PANELISTID";
            displayName = "PanelistId";
            fieldLength = 16;
            isSqlBase = true;
            dollarName = "$PANELISTID";
            sqlFieldName = "panelistId";
            sqlTableName = "Respondent";
        }

        public new SystemVariableCallCount Clone()
        {
            return new SystemVariableCallCount();
        }
    }

    /// <summary>
    /// Name keeps the lowercase column prefix and equals SqlFieldName, while ShortName and
    /// DisplayName drop it.
    /// </summary>
    public class SystemVariableTimeZone : SystemVariableDTO
    {
        public SystemVariableTimeZone()
        {
            name = "resTimeZone";
            shortName = "TimeZone";
            displayName = "TimeZone";
            fieldLength = 65;
            isSqlBase = true;
            dollarName = "$TZONE";
            sqlFieldName = "resTimeZone";
            sqlTableName = "Respondent";
        }

        public new SystemVariableCallCount Clone()
        {
            return new SystemVariableCallCount();
        }
    }

    /// <summary>
    /// IsPII is not set here, so it stays false. Its field length of 100 differs from every other
    /// preset.
    /// </summary>
    public class SystemVariablePIN : SystemVariableDTO
    {
        public SystemVariablePIN()
        {
            name = "ResPIN";
            shortName = "PIN";
            displayName = "PIN";
            fieldLength = 100;
            isSqlBase = true;
            dollarName = "$PIN";
            sqlFieldName = "resPIN";
            sqlTableName = "Respondent";
        }

        public new SystemVariablePIN Clone()
        {
            return new SystemVariablePIN();
        }
    }

    /// <summary>
    /// The URL, URL-parameter, unsubscribe and unsubscribe-parameter presets share this shape:
    /// length 255, IsSqlBase true and empty SQL names. They differ only in their name strings.
    /// </summary>
    public class SystemVariableProjectUrl : SystemVariableDTO
    {
        public SystemVariableProjectUrl()
        {
            name = "SurveyURL";
            shortName = "PURL";
            displayName = "SurveyURL";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$PURL";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableProjectUrl Clone()
        {
            return new SystemVariableProjectUrl();
        }
    }

    public class SystemVariableProjectUrlParams : SystemVariableDTO
    {
        public SystemVariableProjectUrlParams()
        {
            name = "SurveyURLParams";
            shortName = "PURLPARAMS";
            displayName = "SurveyURLParams";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$PURLPARAMS";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableProjectUrlParams Clone()
        {
            return new SystemVariableProjectUrlParams();
        }
    }

    public class SystemVariableUnsubscribeUrl : SystemVariableDTO
    {
        public SystemVariableUnsubscribeUrl()
        {
            name = "UnsubscribeUrl";
            shortName = "UNSUBSCRIBEURL";
            displayName = "UnsubscribeURL";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$UNSUBSCRIBEURL";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableUnsubscribeUrl Clone()
        {
            return new SystemVariableUnsubscribeUrl();
        }
    }

    public class SystemVariableUnsubscribeUrlParams : SystemVariableDTO
    {
        public SystemVariableUnsubscribeUrlParams()
        {
            name = "UnsubscribeUrlParams";
            shortName = "UNSUBSCRIBEURLPARAMS";
            displayName = "UnsubscribeURLParams";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$UNSUBSCRIBEURLPARAMS";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableUnsubscribeUrlParams Clone()
        {
            return new SystemVariableUnsubscribeUrlParams();
        }
    }

    /// <summary>
    /// The device presets all use length 255, IsSqlBase true and empty SQL names. They differ in
    /// Name, ShortName and DisplayName.
    /// </summary>
    public class SystemVariableDevice : SystemVariableDTO
    {
        public SystemVariableDevice()
        {
            name = "Device";
            shortName = "Device";
            displayName = "Device";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$DEVICE";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableDevice Clone()
        {
            return new SystemVariableDevice();
        }
    }

    public class SystemVariableDeviceOS : SystemVariableDTO
    {
        public SystemVariableDeviceOS()
        {
            name = "DeviceOS";
            shortName = "DeviceOS";
            displayName = "DeviceOS";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$DEVICEOS";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableDeviceOS Clone()
        {
            return new SystemVariableDeviceOS();
        }
    }

    public class SystemVariableDeviceVersion : SystemVariableDTO
    {
        public SystemVariableDeviceVersion()
        {
            name = "DeviceVersion";
            shortName = "DeviceVersion";
            displayName = "DeviceVersion";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$DEVICE";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableDeviceVersion Clone()
        {
            return new SystemVariableDeviceVersion();
        }
    }

    public class SystemVariableDeviceBrowser : SystemVariableDTO
    {
        public SystemVariableDeviceBrowser()
        {
            name = "DeviceBrowser";
            shortName = "DeviceBrowser";
            displayName = "DeviceBrowser";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$DEVICEBROWSER";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableDeviceBrowser Clone()
        {
            return new SystemVariableDeviceBrowser();
        }
    }

    public class SystemVariableDeviceBrowserVersion : SystemVariableDTO
    {
        public SystemVariableDeviceBrowserVersion()
        {
            name = "DeviceBrowserVersion";
            shortName = "DeviceBrowserVersion";
            displayName = "DeviceBrowserVersion";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$DEVICEBROWSERVERSION";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableDeviceBrowserVersion Clone()
        {
            return new SystemVariableDeviceBrowserVersion();
        }
    }

    /// <summary>
    /// Flagged as PII although it has no SQL mapping, so the flag does not depend on whether a
    /// column exists.
    /// </summary>
    public class SystemVariableGeoLocation : SystemVariableDTO
    {
        public SystemVariableGeoLocation()
        {
            name = "GeoLocation";
            shortName = "GeoLocation";
            displayName = "Geolocation";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$GEOLOCATION";
            sqlFieldName = "";
            sqlTableName = "";
            IsPII = true;
        }

        public new SystemVariableGeoLocation Clone()
        {
            return new SystemVariableGeoLocation();
        }
    }


    /// <summary>
    /// SqlFieldName adds an Id suffix to the name, so the column and Name differ.
    /// </summary>
    public class SystemVariableOfflineUser : SystemVariableDTO
    {
        public SystemVariableOfflineUser()
        {
            name = "OfflineUser";
            shortName = "OfflineUser";
            displayName = "OfflineUser";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$OFFLINEUSER";
            sqlFieldName = "OfflineUserId";
            sqlTableName = "Respondent";
        }

        public new SystemVariableOfflineUser Clone()
        {
            return new SystemVariableOfflineUser();
        }
    }

    /// <summary>
    /// DollarName here is not "$" plus the upper-cased Name, so it cannot be derived from Name.
    /// </summary>
    public class SystemVariableAppointmentDate : SystemVariableDTO
    {
        public SystemVariableAppointmentDate()
        {
            name = "AppointmentDate";
            shortName = "AppointmentDate";
            displayName = "AppointmentDate";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$APPOINTMENT";
            sqlFieldName = "AppointmentDate";
            sqlTableName = "Respondent";
        }

        public new SystemVariableAppointmentDate Clone()
        {
            return new SystemVariableAppointmentDate();
        }
    }

    /// <summary>
    /// Another preset with an abbreviated DollarName and no SQL mapping.
    /// </summary>
    public class SystemVariableSurveyLink : SystemVariableDTO
    {
        public SystemVariableSurveyLink()
        {
            name = "SurveyLink";
            shortName = "SurveyLink";
            displayName = "SurveyLink";
            fieldLength = 255;
            isSqlBase = true;
            dollarName = "$SLINK";
            sqlFieldName = "";
            sqlTableName = "";
        }

        public new SystemVariableSurveyLink Clone()
        {
            return new SystemVariableSurveyLink();
        }
    }
    /// <summary>
    /// SqlFieldName adds a Date suffix to Name, so Name cannot stand in for the column.
    /// </summary>
    public class SystemVariableAccessExpiration : SystemVariableDTO
    {
        public SystemVariableAccessExpiration()
        {
            name = "AccessExpiration";
            shortName = "AccessExpiration";
            displayName = "AccessExpiration";
            fieldLength = 23;
            isSqlBase = true;
            dollarName = "$ACCESSEXPIRATION";
            sqlFieldName = "AccessExpirationDate";
            sqlTableName = "Respondent";
        }

        public new SystemVariableAccessExpiration Clone()
        {
            return new SystemVariableAccessExpiration();
        }
    }
    /// <summary>
    /// Maps to table RespondentCATI rather than Respondent, as does the call-back-date preset. It
    /// sets IsPII to false explicitly, which matches the default.
    /// </summary>
    public class SystemVariableManualDialing : SystemVariableDTO
    {
        public SystemVariableManualDialing()
        {
            name = "ManualDialing";
            shortName = "ManualDialing";
            displayName = "ManualDialing";
            fieldLength = 1;
            isSqlBase = true;
            dollarName = "$MD";
            sqlFieldName = "ManualDialing";
            sqlTableName = "RespondentCATI";
            IsPII = false;
        }

        public new SystemVariableManualDialing Clone()
        {
            return new SystemVariableManualDialing();
        }
    }
    /// <summary>
    /// Also on RespondentCATI. Here Name, ShortName, DisplayName and SqlFieldName are all the same
    /// string.
    /// </summary>
    public class SystemVariableCallBackDate : SystemVariableDTO
    {
        public SystemVariableCallBackDate()
        {
            name = "CallBackDate";
            shortName = "CallBackDate";
            displayName = "CallBackDate";
            fieldLength = 24;
            isSqlBase = true;
            dollarName = "$CALLBACKDATE";
            sqlFieldName = "CallBackDate";
            sqlTableName = "RespondentCATI";
            IsPII = false;
        }

        public new SystemVariableCallBackDate Clone()
        {
            return new SystemVariableCallBackDate();
        }
    }
}
