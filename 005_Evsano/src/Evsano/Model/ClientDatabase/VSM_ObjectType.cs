/*
 * Entity for an object type with id, name and description, owning two collections of permission
 * records: explicit user-group permissions and inherited ones. Both are created lazily as
 * FixupCollection instances. Their change handlers set each added record's VSM_ObjectType to this
 * type and clear it on removed records that still point here. The collections carry no DataMember
 * attribute, so only the three primitive properties are serialized.
 */
#pragma warning disable 1591

namespace Evsano.Model.ClientDatabase
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    
    [DataContract()]
    public class VSM_ObjectType
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Name
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Description
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Not serialized, so a deserialized object type starts with this field null and the getter
        /// builds an empty collection on first access.
        /// </summary>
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
                // Replacing the collection moves the handler from the old FixupCollection to the
                // new one; a value of another ICollection type is stored without a handler.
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
    
        private ICollection<VSM_UserGroupPermission> _vSM_UserGroupPermission;
        public virtual ICollection<VSM_UserGroupPermission> VSM_UserGroupPermission
        {
            get
            {
                // Lazily created with the handler attached, so the getter never returns null.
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

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Added inherited records get this type. Removed ones are unlinked only if they still
        /// reference this type, so a record already reassigned elsewhere keeps its new type.
        /// </summary>
        private void FixupVSM_UserGroupPermissionInherited(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VSM_UserGroupPermissionInherited item in e.NewItems)
                {
                    item.VSM_ObjectType = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VSM_UserGroupPermissionInherited item in e.OldItems)
                {
                    if (ReferenceEquals(item.VSM_ObjectType, this))
                    {
                        item.VSM_ObjectType = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// For a permission record, clearing VSM_ObjectType from here also sets its ObjectTypeId to
        /// null, because the assignment does not come from its key setter.
        /// </summary>
        private void FixupVSM_UserGroupPermission(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VSM_UserGroupPermission item in e.NewItems)
                {
                    // Example: a permission with ObjectTypeId 4 added to the collection of a type
                    // whose Id is 9 is linked to this type and its ObjectTypeId becomes 9.
                    item.VSM_ObjectType = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VSM_UserGroupPermission item in e.OldItems)
                {
                    if (ReferenceEquals(item.VSM_ObjectType, this))
                    {
                        item.VSM_ObjectType = null;
                    }
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
