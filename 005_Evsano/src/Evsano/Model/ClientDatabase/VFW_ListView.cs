/*
 * Data-contract entity for a saved view of a list. It holds the view's name, flags, audit fields,
 * sort text, filter settings and selected-column text, plus a reference to its owning VFW_Lists.
 * The ListId key and the VFW_Lists reference are kept in agreement. Setting the reference moves
 * this view between the lists' VFW_ListView collections and copies the list's Id into ListId.
 * Setting ListId to a value that differs from the attached list's Id drops the reference.
 * VFW_Lists' own collection handler writes back through the same setter, so changing either side
 * leaves both linked.
 */
#pragma warning disable 1591

namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class VFW_ListView
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
    
        /// <summary>
        /// Serialized through the private field, so deserialization writes the key directly without
        /// running the setter and without touching VFW_Lists.
        /// </summary>
        [DataMember()]
        private int _listId;
        public virtual int ListId
        {
            get { return _listId; }
            set
            {
                // Example: with VFW_Lists attached to a list whose Id is 7, assigning 5 first
                // clears VFW_Lists, which removes this view from that list's collection, and only
                // then stores 5; assigning 7 would keep the reference.
                if (_listId != value)
                {
                    if (VFW_Lists != null && VFW_Lists.Id != value)
                    {
                        VFW_Lists = null;
                    }
                    _listId = value;
                }
            }
        }
    
        [DataMember()]
        public virtual string ViewName
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual bool IsQuickView
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<bool> IsShared
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<bool> IsActive
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<System.DateTime> ModifiedDate
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<int> ModifiedBy
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Sort
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<int> FilterType
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string FilterCustomSequence
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string FilterQuery
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string CsvSelectedColumns
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Not a data member, so a serialized view carries ListId but not this reference.
        /// </summary>
        private VFW_Lists _vFW_Lists;
        public virtual VFW_Lists VFW_Lists
        {
            get { return _vFW_Lists; }
            set
            {
                if (!ReferenceEquals(_vFW_Lists, value))
                {
                    var previousValue = _vFW_Lists;
                    // The field is updated before the fixup so that when the list's collection
                    // handler sets VFW_Lists back to this list, the ReferenceEquals check sees no
                    // change and the recursion stops.
                    _vFW_Lists = value;
                    FixupVFW_Lists(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        private void FixupVFW_Lists(VFW_Lists previousValue)
        {
            // Because the field already holds the new list, the old list's removal handler finds
            // the view no longer pointing to it and leaves the reference alone.
            if (previousValue != null && previousValue.VFW_ListView.Contains(this))
            {
                previousValue.VFW_ListView.Remove(this);
            }
    
            // Setting the reference to null only detaches from the old list; ListId keeps its last
            // value.
            if (VFW_Lists != null)
            {
                if (!VFW_Lists.VFW_ListView.Contains(this))
                {
                    VFW_Lists.VFW_ListView.Add(this);
                }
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
