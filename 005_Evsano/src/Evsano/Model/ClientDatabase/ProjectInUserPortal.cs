/*
 * Links a project to a user or group entry in a portal and keeps three things matched: the id, the
 * UserOrGroupInPortal reference, and that owner's ProjectInUserPortals collection. Assigning
 * UserOrGroupInPortal removes this record from the previous owner's collection, adds it to the new
 * owner's collection and copies the new owner's Id into UserOrGroupInPortalId. Setting an id that
 * differs from the attached owner's Id drops the reference so the two never disagree.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ProjectInUserPortal
    {
        public ProjectInUserPortal()
        {
        }
    
        /// <summary>
        /// Only a changed value does anything. For example, if the attached owner has Id 7 and 9 is
        /// assigned, the reference is set to null first, which runs the fixup that removes this
        /// record from owner 7's collection, and then 9 is stored.
        /// </summary>
        public virtual int UserOrGroupInPortalId
        {
            get
            {
                return _userOrGroupInPortalId;
            }
            set
            {
                if (_userOrGroupInPortalId != value)
                {
                    if (UserOrGroupInPortal != null && UserOrGroupInPortal.Id != value)
                    {
                        UserOrGroupInPortal = null;
                    }
                    _userOrGroupInPortalId = value;
                }
            }
        }
        /// <summary>
        /// The backing field, not the property, is the serialized member, so deserialization sets
        /// the id without running the setter's check against the reference.
        /// </summary>
        [DataMember]
        private int _userOrGroupInPortalId;
    
        [DataMember]
        public virtual int ProjectId { get; set; }
    
        public virtual UserOrGroupInPortal UserOrGroupInPortal
        {
            get
            {
                return _userOrGroupInPortal;
            }
            set
            {
                if (!ReferenceEquals(_userOrGroupInPortal, value))
                {
                    var previousValue = _userOrGroupInPortal;
                    _userOrGroupInPortal = value;
                    FixupUserOrGroupInPortal(previousValue);
                }
            }
        }
        private UserOrGroupInPortal _userOrGroupInPortal;

        private void FixupUserOrGroupInPortal(UserOrGroupInPortal previousValue)
        {
            // The Contains test makes the removal a no-op when the old owner has already dropped
            // this record.
            if (previousValue != null && previousValue.ProjectInUserPortals.Contains(this))
            {
                previousValue.ProjectInUserPortals.Remove(this);
            }
    
            // Setting the reference to null stops after the removal above, so
            // UserOrGroupInPortalId keeps its old value.
            if (UserOrGroupInPortal != null)
            {
                if (!UserOrGroupInPortal.ProjectInUserPortals.Contains(this))
                {
                    UserOrGroupInPortal.ProjectInUserPortals.Add(this);
                }
                if (UserOrGroupInPortalId != UserOrGroupInPortal.Id)
                {
                    // This goes through the id setter, and because the value equals
                    // UserOrGroupInPortal.Id, the mismatch check there keeps the reference just
                    // assigned.
                    UserOrGroupInPortalId = UserOrGroupInPortal.Id;
                }
            }
        }
    }
}
