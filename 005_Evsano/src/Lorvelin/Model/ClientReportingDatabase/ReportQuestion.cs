/*
 * Models a report question and keeps its foreign keys, its parent questionnaire and source
 * references, and its four child collections (texts, variables, columns, rows) synchronised. Each
 * reference setter records the previous value and calls a fixup method that updates the other
 * side. Each collection getter lazily creates a FixupCollection whose CollectionChanged handler
 * points every added child's Question back here and clears it on removal. The _settingFK flag is
 * raised while a key setter runs, which stops FixupSource from nulling SourceId when the setter
 * itself clears Source. GetText picks the text for one language from QuestionTexts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evsano.Model;
using System.Linq;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ReportQuestion
    {
        /// <summary>
        /// Both keys are serialized as fields, so deserialization fills them without going through
        /// the setters and their reference checks.
        /// </summary>
        [DataMember]
        private int _questionnaireId;
        [DataMember]
        private byte? _sourceId;
        [DataMember]
        public virtual int Id { get; set; }
        public virtual int QuestionnaireId
        {
            get { return _questionnaireId; }
            set
            {
                // The try/finally returns _settingFK to false even if clearing Questionnaire
                // throws, so later FixupSource calls are not left suppressed.
                try
                {
                    _settingFK = true;
                    if (_questionnaireId != value)
                    {
                        // Setting Questionnaire to null here runs FixupQuestionnaire, which
                        // removes this question from the old questionnaire's Questions before the
                        // new key is stored.
                        if (Questionnaire != null && Questionnaire.Id != value)
                        {
                            Questionnaire = null;
                        }
                        _questionnaireId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        [DataMember]
        public virtual string Name { get; set; }
        /// <summary>
        /// Example with Source.Id 3 and value 5: the flag goes up and Source = null calls
        /// FixupSource. FixupSource sees Source null but the flag set, so it skips writing null
        /// into SourceId. The setter then stores 5 and the finally block lowers the flag.
        /// </summary>
        public virtual byte? SourceId
        {
            get { return _sourceId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_sourceId != value)
                    {
                        if (Source != null && Source.Id != value)
                        {
                            Source = null;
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
        [DataMember]
        public virtual int SourceKey { get; set; }
        [DataMember]
        public virtual int Position { get; set; }
        [DataMember]
        public virtual int Type { get; set; }
        /// <summary>
        /// The navigation references carry no DataMember attribute. A serialized question holds
        /// only QuestionnaireId and SourceId, and a deserialized one starts with these references
        /// null until they are assigned.
        /// </summary>
        private ReportQuestionnaire _questionnaire;
    
        public virtual ReportQuestionnaire Questionnaire
        {
            get { return _questionnaire; }
            set
            {
                // ReferenceEquals skips reassigning the same instance. This stops the mutual fixup
                // calls between question and questionnaire from recursing: when the
                // questionnaire's handler sets Questionnaire back to this same object, nothing
                // happens.
                if (!ReferenceEquals(_questionnaire, value))
                {
                    var previousValue = _questionnaire;
                    _questionnaire = value;
                    FixupQuestionnaire(previousValue);
                }
            }
        }
        [DataMember]
        private ICollection<ReportQuestionText> _questionTexts;
    
        /// <summary>
        /// Lazy creation means reading QuestionTexts never returns null, and the new
        /// FixupCollection is wired to FixupQuestionTexts before anything can be added to it.
        /// </summary>
        public virtual ICollection<ReportQuestionText> QuestionTexts
        {
            get
            {
                if (_questionTexts == null)
                {
                    var newCollection = new FixupCollection<ReportQuestionText>();
                    newCollection.CollectionChanged += FixupQuestionTexts;
                    _questionTexts = newCollection;
                }
                return _questionTexts;
            }
            set
            {
                // Swapping in a collection moves the handler. The old FixupCollection is
                // unsubscribed so its later changes no longer touch this question. The new one is
                // subscribed only if it is a FixupCollection, so adding to a plain collection
                // leaves the child's Question unset.
                if (!ReferenceEquals(_questionTexts, value))
                {
                    var previousValue = _questionTexts as FixupCollection<ReportQuestionText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestionTexts;
                    }
                    _questionTexts = value;
                    var newValue = value as FixupCollection<ReportQuestionText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestionTexts;
                    }
                }
            }
        }
        [DataMember]
        private ICollection<ReportVariable> _variables;
    
        /// <summary>
        /// Uses the same lazy-create and handler-swap pattern as QuestionTexts, wired to
        /// FixupVariables.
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
        private ReportSource _source;
    
        public virtual ReportSource Source
        {
            get { return _source; }
            set
            {
                if (!ReferenceEquals(_source, value))
                {
                    var previousValue = _source;
                    _source = value;
                    FixupSource(previousValue);
                }
            }
        }
        [DataMember]
        private ICollection<ReportColumn> _columns;
    
        /// <summary>
        /// Uses the same lazy-create and handler-swap pattern, wired to FixupColumns.
        /// </summary>
        public virtual ICollection<ReportColumn> Columns
        {
            get
            {
                if (_columns == null)
                {
                    var newCollection = new FixupCollection<ReportColumn>();
                    newCollection.CollectionChanged += FixupColumns;
                    _columns = newCollection;
                }
                return _columns;
            }
            set
            {
                if (!ReferenceEquals(_columns, value))
                {
                    var previousValue = _columns as FixupCollection<ReportColumn>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupColumns;
                    }
                    _columns = value;
                    var newValue = value as FixupCollection<ReportColumn>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupColumns;
                    }
                }
            }
        }
        [DataMember]
        private ICollection<ReportRow> _rows;
    
        /// <summary>
        /// Uses the same lazy-create and handler-swap pattern, wired to FixupRows.
        /// </summary>
        public virtual ICollection<ReportRow> Rows
        {
            get
            {
                if (_rows == null)
                {
                    var newCollection = new FixupCollection<ReportRow>();
                    newCollection.CollectionChanged += FixupRows;
                    _rows = newCollection;
                }
                return _rows;
            }
            set
            {
                if (!ReferenceEquals(_rows, value))
                {
                    var previousValue = _rows as FixupCollection<ReportRow>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupRows;
                    }
                    _rows = value;
                    var newValue = value as FixupCollection<ReportRow>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupRows;
                    }
                }
            }
        }
    
        #region Association Fixup
    
        /// <summary>
        /// Runs after _questionnaire already holds the new value. The old questionnaire's handler,
        /// reacting to the Remove, sees this question no longer points at it and leaves the
        /// reference alone. Adding to the new Questions may make its handler set Questionnaire to
        /// this same object, which the setter ignores.
        /// </summary>
        private void FixupQuestionnaire(ReportQuestionnaire previousValue)
        {
            if (previousValue != null && previousValue.Questions.Contains(this))
            {
                previousValue.Questions.Remove(this);
            }
    
            if (Questionnaire != null)
            {
                if (!Questionnaire.Questions.Contains(this))
                {
                    Questionnaire.Questions.Add(this);
                }
                // The key is copied last, so the QuestionnaireId setter finds a reference whose Id
                // already matches and keeps it.
                if (QuestionnaireId != Questionnaire.Id)
                {
                    QuestionnaireId = Questionnaire.Id;
                }
            }
        }
        /// <summary>
        /// True only while the QuestionnaireId or SourceId setter is running; FixupSource reads it.
        /// </summary>
        private bool _settingFK = false;
    
        /// <summary>
        /// Keeps SourceId in step with Source. A new source copies its Id. Clearing Source from
        /// outside the key setters clears the key too; for example, Source = null on a question
        /// with SourceId 4 leaves SourceId null. No collection on ReportSource is updated.
        /// </summary>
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
                SourceId = null;
            }
        }
    
        /// <summary>
        /// Added texts get Question set to this, and through ReportQuestionText.FixupQuestion that
        /// also syncs their QuestionId. Removed texts are cleared only if they still point here, so
        /// a text already moved to another question stays attached to it. NewItems and OldItems are
        /// null for a side a change lacks, such as on a reset, hence the checks.
        /// </summary>
        private void FixupQuestionTexts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportQuestionText item in e.NewItems)
                {
                    item.Question = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ReportQuestionText item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same rule as FixupQuestionTexts to variables: added ones point to this
        /// question, and removed ones are released only if they still do.
        /// </summary>
        private void FixupVariables(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportVariable item in e.NewItems)
                {
                    item.Question = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ReportVariable item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same rule to columns: added ones point to this question, and removed ones
        /// are released only if they still do.
        /// </summary>
        private void FixupColumns(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportColumn item in e.NewItems)
                {
                    item.Question = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ReportColumn item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same rule to rows: setting item.Question lets ReportRow.FixupQuestion move
        /// the row between questions and sync its QuestionId.
        /// </summary>
        private void FixupRows(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportRow item in e.NewItems)
                {
                    item.Question = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ReportRow item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }
    
        #endregion

        /// <summary>
        /// Language is matched with string ==, which is case-sensitive, so "en" does not match
        /// "EN". If several texts share a language, the first wins. Returns an empty string when
        /// none matches, but the stored Text as is, possibly null, when one does.
        /// </summary>
        public string GetText(string language)
        {
            var questionText = QuestionTexts.FirstOrDefault(x => x.Language == language);
            if (questionText == null)
            {
                return string.Empty;
            }
            return questionText.Text;
        }
    }
}
