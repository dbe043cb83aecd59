/*
 * Data-contract entity for one filter condition of a list view. It carries ViewId and
 * ConditionNumber, plus the column to test and the operator and value as strings. ColumnId and the
 * VFW_ListAvailableColumns reference are kept consistent. Assigning the column object registers
 * this condition in that column's VFW_ListViewFilterConditions collection and copies the column's
 * Id. Assigning a ColumnId that differs from the attached column's Id drops the reference.
 */
#pragma warning disable 1591

namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class VFW_ListViewFilterConditions
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int ViewId
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual int ConditionNumber
        {
            get;
            set;
        }
    
        [DataMember()]
        private int _columnId;
        public virtual int ColumnId
        {
            get { return _columnId; }
            set
            {
                // Assigning the current value returns early, so re-syncing from the fixup below
                // detaches nothing.
                if (_columnId != value)
                {
                    if (VFW_ListAvailableColumns != null && VFW_ListAvailableColumns.Id != value)
                    {
                        VFW_ListAvailableColumns = null;
                    }
                    _columnId = value;
                }
            }
        }
    
        [DataMember()]
        public virtual string Operator
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Value
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Only ColumnId is a data member; this reference is not serialized.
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
                    // Field first, fixup second, so any handler that reads
                    // VFW_ListAvailableColumns during the Remove or Add below already sees the new
                    // column.
                    _vFW_ListAvailableColumns = value;
                    FixupVFW_ListAvailableColumns(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        private void FixupVFW_ListAvailableColumns(VFW_ListAvailableColumns previousValue)
        {
            // The Contains guards keep the column's collection free of duplicates and skip
            // removing an absent item.
            if (previousValue != null && previousValue.VFW_ListViewFilterConditions.Contains(this))
            {
                previousValue.VFW_ListViewFilterConditions.Remove(this);
            }
    
            if (VFW_ListAvailableColumns != null)
            {
                if (!VFW_ListAvailableColumns.VFW_ListViewFilterConditions.Contains(this))
                {
                    VFW_ListAvailableColumns.VFW_ListViewFilterConditions.Add(this);
                }
                // Example: attaching a column with Id 12 to a condition whose ColumnId is 0 sets
                // ColumnId to 12; clearing the reference afterwards leaves ColumnId at 12.
                if (ColumnId != VFW_ListAvailableColumns.Id)
                {
                    ColumnId = VFW_ListAvailableColumns.Id;
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
