/*
 * Stores a row's text in one language and keeps its link with ReportRow consistent. Assigning Row
 * moves the text from the old row's RowTexts to the new one's and copies the row's Id into RowId.
 * Assigning a RowId that differs from the attached row's Id detaches it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ReportRowText
    {
        /// <summary>
        /// Only the key is serialized; Row starts null after deserialization.
        /// </summary>
        [DataMember]
        private int _rowId;
        [DataMember]
        public virtual int Id { get; set; }
        public virtual int RowId
        {
            get { return _rowId; }
            set
            {
                if (_rowId != value)
                {
                    if (Row != null && Row.Id != value)
                    {
                        Row = null;
                    }
                    _rowId = value;
                }
            }
        }
        [DataMember]
        public virtual string Language { get; set; }
        [DataMember]
        public virtual string Text { get; set; }
        private ReportRow _row;
    
        public virtual ReportRow Row
        {
            get { return _row; }
            set
            {
                // The identity check ends the cycle in which the row's RowTexts handler sets Row
                // back to the same row.
                if (!ReferenceEquals(_row, value))
                {
                    var previousValue = _row;
                    _row = value;
                    FixupRow(previousValue);
                }
            }
        }
        #region Association Fixup
    
        /// <summary>
        /// Runs after _row holds the new value. Removal from the old row cannot undo this, because
        /// that row's handler clears only a text that still points at it.
        /// </summary>
        private void FixupRow(ReportRow previousValue)
        {
            if (previousValue != null && previousValue.RowTexts.Contains(this))
            {
                previousValue.RowTexts.Remove(this);
            }
    
            if (Row != null)
            {
                if (!Row.RowTexts.Contains(this))
                {
                    Row.RowTexts.Add(this);
                }
                if (RowId != Row.Id)
                {
                    RowId = Row.Id;
                }
            }
        }
        #endregion
    }
}
