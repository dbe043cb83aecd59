using System;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents info required to read a random survey and a respondent data
    /// </summary>
    [Serializable]
    public class RespondentSessionInfo
    {
        /// <summary>
        /// Represents Client Id
        /// </summary>
        public int ClientId { get; set; }
        /// <summary>
        /// Represents Survey Id
        /// </summary>
        public int SurveyId { get; set; }
        /// <summary>
        /// Represents Survey Version
        /// </summary>
        public int Version { get; set; }
        /// <summary>
        /// Represents Respondent Id
        /// </summary>
        public int RespondentId { get; set; }
        /// <summary>
        /// Represents Sequence Progression Position
        /// </summary>
        public int SequenceProgressionPosition { get; set; }

        /// <summary>
        /// Takes version before respondentId, although the assignments come in a different order;
        /// watch argument order when calling.
        /// </summary>
        public RespondentSessionInfo(int clientId, int surveyId, int version, int respondentId, int sequenceProgressionPosition)
        {
            ClientId = clientId;
            SurveyId = surveyId;
            RespondentId = respondentId;
            Version = version;
            SequenceProgressionPosition = sequenceProgressionPosition;
        }

        /// <summary>
        /// All zeros, which IsEmpty reports as true.
        /// </summary>
        public static RespondentSessionInfo CreateEmpty()
        {
            return new RespondentSessionInfo(0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Leaves respondent data in place, so the session can still point at a respondent after
        /// the survey is cleared.
        /// </summary>
        public void ClearSurveyInfo()
        {
            ClientId = 0;
            SurveyId = 0;
            Version = 0;
        }

        public void ClearRespondentInfo()
        {
            RespondentId = 0;
            SequenceProgressionPosition = 0;
        }

        public bool IsEmpty
        {
            get
            {
                // Version and SequenceProgressionPosition are not checked, so info with only those
                // set still counts as empty.
                return ClientId == 0 && SurveyId == 0 && RespondentId == 0;
            }
        }
    }
}
