/*
 * Records one change to a respondent's answer, holding the new and previous content and open-end
 * text along with source and audit fields. It stays linked to its Respondent as one entry of that
 * respondent's ResponseModifLogs. Its own Id is a separate key. The respondent link is held both
 * as the serialized RespondentId and as the unserialized Respondent reference, and the two setters
 * and FixupRespondent keep these consistent. Attaching a respondent moves this entry into that
 * respondent's list and copies its Id, and a conflicting Id detaches the respondent.
 */
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Evsano.Model;
using System;
namespace Evsano.Data.SurveyDataModel
{
    /// <summary>
    /// There are no comments for ResponseModifLog in the schema.
    /// </summary>
    [DataContract]
    public  class ResponseModifLog
    {
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        /// <summary>
        /// The field is what gets serialized, so a deserialized log carries the id but has a null
        /// Respondent until one is assigned.
        /// </summary>
        [DataMember]
        private int _respondentId;
        private Respondent _respondent;
    
        public virtual int RespondentId
        {
            get
            {
                return _respondentId;
            }
            set
            {
                if (_respondentId != value)
                {
                    // A conflicting id detaches the respondent before the new value is stored. An
                    // equal id, as written back by FixupRespondent, keeps the link.
                    if (Respondent != null && Respondent.Id != value)
                    {
                        Respondent = null;
                    }
                    _respondentId = value;
                }
            }
        }
    
        [DataMember]
        public virtual string VariableName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int Matrix
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int Mention
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Content
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string PreviousContent
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string OpenEnd
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string PreviousOpenEnd
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<byte> Source
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int modifiedBy
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual System.DateTime modified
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
                    // Assigned before the fixup, so FixupRespondent reads the new respondent
                    // through the property.
                    _respondent = value;
                    FixupRespondent(previousValue);
                }
            }
        }

        private void FixupRespondent(Respondent previousValue)
        {
            // Removes this log from the old respondent's list and adds it to the new one's. Each
            // step is guarded by Contains so an entry is never removed or added twice.
            if (previousValue != null && previousValue.ResponseModifLogs.Contains(this))
            {
                previousValue.ResponseModifLogs.Remove(this);
            }

            if (Respondent != null)
            {
                if (!Respondent.ResponseModifLogs.Contains(this))
                {
                    Respondent.ResponseModifLogs.Add(this);
                }

                if (RespondentId != Respondent.Id)
                {
                    RespondentId = Respondent.Id;
                }
            }
        }
}
}
