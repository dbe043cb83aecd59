/*
 * Keeps a serializable report section record whose foreign key and parent reference stay
 * consistent. Setting the parent reference moves this section from the old parent's section
 * collection to the new one and copies the parent's Id into the key. Setting the key to a
 * different value drops a parent reference whose Id no longer matches. Only the key is serialized,
 * not the reference.
 */
namespace Lorvelin.Model.ClientReportingDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ReportSectionConfiguration
    {
        /// <summary>
        /// The data contract serializes this field rather than the ReportConfigurationId property,
        /// so deserialization writes the key directly and skips the setter's check against the
        /// parent reference.
        /// </summary>
        [DataMember]
        private int _reportConfigurationId;
    
        private ReportConfiguration _reportConfiguration;
    
    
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
                    // Example: with a parent of Id 7 attached, assigning 9 clears the reference,
                    // so the key and reference never disagree.
                    if (ReportConfiguration != null && ReportConfiguration.Id != value)
                    {
                        ReportConfiguration = null;
                    }
                    _reportConfigurationId = value;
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
        public virtual int SurveyId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Key
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual byte Type
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool Visible
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Settings
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> ParentId
        {
            get;
            set;
        }


        public virtual ReportConfiguration ReportConfiguration
        {
            get { return _reportConfiguration; }
            set
            {
                // Reassigning the same instance is a no-op, so collection fixup runs only on a
                // real change.
                if (!ReferenceEquals(_reportConfiguration, value))
                {
                    var previousValue = _reportConfiguration;
                    _reportConfiguration = value;
                    FixupReportConfiguration(previousValue);
                }
            }
        }
        
        private void FixupReportConfiguration(ReportConfiguration previousValue)
        {
            // Contains before Remove limits removal to a section that is actually listed under the
            // old parent.
            if (previousValue != null && previousValue.ReportSectionConfigurations.Contains(this))
            {
                previousValue.ReportSectionConfigurations.Remove(this);
            }
    
            if (ReportConfiguration != null)
            {
                if (!ReportConfiguration.ReportSectionConfigurations.Contains(this))
                {
                    ReportConfiguration.ReportSectionConfigurations.Add(this);
                }
                // The key setter then sees a matching parent Id and keeps the reference, so this
                // call does not clear it again.
                if (ReportConfigurationId != ReportConfiguration.Id)
                {
                    ReportConfigurationId = ReportConfiguration.Id;
                }
            }
        }
    }
 }
