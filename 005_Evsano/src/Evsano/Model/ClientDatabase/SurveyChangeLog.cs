/*
 * Records one change made to a survey: who made it, when, the event kind and optionally the object
 * affected. Both setters keep the Survey reference and the SurveyId key in step. The Object and
 * Event properties map the stored numeric codes to and from enums.
 */
using Evsano.Model;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class SurveyChangeLog
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        private int _surveyId;
        public virtual int SurveyId
        {
            get { return _surveyId; }
            // A new key that differs from the attached survey's Id drops that survey.
            set
            {
                if (_surveyId != value)
                {
                    if (Survey != null && Survey.Id != value)
                    {
                        Survey = null;
                    }
                    _surveyId = value;
                }
            }
        }

        [DataMember]
        public virtual int UserId { get; set; }

        [DataMember]
        public virtual System.DateTime EventTime { get; set; }

        [DataMember]
        public virtual byte EventType { get; set; }

        [DataMember]
        public virtual Nullable<short> ObjectType { get; set; }

        [DataMember]
        public virtual string ObjectName { get; set; }

        [DataMember]
        public virtual string Description { get; set; }

        [DataMember]
        public virtual Nullable<int> ObjectId { get; set; }

        #endregion


        #region Navigation Properties

        /// <summary>
        /// Not serialized; only SurveyId identifies the survey.
        /// </summary>
        private Survey _survey;
        public virtual Survey Survey
        {
            get { return _survey; }
            set
            {
                if (!ReferenceEquals(_survey, value))
                {
                    var previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Copies only the key; the previous survey is not touched.
        /// </summary>
        private void FixupSurvey(Survey previousValue)
        {
            if (Survey != null && SurveyId != Survey.Id)
            {
                SurveyId = Survey.Id;
            }
        }
        #endregion

        #region Helpers

        public SurveyChangeLog() { }

        /// <summary>
        /// Passing a null survey leaves SurveyId at 0. EventTime is taken in UTC.
        /// </summary>
        public SurveyChangeLog(Survey survey, int userId, ChangeLogEventType eventType)
        {
            UserId = userId;
            Survey = survey;
            EventTime = DateTime.UtcNow;
            Event = eventType;
        }

        public ChangeLogObjectType Object
        {
            // Throws InvalidOperationException when ObjectType is null.
            get { return ((ChangeLogObjectType)ObjectType.Value); }
            set { ObjectType = (short)value; }
        }

        public ChangeLogEventType Event
        {
            get { return (ChangeLogEventType)EventType; }
            // The byte cast keeps only the low eight bits of the enum value.
            set { EventType = (byte)value; }
        }
            

        #endregion
    }
}
