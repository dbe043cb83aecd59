/*
 * Holds one object's settings within a report configuration and keeps its link to the owning
 * ReportConfiguration consistent in both directions. Assigning ReportConfiguration moves this
 * instance out of the old owner's ReportObjectConfigurations and into the new one, then copies the
 * owner's Id into ReportConfigurationId. Assigning a different ReportConfigurationId drops a
 * reference whose Id no longer matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ReportObjectConfiguration
    {
        /// <summary>
        /// The DataMember attribute sits on this backing field rather than on the property, so
        /// serialization reads and writes the key without running the setter's reference-clearing
        /// logic.
        /// </summary>
        [DataMember]
        private int _reportConfigurationId;
        [DataMember]
        public virtual int ObjectId { get; set; }
        [DataMember]
        public virtual byte ObjectType { get; set; }
        public virtual int ReportConfigurationId
        {
            get { return _reportConfigurationId; }
            set
            {
                if (_reportConfigurationId != value)
                {
                    // A reference that already points at an owner with the new key is kept. Only a
                    // mismatched one is cleared, which also removes this object from that owner's
                    // collection.
                    if (this.ReportConfiguration != null && this.ReportConfiguration.Id != value)
                    {
                        this.ReportConfiguration = null;
                    }
                    _reportConfigurationId = value;
                }
            }
        }
        [DataMember]
        public virtual string Settings { get; set; }
        [DataMember]
        public virtual bool Visible { get; set; }
        private ReportConfiguration _reportConfiguration;
    
        public virtual ReportConfiguration ReportConfiguration
        {
            get { return _reportConfiguration; }
            set
            {
                if (!ReferenceEquals(_reportConfiguration, value))
                {
                    var previousValue = _reportConfiguration;
                    _reportConfiguration = value;
                    FixupReportConfiguration(previousValue);
                }
            }
        }

        #region Association Fixup

        private void FixupReportConfiguration(ReportConfiguration previousValue)
        {
            // Detaching from the previous owner first means the object is never listed under two
            // configurations at once.
            if (previousValue != null && previousValue.ReportObjectConfigurations.Contains(this))
            {
                previousValue.ReportObjectConfigurations.Remove(this);
            }

            if (ReportConfiguration != null)
            {
                if (!ReportConfiguration.ReportObjectConfigurations.Contains(this))
                {
                    ReportConfiguration.ReportObjectConfigurations.Add(this);
                }
                // The key is synced after the collection update. For example, attaching to a
                // configuration with Id 7 leaves ReportConfigurationId at 7, and the setter's own
                // check then sees a matching reference and keeps it.
                if (ReportConfigurationId != ReportConfiguration.Id)
                {
                    ReportConfigurationId = ReportConfiguration.Id;
                }
            }
        }

        #endregion
    }
}
