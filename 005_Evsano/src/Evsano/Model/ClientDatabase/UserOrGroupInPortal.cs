/*
 * Models a link between a portal and an optional portal user and an optional portal user group,
 * and keeps integer keys, object references and the related objects' collections consistent in
 * both directions. Setting a key drops any attached reference whose Id no longer matches. Setting
 * a reference moves this object out of the old parent's UserOrGroupInPortals and into the new
 * one's, then copies the parent's Id into the key. Child collections are created on first read as
 * FixupCollection instances whose change events set back-references on the items or mirror the
 * change into the items' own UserOrGroupInPortals.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    #pragma warning disable 1591
    
    /// <summary>
    /// IsReference = true makes the data contract serializer write an instance reachable from
    /// several places once and refer to it by id, instead of copying it.
    /// </summary>
    [DataContract(IsReference = true)]
    public class UserOrGroupInPortal
    {
        #region Primitive properties
    
        /// <summary>
        /// Plain auto-property with no fixup, so other objects' keys that point here are not
        /// updated when it changes.
        /// </summary>
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        /// <summary>
        /// The backing field is the serialized member, so deserialization writes it directly and
        /// none of the setter's reference checks run.
        /// </summary>
        [DataMember]
        private int _portalId;
        public virtual int PortalId
        {
            get { return _portalId; }
            set
            {
                // The flag is raised for the whole setter and lowered in finally, so it is false
                // again even if the nested Portal reset throws.
                try
                {
                    _settingFK = true;
                    if (_portalId != value)
                    {
                        // A reference to a different portal is dropped before the new key is
                        // stored, e.g. Portal.Id 5 with PortalId set to 7 leaves Portal null and
                        // PortalId 7; dropping it runs FixupPortal, which removes this from that
                        // portal's UserOrGroupInPortals.
                        if (Portal != null && Portal.Id != value)
                        {
                            Portal = null;
                        }
                        _portalId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        private Nullable<int> _portalUserId;
        public virtual Nullable<int> PortalUserId
        {
            get { return _portalUserId; }
            set
            {
                // While _settingFK is true, clearing PortalUser below makes FixupPortalUser skip
                // its branch that would write null into PortalUserId, so the nested write does not
                // happen.
                try
                {
                    _settingFK = true;
                    if (_portalUserId != value)
                    {
                        // Comparing int with int? is lifted, so assigning null always counts as a
                        // mismatch and drops a set PortalUser; e.g. PortalUser.Id 3 and value 8
                        // also drops it, and the key ends as 8.
                        if (PortalUser != null && PortalUser.Id != value)
                        {
                            PortalUser = null;
                        }
                        _portalUserId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        private Nullable<int> _portalUserGroupId;
        public virtual Nullable<int> PortalUserGroupId
        {
            get { return _portalUserGroupId; }
            set
            {
                try
                {
                    // Same flag as the other key setters; it keeps FixupPortalUserGroup from
                    // nulling PortalUserGroupId while the new value is being stored.
                    _settingFK = true;
                    if (_portalUserGroupId != value)
                    {
                        // Null or a different Id detaches the group reference first, which removes
                        // this from that group's UserOrGroupInPortals before the key changes.
                        if (PortalUserGroup != null && PortalUserGroup.Id != value)
                        {
                            PortalUserGroup = null;
                        }
                        _portalUserGroupId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        #endregion

        #region Navigation properties
    
        /// <summary>
        /// Not a data member, so after deserialization only PortalId carries the portal and this
        /// reference starts null.
        /// </summary>
        private Portal _portal;
        public virtual Portal Portal
        {
            get { return _portal; }
            set
            {
                // Assigning the instance already held is a no-op, so repeated fixups that set the
                // same reference do not run FixupPortal again.
                if (!ReferenceEquals(_portal, value))
                {
                    // The old reference is kept so FixupPortal can detach this from it after the
                    // field already holds the new value.
                    var previousValue = _portal;
                    _portal = value;
                    FixupPortal(previousValue);
                }
            }
        }
    
        private PortalUser _portalUser;
        public virtual PortalUser PortalUser
        {
            get { return _portalUser; }
            set
            {
                // Same-instance guard as Portal; the saved previous value lets FixupPortalUser
                // remove this from the old user's collection.
                if (!ReferenceEquals(_portalUser, value))
                {
                    var previousValue = _portalUser;
                    _portalUser = value;
                    FixupPortalUser(previousValue);
                }
            }
        }
    
        private PortalUserGroup _portalUserGroup;
        public virtual PortalUserGroup PortalUserGroup
        {
            get { return _portalUserGroup; }
            set
            {
                if (!ReferenceEquals(_portalUserGroup, value))
                {
                    var previousValue = _portalUserGroup;
                    _portalUserGroup = value;
                    FixupPortalUserGroup(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Serialized as a field, so a deserialized collection is stored without passing through
        /// the setter and gets no CollectionChanged subscription from it.
        /// </summary>
        [DataMember]
        private ICollection<ProjectFolderInUserPortal> _projectFolderInUserPortals;
        public virtual ICollection<ProjectFolderInUserPortal> ProjectFolderInUserPortals
        {
            get
            {
                // Created lazily, so the getter never returns null and the first read already has
                // FixupProjectFolderInUserPortals attached.
                if (_projectFolderInUserPortals == null)
                {
                    var newCollection = new FixupCollection<ProjectFolderInUserPortal>();
                    newCollection.CollectionChanged += FixupProjectFolderInUserPortals;
                    _projectFolderInUserPortals = newCollection;
                }
                return _projectFolderInUserPortals;
            }
            set
            {
                // The handler is moved from the old collection to the new one so that later edits
                // to a replaced collection no longer touch this object; a value that is not a
                // FixupCollection is stored with no handler, and items already in an assigned
                // collection are not fixed up.
                if (!ReferenceEquals(_projectFolderInUserPortals, value))
                {
                    var previousValue = _projectFolderInUserPortals as FixupCollection<ProjectFolderInUserPortal>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupProjectFolderInUserPortals;
                    }
                    _projectFolderInUserPortals = value;
                    var newValue = value as FixupCollection<ProjectFolderInUserPortal>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupProjectFolderInUserPortals;
                    }
                }
            }
        }
    
        [DataMember]
        private ICollection<ProjectInUserPortal> _projectInUserPortals;
        public virtual ICollection<ProjectInUserPortal> ProjectInUserPortals
        {
            get
            {
                // First read creates the collection with FixupProjectInUserPortals attached, so
                // adds through the getter set each item's UserOrGroupInPortal.
                if (_projectInUserPortals == null)
                {
                    var newCollection = new FixupCollection<ProjectInUserPortal>();
                    newCollection.CollectionChanged += FixupProjectInUserPortals;
                    _projectInUserPortals = newCollection;
                }
                return _projectInUserPortals;
            }
            set
            {
                if (!ReferenceEquals(_projectInUserPortals, value))
                {
                    var previousValue = _projectInUserPortals as FixupCollection<ProjectInUserPortal>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupProjectInUserPortals;
                    }
                    _projectInUserPortals = value;
                    var newValue = value as FixupCollection<ProjectInUserPortal>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupProjectInUserPortals;
                    }
                }
            }
        }
    
        /// <summary>
        /// Not a data member, unlike the two project collections, so report folder links are not
        /// carried through serialization by this class.
        /// </summary>
        private ICollection<ReportFolder> _reportFolders;
        public virtual ICollection<ReportFolder> ReportFolders
        {
            get
            {
                if (_reportFolders == null)
                {
                    var newCollection = new FixupCollection<ReportFolder>();
                    newCollection.CollectionChanged += FixupReportFolders;
                    _reportFolders = newCollection;
                }
                return _reportFolders;
            }
            set
            {
                // Swapping the collection rewires FixupReportFolders; only FixupCollection values
                // get the handler.
                if (!ReferenceEquals(_reportFolders, value))
                {
                    var previousValue = _reportFolders as FixupCollection<ReportFolder>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupReportFolders;
                    }
                    _reportFolders = value;
                    var newValue = value as FixupCollection<ReportFolder>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupReportFolders;
                    }
                }
            }
        }
    
        /// <summary>
        /// Also not serialized; the lazily created collection mirrors adds and removes into each
        /// Report's UserOrGroupInPortals.
        /// </summary>
        private ICollection<Report> _reports;
        public virtual ICollection<Report> Reports
        {
            get
            {
                if (_reports == null)
                {
                    var newCollection = new FixupCollection<Report>();
                    newCollection.CollectionChanged += FixupReports;
                    _reports = newCollection;
                }
                return _reports;
            }
            set
            {
                if (!ReferenceEquals(_reports, value))
                {
                    var previousValue = _reports as FixupCollection<Report>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupReports;
                    }
                    _reports = value;
                    var newValue = value as FixupCollection<Report>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupReports;
                    }
                }
            }
        }

        #endregion

        #region Association fixup
    
        /// <summary>
        /// Shared by all three key setters; true only while one of them is running, and every
        /// setter resets it to false on exit, including a nested one.
        /// </summary>
        private bool _settingFK = false;
    
        /// <summary>
        /// Detaches from the old portal, attaches to the new one with a Contains check against
        /// duplicates, then aligns the key; e.g. moving from portal Id 1 to portal Id 2 leaves
        /// PortalId 2, and the PortalId setter keeps Portal because the Ids now match. Clearing
        /// Portal leaves PortalId unchanged.
        /// </summary>
        private void FixupPortal(Portal previousValue)
        {
            if (previousValue != null && previousValue.UserOrGroupInPortals.Contains(this))
            {
                previousValue.UserOrGroupInPortals.Remove(this);
            }
    
            if (Portal != null)
            {
                if (!Portal.UserOrGroupInPortals.Contains(this))
                {
                    Portal.UserOrGroupInPortals.Add(this);
                }
                // Writing the key only on mismatch avoids a redundant setter call; the setter sees
                // Portal.Id equal to the new value and keeps the reference.
                if (PortalId != Portal.Id)
                {
                    PortalId = Portal.Id;
                }
            }
        }
    
        /// <summary>
        /// Same detach, attach and key-copy sequence as FixupPortal, but for a nullable key.
        /// </summary>
        private void FixupPortalUser(PortalUser previousValue)
        {
            if (previousValue != null && previousValue.UserOrGroupInPortals.Contains(this))
            {
                previousValue.UserOrGroupInPortals.Remove(this);
            }
    
            if (PortalUser != null)
            {
                if (!PortalUser.UserOrGroupInPortals.Contains(this))
                {
                    PortalUser.UserOrGroupInPortals.Add(this);
                }
                if (PortalUserId != PortalUser.Id)
                {
                    PortalUserId = PortalUser.Id;
                }
            }
            else if (!_settingFK)
            {
                PortalUserId = null;
            }
        }
    
        private void FixupPortalUserGroup(PortalUserGroup previousValue)
        {
            if (previousValue != null && previousValue.UserOrGroupInPortals.Contains(this))
            {
                previousValue.UserOrGroupInPortals.Remove(this);
            }
    
            if (PortalUserGroup != null)
            {
                if (!PortalUserGroup.UserOrGroupInPortals.Contains(this))
                {
                    PortalUserGroup.UserOrGroupInPortals.Add(this);
                }
                if (PortalUserGroupId != PortalUserGroup.Id)
                {
                    PortalUserGroupId = PortalUserGroup.Id;
                }
            }
            else if (!_settingFK)
            {
                PortalUserGroupId = null;
            }
        }
    
        /// <summary>
        /// Keeps each ProjectFolderInUserPortal's UserOrGroupInPortal matching its membership in
        /// this collection; it runs only when events carry NewItems or OldItems.
        /// </summary>
        private void FixupProjectFolderInUserPortals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ProjectFolderInUserPortal item in e.NewItems)
                {
                    item.UserOrGroupInPortal = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ProjectFolderInUserPortal item in e.OldItems)
                {
                    // A removed item is cleared only if it still points here, so an item already
                    // reassigned to another owner keeps that owner.
                    if (ReferenceEquals(item.UserOrGroupInPortal, this))
                    {
                        item.UserOrGroupInPortal = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same back-reference rule as FixupProjectFolderInUserPortals, applied to
        /// ProjectInUserPortal items.
        /// </summary>
        private void FixupProjectInUserPortals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ProjectInUserPortal item in e.NewItems)
                {
                    item.UserOrGroupInPortal = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ProjectInUserPortal item in e.OldItems)
                {
                    if (ReferenceEquals(item.UserOrGroupInPortal, this))
                    {
                        item.UserOrGroupInPortal = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Both sides hold collections, so each added ReportFolder gets this in its
        /// UserOrGroupInPortals and each removed one loses it; the Contains checks stop duplicate
        /// entries and skip removal when this is absent.
        /// </summary>
        private void FixupReportFolders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportFolder item in e.NewItems)
                {
                    if (!item.UserOrGroupInPortals.Contains(this))
                    {
                        item.UserOrGroupInPortals.Add(this);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ReportFolder item in e.OldItems)
                {
                    if (item.UserOrGroupInPortals.Contains(this))
                    {
                        item.UserOrGroupInPortals.Remove(this);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same two-way mirroring as FixupReportFolders, applied to Report items.
        /// </summary>
        private void FixupReports(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Report item in e.NewItems)
                {
                    if (!item.UserOrGroupInPortals.Contains(this))
                    {
                        item.UserOrGroupInPortals.Add(this);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Report item in e.OldItems)
                {
                    if (item.UserOrGroupInPortals.Contains(this))
                    {
                        item.UserOrGroupInPortals.Remove(this);
                    }
                }
            }
        }

        #endregion
    }
    
    #pragma warning restore 1591
}
