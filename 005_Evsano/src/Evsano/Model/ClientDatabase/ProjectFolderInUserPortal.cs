/*
 * Records that a project folder, known only by ProjectFolderId, appears for a UserOrGroupInPortal.
 * It keeps UserOrGroupInPortalId, the reference and that owner's ProjectFolderInUserPortals
 * collection in step. The key setter and the reference setter each correct the other, so either
 * one can be assigned first.
 */
using System;
using System.Data.Entity.Spatial;
using System.Runtime.Serialization;
namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class ProjectFolderInUserPortal
    {
        #region Primitive Properties
        [DataMember]
        private int _userOrGroupInPortalId;
        public virtual int UserOrGroupInPortalId
        {
            get { return _userOrGroupInPortalId; }
            set
            {
                // Assigning the current key is ignored. A new key that differs from the referenced
                // owner's Id clears the reference, while a key that matches it keeps the
                // reference.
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
        [DataMember]
        public virtual int ProjectFolderId
        {
            get;
            set;
        }

        #endregion
        #region Navigation Properties
        private UserOrGroupInPortal _userOrGroupInPortal;
        public virtual UserOrGroupInPortal UserOrGroupInPortal
        {
            get { return _userOrGroupInPortal; }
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

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// For example, moving from owner A to owner B with Id 3 removes this row from A's
        /// collection. It then adds the row to B's collection if it is absent there, and sets the
        /// key to 3.
        /// </summary>
        private void FixupUserOrGroupInPortal(UserOrGroupInPortal previousValue)
        {
            if (previousValue != null && previousValue.ProjectFolderInUserPortals.Contains(this))
            {
                previousValue.ProjectFolderInUserPortals.Remove(this);
            }
    
            if (UserOrGroupInPortal != null)
            {
                if (!UserOrGroupInPortal.ProjectFolderInUserPortals.Contains(this))
                {
                    UserOrGroupInPortal.ProjectFolderInUserPortals.Add(this);
                }
                if (UserOrGroupInPortalId != UserOrGroupInPortal.Id)
                {
                    UserOrGroupInPortalId = UserOrGroupInPortal.Id;
                }
            }
        }

        #endregion
    }
}
