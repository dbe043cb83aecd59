/*
 * Exposes an A4S deployment's settings as typed properties over a keyed settings list handed to
 * the base class. Each getter reads a named entry through the inherited GetSettingValue helpers
 * and falls back to its own default when the entry is absent; each setter writes the same key
 * back. The key strings here must therefore match wherever the same list is read or written
 * elsewhere. SyncItemHistory describes one entry of the sync history kept as text in
 * SyncHistoryJSON, with ParsedDate turning its string date into a DateTime for queries.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class A4SDeploymentSettings : PanelCompatibleProjectDeploymentSettings
    {
        /// <summary>
        /// Wraps an existing page property list, such as the one ProjectDeploymentA4S reads from
        /// the project page, so the properties below read and write that list's entries.
        /// </summary>
        public A4SDeploymentSettings(SortedListEx _pageProperties) : base(_pageProperties)
        {

        }

        public A4SDeploymentSettings()
        {

        }

        /// <summary>
        /// Defaults to 0 when the key is absent, as do QuestionnaireId, QuotasSynchronizationTaskId
        /// and InterviewerProjectId.
        /// </summary>
        public int SurveyId
        {
            get
            {
                return GetSettingValueInt("SurveyId", 0);
            }
            set
            {
                SetSettingValueInt("SurveyId", value);
            }
        }

        public int QuestionnaireId
        {
            get
            {
                return GetSettingValueInt("QuestionnaireId", 0);
            }
            set
            {
                SetSettingValueInt("QuestionnaireId", value);
            }
        }

        /// <summary>
        /// Unlike the other flags, this one defaults to true, so quota synchronization counts as on
        /// until the key is stored as false.
        /// </summary>
        public bool SynchronizeQuotas
        {
            get
            {
                return GetSettingValueBool("SynchronizeQuotas", true);
            }
            set
            {
                SetSettingValueBool("SynchronizeQuotas", value);
            }
        }

        public int QuotasSynchronizationTaskId
        {
            get
            {
                return GetSettingValueInt("QuotasSynchronizationTaskId", 0);
            }
            set
            {
                SetSettingValueInt("QuotasSynchronizationTaskId", value);
            }
        }

        public bool RemoveCompletedCases
        {
            get
            {
                return GetSettingValueBool("RemoveCompletedCases", false);
            }
            set
            {
                SetSettingValueBool("RemoveCompletedCases", value);
            }
        }

        public string QuestionnaireExtractResult
        {
            get
            {
                return GetSettingValueString("QuestionnaireExtractResult", string.Empty);
            }

            set
            {
                SetSettingValueString("QuestionnaireExtractResult", value);
            }
        }

        public string QuestionnaireImportResult
        {
            get
            {
                return GetSettingValueString("QuestionnaireImportResult", string.Empty);
            }
            set
            {
                SetSettingValueString("QuestionnaireImportResult", value);
            }
        }

        /// <summary>
        /// The only setting typed as a nullable DateTime, and it is read without a fallback value.
        /// </summary>
        public DateTime? LastSynchronization
        {
            get
            {
                return GetSettingValueNullableDateTime("LastSynchronization");
            }

            set
            {
                SetSettingValueNullableDateTime("LastSynchronization", value);
            }
        }

        /// <summary>
        /// ProjectModeA4S.SaveProjectDeployment overwrites this with the mode's interviewer project
        /// id before each save it makes.
        /// </summary>
        public int InterviewerProjectId
        {
            get
            {
                return GetSettingValueInt("InterviewerProjectId", 0);
            }
            set
            {
                SetSettingValueInt("InterviewerProjectId", value);
            }
        }

        public bool SyncCaseIds
        {
            get
            {
                return GetSettingValueBool("SyncCaseIds", false);
            }
            set
            {
                SetSettingValueBool("SyncCaseIds", value);
            }
        }

        public string SyncHistoryJSON
        {
            get
            {
                return GetSettingValueString("SyncHistoryJSON", String.Empty);
            }
            set
            {
                SetSettingValueString("SyncHistoryJSON", value);
            }
        }


    }

    //Json Object saving history of syncs
    public class SyncItemHistory
    {
        /// <summary>
        /// All five members are plain strings; Date is expected in the sortable pattern that
        /// ParsedDate parses.
        /// </summary>
        public string ExtractResult { get; set; }
        public string ImportResult { get; set; }
        public string Date { get; set; }
        public string Mode { get; set; }
        public string Questions { get; set; }

        //parsed datetime to use with LINQ query
        public DateTime ParsedDate
        {
            get
            {
                // Only the invariant sortable pattern yyyy-MM-ddTHH:mm:ss is accepted. A null,
                // empty or differently formatted Date yields DateTime.MinValue, because
                // TryParseExact sets the out value to MinValue on failure, so such entries sort
                // before every real date.
                DateTime ro = DateTime.MinValue;
                if (!String.IsNullOrEmpty(Date))
                {
                    DateTime.TryParseExact(Date, System.Globalization.DateTimeFormatInfo.InvariantInfo.SortableDateTimePattern, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out ro);
                }
                return ro;
            }
        }
    }

}
