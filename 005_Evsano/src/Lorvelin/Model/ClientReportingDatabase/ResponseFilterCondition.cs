/*
 * Holds one condition of a report configuration filter: a Position, a VariableName, a byte
 * Operator code and a Value string, serialized with the key of its owning filter. The
 * ReportConfigurationFilter reference and the ReportConfigurationId key are kept in step. Setting
 * the reference also moves the condition between the old and new filter's ResponseFilterConditions
 * collections.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ResponseFilterCondition
    {
        [DataMember]
        private int _reportConfigurationId;
        /// <summary>
        /// Not serialized; a deserialized condition carries only _reportConfigurationId.
        /// </summary>
        private ReportConfigurationFilter _reportConfigurationFilter;
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        public virtual int ReportConfigurationId
        {
            get { return _reportConfigurationId; }
            set
            {
                if (_reportConfigurationId != value)
                {
                    // The key holds the filter's Id, as FixupReportConfigurationFilter copies it;
                    // a mismatch detaches the loaded filter, removing this condition from its
                    // collection before the new value is stored.
                    if (this.ReportConfigurationFilter != null && this.ReportConfigurationFilter.Id != value)
                    {
                        this.ReportConfigurationFilter = null;
                    }
                    _reportConfigurationId = value;
                }
            }
        }
    
        [DataMember]
        public virtual int Position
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
        public virtual byte Operator
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Value
        {
            get;
            set;
        }

        #region Navigation Properties
    
        public virtual ReportConfigurationFilter ReportConfigurationFilter
        {
            get { return _reportConfigurationFilter; }
            set
            {
                if (!ReferenceEquals(_reportConfigurationFilter, value))
                {
                    var previousValue = _reportConfigurationFilter;
                    _reportConfigurationFilter = value;
                    FixupReportConfigurationFilter(previousValue);
                }
            }
        }

        #endregion
        #region Association Fixup
    
        private void FixupReportConfigurationFilter(ReportConfigurationFilter previousValue)
        {
            // The Contains checks keep the remove and add from repeating when the filter side
            // calls back into this setter.
            if (previousValue != null && previousValue.ResponseFilterConditions.Contains(this))
            {
                previousValue.ResponseFilterConditions.Remove(this);
            }
    
            // Clearing the reference leaves ReportConfigurationId unchanged; only a non-null
            // filter updates the key.
            if (this.ReportConfigurationFilter != null)
            {
                if (!this.ReportConfigurationFilter.ResponseFilterConditions.Contains(this))
                {
                    this.ReportConfigurationFilter.ResponseFilterConditions.Add(this);
                }
                // Example: a condition with key 4 is given a filter whose Id is 6; it joins that
                // filter's collection and the key becomes 6, and the key setter keeps the
                // reference because the Ids now match.
                if (ReportConfigurationId != this.ReportConfigurationFilter.Id)
                {
                    ReportConfigurationId = this.ReportConfigurationFilter.Id;
                }
            }
        }

        #endregion
    }
}
