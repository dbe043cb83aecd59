/*
 * Data-contract entity placing one available column into a list view at a given ColumnIndex, keyed
 * to the view by ViewId. ColumnId and the VFW_ListAvailableColumns reference are synchronized the
 * same way as in a filter condition. Setting the reference adds this row to the column's
 * VFW_ListViewSelectedColumns collection and copies the Id. Setting a mismatching ColumnId
 * detaches the reference.
 */
#pragma warning disable 1591

namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class VFW_ListViewSelectedColumns
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int ViewId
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
                // Example: with a column of Id 4 attached, assigning 9 clears the reference,
                // removing this row from column 4's collection, then stores 9.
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
        public virtual int ColumnIndex
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        private VFW_ListAvailableColumns _vFW_ListAvailableColumns;
        public virtual VFW_ListAvailableColumns VFW_ListAvailableColumns
        {
            get { return _vFW_ListAvailableColumns; }
            set
            {
                if (!ReferenceEquals(_vFW_ListAvailableColumns, value))
                {
                    var previousValue = _vFW_ListAvailableColumns;
                    // The new column is stored before the fixup so collection handlers reached
                    // from Remove or Add see the updated reference.
                    _vFW_ListAvailableColumns = value;
                    FixupVFW_ListAvailableColumns(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        private void FixupVFW_ListAvailableColumns(VFW_ListAvailableColumns previousValue)
        {
            if (previousValue != null && previousValue.VFW_ListViewSelectedColumns.Contains(this))
            {
                previousValue.VFW_ListViewSelectedColumns.Remove(this);
            }
    
            // Clearing the reference only removes this row from the old column's collection;
            // ColumnId and ColumnIndex are left unchanged.
            if (VFW_ListAvailableColumns != null)
            {
                if (!VFW_ListAvailableColumns.VFW_ListViewSelectedColumns.Contains(this))
                {
                    VFW_ListAvailableColumns.VFW_ListViewSelectedColumns.Add(this);
                }
                // The key is written through the setter; since it now equals the attached column's
                // Id, the setter keeps the reference.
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
