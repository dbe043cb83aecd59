/*
 * Models one row of a report question, implementing IVariableGroup, with a parent question,
 * variables and localized row texts. Assigning Question runs FixupQuestion, which moves the row
 * between questions' Rows and copies QuestionId. Variables and RowTexts are lazily created
 * FixupCollections whose handlers point each added child's Row at this row and clear it on
 * removal. GetText returns the row text for a language, or a numbered placeholder when none is
 * usable.
 */
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ReportRow: IVariableGroup
    {
        /// <summary>
        /// Serialized as a field. The Question reference is not serialized, so it is null after
        /// deserialization until assigned.
        /// </summary>
        [DataMember]
        private int _questionId;
        [DataMember]
        public virtual int Id { get; set; }
        public virtual int QuestionId
        {
            get { return _questionId; }
            set
            {
                // Example: a row attached to question Id 4 is set to QuestionId = 8. Question is
                // cleared, which removes the row from question 4's Rows, and 8 is stored without
                // attaching any question.
                if (_questionId != value)
                {
                    if (Question != null && Question.Id != value)
                    {
                        Question = null;
                    }
                    _questionId = value;
                }
            }
        }
        [DataMember]
        public virtual int Position { get; set; }
        private ReportQuestion _question;
    
        public virtual ReportQuestion Question
        {
            get { return _question; }
            set
            {
                if (!ReferenceEquals(_question, value))
                {
                    var previousValue = _question;
                    _question = value;
                    FixupQuestion(previousValue);
                }
            }
        }
        /// <summary>
        /// Unlike _rowTexts, this backing field has no DataMember attribute, so variables are not
        /// part of the serialized row.
        /// </summary>
        private ICollection<ReportVariable> _variables;
    
        /// <summary>
        /// Reading Variables never yields null: the getter creates a FixupCollection wired to
        /// FixupVariables on first use.
        /// </summary>
        public virtual ICollection<ReportVariable> Variables
        {
            get
            {
                if (_variables == null)
                {
                    var newCollection = new FixupCollection<ReportVariable>();
                    newCollection.CollectionChanged += FixupVariables;
                    _variables = newCollection;
                }
                return _variables;
            }
            set
            {
                // The swap moves the handler between FixupCollections. A value that is not a
                // FixupCollection gets no handler, so changes to it do not update the variables'
                // Row.
                if (!ReferenceEquals(_variables, value))
                {
                    var previousValue = _variables as FixupCollection<ReportVariable>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVariables;
                    }
                    _variables = value;
                    var newValue = value as FixupCollection<ReportVariable>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVariables;
                    }
                }
            }
        }
        [DataMember]
        private ICollection<ReportRowText> _rowTexts;

        /// <summary>
        /// Uses the same lazy creation and handler swap, wired to FixupRowTexts.
        /// </summary>
        public virtual ICollection<ReportRowText> RowTexts
        {
            get
            {
                if (_rowTexts == null)
                {
                    var newCollection = new FixupCollection<ReportRowText>();
                    newCollection.CollectionChanged += FixupRowTexts;
                    _rowTexts = newCollection;
                }
                return _rowTexts;
            }
            set
            {
                if (!ReferenceEquals(_rowTexts, value))
                {
                    var previousValue = _rowTexts as FixupCollection<ReportRowText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupRowTexts;
                    }
                    _rowTexts = value;
                    var newValue = value as FixupCollection<ReportRowText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupRowTexts;
                    }
                }
            }
        }
        #region Association Fixup
    
        /// <summary>
        /// Detaches from the previous question's Rows, attaches to the new one if missing, then
        /// copies its Id. The Contains checks keep the row from being listed twice when the
        /// question's handler has already added it.
        /// </summary>
        private void FixupQuestion(ReportQuestion previousValue)
        {
            if (previousValue != null && previousValue.Rows.Contains(this))
            {
                previousValue.Rows.Remove(this);
            }
    
            if (Question != null)
            {
                if (!Question.Rows.Contains(this))
                {
                    Question.Rows.Add(this);
                }
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
            }
        }
        /// <summary>
        /// Added variables get Row = this, and removed ones are cleared only if they still point
        /// here. NewItems and OldItems are null for a side a change lacks, such as on a reset.
        /// </summary>
        private void FixupVariables(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportVariable item in e.NewItems)
                {
                    item.Row = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ReportVariable item in e.OldItems)
                {
                    if (ReferenceEquals(item.Row, this))
                    {
                        item.Row = null;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same rule to row texts. Setting item.Row lets ReportRowText.FixupRow also
        /// move the text between rows and sync its RowId.
        /// </summary>
        private void FixupRowTexts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportRowText item in e.NewItems)
                {
                    item.Row = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ReportRowText item in e.OldItems)
                {
                    if (ReferenceEquals(item.Row, this))
                    {
                        item.Row = null;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Falls back to the placeholder when no text matches the language (string ==, so
        /// case-sensitive) or the match is null, empty or whitespace. The placeholder counts from
        /// one: Position 0 gives "##Column_Row## 1" and Position 2 gives "##Column_Row## 3".
        /// </summary>
        public string GetText(string language)
        {
            var rowText = RowTexts.FirstOrDefault(t => t.Language == language);
            if (rowText == null || string.IsNullOrWhiteSpace(rowText.Text))
            {
                var result = string.Format("##Column_Row## {0}", Position + 1);
                return result;
            }
            return rowText.Text;
        }
    }
}
