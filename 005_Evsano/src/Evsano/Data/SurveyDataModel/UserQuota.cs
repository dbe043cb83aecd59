/*
 * Per-user quota figures (objective, frequence, to-do, status) with audit fields, attached to one
 * Quota both by reference and by QuotaId. Setting Quota removes this entry from the previous
 * quota's UserQuotas, adds it to the new one if missing, and copies Quota.QuotaId into the key.
 * Setting QuotaId to a value that differs from the loaded quota's QuotaId drops the reference.
 * UserId is a plain integer with no reference or fixup.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract(IsReference=true)]
    public partial class UserQuota
    {
        #region Primitive Properties
    
        /// <summary>
        /// Serialized as a field, so the serializer fills it without running the setter's reference
        /// check.
        /// </summary>
        [DataMember]
 	    private int _quotaId;
	    public virtual int QuotaId
	    {
	        get { return _quotaId; }
	        set
	        {
	            // The parent is matched on Quota.QuotaId, not on an Id property. For example, with
	            // Quota.QuotaId 9, setting 10 nulls Quota, which removes this entry from quota 9's
	            // UserQuotas, and then stores 10.
	            if (_quotaId != value)
	            {
	                if (Quota != null && Quota.QuotaId != value)
	                {
	                    Quota = null;
	                }
	                _quotaId = value;
	            }
	        }
	    }

        [DataMember]
        public virtual int UserId
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<double> Objective
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<double> Frequence
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<int> Status
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<double> ToDo
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<System.DateTime> CreationDate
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
        public virtual Nullable<System.DateTime> ModificationDate
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private Quota _quota;
        public virtual Quota Quota
        {
            get
            {
                return _quota;
            }
            set
            {
                if (!ReferenceEquals(_quota, value))
                {
                    var previousValue = _quota;
                    _quota = value;
                    FixupQuota(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Order matters: leave the old quota, join the new one, then sync the key, whose setter
        /// keeps the reference because the Ids now match. Clearing Quota leaves QuotaId unchanged.
        /// </summary>
        private void FixupQuota(Quota previousValue)
        {
            if (previousValue != null && previousValue.UserQuotas.Contains(this))
            {
                previousValue.UserQuotas.Remove(this);
            }
    
            if (Quota != null)
            {
                if (!Quota.UserQuotas.Contains(this))
                {
                    Quota.UserQuotas.Add(this);
                }
                if (QuotaId != Quota.QuotaId)
                {
                    QuotaId = Quota.QuotaId;
                }
            }
        }

        #endregion
    }
}
