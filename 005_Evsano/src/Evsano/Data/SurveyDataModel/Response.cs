/*
 * Holds one survey answer, tied to a respondent and a variable, and keeps its link to a Respondent
 * consistent from both sides. Assigning Respondent removes this response from the old respondent's
 * Responses, adds it to the new one's, and copies the new respondent's Id into RespondentId.
 * Assigning a RespondentId that differs from the linked respondent's Id drops that link. Only
 * members marked DataMember are serialized, including the private fields behind RespondentId and
 * Source, so the Respondent object itself never travels with the contract.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class Response
    {
        #region Primitive Properties
    
        public virtual int RespondentId
        {
            get { return _respondentId; }
            set
            {
                // Writing the id it already holds does nothing, so the link to Respondent is left
                // as it is.
                if (_respondentId != value)
                {
                    // Example: Respondent has Id 7 and RespondentId is set to 9. Respondent
                    // becomes null, which also removes this response from that respondent's
                    // Responses, and 9 is stored afterwards.
                    if (Respondent != null && Respondent.Id != value)
                    {
                        Respondent = null;
                    }
                    _respondentId = value;
                }
            }
        }
        [DataMember]
        public virtual int VariableId
        {
            get;
            set;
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
        public virtual string Opened
        {
            get;
            set;
        }
        [DataMember]
        public virtual Nullable<int> SurveyId
        {
            get;
            set;
        }
        [DataMember]
        public virtual Nullable<int> ModifiedBy
        {
            get;
            set;
        }
        [DataMember]
        public virtual Nullable<System.DateTime> ModifiedDateTime
        {
            get;
            set;
        }
        [DataMember]
        public virtual string ImportedValue
        {
            get;
            set;
        }
        public virtual byte Source
        {
            get { return _source; }
            set { _source = value; }
        }

        #endregion

        #region Navigation Properties
    
        public virtual Respondent Respondent
        {
            get { return _respondent; }
            set
            {
                if (!ReferenceEquals(_respondent, value))
                {
                    var previousValue = _respondent;
                    // The field is set before fixup so that FixupRespondent, and the RespondentId
                    // setter it calls, see the new respondent. With Id 7 the setter stores 7, and
                    // its mismatch check finds the ids equal and does not clear the link again.
                    _respondent = value;
                    FixupRespondent(previousValue);
                }
            }
        }
        private Respondent _respondent;

        #endregion

        #region Association Fixup
    
        private void FixupRespondent(Respondent previousValue)
        {
            // The Contains checks keep each collection from holding this response twice when both
            // ends of the link get set.
            if (previousValue != null && previousValue.Responses.Contains(this))
            {
                previousValue.Responses.Remove(this);
            }
    
            if (Respondent != null)
            {
                if (!Respondent.Responses.Contains(this))
                {
                    Respondent.Responses.Add(this);
                }
                if (RespondentId != Respondent.Id)
                {
                    RespondentId = Respondent.Id;
                }
            }
        }
    
        #endregion

        #region DataContract members

        [DataMember]
        private int _respondentId;

        [DataMember]
        private byte _source;

        #endregion
    }
}
