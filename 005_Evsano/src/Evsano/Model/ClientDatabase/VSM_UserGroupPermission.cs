/*
 * Entity linking a user group and an object type, with a nullable ObjectId and allowed and denied
 * permission values stored as longs. Its two nullable keys, UserGroupId and ObjectTypeId, are kept
 * in step with the UserGroup and VSM_ObjectType references. Fixup methods do this by moving the
 * record between the owners' VSM_UserGroupPermission collections. A shared _settingFK flag tells a
 * fixup why a reference is cleared. Cleared by a key change, the key keeps its new value; cleared
 * directly, the key becomes null too. It also owns a lazily created collection of inherited
 * records whose handler points each added record back here.
 */
#pragma warning disable 1591

namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class VSM_UserGroupPermission
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember()]
        private Nullable<int> _userGroupId;
        public virtual Nullable<int> UserGroupId
        {
            get { return _userGroupId; }
            set
            {
                // The flag is raised for the whole setter and lowered in finally, so a later
                // direct reference change is treated normally even if the fixup throws.
                try
                {
                    _settingFK = true;
                    if (_userGroupId != value)
                    {
                        // Lifted nullable comparison: with value null and a UserGroup attached,
                        // UserGroup.Id != null is true, so the group is detached; FixupUserGroup
                        // then sees _settingFK set and does not write UserGroupId itself.
                        if (UserGroup != null && UserGroup.Id != value)
                        {
                            UserGroup = null;
                        }
                        // Example: setting UserGroupId from 3 to 8 while UserGroup has Id 3 clears
                        // UserGroup, removing this record from group 3's collection, then stores
                        // 8.
                        _userGroupId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember()]
        private Nullable<int> _objectTypeId;
        public virtual Nullable<int> ObjectTypeId
        {
            get { return _objectTypeId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_objectTypeId != value)
                    {
                        // Same rule as for the group: a key that no longer matches the attached
                        // type's Id detaches the type while the flag protects the key.
                        if (VSM_ObjectType != null && VSM_ObjectType.Id != value)
                        {
                            VSM_ObjectType = null;
                        }
                        _objectTypeId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember()]
        public virtual long AllowedPermissions
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual long DeniedPermissions
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<int> ObjectId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        private VSM_ObjectType _vSM_ObjectType;
        public virtual VSM_ObjectType VSM_ObjectType
        {
            get { return _vSM_ObjectType; }
            set
            {
                if (!ReferenceEquals(_vSM_ObjectType, value))
                {
                    var previousValue = _vSM_ObjectType;
                    // The field changes before the fixup so the old type's removal handler sees
                    // this record pointing elsewhere and leaves it.
                    _vSM_ObjectType = value;
                    FixupVSM_ObjectType(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Serialized through the field; the UserGroup and VSM_ObjectType references are not data
        /// members, so only their keys are sent.
        /// </summary>
        [DataMember()]
        private ICollection<VSM_UserGroupPermissionInherited> _vSM_UserGroupPermissionInherited;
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
    
        private UserGroup _userGroup;
        public virtual UserGroup UserGroup
        {
            get { return _userGroup; }
            set
            {
                if (!ReferenceEquals(_userGroup, value))
                {
                    var previousValue = _userGroup;
                    _userGroup = value;
                    FixupUserGroup(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Shared by both key setters and true only while one of them runs.
        /// </summary>
        private bool _settingFK;
    
        private void FixupVSM_ObjectType(VSM_ObjectType previousValue)
        {
            if (previousValue != null && previousValue.VSM_UserGroupPermission.Contains(this))
            {
                previousValue.VSM_UserGroupPermission.Remove(this);
            }
    
            if (VSM_ObjectType != null)
            {
                if (!VSM_ObjectType.VSM_UserGroupPermission.Contains(this))
                {
                    VSM_ObjectType.VSM_UserGroupPermission.Add(this);
                }
                // The key is synced through the setter; since the attached type's Id equals the
                // new value, the setter does not detach the reference again.
                if (ObjectTypeId != VSM_ObjectType.Id)
                {
                    ObjectTypeId = VSM_ObjectType.Id;
                }
            }
            else if (!_settingFK)
            {
                // Reached only when the reference was cleared directly, not from the ObjectTypeId
                // setter; the key then follows and becomes null, as when this record is removed
                // from a type's collection.
                ObjectTypeId = null;
            }
        }
    
        private void FixupUserGroup(UserGroup previousValue)
        {
            if (previousValue != null && previousValue.VSM_UserGroupPermission.Contains(this))
            {
                previousValue.VSM_UserGroupPermission.Remove(this);
            }
    
            if (UserGroup != null)
            {
                if (!UserGroup.VSM_UserGroupPermission.Contains(this))
                {
                    UserGroup.VSM_UserGroupPermission.Add(this);
                }
                if (UserGroupId != UserGroup.Id)
                {
                    UserGroupId = UserGroup.Id;
                }
            }
            else if (!_settingFK)
            {
                // As with the object type: clearing UserGroup directly nulls UserGroupId, while a
                // key change that detached the group keeps the new key.
                UserGroupId = null;
            }
        }
    
        /// <summary>
        /// Added inherited records point to this permission; removed ones are unlinked only while
        /// they still reference it.
        /// </summary>
        private void FixupVSM_UserGroupPermissionInherited(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VSM_UserGroupPermissionInherited item in e.NewItems)
                {
                    item.VSM_UserGroupPermission = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VSM_UserGroupPermissionInherited item in e.OldItems)
                {
                    if (ReferenceEquals(item.VSM_UserGroupPermission, this))
                    {
                        item.VSM_UserGroupPermission = null;
                    }
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
