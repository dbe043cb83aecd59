/*
 * Models a survey question and keeps its object graph consistent. Each child collection is created
 * lazily as an observable collection whose change handler sets or clears the child's back
 * reference, and the category reference and its id are kept in step through a guard flag shared by
 * the id setter and the category fixup. Copying runs in three stages: a shallow copy of scalar
 * fields, a recursive map from each original child to its copy, and a pass that rewires the copy's
 * references through that map. Setting values are read through the definitions of the question's
 * Type, falling back to the type's default value.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Model;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// Only members marked [DataMember] take part in data-contract serialization, so collections
    /// travel through their backing fields rather than the lazy properties. The category object,
    /// Type and AnswerRequired are not serialized, so after deserialization the category is known
    /// only by QuestionCategoryId.
    /// </summary>
    [DataContract]
    public class Question : BlockItem, IQuestion
    {

        #region Backing Fields

        /// <summary>
        /// Foreign key kept separately from the QuestionCategory reference. The QuestionCategoryId
        /// setter and FixupQuestionCategory reconcile the two, so write it through the property
        /// rather than the field.
        /// </summary>
        [DataMember]
        private int? _questionCategoryId;

        /// <summary>
        /// Stays null until Settings is first read, at which point a FixupCollection wired to
        /// FixupSettings is created. Every collection field below follows the same lazy pattern.
        /// </summary>
        [DataMember]
        private ICollection<QuestionSetting> _settings;

        /// <summary>
        /// Per-language short texts; entries added through ShortTexts get their Question back
        /// reference from FixupShortTexts.
        /// </summary>
        [DataMember]
        private ILocalizableTextCollection<QuestionShortText> _shortTexts;

        /// <summary>
        /// Per-language full question texts, linked back to this question by FixupTexts.
        /// </summary>
        [DataMember]
        private ILocalizableTextCollection<QuestionText> _texts;

        /// <summary>
        /// Per-language titles, linked back to this question by FixupTitles.
        /// </summary>
        [DataMember]
        private ILocalizableTextCollection<QuestionTitle> _titles;

        /// <summary>
        /// Variables owned by this question; GetAllChoices and CopyQuestionProperties read their
        /// choice lists from here.
        /// </summary>
        [DataMember]
        private ICollection<Variable> _variables;

        #endregion

        #region Navigation Properties

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Setting the id raises _settingFK so that FixupQuestionCategory leaves the id alone while
        /// a mismatched category is being cleared. Trace: the id is 5 and the category's Id is 5,
        /// and 7 is assigned. The ids differ and the category's 5 differs from 7, so
        /// QuestionCategory becomes null. FixupQuestionCategory removes this question from the old
        /// category's Questions and, seeing the flag, does not null the id. The field then becomes
        /// 7. The finally block drops the flag even if a fixup throws.
        /// </summary>
        public virtual int? QuestionCategoryId
        {
            get { return _questionCategoryId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_questionCategoryId != value)
                    {
                        // A category whose Id already equals the new value is kept. This lets
                        // FixupQuestionCategory assign the category's Id here without undoing the
                        // category it just attached.
                        if (QuestionCategory != null && QuestionCategory.Id != value)
                        {
                            QuestionCategory = null;
                        }
                        _questionCategoryId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        /// <summary>
        /// Audit fields are copied as-is by CreateCopy. The two conversion methods instead set both
        /// dates to the current UTC time and CreatedBy to 0.
        /// </summary>
        [DataMember]
        public virtual DateTime? CreationDate { get; set; }

        [DataMember]
        public virtual int? CreatedBy { get; set; }

        [DataMember]
        public virtual DateTime? LastModificationDate { get; set; }

        [DataMember]
        public virtual int? LastModifiedBy { get; set; }

        /// <summary>
        /// Plain reference with no fixup. GetSetting, GetQuestionTypeSettings and the other setting
        /// lookups read definitions through it, so those calls need a non-null Type.
        /// </summary>
        public virtual QuestionType Type { get; set; }

        /// <summary>
        /// Explicit interface members expose the concrete properties. Each setter casts the
        /// incoming value to the concrete entity type, so an object from another IQuestionType
        /// implementation raises InvalidCastException, while null passes through.
        /// </summary>
        IQuestionType IQuestion.Type { get => Type; set => Type = (QuestionType)value; }

        /// <summary>
        /// The assigned sequence must itself be an ICollection&lt;QuestionSetting&gt;; any other
        /// IEnumerable fails the cast before the handler swap in Settings runs.
        /// </summary>
        IEnumerable<IQuestionSetting> IQuestion.Settings { get => Settings; set => Settings = (ICollection<QuestionSetting>)value; }

        /// <summary>
        /// On first read the getter creates a FixupCollection wired to FixupSettings, so it never
        /// returns null; assigning null makes the next read create a fresh collection. The setter
        /// moves the handler from the old collection to the new one. Items already inside an
        /// assigned collection are not passed through FixupSettings; only later additions and
        /// removals are. A collection that is not a FixupCollection gets no handler.
        /// </summary>
        public virtual ICollection<QuestionSetting> Settings
        {
            get
            {
                if (_settings == null)
                {
                    var newCollection = new FixupCollection<QuestionSetting>();
                    newCollection.CollectionChanged += FixupSettings;
                    _settings = newCollection;
                }
                return _settings;
            }
            set
            {
                // Assigning the collection already held is a no-op, leaving its handler subscribed
                // exactly once.
                if (!ReferenceEquals(_settings, value))
                {
                    // The 'as' cast yields null for any other ICollection implementation, so only
                    // FixupCollection instances are unsubscribed or subscribed.
                    var previousValue = _settings as FixupCollection<QuestionSetting>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSettings;
                    }
                    _settings = value;
                    var newValue = value as FixupCollection<QuestionSetting>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSettings;
                    }
                }
            }
        }

        /// <summary>
        /// The assigned value must be an ILocalizableTextCollection&lt;QuestionShortText&gt;,
        /// otherwise the cast throws.
        /// </summary>
        ILocalizableTextEnumerable<IQuestionShortText> IQuestion.ShortTexts { get => ShortTexts; set => ShortTexts = (ILocalizableTextCollection<QuestionShortText>)value; }

        /// <summary>
        /// Same lazy-creation and handler-swap pattern as Settings, using LocalizableTextCollection
        /// and FixupShortTexts.
        /// </summary>
        public virtual ILocalizableTextCollection<QuestionShortText> ShortTexts
        {
            get
            {
                if (_shortTexts == null)
                {
                    var newCollection = new LocalizableTextCollection<QuestionShortText>();
                    newCollection.CollectionChanged += FixupShortTexts;
                    _shortTexts = newCollection;
                }
                return _shortTexts;
            }
            set
            {
                if (!ReferenceEquals(_shortTexts, value))
                {
                    var previousValue = _shortTexts as LocalizableTextCollection<QuestionShortText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupShortTexts;
                    }
                    _shortTexts = value;
                    var newValue = value as LocalizableTextCollection<QuestionShortText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupShortTexts;
                    }
                }
            }
        }

        ILocalizableTextEnumerable<IQuestionText> IQuestion.Texts { get => Texts; set => Texts = (ILocalizableTextCollection<QuestionText>)value; }

        /// <summary>
        /// Same pattern as ShortTexts, wired to FixupTexts.
        /// </summary>
        public virtual ILocalizableTextCollection<QuestionText> Texts
        {
            get
            {
                if (_texts == null)
                {
                    var newCollection = new LocalizableTextCollection<QuestionText>();
                    newCollection.CollectionChanged += FixupTexts;
                    _texts = newCollection;
                }
                return _texts;
            }
            set
            {
                if (!ReferenceEquals(_texts, value))
                {
                    var previousValue = _texts as LocalizableTextCollection<QuestionText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTexts;
                    }
                    _texts = value;
                    var newValue = value as LocalizableTextCollection<QuestionText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTexts;
                    }
                }
            }
        }

        ILocalizableTextEnumerable<IQuestionTitle> IQuestion.Titles { get => Titles; set => Titles = (ILocalizableTextCollection<QuestionTitle>)value; }

        /// <summary>
        /// Same pattern as ShortTexts, wired to FixupTitles.
        /// </summary>
        public virtual ILocalizableTextCollection<QuestionTitle> Titles
        {
            get
            {
                if (_titles == null)
                {
                    var newCollection = new LocalizableTextCollection<QuestionTitle>();
                    newCollection.CollectionChanged += FixupTitles;
                    _titles = newCollection;
                }
                return _titles;
            }
            set
            {
                if (!ReferenceEquals(_titles, value))
                {
                    var previousValue = _titles as LocalizableTextCollection<QuestionTitle>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTitles;
                    }
                    _titles = value;
                    var newValue = value as LocalizableTextCollection<QuestionTitle>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTitles;
                    }
                }
            }
        }

        IEnumerable<IVariable> IQuestion.Variables { get => Variables; set => Variables = (ICollection<Variable>)value; }

        /// <summary>
        /// Same pattern as Settings, wired to FixupVariables, so an added Variable gets this
        /// question as its owner.
        /// </summary>
        public virtual ICollection<Variable> Variables
        {
            get
            {
                if (_variables == null)
                {
                    var newCollection = new FixupCollection<Variable>();
                    newCollection.CollectionChanged += FixupVariables;
                    _variables = newCollection;
                }
                return _variables;
            }
            set
            {
                if (!ReferenceEquals(_variables, value))
                {
                    var previousValue = _variables as FixupCollection<Variable>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVariables;
                    }
                    _variables = value;
                    var newValue = value as FixupCollection<Variable>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVariables;
                    }
                }
            }
        }

        #endregion


        #region Explicit interface implementations
        
        /// <summary>
        /// Not a data member: only the id field is serialized. This reference is set through
        /// QuestionCategory, whose fixup keeps the category's Questions list and QuestionCategoryId
        /// in step.
        /// </summary>
        private QuestionCategory _questionCategory;

        /// <summary>
        /// Translatable settings are stored per language. The private GetTranslatableSetting
        /// expects at most one entry per definition and language.
        /// </summary>
        [DataMember]
        private ILocalizableTextCollection<TranslatableQuestionSetting> _translatableQuestionSettings;

        /// <summary>
        /// Pre-load and post-answer action entries are back-linked by their own fixup handlers and
        /// are walked by GenerateChildMapping during a deep copy.
        /// </summary>
        [DataMember]
        private ICollection<QuestionPreLoadAction> _preLoadActions;

        [DataMember]
        private ICollection<QuestionPostAnswerAction> _postAnswerActions;

        /// <summary>
        /// Indexed properties are linked back to this question by FixupIndexedQuestionProperties.
        /// </summary>
        [DataMember]
        private ICollection<IndexedQuestionProperty> _indexedQuestionProperties;

        /// <summary>
        /// This field and the next both hold IndexedQuestionReference items. Entries here get their
        /// ReferentQuestion set to this question; entries in _indexedQuestionReferences get their
        /// ReferenceQuestion set. So one reference object links two questions from opposite sides.
        /// </summary>
        [DataMember]
        private ICollection<IndexedQuestionReference> _indexedQuestionReferents;

        [DataMember]
        private ICollection<IndexedQuestionReference> _indexedQuestionReferences;

        /// <summary>
        /// A change of reference stores the new category first and then calls FixupQuestionCategory
        /// with the old one. The fixup needs both values to move this question between the two
        /// categories' Questions lists.
        /// </summary>
        public virtual QuestionCategory QuestionCategory
        {
            get
            {
                return _questionCategory;
            }
            set
            {
                if (!ReferenceEquals(_questionCategory, value))
                {
                    var previousValue = _questionCategory;
                    _questionCategory = value;
                    FixupQuestionCategory(previousValue);
                }
            }
        }

        /// <summary>
        /// The cast requires a QuestionCategory instance; the setter path then runs the full
        /// category fixup.
        /// </summary>
        IQuestionCategory IQuestion.QuestionCategory { get => QuestionCategory; set => QuestionCategory = (QuestionCategory)value; }

        ILocalizableTextEnumerable<ITranslatableQuestionSetting> IQuestion.TranslatableQuestionSettings { get => TranslatableQuestionSettings; set => TranslatableQuestionSettings = (ILocalizableTextCollection<TranslatableQuestionSetting>)value; }

        /// <summary>
        /// Same pattern as Titles, wired to FixupTranslatableQuestionSettings.
        /// </summary>
        public virtual ILocalizableTextCollection<TranslatableQuestionSetting> TranslatableQuestionSettings
        {
            get
            {
                if (_translatableQuestionSettings == null)
                {
                    var newCollection = new LocalizableTextCollection<TranslatableQuestionSetting>();
                    newCollection.CollectionChanged += FixupTranslatableQuestionSettings;
                    _translatableQuestionSettings = newCollection;
                }
                return _translatableQuestionSettings;
            }
            set
            {
                if (!ReferenceEquals(_translatableQuestionSettings, value))
                {
                    var previousValue = _translatableQuestionSettings as LocalizableTextCollection<TranslatableQuestionSetting>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTranslatableQuestionSettings;
                    }
                    _translatableQuestionSettings = value;
                    var newValue = value as LocalizableTextCollection<TranslatableQuestionSetting>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTranslatableQuestionSettings;
                    }
                }
            }
        }

        IEnumerable<IQuestionPreLoadAction> IQuestion.PreLoadActions { get => PreLoadActions; set => PreLoadActions = (ICollection<QuestionPreLoadAction>)value; }

        /// <summary>
        /// Same pattern as Settings, wired to FixupPreLoadActions.
        /// </summary>
        public virtual ICollection<QuestionPreLoadAction> PreLoadActions
        {
            get
            {
                if (_preLoadActions == null)
                {
                    var newCollection = new FixupCollection<QuestionPreLoadAction>();
                    newCollection.CollectionChanged += FixupPreLoadActions;
                    _preLoadActions = newCollection;
                }
                return _preLoadActions;
            }
            set
            {
                if (!ReferenceEquals(_preLoadActions, value))
                {
                    var previousValue = _preLoadActions as FixupCollection<QuestionPreLoadAction>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupPreLoadActions;
                    }
                    _preLoadActions = value;
                    var newValue = value as FixupCollection<QuestionPreLoadAction>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupPreLoadActions;
                    }
                }
            }
        }

        IEnumerable<IQuestionPostAnswerAction> IQuestion.PostAnswerActions { get => PostAnswerActions; set => PostAnswerActions = (ICollection<QuestionPostAnswerAction>)value; }

        /// <summary>
        /// Same pattern as Settings, wired to FixupPostAnswerActions.
        /// </summary>
        public virtual ICollection<QuestionPostAnswerAction> PostAnswerActions
        {
            get
            {
                if (_postAnswerActions == null)
                {
                    var newCollection = new FixupCollection<QuestionPostAnswerAction>();
                    newCollection.CollectionChanged += FixupPostAnswerActions;
                    _postAnswerActions = newCollection;
                }
                return _postAnswerActions;
            }
            set
            {
                if (!ReferenceEquals(_postAnswerActions, value))
                {
                    var previousValue = _postAnswerActions as FixupCollection<QuestionPostAnswerAction>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupPostAnswerActions;
                    }
                    _postAnswerActions = value;
                    var newValue = value as FixupCollection<QuestionPostAnswerAction>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupPostAnswerActions;
                    }
                }
            }
        }

        /// <summary>
        /// Plain auto-properties without fixup. GenerateChildMapping copies them during a deep
        /// copy, and ReplaceMappedReferences points the copy at their copies.
        /// </summary>
        [DataMember]
        public virtual QuestionAskLogic AskQuestionLogic { get; set; }

        IQuestionAskLogic IQuestion.AskQuestionLogic { get => AskQuestionLogic; set => AskQuestionLogic = (QuestionAskLogic)value; }

        [DataMember]
        public virtual SkipQuestionLogic SkipQuestionLogic { get; set; }

        ISkipQuestionLogic IQuestion.SkipQuestionLogic { get => SkipQuestionLogic; set => SkipQuestionLogic = (SkipQuestionLogic)value; }

        IEnumerable<IIndexedQuestionProperty> IQuestion.IndexedQuestionProperties { get => IndexedQuestionProperties; set => IndexedQuestionProperties = (ICollection<IndexedQuestionProperty>)value; }

        /// <summary>
        /// Same pattern as Settings, wired to FixupIndexedQuestionProperties.
        /// </summary>
        public virtual ICollection<IndexedQuestionProperty> IndexedQuestionProperties
        {
            get
            {
                if (_indexedQuestionProperties == null)
                {
                    var newCollection = new FixupCollection<IndexedQuestionProperty>();
                    newCollection.CollectionChanged += FixupIndexedQuestionProperties;
                    _indexedQuestionProperties = newCollection;
                }
                return _indexedQuestionProperties;
            }
            set
            {
                if (!ReferenceEquals(_indexedQuestionProperties, value))
                {
                    var previousValue = _indexedQuestionProperties as FixupCollection<IndexedQuestionProperty>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupIndexedQuestionProperties;
                    }
                    _indexedQuestionProperties = value;
                    var newValue = value as FixupCollection<IndexedQuestionProperty>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupIndexedQuestionProperties;
                    }
                }
            }
        }

        IEnumerable<IIndexedQuestionReference> IQuestion.IndexedQuestionReferents { get => IndexedQuestionReferents; set => IndexedQuestionReferents = (ICollection<IndexedQuestionReference>)value; }

        /// <summary>
        /// Items added here are linked through their ReferentQuestion side by
        /// FixupIndexedQuestionReferents.
        /// </summary>
        public virtual ICollection<IndexedQuestionReference> IndexedQuestionReferents
        {
            get
            {
                if (_indexedQuestionReferents == null)
                {
                    var newCollection = new FixupCollection<IndexedQuestionReference>();
                    newCollection.CollectionChanged += FixupIndexedQuestionReferents;
                    _indexedQuestionReferents = newCollection;
                }
                return _indexedQuestionReferents;
            }
            set
            {
                if (!ReferenceEquals(_indexedQuestionReferents, value))
                {
                    var previousValue = _indexedQuestionReferents as FixupCollection<IndexedQuestionReference>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupIndexedQuestionReferents;
                    }
                    _indexedQuestionReferents = value;
                    var newValue = value as FixupCollection<IndexedQuestionReference>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupIndexedQuestionReferents;
                    }
                }
            }
        }

        IEnumerable<IIndexedQuestionReference> IQuestion.IndexedQuestionReferences { get => IndexedQuestionReferences; set => IndexedQuestionReferences = (ICollection<IndexedQuestionReference>)value; }

        /// <summary>
        /// Items added here are linked through their ReferenceQuestion side by
        /// FixupIndexedQuestionReferences.
        /// </summary>
        public virtual ICollection<IndexedQuestionReference> IndexedQuestionReferences
        {
            get
            {
                if (_indexedQuestionReferences == null)
                {
                    var newCollection = new FixupCollection<IndexedQuestionReference>();
                    newCollection.CollectionChanged += FixupIndexedQuestionReferences;
                    _indexedQuestionReferences = newCollection;
                }
                return _indexedQuestionReferences;
            }
            set
            {
                if (!ReferenceEquals(_indexedQuestionReferences, value))
                {
                    var previousValue = _indexedQuestionReferences as FixupCollection<IndexedQuestionReference>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupIndexedQuestionReferences;
                    }
                    _indexedQuestionReferences = value;
                    var newValue = value as FixupCollection<IndexedQuestionReference>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupIndexedQuestionReferences;
                    }
                }
            }
        }

        #endregion


        #region Association Fixup

        /// <summary>
        /// True only while the QuestionCategoryId setter runs. FixupQuestionCategory reads it to
        /// decide whether a null category should also null the id.
        /// </summary>
        private bool _settingFK = false;

        /// <summary>
        /// Detaches this question from the previous category and attaches it to the current one;
        /// Contains checks keep repeated calls from adding duplicates. Trace: moving from category
        /// A (Id 2) to B (Id 3) removes this from A.Questions, adds it to B.Questions, then sets
        /// QuestionCategoryId to 3 through the setter, which keeps B because its Id matches.
        /// Setting the category to null clears the id, except when the id setter itself cleared the
        /// category and the new id must survive.
        /// </summary>
        private void FixupQuestionCategory(QuestionCategory previousValue)
        {
            if (previousValue != null && previousValue.Questions.Contains(this))
            {
                previousValue.Questions.Remove(this);
            }

            if (QuestionCategory != null)
            {
                if (!QuestionCategory.Questions.Contains(this))
                {
                    QuestionCategory.Questions.Add(this);
                }
                if (QuestionCategoryId != QuestionCategory.Id)
                {
                    QuestionCategoryId = QuestionCategory.Id;
                }
            }
            else if (!_settingFK)
            {
                QuestionCategoryId = null;
            }
        }

        /// <summary>
        /// Unlike the other handlers, settings are linked by copying this question's Id and Version
        /// onto each added item rather than by setting an object reference. The values are taken at
        /// the moment of adding, so a later change to Id or Version does not reach settings already
        /// in the collection.
        /// </summary>
        private void FixupSettings(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionSetting item in e.NewItems)
                {
                    item.QuestionId = Id;
                    item.Version = Version;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionSetting item in e.OldItems)
                {
                }
            }
        }

        /// <summary>
        /// Added short texts point back at this question. A removed item is unlinked only if it
        /// still points here, so an item already moved to another question keeps its new owner.
        /// </summary>
        private void FixupShortTexts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionShortText item in e.NewItems)
                {
                    item.Question = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionShortText item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same linking rule as FixupShortTexts, applied to full texts.
        /// </summary>
        private void FixupTexts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionText item in e.NewItems)
                {
                    item.Question = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionText item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same linking rule as FixupShortTexts, applied to titles.
        /// </summary>
        private void FixupTitles(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionTitle item in e.NewItems)
                {
                    item.Question = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionTitle item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same linking rule as FixupShortTexts, applied to variables.
        /// </summary>
        private void FixupVariables(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Variable item in e.NewItems)
                {
                    item.Question = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Variable item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same linking rule as FixupShortTexts, applied to translatable settings.
        /// </summary>
        private void FixupTranslatableQuestionSettings(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TranslatableQuestionSetting item in e.NewItems)
                {
                    item.Question = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (TranslatableQuestionSetting item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same linking rule as FixupShortTexts, applied to pre-load actions.
        /// </summary>
        private void FixupPreLoadActions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionPreLoadAction item in e.NewItems)
                {
                    item.Question = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionPreLoadAction item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same linking rule as FixupShortTexts, applied to post-answer actions.
        /// </summary>
        private void FixupPostAnswerActions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionPostAnswerAction item in e.NewItems)
                {
                    item.Question = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionPostAnswerAction item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same linking rule as FixupShortTexts, applied to indexed properties.
        /// </summary>
        private void FixupIndexedQuestionProperties(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (IndexedQuestionProperty item in e.NewItems)
                {
                    item.Question = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (IndexedQuestionProperty item in e.OldItems)
                {
                    if (ReferenceEquals(item.Question, this))
                    {
                        item.Question = null;
                    }
                }
            }
        }

        /// <summary>
        /// Items added to the referents collection get this question as their ReferentQuestion.
        /// Removal clears that side only when it still points here.
        /// </summary>
        private void FixupIndexedQuestionReferents(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (IndexedQuestionReference item in e.NewItems)
                {
                    item.ReferentQuestion = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (IndexedQuestionReference item in e.OldItems)
                {
                    if (ReferenceEquals(item.ReferentQuestion, this))
                    {
                        item.ReferentQuestion = null;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of FixupIndexedQuestionReferents for the ReferenceQuestion side of the same item
        /// type.
        /// </summary>
        private void FixupIndexedQuestionReferences(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (IndexedQuestionReference item in e.NewItems)
                {
                    item.ReferenceQuestion = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (IndexedQuestionReference item in e.OldItems)
                {
                    if (ReferenceEquals(item.ReferenceQuestion, this))
                    {
                        item.ReferenceQuestion = null;
                    }
                }
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Without a unit of work the copy is a plain new Question.
        /// </summary>
        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Shallow copy of the scalar fields, audit fields and the category id. Id, Type, Block,
        /// the category object and every collection are not copied here. With a unit of work the
        /// instance comes from its CreateObject. The copy has no category yet, so assigning
        /// QuestionCategoryId only sets the id.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var copy = unitOfWork == null ? new Question() : unitOfWork.CreateObject<Question>();
            copy.Version = Version;
            copy.BlockId = BlockId;
            copy.Position = Position;
            copy.Name = Name;
            copy.Active = Active;
            copy.AnswerRequired = AnswerRequired;
            copy.QuestionCategoryId = QuestionCategoryId;
            copy.CreationDate = CreationDate;
            copy.CreatedBy = CreatedBy;
            copy.LastModificationDate = LastModificationDate;
            copy.LastModifiedBy = LastModifiedBy;
            return copy;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        /// <summary>
        /// Discards the mapping that the full overload hands back.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Order matters. The question's own pair goes into the map first so that lookups of this
        /// question during rewiring find the copy. The whole child map is built next. Only then
        /// does ReplaceReferences run, because it looks up each source reference in the finished
        /// map. The map is returned so callers can translate other originals to their copies.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();

            var copy = (Question)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Walks every child collection and the two logic objects. Each child that is neither a key
        /// (already copied) nor a value (itself a copy) gets a shallow copy and then maps its own
        /// children, building a depth-first map of the subtree. ToArray snapshots each collection
        /// so the loop does not enumerate the live collection. Type, Block and QuestionCategory are
        /// not added, so unless a caller maps them, the copy shares them with the source.
        /// </summary>
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            foreach (var child in Settings.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in ShortTexts.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in Texts.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in Titles.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in Variables.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in TranslatableQuestionSettings.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in PreLoadActions.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in PostAnswerActions.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in IndexedQuestionReferents.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var child in IndexedQuestionReferences.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            // The logic objects are optional single references, hence null checks that the
            // collection loops do without.
            if (AskQuestionLogic != null && !mapping.ContainsKey(AskQuestionLogic) && !mapping.Values.Contains(AskQuestionLogic))
            {
                mapping.Add(AskQuestionLogic, AskQuestionLogic.CreateCopy(unitOfWork));
                AskQuestionLogic.GenerateChildMapping(unitOfWork, mapping);
            }
            if (SkipQuestionLogic != null && !mapping.ContainsKey(SkipQuestionLogic) && !mapping.Values.Contains(SkipQuestionLogic))
            {
                mapping.Add(SkipQuestionLogic, SkipQuestionLogic.CreateCopy(unitOfWork));
                SkipQuestionLogic.GenerateChildMapping(unitOfWork, mapping);
            }

            // Runs after all standard children are in the map, so it can see them when it adds
            // entries.
            CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// Starts rewiring with an empty visited set.
        /// </summary>
        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Marks this copy as visited before recursing, so a child whose rewiring leads back here
        /// does not start over. Mapped references are assigned first; every reference left unmapped
        /// is then set to the source's own value.
        /// </summary>
        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// source is the original question and must be a Question, or the casts throw. Each single
        /// reference of source found in the map is replaced by its copy, which is rewired in turn
        /// unless already visited. For collections, each mapped child copy is added to this copy's
        /// collection, which fires the fixup handler. For example, with Titles [t1] mapped to t1',
        /// Titles.Add(t1') sets t1'.Question to this copy before t1' rewires its own references.
        /// Children absent from the map are not added.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity replacedValue;

            // The copy's Block becomes the mapped copy of the source's block, which is then
            // rewired against the source block unless already visited.
            if (((Question)source).Block != null && mapping.TryGetValue(((Question)source).Block, out replacedValue))
            {
                Block = (Block)replacedValue;
                if (!replacedEntities.Contains(replacedValue))
                {
                    ((Block)replacedValue).ReplaceReferences(((Question)source).Block, mapping, replacedEntities);
                }
            }

            // Type is replaced only if a caller put it in the map, since GenerateChildMapping does
            // not.
            if (((Question)source).Type != null && mapping.TryGetValue(((Question)source).Type, out replacedValue))
            {
                Type = (QuestionType)replacedValue;
                if (!replacedEntities.Contains(replacedValue))
                {
                    ((QuestionType)replacedValue).ReplaceReferences(((Question)source).Type, mapping, replacedEntities);
                }
            }

            // Goes through the category setter, so the copy joins the mapped category's Questions
            // and its id follows.
            if (((Question)source).QuestionCategory != null && mapping.TryGetValue(((Question)source).QuestionCategory, out replacedValue))
            {
                QuestionCategory = (QuestionCategory)replacedValue;
                if (!replacedEntities.Contains(replacedValue))
                {
                    ((QuestionCategory)replacedValue).ReplaceReferences(((Question)source).QuestionCategory, mapping, replacedEntities);
                }
            }

            if (((Question)source).AskQuestionLogic != null && mapping.TryGetValue(((Question)source).AskQuestionLogic, out replacedValue))
            {
                AskQuestionLogic = (QuestionAskLogic)replacedValue;
                if (!replacedEntities.Contains(replacedValue))
                {
                    ((QuestionAskLogic)replacedValue).ReplaceReferences(((Question)source).AskQuestionLogic, mapping, replacedEntities);
                }
            }

            if (((Question)source).SkipQuestionLogic != null && mapping.TryGetValue(((Question)source).SkipQuestionLogic, out replacedValue))
            {
                SkipQuestionLogic = (SkipQuestionLogic)replacedValue;
                if (!replacedEntities.Contains(replacedValue))
                {
                    ((SkipQuestionLogic)replacedValue).ReplaceReferences(((Question)source).SkipQuestionLogic, mapping, replacedEntities);
                }
            }

            // Adding fires FixupSettings, which stamps this copy's Id and Version on the copied
            // setting.
            foreach (var item in ((Question)source).Settings.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    Settings.Add((QuestionSetting)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((QuestionSetting)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).ShortTexts.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    ShortTexts.Add((QuestionShortText)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((QuestionShortText)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).Texts.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    Texts.Add((QuestionText)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((QuestionText)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).Titles.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    Titles.Add((QuestionTitle)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((QuestionTitle)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).Variables.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    Variables.Add((Variable)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((Variable)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).TranslatableQuestionSettings.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    TranslatableQuestionSettings.Add((TranslatableQuestionSetting)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((TranslatableQuestionSetting)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).PreLoadActions.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    PreLoadActions.Add((QuestionPreLoadAction)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((QuestionPreLoadAction)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).PostAnswerActions.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    PostAnswerActions.Add((QuestionPostAnswerAction)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((QuestionPostAnswerAction)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).IndexedQuestionReferents.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    IndexedQuestionReferents.Add((IndexedQuestionReference)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((IndexedQuestionReference)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((Question)source).IndexedQuestionReferences.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out replacedValue))
                {
                    IndexedQuestionReferences.Add((IndexedQuestionReference)replacedValue);
                    if (!replacedEntities.Contains(replacedValue))
                    {
                        ((IndexedQuestionReference)replacedValue).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// Any single reference of the source that is null or was not copied is shared as-is. For a
        /// source in an unmapped category C, the copy's QuestionCategory becomes C, so C.Questions
        /// gains the copy and QuestionCategoryId takes C's Id. A null source value also resets the
        /// copy's reference to null.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((Question)source).Block == null || !mapping.ContainsKey(((Question)source).Block))
            {
                Block = ((Question)source).Block;
            }
            if (((Question)source).Type == null || !mapping.ContainsKey(((Question)source).Type))
            {
                Type = ((Question)source).Type;
            }
            if (((Question)source).QuestionCategory == null || !mapping.ContainsKey(((Question)source).QuestionCategory))
            {
                QuestionCategory = ((Question)source).QuestionCategory;
            }
            if (((Question)source).AskQuestionLogic == null || !mapping.ContainsKey(((Question)source).AskQuestionLogic))
            {
                AskQuestionLogic = ((Question)source).AskQuestionLogic;
            }
            if (((Question)source).SkipQuestionLogic == null || !mapping.ContainsKey(((Question)source).SkipQuestionLogic))
            {
                SkipQuestionLogic = ((Question)source).SkipQuestionLogic;
            }
        }

        #endregion

        /// <summary>
        /// The hash is the entity's Id, and the deep-copy map and visited set hash their entities.
        /// An entity's Id must therefore not change while it is held as a key there.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// Not a data member; copied by CreateCopy and by both conversion methods.
        /// </summary>
        public AnswerRequired AnswerRequired { get; set; }

        /// <summary>
        /// Looks the title up in Titles for the given language through the collection's GetText.
        /// </summary>
        public string GetTitle(string _language)
        {
            return this.Titles.GetText(_language);
        }

        /// <summary>
        /// The collection returns the entry for the language. Question is then set on it
        /// explicitly, so the returned entry points at this question whether or not the collection
        /// raised a change event for it.
        /// </summary>
        public ILocalizableText SetTitle(string _language, string _text)
        {
            QuestionTitle t = this.Titles.SetText(_language, _text);
            t.Question = this;
            return t;
        }

        /// <summary>
        /// Same lookup as GetTitle, against Texts.
        /// </summary>
        public string GetText(string _language)
        {
            return this.Texts.GetText(_language);
        }
        /// <summary>
        /// Same as SetTitle, against Texts.
        /// </summary>
        public ILocalizableText SetText(string _language, string _text)
        {
            QuestionText t = this.Texts.SetText(_language, _text);
            t.Question = this;
            return t;
        }

        /// <summary>
        /// Same lookup as GetTitle, against ShortTexts.
        /// </summary>
        public string GetShortText(string _language)
        {
            return this.ShortTexts.GetText(_language);
        }
        /// <summary>
        /// Same as SetTitle, against ShortTexts.
        /// </summary>
        public ILocalizableText SetShortText(string _language, string _text)
        {
            QuestionShortText t = this.ShortTexts.SetText(_language, _text);
            t.Question = this;
            return t;
        }

        /// <summary>
        /// The cast requires a Variable; adding fires FixupVariables, which links it to this
        /// question.
        /// </summary>
        public void AddVariable(IVariable _variable)
        {
            Variables.Add((Variable)_variable);
        }

        /// <summary>
        /// The cast requires a QuestionPreLoadAction; adding links it through FixupPreLoadActions.
        /// </summary>
        public void AddPreLoadAction(IQuestionPreLoadAction _questionAction)
        {
            PreLoadActions.Add((QuestionPreLoadAction)_questionAction);
        }
        
        /// <summary>
        /// The cast requires a QuestionPostAnswerAction; adding links it through
        /// FixupPostAnswerActions.
        /// </summary>
        public void AddPostAnswerAction(IQuestionPostAnswerAction _questionAction)
        {
            PostAnswerActions.Add((QuestionPostAnswerAction)_questionAction);
        }
        
        /// <summary>
        /// Gathers choices from every variable that has a choice list, visiting variables by Name
        /// and each list's choices by Position. A choice already collected is skipped, so a list
        /// shared by several variables contributes each choice once. Example: variables B and A
        /// both using a list with choices at positions 2 and 1 give the choices at positions 1 then
        /// 2, once each. The Variables getter creates the collection on demand.
        /// </summary>
        public IEnumerable<IChoice> GetAllChoices()
        {
            List<IChoice> ret = new List<IChoice>();
            if (this.Variables != null)
            {
                foreach (var v in this.Variables.Where(v => v.ChoiceList != null).OrderBy(v => v.Name).ToArray())
                {
                    foreach (var c in v.ChoiceList.Choices.OrderBy(c => c.Position).ToArray())
                    {
                        if (!ret.Contains(c))
                        {
                            ret.Add(c);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Throws on a null definition. Otherwise it always appends a new setting, even when one
        /// exists for the same definition, and FixupSettings stamps the question's Id and Version
        /// on it. GetQuestionSettings returns all of them ordered by Id, and GetSetting uses the
        /// first.
        /// </summary>
        public IQuestionSetting AddSetting(IQuestionSettingDefinition _definition, string _value)
        {
            if (_definition == null)
            {
                throw new ArgumentNullException("_settingDefinition");
            }

            QuestionSetting newSetting = new QuestionSetting { QuestionSettingDefinition = (QuestionSettingDefinition)_definition, Value = _value };
            Settings.Add(newSetting);
            return newSetting;
        }

        /// <summary>
        /// Appends without replacing an existing entry for the same definition and language. If two
        /// such entries are returned for that language, GetTranslatableSetting throws from Single.
        /// </summary>
        public ITranslatableQuestionSetting AddTranslatableSetting(IQuestionSettingDefinition _settingDefinition, string _language, string _text)
        {
            if (_settingDefinition == null)
            {
                throw new ArgumentNullException("_settingDefinition");
            }

            TranslatableQuestionSetting newSetting = new TranslatableQuestionSetting { QuestionSettingDefinition = (QuestionSettingDefinition)_settingDefinition, Language = _language, Text = _text };
            TranslatableQuestionSettings.Add(newSetting);
            return newSetting;
        }

        /// <summary>
        /// The query is deferred, so it reflects the collection at enumeration time. A null
        /// definition gives an empty sequence.
        /// </summary>
        public IEnumerable<IQuestionSetting> GetQuestionSettings(IQuestionSettingDefinition _definition)
        {
            if (_definition != null)
            {
                var settings = Settings.Where(_setting => _setting.QuestionSettingDefinitionId == _definition.Id).OrderBy(_setting => _setting.Id);
                return settings;
            }
            return Enumerable.Empty<IQuestionSetting>();
        }

        /// <summary>
        /// Keeps the settings whose definition is linked, through QuestionTypeSettingDefinitions,
        /// to the current Type compared with ==. Settings whose definition has no such link to this
        /// Type are filtered out.
        /// </summary>
        public IEnumerable<IQuestionSetting> GetQuestionTypeSettings()
        {
            return Settings.Where(s => s.QuestionSettingDefinition.QuestionTypeSettingDefinitions.Any(d => d.QuestionType == Type));
        }

        /// <summary>
        /// Translatable counterpart of GetQuestionTypeSettings, with the same Type filter.
        /// </summary>
        public IEnumerable<ITranslatableQuestionSetting> GetQuestionTypeTranslatableSettings()
        {
            return TranslatableQuestionSettings.Where(s => s.QuestionSettingDefinition.QuestionTypeSettingDefinitions.Any(d => d.QuestionType == Type));
        }

        /// <summary>
        /// Returns the entries GetTexts yields for the language whose definition id matches,
        /// ordered by Id. A null definition gives an empty array.
        /// </summary>
        public IEnumerable<ITranslatableQuestionSetting> GetQuestionTranslatableSettings(IQuestionSettingDefinition _definition, string _language)
        {
            if (_definition != null)
            {
                return TranslatableQuestionSettings.GetTexts(_language, _text => _text.QuestionSettingDefinitionId == _definition.Id).OrderBy(_setting => _setting.Id);
            }
            return new TranslatableQuestionSetting[] { };
        }

        /// <summary>
        /// Matches the definition name case-insensitively under the invariant culture and returns
        /// the first hit, or null when none matches.
        /// </summary>
        public ITranslatableQuestionSetting GetQuestionTranslatableSetting(string name, string language)
        {
            return TranslatableQuestionSettings.GetTexts(language, text => text.QuestionSettingDefinition.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }
        /// <summary>
        /// Definitions attached to Type that are marked Translatable, one per link.
        /// </summary>
        public IEnumerable<IQuestionSettingDefinition> GetAllTranslatableSettingOfQuestion()
        {
            return Type.QuestionTypeSettingDefinitions.Where(x => x.QuestionSettingDefinition.Translatable).Select(qtsd => qtsd.QuestionSettingDefinition);
        }

        /// <summary>
        /// Resolves the name to a definition through Type. If GetSettingDefinition returns null,
        /// the private overload yields default(T).
        /// </summary>
        public T GetSetting<T>(string _name)
        {
            return GetSetting<T>(Type.GetSettingDefinition(_name));
        }

        /// <summary>
        /// All stored values for the named definition, converted to T in Id order.
        /// </summary>
        public IEnumerable<T> GetSettings<T>(string _name)
        {
            return GetSettings<T>(Type.GetSettingDefinition(_name));
        }

        /// <summary>
        /// Resolution order: the stored setting with the lowest Id for the definition, else the
        /// default value on the Type's link to that definition, else default(T). Example with int:
        /// settings with Ids 10 and 12 holding "3" and "5" give the converted "3". With none stored
        /// and a type default of "7", the result is the converted "7". With neither, it is 0. An
        /// empty stored value converts to default(T) rather than falling back to the type default.
        /// </summary>
        private T GetSetting<T>(IQuestionSettingDefinition _definition)
        {
            if (_definition == null)
            {
                return default(T);
            }
            var setting = GetQuestionSettings(_definition).FirstOrDefault();
            if (setting != null)
            {
                return ConvertSettingValueFromString<T>(_definition, setting.Value);
            }
            var settingDefinition = Type.QuestionTypeSettingDefinitions.FirstOrDefault(q => q.QuestionSettingDefinitionId == _definition.Id);
            if (settingDefinition != null)
            {
                return ConvertSettingValueFromString<T>(_definition, settingDefinition.DefaultValue);
            }
            return default(T);
        }

        /// <summary>
        /// Converts every stored value for the definition in Id order. The result is materialized
        /// so each conversion runs once.
        /// </summary>
        private IEnumerable<T> GetSettings<T>(IQuestionSettingDefinition _definition)
        {
            return GetQuestionSettings(_definition).Select(_setting => ConvertSettingValueFromString<T>(_definition, _setting.Value)).ToArray();
        }

        /// <summary>
        /// Translatable counterpart of GetSetting by name: resolves the definition through Type and
        /// reads the entry for the given language.
        /// </summary>
        public T GetTranslatableSetting<T>(string _language, string _name)
        {
            return GetTranslatableSetting<T>(_language, Type.GetSettingDefinition(_name));
        }

        /// <summary>
        /// All translatable values for the named definition in the given language, converted to T.
        /// </summary>
        public IEnumerable<T> GetTranslatableSettings<T>(string _language, string _name)
        {
            return GetTranslatableSettings<T>(_language, Type.GetSettingDefinition(_name));
        }

        /// <summary>
        /// With no stored entry for the language, the type default is used, else default(T).
        /// Otherwise exactly one entry is expected, and Single throws InvalidOperationException if
        /// there are several. The sequence is deferred, so the emptiness check and Single each
        /// enumerate it.
        /// </summary>
        private T GetTranslatableSetting<T>(string _language, IQuestionSettingDefinition _definition)
        {
            if (_definition == null)
            {
                return default(T);
            }
            var settings = GetTranslatableSettings<T>(_language, _definition);
            if (!settings.GetEnumerator().MoveNext())
            {
                var settingDefinition = Type.QuestionTypeSettingDefinitions.FirstOrDefault(q => q.QuestionSettingDefinitionId == _definition.Id);
                if (settingDefinition != null)
                {
                    return ConvertSettingValueFromString<T>(_definition, settingDefinition.DefaultValue);
                }
                return default(T);
            }
            return settings.Single();
        }

        /// <summary>
        /// Deferred: each matching entry's Text is converted only when the result is enumerated.
        /// </summary>
        private IEnumerable<T> GetTranslatableSettings<T>(string _language, IQuestionSettingDefinition _definition)
        {
            return GetQuestionTranslatableSettings(_definition, _language).Select(_setting => ConvertSettingValueFromString<T>(_definition, _setting.Text));
        }

        /// <summary>
        /// Null or empty strings give default(T), such as 0 for int or null for string. JSON-typed
        /// definitions are deserialized into T, except when T is string, where the raw JSON text
        /// goes through the plain conversion. Every other case uses
        /// Serialization.ConvertValueFromString.
        /// </summary>
        private T ConvertSettingValueFromString<T>(IQuestionSettingDefinition _definition, string _value)
        {
            if (string.IsNullOrEmpty(_value))
            {
                return default(T);
            }
            if (_definition.Type == QuestionTypeSettingType.JSON && typeof(T) != typeof(string))
            {
                return Serialization.DeserializeJson<T>(_value);
            }
            return Serialization.ConvertValueFromString<T>(_value);
        }

        /// <summary>
        /// Names of the Type's definitions that are both translatable and exclusive, ordered by
        /// definition id with repeated names collapsed. The result is returned as a list so the
        /// query runs once.
        /// </summary>
        public IEnumerable<string> GetAllExclusiveTranslatableSettingNames()
        {
            return Type.QuestionTypeSettingDefinitions
                .Where(d => d.QuestionSettingDefinition.Translatable && d.QuestionSettingDefinition.Exclusive)
                .OrderBy(d => d.QuestionSettingDefinitionId)
                .Select(d => d.QuestionSettingDefinition.Name)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The largest number of translatable settings on any variable. The empty case returns 0 up
        /// front because Max throws InvalidOperationException on an empty sequence.
        /// </summary>
        public int GetVariablesTranslatableVariableSettingsMaxCount()
        {
            if (Variables.Count() == 0)
            {
                return 0;
            }
            return Variables.Max(v => v.TranslatableVariableSettings.Count());
        }

        /// <summary>
        /// Builds a detached LibraryQuestion. Name, type, position, answer rule and active flag are
        /// copied, the block is cleared, both timestamps are set to the current UTC time and
        /// CreatedBy to 0. Type and QuestionCategory are shared rather than copied.
        /// CopyQuestionProperties then copies settings, texts and variables, handling entries in
        /// the given language first.
        /// </summary>
        public ILibraryQuestion ToLibraryQuestion(string language)
        {
            LibraryQuestion newQuestion = new LibraryQuestion
            {
                Name = this.Name,
                Type = this.Type,
                Position = this.Position,
                AnswerRequired = this.AnswerRequired,
                Active = this.Active,
                Block = null,
                CreationDate = DateTime.UtcNow,
                LastModificationDate = DateTime.UtcNow,
                CreatedBy = 0,
                QuestionCategory = this.QuestionCategory
            };
            CopyQuestionProperties(newQuestion, language);
            return newQuestion;
        }

        /// <summary>
        /// Like ToLibraryQuestion, but produces a plain Question without Position or Block and with
        /// no preferred language. QuestionCategory is assigned through this class's setter, so the
        /// new question is also added to that category's Questions list and takes its id.
        /// </summary>
        public IQuestion ToQuestionnaireQuestion()
        {
            Question newQuestion = new Question
            {
                Name = this.Name,
                Type = this.Type,
                AnswerRequired = this.AnswerRequired,
                Active = this.Active,
                CreationDate = DateTime.UtcNow,
                LastModificationDate = DateTime.UtcNow,
                CreatedBy = 0,
                QuestionCategory = this.QuestionCategory
            };
            CopyQuestionProperties(newQuestion);
            return newQuestion;
        }

        /// <summary>
        /// Copies settings, texts and variables onto the new question through its public add and
        /// set methods, so the new question's fixups link each copied item. OrderByDescending on a
        /// bool puts entries whose Language equals language first and, being stable, keeps the rest
        /// in their original order. With language null, only entries without a language move ahead.
        /// </summary>
        private void CopyQuestionProperties(Question _newQuestion, string language = null)
        {
            foreach (IQuestionSetting setting in this.Settings)
            {
                _newQuestion.AddSetting(setting.QuestionSettingDefinition, setting.Value);
            }
            foreach (IQuestionShortText text in this.ShortTexts.OrderByDescending(t => t.Language == language))
            {
                _newQuestion.SetShortText(text.Language, text.Text);
            }
            foreach (IQuestionText text in this.Texts.OrderByDescending(t => t.Language == language))
            {
                _newQuestion.SetText(text.Language, text.Text);
            }
            foreach (IQuestionTitle text in this.Titles.OrderByDescending(t => t.Language == language))
            {
                _newQuestion.SetTitle(text.Language, text.Text);
            }
            foreach (ITranslatableQuestionSetting qSetting in this.TranslatableQuestionSettings.OrderByDescending(t => t.Language == language))
            {
                _newQuestion.AddTranslatableSetting(qSetting.QuestionSettingDefinition, qSetting.Language, qSetting.Text);
            }
            // choiceListid and choiceList remember the source id and the copy of the last choice
            // list built, so consecutive variables that share a source list also share one copy.
            // Trace: variables at positions 1, 2 and 3 using lists 8, 8 and 9 build copy A for the
            // first, reuse A for the second because its id 8 matches, and build copy B for the
            // third.
            int choiceListid = 0;
            IChoiceList choiceList = null;
            // Variables of type Unspecified are skipped; the rest are copied in Position order.
            foreach (IVariable variable in this.Variables.Where(x => x.VariableTypeEnum != VariableType.Unspecified).OrderBy(v => v.Position))
            {
                // For a single-variable question type only the first copied variable is kept;
                // other types take every variable.
                if (_newQuestion.Variables.Count() == 0 || !_newQuestion.Type.IsSingleVariable)
                {
                    // Starts with the last copied list. It is replaced below only when this
                    // variable's source list id differs from the one last copied.
                    IVariable newVariable = new Variable() { Name = variable.Name, ChoiceList = (ChoiceList)choiceList, MaxMention = variable.MaxMention };
                    newVariable.VariableType = variable.VariableType;
                    _newQuestion.AddVariable(newVariable);

                    foreach (IVariableSetting setting in variable.Settings)
                    {
                        newVariable.AddSetting(setting.VariableSettingDefinition, setting.Value);
                    }
                    foreach (ITranslatableVariableSetting tText in variable.TranslatableVariableSettings.OrderByDescending(t => t.Language == language))
                    {
                        newVariable.AddTranslatableSetting(tText.VariableSettingDefinition, tText.Language, tText.Text);
                    }
                    if (variable.ChoiceList != null && variable.ChoiceListId != choiceListid)
                    {
                        choiceListid = (int)variable.ChoiceListId;
                        // A fresh ChoiceList replaces the shared one and is filled with copies of
                        // every source choice.
                        newVariable.ChoiceList = new ChoiceList();
                       
                        foreach (IChoice choice in variable.ChoiceList.Choices)
                        {
                            // Flags and open-end sizes are copied one by one; QuestionId keeps the
                            // source choice's value.
                            IChoice newChoice = new Choice
                            {
                                Available = choice.Available,
                                Default = choice.Default,
                                Exclusive = choice.Exclusive,
                                OpenEnd = choice.OpenEnd,
                                OpenEndDisplayWhenSelected = choice.OpenEndDisplayWhenSelected,
                                OpenEndHeight = choice.OpenEndHeight,
                                OpenEndMaxLength = choice.OpenEndMaxLength,
                                OpenEndMinLength = choice.OpenEndMinLength,
                                OpenEndType = choice.OpenEndType,
                                OpenEndWidth = choice.OpenEndWidth,
                                EnforceOpenEnd = choice.EnforceOpenEnd,
                                QuestionId = choice.QuestionId,
                                ParentValue = choice.ParentValue,
                                Fixed = choice.Fixed,
                                OpenEndSize = choice.OpenEndSize,
                                OpenEndLines = choice.OpenEndLines
                            };
                            // Choice texts and translatable settings follow the same
                            // language-first order as the question's own texts.
                            foreach (IChoiceText text in choice.Texts.OrderByDescending(t => t.Language == language))
                            {
                                newChoice.SetText(text.Language, text.Text);
                            }
                            foreach (IChoiceSetting setting in choice.ChoiceSettings)
                            {
                                newChoice.AddSetting(setting.Name, setting.Value);
                            }
                            foreach (ITranslatableChoiceSetting tText in choice.TranslatableChoiceSettings.OrderByDescending(t => t.Language == language))
                            {
                                newChoice.AddTranslatableSetting(tText.Name, tText.Language, tText.Text);
                            }
                            // Value and Visible are set after texts and settings, and AddChoice
                            // then attaches the finished choice to the new list.
                            newChoice.Value = choice.Value;
                            newChoice.Visible = choice.Visible;
                            newVariable.ChoiceList.AddChoice(newChoice);
                        }
                        // The code-length limit is copied after all choices have been added.
                        newVariable.ChoiceList.MaxChoicesCodeLength = variable.ChoiceList.MaxChoicesCodeLength;
                    }
                    // Remembered for the next variable, which reuses it when it shares the same
                    // source list.
                    choiceList = newVariable.ChoiceList;
                }
            }
        }
    }
}
