namespace Resources {
    public partial class Types {
        
        /// <summary>
        ///   Looks up a localized string similar to Friday.
        /// </summary>
        public static string DayOfWeekFriday_Duplicate_1_ {
            get {
                return ResourceManager.GetString("DayOfWeekFriday_Duplicate[1]", resourceCulture);
            }
        }

        public static string DayOfWeekMonday {
            get {
                return ResourceManager.GetString("DayOfWeekMonday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monday.
        /// </summary>
        public static string DayOfWeekMonday_Duplicate_1_ {
            get {
                return ResourceManager.GetString("DayOfWeekMonday_Duplicate[1]", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        public static string DayOfWeekSaturday {
            get {
                return ResourceManager.GetString("DayOfWeekSaturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        public static string DayOfWeekSaturday_Duplicate_1_ {
            get {
                return ResourceManager.GetString("DayOfWeekSaturday_Duplicate[1]", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        public static string DayOfWeekSunday {
            get {
                return ResourceManager.GetString("DayOfWeekSunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        public static string DayOfWeekSunday_Duplicate_1_ {
            get {
                return ResourceManager.GetString("DayOfWeekSunday_Duplicate[1]", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        public static string DayOfWeekThursday {
            get {
                return ResourceManager.GetString("DayOfWeekThursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        public static string DayOfWeekThursday_Duplicate_1_ {
            get {
                return ResourceManager.GetString("DayOfWeekThursday_Duplicate[1]", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        public static string DayOfWeekTuesday {
            get {
                return ResourceManager.GetString("DayOfWeekTuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        public static string DayOfWeekTuesday_Duplicate_1_ {
            get {
                return ResourceManager.GetString("DayOfWeekTuesday_Duplicate[1]", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        public static string DayOfWeekWednesday {
            get {
                return ResourceManager.GetString("DayOfWeekWednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        public static string DayOfWeekWednesday_Duplicate_1_ {
            get {
                return ResourceManager.GetString("DayOfWeekWednesday_Duplicate[1]", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to December.
        /// </summary>
        public static string December {
            get {
                return ResourceManager.GetString("December", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dec.
        /// </summary>
        public static string DecemberAbbr {
            get {
                return ResourceManager.GetString("DecemberAbbr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Desktop.
        /// </summary>
        public static string Desktop {
            get {
                return ResourceManager.GetString("Desktop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Desktop.
        /// </summary>
        public static string DeviceTypeDesktop {
            get {
                return ResourceManager.GetString("DeviceTypeDesktop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smartphone.
        /// </summary>
        public static string DeviceTypeSmartphone {
            get {
                return ResourceManager.GetString("DeviceTypeSmartphone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tablet.
        /// </summary>
        public static string DeviceTypeTablet {
            get {
                return ResourceManager.GetString("DeviceTypeTablet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string DeviceTypeUnknown {
            get {
                return ResourceManager.GetString("DeviceTypeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported.
        /// </summary>
        public static string DeviceTypeUnsupported {
            get {
                return ResourceManager.GetString("DeviceTypeUnsupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string DialingModeEnumAll {
            get {
                return ResourceManager.GetString("DialingModeEnumAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string DialingModeEnumDefault {
            get {
                return ResourceManager.GetString("DialingModeEnumDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        public static string DialingModeEnumPreview {
            get {
                return ResourceManager.GetString("DialingModeEnumPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string DialingModesDefault {
            get {
                return ResourceManager.GetString("DialingModesDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string DialingModesNone {
            get {
                return ResourceManager.GetString("DialingModesNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        public static string DialingModesPreview {
            get {
                return ResourceManager.GetString("DialingModesPreview", resourceCulture);
            }
        }
        
        public static string DichotomizedHeaderChoiceCode {
            get {
                return ResourceManager.GetString("DichotomizedHeaderChoiceCode", resourceCulture);
            }
        }
        
        public static string DichotomizedHeaderChoiceIndex {
            get {
                return ResourceManager.GetString("DichotomizedHeaderChoiceIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discrete.
        /// </summary>
        public static string Discrete {
            get {
                return ResourceManager.GetString("Discrete", resourceCulture);
            }
        }
        
        public static string DispositionCodeCompleted {
            get {
                return ResourceManager.GetString("DispositionCodeCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dropped.
        /// </summary>
        public static string DispositionCodeDropped {
            get {
                return ResourceManager.GetString("DispositionCodeDropped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty.
        /// </summary>
        public static string DispositionCodeEmpty {
            get {
                return ResourceManager.GetString("DispositionCodeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interrupted.
        /// </summary>
        public static string DispositionCodeInterrupted {
            get {
                return ResourceManager.GetString("DispositionCodeInterrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Result.
        /// </summary>
        public static string DispositionCodeNoResult {
            get {
                return ResourceManager.GetString("DispositionCodeNoResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of Quota.
        /// </summary>
        public static string DispositionCodeOutOfQuota {
            get {
                return ResourceManager.GetString("DispositionCodeOutOfQuota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        public static string DispositionCodeReset {
            get {
                return ResourceManager.GetString("DispositionCodeReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Screened Out.
        /// </summary>
        public static string DispositionCodeScreenedOut {
            get {
                return ResourceManager.GetString("DispositionCodeScreenedOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string DistributionItemStatusAll {
            get {
                return ResourceManager.GetString("DistributionItemStatusAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blocked.
        /// </summary>
        public static string DistributionItemStatusBlocked {
            get {
                return ResourceManager.GetString("DistributionItemStatusBlocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bounced.
        /// </summary>
        public static string DistributionItemStatusBounced {
            get {
                return ResourceManager.GetString("DistributionItemStatusBounced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clicked.
        /// </summary>
        public static string DistributionItemStatusClicked {
            get {
                return ResourceManager.GetString("DistributionItemStatusClicked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string DistributionItemStatusCompleted {
            get {
                return ResourceManager.GetString("DistributionItemStatusCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delivered.
        /// </summary>
        public static string DistributionItemStatusDelivered {
            get {
                return ResourceManager.GetString("DistributionItemStatusDelivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dropped.
        /// </summary>
        public static string DistributionItemStatusDropped {
            get {
                return ResourceManager.GetString("DistributionItemStatusDropped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string DistributionItemStatusNone {
            get {
                return ResourceManager.GetString("DistributionItemStatusNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opened.
        /// </summary>
        public static string DistributionItemStatusOpened {
            get {
                return ResourceManager.GetString("DistributionItemStatusOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sent.
        /// </summary>
        public static string DistributionItemStatusSent {
            get {
                return ResourceManager.GetString("DistributionItemStatusSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string DistributionItemStatusSMSAll {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blocked.
        /// </summary>
        public static string DistributionItemStatusSMSBlocked {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSBlocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bounced.
        /// </summary>
        public static string DistributionItemStatusSMSBounced {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSBounced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string DistributionItemStatusSMSCompleted {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delivered.
        /// </summary>
        public static string DistributionItemStatusSMSDelivered {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSDelivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dropped.
        /// </summary>
        public static string DistributionItemStatusSMSDropped {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSDropped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string DistributionItemStatusSMSNone {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sent.
        /// </summary>
        public static string DistributionItemStatusSMSSent {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Started.
        /// </summary>
        public static string DistributionItemStatusSMSStarted {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsubscribed.
        /// </summary>
        public static string DistributionItemStatusSMSUnsubscribed {
            get {
                return ResourceManager.GetString("DistributionItemStatusSMSUnsubscribed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spam.
        /// </summary>
        public static string DistributionItemStatusSPAM {
            get {
                return ResourceManager.GetString("DistributionItemStatusSPAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Started.
        /// </summary>
        public static string DistributionItemStatusStarted {
            get {
                return ResourceManager.GetString("DistributionItemStatusStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undelivered.
        /// </summary>
        public static string DistributionItemStatusUndelivered {
            get {
                return ResourceManager.GetString("DistributionItemStatusUndelivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsubscribed.
        /// </summary>
        public static string DistributionItemStatusUnsubscribed {
            get {
                return ResourceManager.GetString("DistributionItemStatusUnsubscribed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popup.
        /// </summary>
        public static string DistributionPopUpTypeDialog {
            get {
                return ResourceManager.GetString("DistributionPopUpTypeDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link.
        /// </summary>
        public static string DistributionPopUpTypeLink {
            get {
                return ResourceManager.GetString("DistributionPopUpTypeLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notification Bar - Bottom.
        /// </summary>
        public static string DistributionPopUpTypeNotificationBarBottom {
            get {
                return ResourceManager.GetString("DistributionPopUpTypeNotificationBarBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notification Bar - Top.
        /// </summary>
        public static string DistributionPopUpTypeNotificationBarTop {
            get {
                return ResourceManager.GetString("DistributionPopUpTypeNotificationBarTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absolute date.
        /// </summary>
        public static string DistributionSetRespondentAccessExpirationOptionAbsoluteDate {
            get {
                return ResourceManager.GetString("DistributionSetRespondentAccessExpirationOptionAbsoluteDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string DistributionSetRespondentAccessExpirationOptionNone {
            get {
                return ResourceManager.GetString("DistributionSetRespondentAccessExpirationOptionNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of days.
        /// </summary>
        public static string DistributionSetRespondentAccessExpirationOptionNumberOfDays {
            get {
                return ResourceManager.GetString("DistributionSetRespondentAccessExpirationOptionNumberOfDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string DistributionTypeEmail {
            get {
                return ResourceManager.GetString("DistributionTypeEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Reminder.
        /// </summary>
        public static string DistributionTypeEmailReminder {
            get {
                return ResourceManager.GetString("DistributionTypeEmailReminder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Facebook.
        /// </summary>
        public static string DistributionTypeFacebook {
            get {
                return ResourceManager.GetString("DistributionTypeFacebook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popups.
        /// </summary>
        public static string DistributionTypePopUp {
            get {
                return ResourceManager.GetString("DistributionTypePopUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMS.
        /// </summary>
        public static string DistributionTypeSMS {
            get {
                return ResourceManager.GetString("DistributionTypeSMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Twitter.
        /// </summary>
        public static string DistributionTypeTwitter {
            get {
                return ResourceManager.GetString("DistributionTypeTwitter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not use.
        /// </summary>
        public static string DoNotCallListTypeDoNotUse {
            get {
                return ResourceManager.GetString("DoNotCallListTypeDoNotUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enforce.
        /// </summary>
        public static string DoNotCallListTypeEnforce {
            get {
                return ResourceManager.GetString("DoNotCallListTypeEnforce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enforce with expiration.
        /// </summary>
        public static string DoNotCallListTypeEnforceWithExpiration {
            get {
                return ResourceManager.GetString("DoNotCallListTypeEnforceWithExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Doughnut.
        /// </summary>
        public static string Doughnut {
            get {
                return ResourceManager.GetString("Doughnut", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_ACCESSEXPIRATION {
            get {
                return ResourceManager.GetString("DTSSystemVariable_ACCESSEXPIRATION", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_APPOINTMENTDATE {
            get {
                return ResourceManager.GetString("DTSSystemVariable_APPOINTMENTDATE", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_CALLBACKDATE {
            get {
                return ResourceManager.GetString("DTSSystemVariable_CALLBACKDATE", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_CASEID {
            get {
                return ResourceManager.GetString("DTSSystemVariable_CASEID", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_CONNECTIONDURATIONINMINUTES {
            get {
                return ResourceManager.GetString("DTSSystemVariable_CONNECTIONDURATIONINMINUTES", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_CONNECTIONDURATIONINSECONDS {
            get {
                return ResourceManager.GetString("DTSSystemVariable_CONNECTIONDURATIONINSECONDS", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_DEVICE {
            get {
                return ResourceManager.GetString("DTSSystemVariable_DEVICE", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_DEVICEBROWSER {
            get {
                return ResourceManager.GetString("DTSSystemVariable_DEVICEBROWSER", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_DEVICEBROWSERVERSION {
            get {
                return ResourceManager.GetString("DTSSystemVariable_DEVICEBROWSERVERSION", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_DEVICEOS {
            get {
                return ResourceManager.GetString("DTSSystemVariable_DEVICEOS", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_DEVICEVERSION {
            get {
                return ResourceManager.GetString("DTSSystemVariable_DEVICEVERSION", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_GEOLOCATION {
            get {
                return ResourceManager.GetString("DTSSystemVariable_GEOLOCATION", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_LASTCONNECTIONDATE {
            get {
                return ResourceManager.GetString("DTSSystemVariable_LASTCONNECTIONDATE", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_LASTCONNECTIONSTARTTIME {
            get {
                return ResourceManager.GetString("DTSSystemVariable_LASTCONNECTIONSTARTTIME", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_LASTCONNECTIONWEEK {
            get {
                return ResourceManager.GetString("DTSSystemVariable_LASTCONNECTIONWEEK", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_LASTQUESTIONFILLED {
            get {
                return ResourceManager.GetString("DTSSystemVariable_LASTQUESTIONFILLED", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_MANUALDIALING {
            get {
                return ResourceManager.GetString("DTSSystemVariable_MANUALDIALING", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_NUMBEROFCONNECTIONS {
            get {
                return ResourceManager.GetString("DTSSystemVariable_NUMBEROFCONNECTIONS", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_OFFLINEUSER {
            get {
                return ResourceManager.GetString("DTSSystemVariable_OFFLINEUSER", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_PANELISTID {
            get {
                return ResourceManager.GetString("DTSSystemVariable_PANELISTID", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_RECORDLINENUMBER {
            get {
                return ResourceManager.GetString("DTSSystemVariable_RECORDLINENUMBER", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_RESDISPOSITION {
            get {
                return ResourceManager.GetString("DTSSystemVariable_RESDISPOSITION", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_RESEMAIL {
            get {
                return ResourceManager.GetString("DTSSystemVariable_RESEMAIL", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_RESLANGUAGE {
            get {
                return ResourceManager.GetString("DTSSystemVariable_RESLANGUAGE", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_RESPHONE {
            get {
                return ResourceManager.GetString("DTSSystemVariable_RESPHONE", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_RESPIN {
            get {
                return ResourceManager.GetString("DTSSystemVariable_RESPIN", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_RESTIMEZONE {
            get {
                return ResourceManager.GetString("DTSSystemVariable_RESTIMEZONE", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_STATUSQUOTA {
            get {
                return ResourceManager.GetString("DTSSystemVariable_STATUSQUOTA", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_SURVEYLINK {
            get {
                return ResourceManager.GetString("DTSSystemVariable_SURVEYLINK", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_SURVEYNAME {
            get {
                return ResourceManager.GetString("DTSSystemVariable_SURVEYNAME", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_SURVEYURL {
            get {
                return ResourceManager.GetString("DTSSystemVariable_SURVEYURL", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_SURVEYURLPARAMS {
            get {
                return ResourceManager.GetString("DTSSystemVariable_SURVEYURLPARAMS", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_TOTALDURATIONSEC {
            get {
                return ResourceManager.GetString("DTSSystemVariable_TOTALDURATIONSEC", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_UNSUBSCRIBEURL {
            get {
                return ResourceManager.GetString("DTSSystemVariable_UNSUBSCRIBEURL", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_UNSUBSCRIBEURLPARAMS {
            get {
                return ResourceManager.GetString("DTSSystemVariable_UNSUBSCRIBEURLPARAMS", resourceCulture);
            }
        }
        
        public static string DTSSystemVariable_WAVENO {
            get {
                return ResourceManager.GetString("DTSSystemVariable_WAVENO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access.
        /// </summary>
        public static string DtsTypesAccess {
            get {
                return ResourceManager.GetString("DtsTypesAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Case Generator.
        /// </summary>
        public static string DtsTypesCaseGenerator {
            get {
                return ResourceManager.GetString("DtsTypesCaseGenerator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Command Center.
        /// </summary>
        public static string DtsTypesCommandCenter {
            get {
                return ResourceManager.GetString("DtsTypesCommandCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delimited File (CSV).
        /// </summary>
        public static string DtsTypesCsv {
            get {
                return ResourceManager.GetString("DtsTypesCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delimited File (CSV).
        /// </summary>
        public static string DtsTypesCsvEx {
            get {
                return ResourceManager.GetString("DtsTypesCsvEx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interviewer SQL.
        /// </summary>
        public static string DtsTypesInterviewerSql {
            get {
                return ResourceManager.GetString("DtsTypesInterviewerSql", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open/End.
        /// </summary>
        public static string DtsTypesOpendendCsv {
            get {
                return ResourceManager.GetString("DtsTypesOpendendCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panglossia.
        /// </summary>
        public static string DtsTypesPnt {
            get {
                return ResourceManager.GetString("DtsTypesPnt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respondent Generator.
        /// </summary>
        public static string DtsTypesRespondentGenerator {
            get {
                return ResourceManager.GetString("DtsTypesRespondentGenerator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPSS.
        /// </summary>
        public static string DtsTypesSav {
            get {
                return ResourceManager.GetString("DtsTypesSav", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sequential.
        /// </summary>
        public static string DtsTypesSeq {
            get {
                return ResourceManager.GetString("DtsTypesSeq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tab Delimited Text.
        /// </summary>
        public static string DtsTypesTxt {
            get {
                return ResourceManager.GetString("DtsTypesTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CIM.
        /// </summary>
        public static string DtsTypesXml {
            get {
                return ResourceManager.GetString("DtsTypesXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string DuplicateCodeBehaviorAbort {
            get {
                return ResourceManager.GetString("DuplicateCodeBehaviorAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        public static string DuplicateCodeBehaviorIgnore {
            get {
                return ResourceManager.GetString("DuplicateCodeBehaviorIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string DuplicateEmailsOptionsAbort {
            get {
                return ResourceManager.GetString("DuplicateEmailsOptionsAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow.
        /// </summary>
        public static string DuplicateEmailsOptionsAllow {
            get {
                return ResourceManager.GetString("DuplicateEmailsOptionsAllow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        public static string DuplicateEmailsOptionsIgnore {
            get {
                return ResourceManager.GetString("DuplicateEmailsOptionsIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string DuplicatePhoneNumbersOptionsAbort {
            get {
                return ResourceManager.GetString("DuplicatePhoneNumbersOptionsAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow.
        /// </summary>
        public static string DuplicatePhoneNumbersOptionsAllow {
            get {
                return ResourceManager.GetString("DuplicatePhoneNumbersOptionsAllow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        public static string DuplicatePhoneNumbersOptionsIgnore {
            get {
                return ResourceManager.GetString("DuplicatePhoneNumbersOptionsIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string DuplicateRecordNumbersOptionsAbort {
            get {
                return ResourceManager.GetString("DuplicateRecordNumbersOptionsAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        public static string DuplicateRecordNumbersOptionsIgnore {
            get {
                return ResourceManager.GetString("DuplicateRecordNumbersOptionsIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string DuplicateRecordNumbersOptionsUpdate {
            get {
                return ResourceManager.GetString("DuplicateRecordNumbersOptionsUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string EmailInvitationStatusAll {
            get {
                return ResourceManager.GetString("EmailInvitationStatusAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blocked.
        /// </summary>
        public static string EmailInvitationStatusBlocked {
            get {
                return ResourceManager.GetString("EmailInvitationStatusBlocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bounced.
        /// </summary>
        public static string EmailInvitationStatusBounced {
            get {
                return ResourceManager.GetString("EmailInvitationStatusBounced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clicked.
        /// </summary>
        public static string EmailInvitationStatusClicked {
            get {
                return ResourceManager.GetString("EmailInvitationStatusClicked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        public static string EmailInvitationStatusCompleted {
            get {
                return ResourceManager.GetString("EmailInvitationStatusCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delivered.
        /// </summary>
        public static string EmailInvitationStatusDelivered {
            get {
                return ResourceManager.GetString("EmailInvitationStatusDelivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dropped.
        /// </summary>
        public static string EmailInvitationStatusDropped {
            get {
                return ResourceManager.GetString("EmailInvitationStatusDropped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string EmailInvitationStatusNone {
            get {
                return ResourceManager.GetString("EmailInvitationStatusNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opened.
        /// </summary>
        public static string EmailInvitationStatusOpened {
            get {
                return ResourceManager.GetString("EmailInvitationStatusOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sent.
        /// </summary>
        public static string EmailInvitationStatusSent {
            get {
                return ResourceManager.GetString("EmailInvitationStatusSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spam.
        /// </summary>
        public static string EmailInvitationStatusSPAM {
            get {
                return ResourceManager.GetString("EmailInvitationStatusSPAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Started.
        /// </summary>
        public static string EmailInvitationStatusStarted {
            get {
                return ResourceManager.GetString("EmailInvitationStatusStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsubscribed.
        /// </summary>
        public static string EmailInvitationStatusUnsubscribed {
            get {
                return ResourceManager.GetString("EmailInvitationStatusUnsubscribed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string EmailStatusAll {
            get {
                return ResourceManager.GetString("EmailStatusAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At least one email queued.
        /// </summary>
        public static string EmailStatusAtLeastOneMailSent {
            get {
                return ResourceManager.GetString("EmailStatusAtLeastOneMailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bounced.
        /// </summary>
        public static string EmailStatusBounced {
            get {
                return ResourceManager.GetString("EmailStatusBounced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No email queued.
        /// </summary>
        public static string EmailStatusNoMailSent {
            get {
                return ResourceManager.GetString("EmailStatusNoMailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not bounced.
        /// </summary>
        public static string EmailStatusNotBounced {
            get {
                return ResourceManager.GetString("EmailStatusNotBounced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activation Email.
        /// </summary>
        public static string EmailTemplateTypeActivationEmail {
            get {
                return ResourceManager.GetString("EmailTemplateTypeActivationEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Password Email.
        /// </summary>
        public static string EmailTemplateTypeResetPassword {
            get {
                return ResourceManager.GetString("EmailTemplateTypeResetPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASCII (7 bit).
        /// </summary>
        public static string EncodingTypeASCII {
            get {
                return ResourceManager.GetString("EncodingTypeASCII", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unicode (UTF-16).
        /// </summary>
        public static string EncodingTypeUnicode {
            get {
                return ResourceManager.GetString("EncodingTypeUnicode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UTF-8 (8 bit).
        /// </summary>
        public static string EncodingTypeUTF8 {
            get {
                return ResourceManager.GetString("EncodingTypeUTF8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows 1252.
        /// </summary>
        public static string EncodingTypeWindows1252 {
            get {
                return ResourceManager.GetString("EncodingTypeWindows1252", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter value.
        /// </summary>
        public static string EnterValue {
            get {
                return ResourceManager.GetString("EnterValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel.
        /// </summary>
        public static string Excel {
            get {
                return ResourceManager.GetString("Excel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In exclusion list.
        /// </summary>
        public static string ExclusionListTypeInExclusionList {
            get {
                return ResourceManager.GetString("ExclusionListTypeInExclusionList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string ExclusionListTypeNone {
            get {
                return ResourceManager.GetString("ExclusionListTypeNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not in exclusion list.
        /// </summary>
        public static string ExclusionListTypeNotInExclusionList {
            get {
                return ResourceManager.GetString("ExclusionListTypeNotInExclusionList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exec URL.
        /// </summary>
        public static string ExecUrl {
            get {
                return ResourceManager.GetString("ExecUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute SQL.
        /// </summary>
        public static string ExecuteSQL {
            get {
                return ResourceManager.GetString("ExecuteSQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit Survey.
        /// </summary>
        public static string ExitSurvey {
            get {
                return ResourceManager.GetString("ExitSurvey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expert.
        /// </summary>
        public static string Expert {
            get {
                return ResourceManager.GetString("Expert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contains.
        /// </summary>
        public static string ExpressionContains {
            get {
                return ResourceManager.GetString("ExpressionContains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Different than.
        /// </summary>
        public static string ExpressionDifferentThan {
            get {
                return ResourceManager.GetString("ExpressionDifferentThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Does not contain.
        /// </summary>
        public static string ExpressionDoesNotContain {
            get {
                return ResourceManager.GetString("ExpressionDoesNotContain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty.
        /// </summary>
        public static string ExpressionEmpty {
            get {
                return ResourceManager.GetString("ExpressionEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equals.
        /// </summary>
        public static string ExpressionEquals {
            get {
                return ResourceManager.GetString("ExpressionEquals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In.
        /// </summary>
        public static string ExpressionIn {
            get {
                return ResourceManager.GetString("ExpressionIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Less than.
        /// </summary>
        public static string ExpressionLessThan {
            get {
                return ResourceManager.GetString("ExpressionLessThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Less than or equals to.
        /// </summary>
        public static string ExpressionLessThanOrEqual {
            get {
                return ResourceManager.GetString("ExpressionLessThanOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Like.
        /// </summary>
        public static string ExpressionLike {
            get {
                return ResourceManager.GetString("ExpressionLike", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More than.
        /// </summary>
        public static string ExpressionMoreThan {
            get {
                return ResourceManager.GetString("ExpressionMoreThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More than or equals to.
        /// </summary>
        public static string ExpressionMoreThanOrEqual {
            get {
                return ResourceManager.GetString("ExpressionMoreThanOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not empty.
        /// </summary>
        public static string ExpressionNotEmpty {
            get {
                return ResourceManager.GetString("ExpressionNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not in.
        /// </summary>
        public static string ExpressionNotIn {
            get {
                return ResourceManager.GetString("ExpressionNotIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not like.
        /// </summary>
        public static string ExpressionNotLike {
            get {
                return ResourceManager.GetString("ExpressionNotLike", resourceCulture);
            }
        }
        
        public static string Feature_Phone_OS {
            get {
                return ResourceManager.GetString("Feature_Phone_OS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced Data Processing.
        /// </summary>
        public static string FeatureTypeAdvancedDataProcessing {
            get {
                return ResourceManager.GetString("FeatureTypeAdvancedDataProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced Logic.
        /// </summary>
        public static string FeatureTypeAdvancedLogic {
            get {
                return ResourceManager.GetString("FeatureTypeAdvancedLogic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced Reporting.
        /// </summary>
        public static string FeatureTypeAdvancedReporting {
            get {
                return ResourceManager.GetString("FeatureTypeAdvancedReporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Upload.
        /// </summary>
        public static string FeatureTypeFileUploadQuestion {
            get {
                return ResourceManager.GetString("FeatureTypeFileUploadQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDPR.
        /// </summary>
        public static string FeatureTypeGDPR {
            get {
                return ResourceManager.GetString("FeatureTypeGDPR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lookup Tables.
        /// </summary>
        public static string FeatureTypeLookupTables {
            get {
                return ResourceManager.GetString("FeatureTypeLookupTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Users and Permissions.
        /// </summary>
        public static string FeatureTypeManageUserPermissions {
            get {
                return ResourceManager.GetString("FeatureTypeManageUserPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline.
        /// </summary>
        public static string FeatureTypeOffline {
            get {
                return ResourceManager.GetString("FeatureTypeOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panel.
        /// </summary>
        public static string FeatureTypePanel {
            get {
                return ResourceManager.GetString("FeatureTypePanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quotas.
        /// </summary>
        public static string FeatureTypeQuotas {
            get {
                return ResourceManager.GetString("FeatureTypeQuotas", resourceCulture);
            }
        }
    }
}
