/*
 * Describes a report: the application it comes from, its external id, a privacy flag, its name,
 * description, type and modification date. Reports are shared many-to-many with
 * UserOrGroupInPortal entries. Adding an entry to UserOrGroupInPortals adds this report to that
 * entry's Reports, and removing the entry takes the report out again. The mirroring comes from a
 * CollectionChanged handler on a FixupCollection created the first time the property is read.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using Evsano.Model;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class Report
    {
        public Report()
        {
        }
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual string SourceApplication { get; set; }
    
        [DataMember]
        public virtual int ExternalId { get; set; }
    
        [DataMember]
        public virtual bool IsPrivate { get; set; }
    
        [DataMember]
        public virtual string Name { get; set; }
    
        [DataMember]
        public virtual string Description { get; set; }
    
        [DataMember]
        public virtual string ReportType { get; set; }
    
        [DataMember]
        public virtual System.DateTime ModifiedDate { get; set; }
    
        public virtual ICollection<UserOrGroupInPortal> UserOrGroupInPortals
        {
            get
            {
                // The collection is created on demand with the handler attached, so reading the
                // property never yields null, even after it was set to null.
                if (_userOrGroupInPortals == null)
                {
                    var newCollection = new FixupCollection<UserOrGroupInPortal>();
                    newCollection.CollectionChanged += FixupUserOrGroupInPortals;
                    _userOrGroupInPortals = newCollection;
                }
                return _userOrGroupInPortals;
            }
            set
            {
                // Replacing the collection rewires the handler but does not update entries already
                // in the old or new collection. A value that is not a FixupCollection is stored
                // without any handler, so its changes are not mirrored.
                if (!ReferenceEquals(_userOrGroupInPortals, value))
                {
                    var previousValue = _userOrGroupInPortals as FixupCollection<UserOrGroupInPortal>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupUserOrGroupInPortals;
                    }
                    _userOrGroupInPortals = value;
                    var newValue = value as FixupCollection<UserOrGroupInPortal>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupUserOrGroupInPortals;
                    }
                }
            }
        }
        private ICollection<UserOrGroupInPortal> _userOrGroupInPortals;

        /// <summary>
        /// This handles every change to UserOrGroupInPortals. New and old items are processed
        /// independently, so one event can both link and unlink entries.
        /// </summary>
        private void FixupUserOrGroupInPortals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserOrGroupInPortal item in e.NewItems)
                {
                    // The Contains test avoids a duplicate entry in the far side's Reports and
                    // lets a reverse handler on that side stop instead of re-adding.
                    if (!item.Reports.Contains(this))
                    {
                        item.Reports.Add(this);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (UserOrGroupInPortal item in e.OldItems)
                {
                    // This is guarded so that an entry that no longer lists this report is left
                    // unchanged.
                    if (item.Reports.Contains(this))
                    {
                        item.Reports.Remove(this);
                    }
                }
            }
        }
    }
}
