/*
 * Data-contract entity recording, for a UserId and a list, a nullable DefaultViewId. ListId and
 * the VFW_Lists reference are kept in step by the same fixup pattern used for list views.
 * Attaching a list enrolls this record in its VFW_ListViewUserDefault collection and copies the
 * list's Id. A ListId that no longer matches the attached list drops the reference.
 */
#pragma warning disable 1591

namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class VFW_ListViewUserDefault
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int UserId
        {
            get;
            set;
        }
    
        [DataMember()]
        private int _listId;
        public virtual int ListId
        {
            get { return _listId; }
            set
            {
                if (_listId != value)
                {
                    // A mismatching key means the attached list is stale, so it is cleared before
                    // the new value is stored.
                    if (VFW_Lists != null && VFW_Lists.Id != value)
                    {
                        VFW_Lists = null;
                    }
                    _listId = value;
                }
            }
        }
    
        [DataMember()]
        public virtual Nullable<int> DefaultViewId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        private VFW_Lists _vFW_Lists;
        public virtual VFW_Lists VFW_Lists
        {
            get { return _vFW_Lists; }
            set
            {
                if (!ReferenceEquals(_vFW_Lists, value))
                {
                    var previousValue = _vFW_Lists;
                    // Assigning the field before the fixup lets the list's collection handler,
                    // which sets this reference back, find it unchanged and stop.
                    _vFW_Lists = value;
                    FixupVFW_Lists(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        private void FixupVFW_Lists(VFW_Lists previousValue)
        {
            if (previousValue != null && previousValue.VFW_ListViewUserDefault.Contains(this))
            {
                previousValue.VFW_ListViewUserDefault.Remove(this);
            }
    
            if (VFW_Lists != null)
            {
                if (!VFW_Lists.VFW_ListViewUserDefault.Contains(this))
                {
                    VFW_Lists.VFW_ListViewUserDefault.Add(this);
                }
                // Example: attaching a list with Id 2 to a record whose ListId is 0 sets ListId to
                // 2; clearing the reference later leaves 2 in place.
                if (ListId != VFW_Lists.Id)
                {
                    ListId = VFW_Lists.Id;
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
