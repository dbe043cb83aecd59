/*
 * Holds a value and label key for a list column, linked by ColumnId to a VFW_ListAvailableColumns
 * column. ColumnId and the reference are kept in step, and setting the reference moves this value
 * between the columns' VFW_ListColumnValues collections.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    #pragma warning disable 1591
    
    [DataContract(IsReference = true)]
    public class VFW_ListColumnValues
    {
        /// <summary>
        /// Serialized as a field, so deserialization restores the key without consulting the
        /// reference.
        /// </summary>
        [DataMember]
        private int _columnId;
        public virtual int ColumnId
        {
            get { return _columnId; }
            set
            {
                if (_columnId != value)
                {
                    // A column whose Id differs is dropped before the new key is stored, which
                    // removes this value from that column's VFW_ListColumnValues; e.g. column Id 3
                    // and ColumnId set to 5 leaves the reference null and ColumnId 5.
                    if (VFW_ListAvailableColumns != null && VFW_ListAvailableColumns.Id != value)
                    {
                        VFW_ListAvailableColumns = null;
                    }
                    _columnId = value;
                }
            }
        }
    
        [DataMember]
        public virtual string Value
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
    
        /// <summary>
        /// Not a data member, so only ColumnId survives serialization.
        /// </summary>
        private VFW_ListAvailableColumns _vFW_ListAvailableColumns;
        public virtual VFW_ListAvailableColumns VFW_ListAvailableColumns
        {
            get { return _vFW_ListAvailableColumns; }
            set
            {
                if (!ReferenceEquals(_vFW_ListAvailableColumns, value))
                {
                    var previousValue = _vFW_ListAvailableColumns;
                    _vFW_ListAvailableColumns = value;
                    FixupVFW_ListAvailableColumns(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Detaches from the old column, joins the new column's VFW_ListColumnValues without
        /// duplicating, then copies its Id into ColumnId; clearing the reference leaves ColumnId
        /// unchanged.
        /// </summary>
        private void FixupVFW_ListAvailableColumns(VFW_ListAvailableColumns previousValue)
        {
            if (previousValue != null && previousValue.VFW_ListColumnValues.Contains(this))
            {
                previousValue.VFW_ListColumnValues.Remove(this);
            }
    
            if (VFW_ListAvailableColumns != null)
            {
                if (!VFW_ListAvailableColumns.VFW_ListColumnValues.Contains(this))
                {
                    VFW_ListAvailableColumns.VFW_ListColumnValues.Add(this);
                }
                if (ColumnId != VFW_ListAvailableColumns.Id)
                {
                    ColumnId = VFW_ListAvailableColumns.Id;
                }
            }
        }
    }
    
    #pragma warning restore 1591
}
