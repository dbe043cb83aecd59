/*
 * A serialized record of one interview or call event for a respondent, with result, timing,
 * device, location and rule fields, linked both ways to its Respondent. The link is held twice: as
 * the serialized RespondentId and as the unserialized Respondent reference. The two setters and
 * FixupRespondent keep these in step. Attaching a respondent adds this record to that respondent's
 * Historics and copies its Id, and assigning an Id that disagrees with the attached respondent
 * drops the reference. All other members are plain serialized values with no logic.
 */
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Evsano.Model;
using System;
namespace Evsano.Data.SurveyDataModel
{
    /// <summary>
    /// There are no comments for Historic in the schema.
    /// </summary>
    [DataContract]
    public  class Historic
    {
        /// <summary>
        /// The DataMember attribute is on the backing field, not on the RespondentId property, so
        /// serialization reads and writes the id directly and skips the setter's check against the
        /// attached respondent.
        /// </summary>
        [DataMember]
        private int _respondentId;
        /// <summary>
        /// Not serialized, so after a round trip only the id survives and this reference is null
        /// until something assigns it.
        /// </summary>
        private Respondent _respondent;
    
        public virtual int RespondentId
        {
            get
            {
                return _respondentId;
            }
            set
            {
                // Assigning the same id does nothing, so when FixupRespondent writes back
                // Respondent.Id, nothing gets cleared.
                if (_respondentId != value)
                {
                    // An id that disagrees with the attached respondent detaches it first. For
                    // example, if the record is linked to a respondent with Id 7 and the id is set
                    // to 9, Respondent becomes null, which removes this record from that
                    // respondent's Historics, and then the field becomes 9. Setting 7 instead
                    // keeps the link.
                    if (Respondent != null && Respondent.Id != value)
                    {
                        Respondent = null;
                    }
                    _respondentId = value;
                }
            }
        }
    
        [DataMember]
        public virtual int CallNumber
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Result
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual System.DateTime InterviewDateTime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int InterviewDuration
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string StartQuestionName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string EndQuestionName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> PreviousInterviewDateTime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> ProjectId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Email
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Referrer
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Ip
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string UserAgent
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string LastDisplayedQuestionName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<byte> DeviceType
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<byte> DeviceOs
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string DeviceOsVersion
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<byte> DeviceBrowser
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string DeviceBrowserVersion
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<decimal> LocationLongitude
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<decimal> LocationLatitude
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> DistributionId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Phone
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string UserName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string InterviewerExpression
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int TimeSlot
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool LevelChanged
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> RuleId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> ExtRuleId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> NextCallBack
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string CaseResult
        {
            get;
            set;
        }
    
        /// <summary>Partner Respondent</summary>
        public virtual Respondent Respondent
        {
            get
            {
                return _respondent;
            }
            set
            {
                // If adding to Historics leads back here with the same respondent, this reference
                // check turns that call into a no-op instead of a loop.
                if (!ReferenceEquals(_respondent, value))
                {
                    var previousValue = _respondent;
                    // The field is assigned before the fixup runs, so FixupRespondent sees the new
                    // respondent through the property and the old one only through previousValue.
                    _respondent = value;
                    FixupRespondent(previousValue);
                }
            }
        }

        private void FixupRespondent(Respondent previousValue)
        {
            // The Contains checks keep Remove and Add from acting twice on the same record when
            // each side of the link calls into the other.
            if (previousValue != null && previousValue.Historics.Contains(this))
            {
                previousValue.Historics.Remove(this);
            }

            if (Respondent != null)
            {
                if (!Respondent.Historics.Contains(this))
                {
                    Respondent.Historics.Add(this);
                }

                // Copies the key so the serialized id matches the reference. The new value equals
                // Respondent.Id, so the RespondentId setter leaves Respondent attached.
                if (RespondentId != Respondent.Id)
                {
                    RespondentId = Respondent.Id;
                }
            }
        }
}
}
