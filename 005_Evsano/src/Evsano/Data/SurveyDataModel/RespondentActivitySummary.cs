/*
 * Holds a respondent's activity summary as a serializable entity, tied one-to-one to a Respondent.
 * The Respondent link and RespondentId are kept in step. Attaching a respondent copies its Id into
 * RespondentId and makes that respondent point back at this summary. Changing RespondentId to a
 * value that differs from the attached respondent's Id drops the link. Each side checks references
 * before writing, so the two objects' setters call each other only until both already hold each
 * other, and then stop.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Runtime.Serialization;
    
    
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public class RespondentActivitySummary
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual byte Disposition
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> Date
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> Duration
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> ProjectId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Email
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<byte> EmailStatus
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Phone
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<byte> PhoneStatus
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<byte> DeviceType
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<byte> DeviceOs
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string DeviceOsVersion
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<byte> DeviceBrowser
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string DeviceBrowserVersion
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<decimal> LocationLongitude
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<decimal> LocationLatitude
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> DistributionId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> CompletedOn
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> EmailNumberSent
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> SMSNumberSent
        {
            get;
            set;
        }

        /// <summary>
        /// The field is the data member, so a deserialized id is stored without the setter's check.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private int _respondentId;
        public virtual int RespondentId
        {
            get
            {
                return _respondentId;
            }
            set
            {
                // Example: with a respondent of Id 10 attached, assigning 12 detaches it, which
                // also clears that respondent's RespondentActivitySummary through FixupRespondent,
                // and then 12 is stored. Assigning 10 again does nothing.
                if (_respondentId != value)
                {
                    if (Respondent != null && Respondent.Id != value)
                    {
                        Respondent = null;
                    }
                    _respondentId = value;
                }
            }
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Not a data member, so the Respondent object is not serialized; RespondentId carries the
        /// link.
        /// </summary>
        private Respondent _respondent;
        public virtual Respondent Respondent
        {
            get
            {
                return _respondent;
            }
            set
            {
                // The field is set before FixupRespondent runs, so the fixup sees the new
                // respondent through the property and the old one as its argument.
                if (!ReferenceEquals(_respondent, value))
                {
                    var previousValue = _respondent;
                    _respondent = value;
                    FixupRespondent(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Clears the previous respondent's summary only if it still points at this one, then makes
        /// the new respondent point here. Copying the Id afterwards does not detach, because the
        /// ids then match the check in the RespondentId setter.
        /// </summary>
        private void FixupRespondent(Respondent previousValue)
        {
            if (previousValue != null && previousValue.RespondentActivitySummary == this)
            {
                previousValue.RespondentActivitySummary = null;
            }
    
            if (Respondent != null)
            {
                Respondent.RespondentActivitySummary = this;
                if (RespondentId != Respondent.Id)
                {
                    RespondentId = Respondent.Id;
                }
            }
        }

        #endregion
    }
}
