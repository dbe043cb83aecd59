/*
 * Holds one report variable as a serializable entity and keeps its key values and navigation
 * references in step in both directions. Each key setter (SourceId, QuestionId, RowId, ColumnId)
 * drops a loaded reference whose Id no longer matches. Each reference setter calls a Fixup method
 * that moves this variable between the related objects' Variables collections and copies the
 * related Id back into the key. The Choices and VariableTexts collections are wired to handlers
 * that set or clear each child's Variable as items come and go. The _settingFK flag is shared by
 * key setters and Fixup methods, so clearing a reference from inside a key setter does not write
 * null back into the key.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Evsano.Model;

namespace Lorvelin.Model.ClientReportingDatabase
{
    /// <summary>
    /// Only DataMember members are serialized: the key fields, the scalar properties and the two
    /// child collections, but not the four single references or the flag.
    /// </summary>
    [DataContract]
    public class ReportVariable
    {
        [DataMember]
        private Nullable<byte> _sourceId;

        [DataMember]
        private int _questionId;

        [DataMember]
        private Nullable<int> _rowId;

        [DataMember]
        private Nullable<int> _columnId;

        [DataMember]
        private ICollection<ReportChoice> _choices;
        /// <summary>
        /// These single references live only in memory; a serialized copy carries just their keys
        /// in _questionId, _sourceId, _rowId and _columnId.
        /// </summary>
        private ReportQuestion _question;
        private ReportSource _source;
        private ReportColumn _column;
        private ReportRow _row;

        [DataMember]
        private ICollection<ReportVariableText> _variableTexts;

        /// <summary>
        /// True only while a key setter runs; FixupSource, FixupColumn and FixupRow read it to skip
        /// resetting their key to null when that setter cleared the reference.
        /// </summary>
        private bool _settingFK;

        #region Primitive Properties
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Name
        {
            get;
            set;
        }
    
        public virtual Nullable<byte> SourceId
        {
            get { return _sourceId; }
            set
            {
                // The finally resets the flag even if clearing Source throws, so a later direct
                // Source = null still clears SourceId.
                try
                {
                    _settingFK = true;
                    if (_sourceId != value)
                    {
                        // Lifted comparison: setting the key to null drops any loaded Source whose
                        // Id has a value, while a Source whose Id already equals the new key is
                        // kept.
                        if (this.Source != null && this.Source.Id != value)
                        {
                            // Example: Source.Id is 3 and SourceId is set to 4; Source becomes
                            // null, FixupSource sees _settingFK true and leaves the key alone, and
                            // the next line stores 4.
                            this.Source = null;
                        }
                        _sourceId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        /// <summary>
        /// Plain serialized value; no code here ties it to SourceId or Source.
        /// </summary>
        [DataMember]
        public virtual int SourceKey
        {
            get;
            set;
        }
    
        public virtual int QuestionId
        {
            get { return _questionId; }
            set
            {
                try
                {
                  _settingFK = true;
                  if (_questionId != value)
                  {
                      // The key is a non-nullable int, so a mismatched Question is dropped but
                      // FixupQuestion has no branch that empties the key afterwards.
                      if (Question != null && Question.Id != value)
                      {
                          Question = null;
                      }
                      _questionId = value;
                  }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        public virtual byte Type
        {
            get;
            set;
        }
    
        public virtual Nullable<int> RowId
        {
            get { return _rowId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_rowId != value)
                    {
                        // Dropping the Row runs FixupRow, which also removes this variable from
                        // that Row's Variables collection before the new key is stored.
                        if (this.Row != null && this.Row.Id != value)
                        {
                            this.Row = null;
                        }
                        _rowId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        public virtual Nullable<int> ColumnId
        {
            get { return _columnId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_columnId != value)
                    {
                        // Same steps as RowId: the old Column loses this variable from its
                        // Variables, and the flag keeps FixupColumn from setting ColumnId to null.
                        if (Column != null && Column.Id != value)
                        {
                            Column = null;
                        }
                        _columnId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        public virtual int MaxMention
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        public virtual ICollection<ReportChoice> Choices
        {
            get
            {
                // Created on first read, so the getter never returns null; the new collection is
                // subscribed to FixupChoices so each added item gets its Variable set to this.
                if (_choices == null)
                {
                    var newCollection = new FixupCollection<ReportChoice>();
                    newCollection.CollectionChanged += FixupChoices;
                    _choices = newCollection;
                }
                return _choices;
            }
            set
            {
                if (!ReferenceEquals(_choices, value))
                {
                    // The handler is attached only to FixupCollection instances; unsubscribing the
                    // old one stops it from changing Variable on its items once replaced, and a
                    // plain collection assigned here gets no handler at all.
                    var previousValue = _choices as FixupCollection<ReportChoice>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupChoices;
                    }
                    // Items already in the assigned collection are not fixed up; only changes made
                    // after the handler is attached reach FixupChoices.
                    _choices = value;
                    var newValue = value as FixupCollection<ReportChoice>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupChoices;
                    }
                }
            }
        }
    
        public virtual ReportQuestion Question
        {
            get { return _question; }
            set
            {
                // Assigning the object already held is ignored, so no fixup runs and the
                // collections and key stay untouched.
                if (!ReferenceEquals(_question, value))
                {
                    var previousValue = _question;
                    _question = value;
                    FixupQuestion(previousValue);
                }
            }
        }
    
        public virtual ReportSource Source
        {
            get { return _source; }
            set
            {
                if (!ReferenceEquals(_source, value))
                {
                    var previousValue = _source;
                    _source = value;
                    // FixupSource does not use the old value; there is no source-side collection
                    // for it to update.
                    FixupSource(previousValue);
                }
            }
        }
    
        public virtual ReportColumn Column
        {
            get { return _column; }
            set
            {
                if (!ReferenceEquals(_column, value))
                {
                    var previousValue = _column;
                    _column = value;
                    FixupColumn(previousValue);
                }
            }
        }
    
        public virtual ReportRow Row
        {
            get { return _row; }
            set
            {
                if (!ReferenceEquals(_row, value))
                {
                    var previousValue = _row;
                    _row = value;
                    FixupRow(previousValue);
                }
            }
        }
    
        public virtual ICollection<ReportVariableText> VariableTexts
        {
            get
            {
                if (_variableTexts == null)
                {
                    var newCollection = new FixupCollection<ReportVariableText>();
                    newCollection.CollectionChanged += FixupVariableTexts;
                    _variableTexts = newCollection;
                }
                return _variableTexts;
            }
            set
            {
                if (!ReferenceEquals(_variableTexts, value))
                {
                    var previousValue = _variableTexts as FixupCollection<ReportVariableText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVariableTexts;
                    }
                    _variableTexts = value;
                    var newValue = value as FixupCollection<ReportVariableText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVariableTexts;
                    }
                }
            }
        }

        #endregion
        #region Association Fixup
    
        private void FixupQuestion(ReportQuestion previousValue)
        {
            // The Contains guards mean a remove or add only happens when membership actually
            // differs, so repeated fixups do not add this variable twice.
            if (previousValue != null && previousValue.Variables.Contains(this))
            {
                previousValue.Variables.Remove(this);
            }
    
            // A null Question leaves QuestionId as it was, since the int key has no empty value.
            if (Question != null)
            {
                if (!Question.Variables.Contains(this))
                {
                    Question.Variables.Add(this);
                }
                // Goes through the QuestionId setter, which sees Question.Id equal to the new
                // value and so keeps the reference.
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
            }
        }
    
        private void FixupSource(ReportSource previousValue)
        {
            if (Source != null)
            {
                if (SourceId != Source.Id)
                {
                    SourceId = Source.Id;
                }
            }
            else if (!_settingFK)
            {
                // Reached when a caller cleared Source directly rather than through the SourceId
                // setter; the key follows the reference to null.
                SourceId = null;
            }
        }
    
        private void FixupColumn(ReportColumn previousValue)
        {
            if (previousValue != null && previousValue.Variables.Contains(this))
            {
                previousValue.Variables.Remove(this);
            }
    
            if (Column != null)
            {
                if (!Column.Variables.Contains(this))
                {
                    Column.Variables.Add(this);
                }
                // Example: Column is set to an object with Id 9 while ColumnId is 2; this variable
                // joins its Variables and ColumnId becomes 9 without dropping the new Column.
                if (ColumnId != Column.Id)
                {
                    ColumnId = Column.Id;
                }
            }
            else if (!_settingFK)
            {
                ColumnId = null;
            }
        }
    
        /// <summary>
        /// Same steps as FixupColumn, applied to Row and RowId.
        /// </summary>
        private void FixupRow(ReportRow previousValue)
        {
            if (previousValue != null && previousValue.Variables.Contains(this))
            {
                previousValue.Variables.Remove(this);
            }
    
            if (Row != null)
            {
                if (!Row.Variables.Contains(this))
                {
                    Row.Variables.Add(this);
                }
                if (RowId != Row.Id)
                {
                    RowId = Row.Id;
                }
            }
            else if (!_settingFK)
            {
                RowId = null;
            }
        }
    
        private void FixupChoices(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                // Each added choice is pointed at this variable, replacing whatever Variable it
                // had.
                foreach (ReportChoice item in e.NewItems)
                {
                    item.Variable = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ReportChoice item in e.OldItems)
                {
                    // Only choices still pointing here are cleared; a choice already given another
                    // variable before removal keeps that owner.
                    if (ReferenceEquals(item.Variable, this))
                    {
                        item.Variable = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupChoices for text items; ReportVariableText.FixupVariable works the other
        /// way, adding a text to VariableTexts when its Variable is set.
        /// </summary>
        private void FixupVariableTexts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportVariableText item in e.NewItems)
                {
                    item.Variable = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ReportVariableText item in e.OldItems)
                {
                    if (ReferenceEquals(item.Variable, this))
                    {
                        item.Variable = null;
                    }
                }
            }
        }

        #endregion
    }
}
