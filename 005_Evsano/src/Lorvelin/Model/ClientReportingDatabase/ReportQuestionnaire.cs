/*
 * Models a report questionnaire that owns questions and languages and optionally references a
 * source. Questions and Languages are lazily created FixupCollections whose change handlers set or
 * clear each child's Questionnaire. The children's own fixups then add them here and copy Id into
 * their QuestionnaireId. Source is a one-way reference kept in step with SourceId through
 * FixupSource, and _settingFK keeps the SourceId setter's own clearing of Source from nulling the
 * key.
 */
using Evsano.Model;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ReportQuestionnaire
    {
        /// <summary>
        /// Serialized as a field, so deserialization sets the key without touching Source.
        /// </summary>
        [DataMember]
        private byte? _sourceId;
        [DataMember]
        public virtual int Id { get; set; }
        public virtual byte? SourceId
        {
            get { return _sourceId; }
            set
            {
                // Example with SourceId 2, Source.Id 2, then SourceId = 6: the flag is raised and
                // Source is cleared. FixupSource skips its null write because of the flag, and 6
                // is stored. The finally block lowers the flag even if clearing throws.
                try
                {
                    _settingFK = true;
                    // Equal values exit early, so assigning the current key leaves Source
                    // untouched.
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
        public virtual string DefaultLanguage { get; set; }
        [DataMember]
        private ICollection<ReportQuestion> _questions;
    
        /// <summary>
        /// Reading Questions never yields null: the getter creates and wires a FixupCollection
        /// whenever the field is null.
        /// </summary>
        public virtual ICollection<ReportQuestion> Questions
        {
            get
            {
                if (_questions == null)
                {
                    var newCollection = new FixupCollection<ReportQuestion>();
                    newCollection.CollectionChanged += FixupQuestions;
                    _questions = newCollection;
                }
                return _questions;
            }
            set
            {
                // Replacing the collection moves the FixupQuestions handler from the old
                // FixupCollection to the new one. Items already in either collection are not
                // re-pointed by the swap itself.
                if (!ReferenceEquals(_questions, value))
                {
                    var previousValue = _questions as FixupCollection<ReportQuestion>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestions;
                    }
                    _questions = value;
                    var newValue = value as FixupCollection<ReportQuestion>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestions;
                    }
                }
            }
        }
        /// <summary>
        /// Not a DataMember; only SourceId is serialized.
        /// </summary>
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
        private ICollection<ReportQuestionnaireLanguage> _languages;
    
        /// <summary>
        /// Uses the same lazy creation and handler swap as Questions, wired to FixupLanguages.
        /// </summary>
        public virtual ICollection<ReportQuestionnaireLanguage> Languages
        {
            get
            {
                if (_languages == null)
                {
                    var newCollection = new FixupCollection<ReportQuestionnaireLanguage>();
                    newCollection.CollectionChanged += FixupLanguages;
                    _languages = newCollection;
                }
                return _languages;
            }
            set
            {
                if (!ReferenceEquals(_languages, value))
                {
                    var previousValue = _languages as FixupCollection<ReportQuestionnaireLanguage>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupLanguages;
                    }
                    _languages = value;
                    var newValue = value as FixupCollection<ReportQuestionnaireLanguage>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupLanguages;
                    }
                }
            }
        }
    
        #region Association Fixup

        /// <summary>
        /// Raised only inside the SourceId setter and read by FixupSource.
        /// </summary>
        private bool _settingFK = false;

        /// <summary>
        /// Setting a source copies its Id; for example, a Source with Id 9 makes SourceId 9.
        /// Setting null from outside the key setter also nulls SourceId. No collection on
        /// ReportSource is updated.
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
        /// Added questions are pointed at this questionnaire, and through
        /// ReportQuestion.FixupQuestionnaire that also syncs QuestionnaireId. Removed questions are
        /// released only if they still point here, so a question already moved elsewhere keeps its
        /// new parent.
        /// </summary>
        private void FixupQuestions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportQuestion item in e.NewItems)
                {
                    item.Questionnaire = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ReportQuestion item in e.OldItems)
                {
                    if (ReferenceEquals(item.Questionnaire, this))
                    {
                        item.Questionnaire = null;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same rule to languages. Setting item.Questionnaire also moves the language
        /// out of any previous questionnaire's Languages.
        /// </summary>
        private void FixupLanguages(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportQuestionnaireLanguage item in e.NewItems)
                {
                    item.Questionnaire = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (ReportQuestionnaireLanguage item in e.OldItems)
                {
                    if (ReferenceEquals(item.Questionnaire, this))
                    {
                        item.Questionnaire = null;
                    }
                }
            }
        }

        #endregion
    }
}
