/*
 * Describes a report folder: its source application, external id and modification date. Folders
 * are linked many-to-many with UserOrGroupInPortal entries. Each entry added to or removed from
 * UserOrGroupInPortals is mirrored into that entry's ReportFolders by a CollectionChanged handler.
 * The handler lives on a FixupCollection made on first read and follows the collection when the
 * property is reassigned.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using Evsano.Model;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ReportFolder
    {
        public ReportFolder()
        {
        }
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual string SourceApplication { get; set; }
    
        [DataMember]
        public virtual int ExternalId { get; set; }
    
        [DataMember]
        public virtual System.DateTime ModifiedDate { get; set; }
    
        public virtual ICollection<UserOrGroupInPortal> UserOrGroupInPortals
        {
            get
            {
                // The collection is created lazily with its handler already subscribed, so callers
                // can add to it directly without initializing it first.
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
                // Only the subscription moves when the collection is replaced. Entries already
                // inside are not linked or unlinked, and a plain ICollection value is kept without
                // any mirroring.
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
        /// This keeps each entry's ReportFolders in step with this folder's UserOrGroupInPortals.
        /// Added and removed items are handled in separate passes.
        /// </summary>
        private void FixupUserOrGroupInPortals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserOrGroupInPortal item in e.NewItems)
                {
                    // The entry gets this folder only once; the Contains test prevents a duplicate
                    // and a repeated round trip.
                    if (!item.ReportFolders.Contains(this))
                    {
                        item.ReportFolders.Add(this);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (UserOrGroupInPortal item in e.OldItems)
                {
                    // The folder is removed from the entry only if it is still listed there.
                    if (item.ReportFolders.Contains(this))
                    {
                        item.ReportFolders.Remove(this);
                    }
                }
            }
        }
    }
}
