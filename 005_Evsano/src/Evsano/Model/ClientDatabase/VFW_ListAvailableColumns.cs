/*
 * Describes a column available to a list, with name, type and localization keys, linked by ListId
 * to a VFW_Lists parent and owning column values, filter conditions and selected-column entries.
 * ListId and the VFW_Lists reference are kept in step, and setting the reference moves this column
 * between the parents' VFW_ListAvailableColumns collections. Each child collection is created
 * lazily as a FixupCollection whose change handler sets or clears the child's
 * VFW_ListAvailableColumns reference, so adding a child here also points it back at this column.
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
    
    [DataContract(IsReference = true)]
    public class VFW_ListAvailableColumns
    {
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        /// <summary>
        /// Stored through the field on deserialization, so the parent reference is not checked
        /// then.
        /// </summary>
        [DataMember]
        private int _listId;
        public virtual int ListId
        {
            get { return _listId; }
            set
            {
                if (_listId != value)
                {
                    // A parent with a different Id is dropped first, which removes this column
                    // from that parent's VFW_ListAvailableColumns; e.g. parent Id 2 and ListId set
                    // to 6 leaves VFW_Lists null and ListId 6.
                    if (VFW_Lists != null && VFW_Lists.Id != value)
                    {
                        VFW_Lists = null;
                    }
                    _listId = value;
                }
            }
        }
    
        [DataMember]
        public virtual string ColumnName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int ColumnType
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string LabelKey
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string DescriptionKey
        {
            get;
            set;
        }
    
        /// <summary>
        /// Not a data member, so after deserialization the parent is known only by ListId.
        /// </summary>
        private VFW_Lists _vFW_Lists;
        public virtual VFW_Lists VFW_Lists
        {
            get { return _vFW_Lists; }
            set
            {
                // Same-instance assignment does nothing; the old parent is kept so FixupVFW_Lists
                // can detach from it.
                if (!ReferenceEquals(_vFW_Lists, value))
                {
                    var previousValue = _vFW_Lists;
                    _vFW_Lists = value;
                    FixupVFW_Lists(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Serialized field; a deserialized collection is stored directly and gets no
        /// CollectionChanged handler from the setter.
        /// </summary>
        [DataMember]
        private ICollection<VFW_ListColumnValues> _vFW_ListColumnValues;
        public virtual ICollection<VFW_ListColumnValues> VFW_ListColumnValues
        {
            get
            {
                // First read builds the collection with FixupVFW_ListColumnValues attached, so the
                // getter never returns null.
                if (_vFW_ListColumnValues == null)
                {
                    var newCollection = new FixupCollection<VFW_ListColumnValues>();
                    newCollection.CollectionChanged += FixupVFW_ListColumnValues;
                    _vFW_ListColumnValues = newCollection;
                }
                return _vFW_ListColumnValues;
            }
            set
            {
                // Replacing the collection unhooks the handler from the old one and hooks it to
                // the new one only if it is a FixupCollection; items already in the new collection
                // are not fixed up.
                if (!ReferenceEquals(_vFW_ListColumnValues, value))
                {
                    var previousValue = _vFW_ListColumnValues as FixupCollection<VFW_ListColumnValues>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVFW_ListColumnValues;
                    }
                    _vFW_ListColumnValues = value;
                    var newValue = value as FixupCollection<VFW_ListColumnValues>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVFW_ListColumnValues;
                    }
                }
            }
        }
    
        [DataMember]
        private ICollection<VFW_ListViewFilterConditions> _vFW_ListViewFilterConditions;
        public virtual ICollection<VFW_ListViewFilterConditions> VFW_ListViewFilterConditions
        {
            get
            {
                // Lazy creation with FixupVFW_ListViewFilterConditions attached, so added
                // conditions point back at this column.
                if (_vFW_ListViewFilterConditions == null)
                {
                    var newCollection = new FixupCollection<VFW_ListViewFilterConditions>();
                    newCollection.CollectionChanged += FixupVFW_ListViewFilterConditions;
                    _vFW_ListViewFilterConditions = newCollection;
                }
                return _vFW_ListViewFilterConditions;
            }
            set
            {
                // Same handler swap as VFW_ListColumnValues; a plain ICollection is stored without
                // any fixup.
                if (!ReferenceEquals(_vFW_ListViewFilterConditions, value))
                {
                    var previousValue = _vFW_ListViewFilterConditions as FixupCollection<VFW_ListViewFilterConditions>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVFW_ListViewFilterConditions;
                    }
                    _vFW_ListViewFilterConditions = value;
                    var newValue = value as FixupCollection<VFW_ListViewFilterConditions>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVFW_ListViewFilterConditions;
                    }
                }
            }
        }
    
        [DataMember]
        private ICollection<VFW_ListViewSelectedColumns> _vFW_ListViewSelectedColumns;
        public virtual ICollection<VFW_ListViewSelectedColumns> VFW_ListViewSelectedColumns
        {
            get
            {
                // Lazy creation with FixupVFW_ListViewSelectedColumns attached.
                if (_vFW_ListViewSelectedColumns == null)
                {
                    var newCollection = new FixupCollection<VFW_ListViewSelectedColumns>();
                    newCollection.CollectionChanged += FixupVFW_ListViewSelectedColumns;
                    _vFW_ListViewSelectedColumns = newCollection;
                }
                return _vFW_ListViewSelectedColumns;
            }
            set
            {
                // Same handler swap; the old collection stops updating back-references once
                // replaced.
                if (!ReferenceEquals(_vFW_ListViewSelectedColumns, value))
                {
                    var previousValue = _vFW_ListViewSelectedColumns as FixupCollection<VFW_ListViewSelectedColumns>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVFW_ListViewSelectedColumns;
                    }
                    _vFW_ListViewSelectedColumns = value;
                    var newValue = value as FixupCollection<VFW_ListViewSelectedColumns>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVFW_ListViewSelectedColumns;
                    }
                }
            }
        }
    
        /// <summary>
        /// Removes this column from the old parent's collection, adds it to the new parent's with a
        /// duplicate check, and sets ListId to the parent's Id; clearing the parent leaves ListId
        /// unchanged.
        /// </summary>
        private void FixupVFW_Lists(VFW_Lists previousValue)
        {
            if (previousValue != null && previousValue.VFW_ListAvailableColumns.Contains(this))
            {
                previousValue.VFW_ListAvailableColumns.Remove(this);
            }
    
            if (VFW_Lists != null)
            {
                if (!VFW_Lists.VFW_ListAvailableColumns.Contains(this))
                {
                    VFW_Lists.VFW_ListAvailableColumns.Add(this);
                }
                if (ListId != VFW_Lists.Id)
                {
                    ListId = VFW_Lists.Id;
                }
            }
        }
    
        /// <summary>
        /// Added values get their VFW_ListAvailableColumns set to this column; removed values are
        /// cleared only if they still point here, so a value already moved to another column keeps
        /// it.
        /// </summary>
        private void FixupVFW_ListColumnValues(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VFW_ListColumnValues item in e.NewItems)
                {
                    item.VFW_ListAvailableColumns = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VFW_ListColumnValues item in e.OldItems)
                {
                    if (ReferenceEquals(item.VFW_ListAvailableColumns, this))
                    {
                        item.VFW_ListAvailableColumns = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same back-reference rule for filter conditions.
        /// </summary>
        private void FixupVFW_ListViewFilterConditions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VFW_ListViewFilterConditions item in e.NewItems)
                {
                    item.VFW_ListAvailableColumns = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VFW_ListViewFilterConditions item in e.OldItems)
                {
                    if (ReferenceEquals(item.VFW_ListAvailableColumns, this))
                    {
                        item.VFW_ListAvailableColumns = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same back-reference rule for selected-column entries.
        /// </summary>
        private void FixupVFW_ListViewSelectedColumns(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VFW_ListViewSelectedColumns item in e.NewItems)
                {
                    item.VFW_ListAvailableColumns = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VFW_ListViewSelectedColumns item in e.OldItems)
                {
                    if (ReferenceEquals(item.VFW_ListAvailableColumns, this))
                    {
                        item.VFW_ListAvailableColumns = null;
                    }
                }
            }
        }
    }
    
    #pragma warning restore 1591
}
