/*
 * Holds dialing settings for one respondent in a one-to-one link, where Id is both this record's
 * key and the respondent's Id. The Id setter, the Respondent setter and FixupRespondent keep the
 * two in step. Attaching a respondent makes it point back through RespondentCATI and copies its Id
 * into this record. Assigning a different Id detaches the respondent.
 */
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Evsano.Model;
using System;
namespace Evsano.Data.SurveyDataModel
{
    /// <summary>
    /// There are no comments for RespondentCATI in the schema.
    /// </summary>
    [DataContract]
    public  class RespondentCATI
    {
        /// <summary>
        /// Serialized through the field, so deserialization sets the key without the setter's
        /// respondent check.
        /// </summary>
        [DataMember]
        private int _id;
        private Respondent _respondent;
    
        public virtual int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    // For example, if linked to a respondent with Id 12 and assigned 15, the
                    // respondent is cleared first, which also clears its RespondentCATI if it
                    // pointed here, and then the key becomes 15.
                    if (Respondent != null && Respondent.Id != value)
                    {
                        Respondent = null;
                    }
                    _id = value;
                }
            }
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> CallBackDate
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> Priority
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> DialingMode
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> CyclePhoneNumber
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<bool> PredictiveDialing
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> WaveNo
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> TimeSlot
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int Counter
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int GroupNo
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool ManualDialing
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
                if (!ReferenceEquals(_respondent, value))
                {
                    var previousValue = _respondent;
                    _respondent = value;
                    FixupRespondent(previousValue);
                }
            }
        }

        private void FixupRespondent(Respondent previousValue)
        {
            // Clears the old respondent's link only when it still points to this record, so a
            // respondent that was given another record is left alone.
            if (previousValue != null && ReferenceEquals(previousValue.RespondentCATI, this))
            {
                previousValue.RespondentCATI = null;
            }

            if (Respondent != null)
            {
                // Set unconditionally, which replaces any record the respondent pointed to before.
                // That record's own Respondent reference is not changed here.
                Respondent.RespondentCATI = this;
                if (Id != Respondent.Id)
                {
                    Id = Respondent.Id;
                }
            }
        }
}
}
