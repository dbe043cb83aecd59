/*
 * Data-contract entity for a list, with its name and a nullable default view id. It owns three
 * child collections: available columns, views and per-user defaults. Each collection is created
 * lazily as a FixupCollection whose CollectionChanged event is wired to a handler. That handler
 * points each added child's back-reference at this list and clears it for removed children that
 * still point here. The child setters in turn add or remove the child from this list's collection
 * and copy the list's Id into their key. Adding to a collection therefore reaches the same linked
 * state as setting the child's reference.
 */
#pragma warning disable 1591

namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class VFW_Lists
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string ListName
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<int> DefaultViewId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Serialized through the private field, so the serializer reads and writes it directly,
        /// bypassing the lazy creation and handler wiring in the accessors.
        /// </summary>
        [DataMember()]
        private ICollection<VFW_ListAvailableColumns> _vFW_ListAvailableColumns;
        public virtual ICollection<VFW_ListAvailableColumns> VFW_ListAvailableColumns
        {
            get
            {
                // The getter never returns null: a missing or nulled collection is replaced by a
                // new FixupCollection with the handler attached.
                if (_vFW_ListAvailableColumns == null)
                {
                    var newCollection = new FixupCollection<VFW_ListAvailableColumns>();
                    newCollection.CollectionChanged += FixupVFW_ListAvailableColumns;
                    _vFW_ListAvailableColumns = newCollection;
                }
                return _vFW_ListAvailableColumns;
            }
            set
            {
                // Assigning the same instance does nothing, which keeps the handler from being
                // attached twice.
                if (!ReferenceEquals(_vFW_ListAvailableColumns, value))
                {
                    // The handler is detached from the outgoing collection so later changes to it
                    // no longer touch children of this list.
                    var previousValue = _vFW_ListAvailableColumns as FixupCollection<VFW_ListAvailableColumns>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVFW_ListAvailableColumns;
                    }
                    _vFW_ListAvailableColumns = value;
                    // Only a FixupCollection gets the handler; any other ICollection is stored as
                    // is, and changes to it update no back-references.
                    var newValue = value as FixupCollection<VFW_ListAvailableColumns>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVFW_ListAvailableColumns;
                    }
                }
            }
        }
    
        [DataMember()]
        private ICollection<VFW_ListView> _vFW_ListView;
        public virtual ICollection<VFW_ListView> VFW_ListView
        {
            get
            {
                // Same lazy creation as the columns collection; views reached here always have the
                // handler wired.
                if (_vFW_ListView == null)
                {
                    var newCollection = new FixupCollection<VFW_ListView>();
                    newCollection.CollectionChanged += FixupVFW_ListView;
                    _vFW_ListView = newCollection;
                }
                return _vFW_ListView;
            }
            set
            {
                if (!ReferenceEquals(_vFW_ListView, value))
                {
                    var previousValue = _vFW_ListView as FixupCollection<VFW_ListView>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVFW_ListView;
                    }
                    _vFW_ListView = value;
                    var newValue = value as FixupCollection<VFW_ListView>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVFW_ListView;
                    }
                }
            }
        }
    
        [DataMember()]
        private ICollection<VFW_ListViewUserDefault> _vFW_ListViewUserDefault;
        public virtual ICollection<VFW_ListViewUserDefault> VFW_ListViewUserDefault
        {
            get
            {
                // Same lazy creation for per-user defaults.
                if (_vFW_ListViewUserDefault == null)
                {
                    var newCollection = new FixupCollection<VFW_ListViewUserDefault>();
                    newCollection.CollectionChanged += FixupVFW_ListViewUserDefault;
                    _vFW_ListViewUserDefault = newCollection;
                }
                return _vFW_ListViewUserDefault;
            }
            set
            {
                if (!ReferenceEquals(_vFW_ListViewUserDefault, value))
                {
                    var previousValue = _vFW_ListViewUserDefault as FixupCollection<VFW_ListViewUserDefault>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVFW_ListViewUserDefault;
                    }
                    _vFW_ListViewUserDefault = value;
                    var newValue = value as FixupCollection<VFW_ListViewUserDefault>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVFW_ListViewUserDefault;
                    }
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Runs on each change to the available-columns collection. Added items are pointed at this
        /// list. Removed items are unlinked only if they still reference this list, so an item
        /// already moved to another list is not pulled away from it.
        /// </summary>
        private void FixupVFW_ListAvailableColumns(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VFW_ListAvailableColumns item in e.NewItems)
                {
                    item.VFW_Lists = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VFW_ListAvailableColumns item in e.OldItems)
                {
                    if (ReferenceEquals(item.VFW_Lists, this))
                    {
                        item.VFW_Lists = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Example: moving a view from list A to list B by setting its VFW_Lists to B removes it
        /// from A's collection. This handler on A then sees the view already referencing B and
        /// leaves it. B's Add runs this handler on B, where setting VFW_Lists to B changes nothing.
        /// </summary>
        private void FixupVFW_ListView(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VFW_ListView item in e.NewItems)
                {
                    // For a view that already points here, as when the view's own setter added it,
                    // the assignment is a no-op and the recursion ends.
                    item.VFW_Lists = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VFW_ListView item in e.OldItems)
                {
                    if (ReferenceEquals(item.VFW_Lists, this))
                    {
                        item.VFW_Lists = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same rule for per-user defaults; a removed default keeps its ListId, since its setter
        /// only clears the reference.
        /// </summary>
        private void FixupVFW_ListViewUserDefault(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VFW_ListViewUserDefault item in e.NewItems)
                {
                    item.VFW_Lists = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VFW_ListViewUserDefault item in e.OldItems)
                {
                    if (ReferenceEquals(item.VFW_Lists, this))
                    {
                        item.VFW_Lists = null;
                    }
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
