/*
 * Holds a user group as a data-contract entity with scalar columns and four navigation
 * collections, and keeps related entities in step in memory. Each collection is created lazily as
 * a FixupCollection with its Fixup handler subscribed to CollectionChanged, and the setter moves
 * that subscription when the collection is replaced. Users and Survey are many-to-many: their
 * handlers add or remove this group in the other side's collection. The two permission collections
 * are one-to-many and set or clear each item's UserGroup reference. None of the navigation backing
 * fields carries [DataMember].
 */
namespace Evsano.Model.ClientDatabase {
    using System;

    using System.Collections.Generic;


    using System.Data.Entity.Infrastructure;

    using System.Linq;


    using Evsano.Model;

    using Newtonsoft.Json;


    using System.Runtime.Serialization;

    

    /// <summary>

    /// There are no comments for UserGroup in the schema.

    /// </summary>

    [DataContract()]

    public partial class UserGroup

    {

        #region Primitive Properties

    

        /// <summary>

        /// There are no comments for Id in the schema.

        /// </summary>

        [DataMember()]

        public virtual int Id

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for Name in the schema.

        /// </summary>

        [DataMember()]

        public virtual string Name

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for CreatedBy in the schema.

        /// </summary>

        [DataMember()]

        public virtual int CreatedBy

        {

            // This is a non-nullable int, unlike User.CreatedBy, so a new group reports 0 here
            // until it is assigned.
            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for CreationDate in the schema.

        /// </summary>

        [DataMember()]

        public virtual System.DateTime CreationDate

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for LastModifiedBy in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<int> LastModifiedBy

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for LastModificationDate in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<System.DateTime> LastModificationDate

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for IsSystemGroup in the schema.

        /// </summary>

        [DataMember()]

        public virtual bool IsSystemGroup

        {

            // A bool defaults to false, so a new group is not a system group unless this is set.
            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for MfaActive in the schema.

        /// </summary>

        [DataMember()]

        public virtual bool MfaActive

        {

            get;

            set;

        }

    

        /// <summary>

        /// There are no comments for ExternalId in the schema.

        /// </summary>

        [DataMember()]

        public virtual Nullable<int> ExternalId

        {

            get;

            set;

        }

    

        #endregion

    

        #region Navigation Properties

    

        /// <summary>

        /// There are no comments for Users in the schema.

        /// </summary>

        private ICollection<User> _users;

        /// <summary>
        /// This is the mirror of User.UserGroups. Membership edited on either side is copied to the
        /// other by the paired handlers.
        /// </summary>
        public virtual ICollection<User> Users

        {

            get

            {

                // Reading never yields null. A null field, including one left after assigning
                // null, is replaced by a new empty FixupCollection wired to FixupUsers.
                if (_users == null)

                {

                    var newCollection = new FixupCollection<User>();

                    newCollection.CollectionChanged += FixupUsers;

                    _users = newCollection;

                }

                return _users;

            }

            set

            {

                // Assigning the instance already held changes nothing.
                if (!ReferenceEquals(_users, value))

                {

                    var previousValue = _users as FixupCollection<User>;

                    if (previousValue != null)

                    {

                        // Unhooking the old collection stops later edits to it from touching
                        // users' UserGroups.
                        previousValue.CollectionChanged -= FixupUsers;

                    }

                    _users = value;

                    // Only a FixupCollection is wired. Any other ICollection, along with the users
                    // already inside a newly assigned one, is stored without any fixup.
                    var newValue = value as FixupCollection<User>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupUsers;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for VSM_UserGroupPermission in the schema.

        /// </summary>

        private ICollection<VSM_UserGroupPermission> _vSM_UserGroupPermission;

        /// <summary>
        /// This follows the same lazy-create and rewire pattern, driving the one-to-many fixup in
        /// FixupVSM_UserGroupPermission.
        /// </summary>
        public virtual ICollection<VSM_UserGroupPermission> VSM_UserGroupPermission

        {

            get

            {

                if (_vSM_UserGroupPermission == null)

                {

                    var newCollection = new FixupCollection<VSM_UserGroupPermission>();

                    newCollection.CollectionChanged += FixupVSM_UserGroupPermission;

                    _vSM_UserGroupPermission = newCollection;

                }

                return _vSM_UserGroupPermission;

            }

            set

            {

                if (!ReferenceEquals(_vSM_UserGroupPermission, value))

                {

                    var previousValue = _vSM_UserGroupPermission as FixupCollection<VSM_UserGroupPermission>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupVSM_UserGroupPermission;

                    }

                    _vSM_UserGroupPermission = value;

                    var newValue = value as FixupCollection<VSM_UserGroupPermission>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupVSM_UserGroupPermission;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for VSM_UserGroupPermissionInherited in the schema.

        /// </summary>

        private ICollection<VSM_UserGroupPermissionInherited> _vSM_UserGroupPermissionInherited;

        /// <summary>
        /// This follows the same pattern, with inherited permission items pointed back at this
        /// group through their UserGroup reference.
        /// </summary>
        public virtual ICollection<VSM_UserGroupPermissionInherited> VSM_UserGroupPermissionInherited

        {

            get

            {

                if (_vSM_UserGroupPermissionInherited == null)

                {

                    var newCollection = new FixupCollection<VSM_UserGroupPermissionInherited>();

                    newCollection.CollectionChanged += FixupVSM_UserGroupPermissionInherited;

                    _vSM_UserGroupPermissionInherited = newCollection;

                }

                return _vSM_UserGroupPermissionInherited;

            }

            set

            {

                if (!ReferenceEquals(_vSM_UserGroupPermissionInherited, value))

                {

                    var previousValue = _vSM_UserGroupPermissionInherited as FixupCollection<VSM_UserGroupPermissionInherited>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupVSM_UserGroupPermissionInherited;

                    }

                    _vSM_UserGroupPermissionInherited = value;

                    var newValue = value as FixupCollection<VSM_UserGroupPermissionInherited>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupVSM_UserGroupPermissionInherited;

                    }

                }

            }

        }

    

        /// <summary>

        /// There are no comments for Survey in the schema.

        /// </summary>

        private ICollection<Survey> _survey;

        /// <summary>
        /// The name is singular but this is a collection. It is the many-to-many mirror of each
        /// Survey's UserGroup collection.
        /// </summary>
        public virtual ICollection<Survey> Survey

        {

            get

            {

                if (_survey == null)

                {

                    var newCollection = new FixupCollection<Survey>();

                    newCollection.CollectionChanged += FixupSurvey;

                    _survey = newCollection;

                }

                return _survey;

            }

            set

            {

                if (!ReferenceEquals(_survey, value))

                {

                    var previousValue = _survey as FixupCollection<Survey>;

                    if (previousValue != null)

                    {

                        previousValue.CollectionChanged -= FixupSurvey;

                    }

                    _survey = value;

                    var newValue = value as FixupCollection<Survey>;

                    if (newValue != null)

                    {

                        newValue.CollectionChanged += FixupSurvey;

                    }

                }

            }

        }

    

        /// <summary>
        /// Example: G.Users.Add(U) reaches this handler, which adds G to U.UserGroups.
        /// User.FixupUserGroups then finds U already in G.Users and adds nothing, so each side ends
        /// with exactly one entry.
        /// </summary>
        private void FixupUsers(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (User item in e.NewItems)

                {

                    // This check also stops the echo when the add started from U.UserGroups,
                    // because by then G is already listed on the user.
                    if (!item.UserGroups.Contains(this))

                    {

                        item.UserGroups.Add(this);

                    }

                }

            }

            if (e.OldItems != null)

            {

                foreach (User item in e.OldItems)

                {

                    // Removal is mirrored the same way, and the Contains check avoids raising a
                    // Remove on a user that never listed this group.
                    if (item.UserGroups.Contains(this))

                    {

                        item.UserGroups.Remove(this);

                    }

                }

            }

        }

    

        /// <summary>
        /// NewItems and OldItems are null for change kinds without such items, hence the separate
        /// checks. Added permissions are pointed at this group unconditionally.
        /// </summary>
        private void FixupVSM_UserGroupPermission(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (VSM_UserGroupPermission item in e.NewItems)

                {

                    item.UserGroup = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (VSM_UserGroupPermission item in e.OldItems)

                {

                    // A permission already reassigned to another group keeps that group.
                    if (ReferenceEquals(item.UserGroup, this))

                    {

                        item.UserGroup = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// This uses the same one-to-many fixup as the direct permissions, applied to the inherited
        /// permission entity.
        /// </summary>
        private void FixupVSM_UserGroupPermissionInherited(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (VSM_UserGroupPermissionInherited item in e.NewItems)

                {

                    item.UserGroup = this;

                }

            }

            if (e.OldItems != null)

            {

                foreach (VSM_UserGroupPermissionInherited item in e.OldItems)

                {

                    if (ReferenceEquals(item.UserGroup, this))

                    {

                        item.UserGroup = null;

                    }

                }

            }

        }

    

        /// <summary>
        /// This is many-to-many: each Survey holds its own UserGroup collection, which is edited
        /// here rather than assigned.
        /// </summary>
        private void FixupSurvey(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)

        {

            if (e.NewItems != null)

            {

                foreach (Survey item in e.NewItems)

                {

                    // Skipping the add when this group is already listed prevents duplicates, and
                    // it keeps the survey side's handler, if one is attached, from echoing back.
                    if (!item.UserGroup.Contains(this))

                    {

                        item.UserGroup.Add(this);

                    }

                }

            }

            if (e.OldItems != null)

            {

                foreach (Survey item in e.OldItems)

                {

                    // A survey that no longer lists this group is left untouched.
                    if (item.UserGroup.Contains(this))

                    {

                        item.UserGroup.Remove(this);

                    }

                }

            }

        }

    

        #endregion

    }

}
