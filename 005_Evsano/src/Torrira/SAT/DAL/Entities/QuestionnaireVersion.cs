/*
 * Holds one questionnaire version: its audit fields and its links to blocks, languages,
 * termination and message texts, skip logics, question-type styles, choice lists, survey options,
 * theme and parent questionnaire. Property setters and collection-change handlers keep both ends
 * of each link in step, so adding a child to a collection points the child back at this version.
 * The copy methods build a duplicate in three steps: CreateCopy copies scalar fields,
 * GenerateChildMapping pairs each reachable child with a fresh copy, and ReplaceReferences wires
 * the duplicate to those copies. A map from original to copy and a visited set are shared across
 * that recursion.
 */
namespace Torrira.SAT.DAL.Entities
{
    using Evsano.API.Entities;
    using Evsano.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Only members marked DataMember are written by the data-contract serializer, so fields and
    /// properties without the attribute are left out of a serialized version.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class QuestionnaireVersion : IQuestionnaireVersion, IEntity, IVersionable
    {
        /// <summary>
        /// Mirrors the parent questionnaire's Id: FixupQuestionnaire copies Questionnaire.Id into
        /// it, and the Id setter drops the parent when the two disagree.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private int _id;
        [System.Runtime.Serialization.DataMemberAttribute()]
        private int _version;
        /// <summary>
        /// Collection fields stay null until their getter first runs; the getter then creates a
        /// collection with the matching fixup handler attached.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private ICollection<Block> _blocks;
        /// <summary>
        /// No DataMember here, nor on _theme, _questionnaire, _skipLogics and _choiceLists, so
        /// these links are not part of the serialized form.
        /// </summary>
        private SurveyOptions _surveyOption;
        [System.Runtime.Serialization.DataMemberAttribute()]
        private ICollection<QuestionnaireLanguage> _languages;
        [System.Runtime.Serialization.DataMemberAttribute()]
        private ILocalizableTextCollection<QuestionnaireTerminationText> _terminationTexts;
        [System.Runtime.Serialization.DataMemberAttribute()]
        private ILocalizableTextCollection<QuestionnaireMessageText> _messageTexts;
        private Theme _theme;
        private Questionnaire _questionnaire;
        private ICollection<SkipLogic> _skipLogics;
        [System.Runtime.Serialization.DataMemberAttribute()]
        private ICollection<QuestionnaireQuestionTypeStyle> _questionnaireQuestionTypeStyles;
        private ICollection<ChoiceList> _choiceLists;

        public QuestionnaireVersion()
        {
        }

        /// <summary>
        /// Changing the Id can detach this version from its parent questionnaire; the getter is a
        /// plain read and is also the hash code.
        /// </summary>
        public virtual int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                // Assigning the current value does nothing, so FixupQuestionnaire's write of an
                // equal Id causes no further work.
                if ((this._id != value))
                {
                    if ((this.Questionnaire != null))
                    {
                        // Example: parent Id 7 and version Id 7; setting Id to 9 clears
                        // Questionnaire, which removes this version from questionnaire 7's
                        // Versions, and then _id becomes 9. Setting Id to 7 while the parent is 7
                        // keeps the parent.
                        if ((this.Questionnaire.Id != value))
                        {
                            // Goes through the Questionnaire setter so FixupQuestionnaire runs and
                            // takes this version out of the old parent's Versions before _id
                            // changes.
                            this.Questionnaire = null;
                        }
                    }
                    this._id = value;
                }
            }
        }

        /// <summary>
        /// Plain value; question-type styles added later copy it at the moment they are added, not
        /// when it changes afterwards.
        /// </summary>
        public virtual int Version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }

        /// <summary>
        /// These audit properties are copied one by one in CreateCopy; a new one added here must
        /// also be copied there to reach duplicates.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> CreationDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> CreatedBy { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> LastModificationDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> LastModifiedBy { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> PublishedDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> PublishedBy { get; set; }

        /// <summary>
        /// The explicit interface members forward to the typed properties; their setters cast, so a
        /// value of another implementing type throws InvalidCastException.
        /// </summary>
        IEnumerable<Evsano.API.Entities.IBlock> IQuestionnaireVersion.Blocks
        {
            get { return this.Blocks; }
            set { this.Blocks = (ICollection<Block>)value; }
        }
        /// <summary>
        /// Getter never returns null: it creates a FixupCollection on first use and wires
        /// FixupBlocks, so adds and removes update each block's back-reference.
        /// </summary>
        public virtual ICollection<Block> Blocks
        {
            get
            {
                if ((this._blocks == null))
                {
                    var newCollection = new FixupCollection<Block>();
                    newCollection.CollectionChanged += this.FixupBlocks;
                    this._blocks = newCollection;
                }
                return this._blocks;
            }
            set
            {
                // Reference comparison; re-assigning the same collection keeps the existing
                // handler and does not attach it twice.
                if ((this._blocks != value))
                {
                    var previousValue = this._blocks as FixupCollection<Block>;
                    if ((previousValue != null))
                    {
                        // The handler is taken off the old collection so later changes to it no
                        // longer touch blocks' back-references.
                        previousValue.CollectionChanged -= this.FixupBlocks;
                    }
                    this._blocks = value;
                    // Only a FixupCollection gets the handler; another ICollection is stored as is
                    // and its changes update no back-references. Items already inside the assigned
                    // collection are not fixed up either, only later adds and removes.
                    var newValue = value as FixupCollection<Block>;
                    if ((newValue != null))
                    {
                        newValue.CollectionChanged += this.FixupBlocks;
                    }
                }
            }
        }

        /// <summary>
        /// Assigning a new value unlinks the previous SurveyOptions from this version and links the
        /// new one, through FixupSurveyOption.
        /// </summary>
        public virtual SurveyOptions SurveyOption
        {
            get
            {
                return this._surveyOption;
            }
            set
            {
                if ((this._surveyOption != value))
                {
                    var previousValue = this._surveyOption;
                    this._surveyOption = value;
                    // Runs after the field is written, because the fixup reads the new value
                    // through the property.
                    this.FixupSurveyOption(previousValue);
                }
            }
        }
        ISurveyOptions IQuestionnaireVersion.SurveyOption
        {
            get { return this.SurveyOption; }
            set { this.SurveyOption = (SurveyOptions)value; }
        }

        IEnumerable<Evsano.API.Entities.IQuestionnaireLanguage> IQuestionnaireVersion.Languages
        {
            get { return this.Languages; }
            set { this.Languages = (ICollection<QuestionnaireLanguage>)value; }
        }
        /// <summary>
        /// Same lazy-creation and handler-swapping pattern as Blocks, with FixupLanguages keeping
        /// each language's Questionnaire pointed here.
        /// </summary>
        public virtual ICollection<QuestionnaireLanguage> Languages
        {
            get
            {
                if ((this._languages == null))
                {
                    var newCollection = new FixupCollection<QuestionnaireLanguage>();
                    newCollection.CollectionChanged += this.FixupLanguages;
                    this._languages = newCollection;
                }
                return this._languages;
            }
            set
            {
                if ((this._languages != value))
                {
                    var previousValue = this._languages as FixupCollection<QuestionnaireLanguage>;
                    if ((previousValue != null))
                    {
                        previousValue.CollectionChanged -= this.FixupLanguages;
                    }
                    this._languages = value;
                    var newValue = value as FixupCollection<QuestionnaireLanguage>;
                    if ((newValue != null))
                    {
                        newValue.CollectionChanged += this.FixupLanguages;
                    }
                }
            }
        }

        ILocalizableTextEnumerable<IQuestionnaireTerminationText> IQuestionnaireVersion.TerminationTexts
        {
            get { return this.TerminationTexts; }
            set { this.TerminationTexts = (ILocalizableTextCollection<QuestionnaireTerminationText>)value; }
        }
        /// <summary>
        /// Uses LocalizableTextCollection rather than FixupCollection; only an assigned
        /// LocalizableTextCollection gets FixupTerminationTexts attached.
        /// </summary>
        public virtual ILocalizableTextCollection<QuestionnaireTerminationText> TerminationTexts
        {
            get
            {
                if ((this._terminationTexts == null))
                {
                    var newCollection = new LocalizableTextCollection<QuestionnaireTerminationText>();
                    newCollection.CollectionChanged += this.FixupTerminationTexts;
                    this._terminationTexts = newCollection;
                }
                return this._terminationTexts;
            }
            set
            {
                if ((this._terminationTexts != value))
                {
                    var previousValue = this._terminationTexts as LocalizableTextCollection<QuestionnaireTerminationText>;
                    if ((previousValue != null))
                    {
                        previousValue.CollectionChanged -= this.FixupTerminationTexts;
                    }
                    this._terminationTexts = value;
                    var newValue = value as LocalizableTextCollection<QuestionnaireTerminationText>;
                    if ((newValue != null))
                    {
                        newValue.CollectionChanged += this.FixupTerminationTexts;
                    }
                }
            }
        }

        ILocalizableTextEnumerable<IQuestionnaireMessageText> IQuestionnaireVersion.MessageTexts
        {
            get { return this.MessageTexts; }
            set { this.MessageTexts = (ILocalizableTextCollection<QuestionnaireMessageText>)value; }
        }
        /// <summary>
        /// Same pattern as TerminationTexts, with FixupMessageTexts maintaining each message text's
        /// Questionnaire.
        /// </summary>
        public virtual ILocalizableTextCollection<QuestionnaireMessageText> MessageTexts
        {
            get
            {
                if ((this._messageTexts == null))
                {
                    var newCollection = new LocalizableTextCollection<QuestionnaireMessageText>();
                    newCollection.CollectionChanged += this.FixupMessageTexts;
                    this._messageTexts = newCollection;
                }
                return this._messageTexts;
            }
            set
            {
                if ((this._messageTexts != value))
                {
                    var previousValue = this._messageTexts as LocalizableTextCollection<QuestionnaireMessageText>;
                    if ((previousValue != null))
                    {
                        previousValue.CollectionChanged -= this.FixupMessageTexts;
                    }
                    this._messageTexts = value;
                    var newValue = value as LocalizableTextCollection<QuestionnaireMessageText>;
                    if ((newValue != null))
                    {
                        newValue.CollectionChanged += this.FixupMessageTexts;
                    }
                }
            }
        }

        /// <summary>
        /// Same two-sided update as SurveyOption, carried out by FixupTheme.
        /// </summary>
        public virtual Theme Theme
        {
            get
            {
                return this._theme;
            }
            set
            {
                if ((this._theme != value))
                {
                    Theme previousValue = this._theme;
                    this._theme = value;
                    this.FixupTheme(previousValue);
                }
            }
        }
        ITheme IQuestionnaireVersion.Theme
        {
            get { return this.Theme; }
            set { this.Theme = (Theme)value; }
        }

        /// <summary>
        /// Assigning a parent adds this version to the parent's Versions and copies the parent's Id
        /// into Id; assigning null only removes it from the old parent.
        /// </summary>
        public virtual Questionnaire Questionnaire
        {
            get
            {
                return this._questionnaire;
            }
            set
            {
                // If the parent's side assigns this property back to the same object, this check
                // turns that into a no-op and stops the round trip.
                if ((this._questionnaire != value))
                {
                    var previousValue = this._questionnaire;
                    this._questionnaire = value;
                    this.FixupQuestionnaire(previousValue);
                }
            }
        }
        IQuestionnaire IQuestionnaireVersion.Questionnaire
        {
            get { return this.Questionnaire; }
            set { this.Questionnaire = (Questionnaire)value; }
        }

        IEnumerable<Evsano.API.Entities.ISkipLogic> IQuestionnaireVersion.SkipLogics
        {
            get { return this.SkipLogics; }
            set { this.SkipLogics = (ICollection<SkipLogic>)value; }
        }
        /// <summary>
        /// Lazy FixupCollection whose handler sets each skip logic's QuestionnaireVersion, not a
        /// Questionnaire property as most other children use.
        /// </summary>
        public virtual ICollection<SkipLogic> SkipLogics
        {
            get
            {
                if ((this._skipLogics == null))
                {
                    var newCollection = new FixupCollection<SkipLogic>();
                    newCollection.CollectionChanged += this.FixupSkipLogics;
                    this._skipLogics = newCollection;
                }
                return this._skipLogics;
            }
            set
            {
                if ((this._skipLogics != value))
                {
                    var previousValue = this._skipLogics as FixupCollection<SkipLogic>;
                    if ((previousValue != null))
                    {
                        previousValue.CollectionChanged -= this.FixupSkipLogics;
                    }
                    this._skipLogics = value;
                    var newValue = value as FixupCollection<SkipLogic>;
                    if ((newValue != null))
                    {
                        newValue.CollectionChanged += this.FixupSkipLogics;
                    }
                }
            }
        }

        /// <summary>
        /// The getter casts the typed collection to the interface element type; the setter still
        /// needs the concrete element type.
        /// </summary>
        IEnumerable<Evsano.API.Entities.IQuestionnaireQuestionTypeStyle> IQuestionnaireVersion.QuestionnaireQuestionTypeStyles
        {
            get { return (IEnumerable<IQuestionnaireQuestionTypeStyle>)this.QuestionnaireQuestionTypeStyles; }
            set { this.QuestionnaireQuestionTypeStyles = (ICollection<QuestionnaireQuestionTypeStyle>)value; }
        }
        /// <summary>
        /// Its handler stamps Id and Version onto each added style instead of setting an object
        /// reference.
        /// </summary>
        public virtual ICollection<QuestionnaireQuestionTypeStyle> QuestionnaireQuestionTypeStyles
        {
            get
            {
                if ((this._questionnaireQuestionTypeStyles == null))
                {
                    var newCollection = new FixupCollection<QuestionnaireQuestionTypeStyle>();
                    newCollection.CollectionChanged += this.FixupQuestionnaireQuestionTypeStyles;
                    this._questionnaireQuestionTypeStyles = newCollection;
                }
                return this._questionnaireQuestionTypeStyles;
            }
            set
            {
                if ((this._questionnaireQuestionTypeStyles != value))
                {
                    var previousValue = this._questionnaireQuestionTypeStyles as FixupCollection<QuestionnaireQuestionTypeStyle>;
                    if ((previousValue != null))
                    {
                        previousValue.CollectionChanged -= this.FixupQuestionnaireQuestionTypeStyles;
                    }
                    this._questionnaireQuestionTypeStyles = value;
                    var newValue = value as FixupCollection<QuestionnaireQuestionTypeStyle>;
                    if ((newValue != null))
                    {
                        newValue.CollectionChanged += this.FixupQuestionnaireQuestionTypeStyles;
                    }
                }
            }
        }

        IEnumerable<Evsano.API.Entities.IChoiceList> IQuestionnaireVersion.ChoiceLists
        {
            get { return this.ChoiceLists; }
            set { this.ChoiceLists = (ICollection<ChoiceList>)value; }
        }
        /// <summary>
        /// Lazy FixupCollection whose handler maintains each choice list's QuestionnaireVersion.
        /// </summary>
        public virtual ICollection<ChoiceList> ChoiceLists
        {
            get
            {
                if ((this._choiceLists == null))
                {
                    var newCollection = new FixupCollection<ChoiceList>();
                    newCollection.CollectionChanged += this.FixupChoiceLists;
                    this._choiceLists = newCollection;
                }
                return this._choiceLists;
            }
            set
            {
                if ((this._choiceLists != value))
                {
                    var previousValue = this._choiceLists as FixupCollection<ChoiceList>;
                    if ((previousValue != null))
                    {
                        previousValue.CollectionChanged -= this.FixupChoiceLists;
                    }
                    this._choiceLists = value;
                    var newValue = value as FixupCollection<ChoiceList>;
                    if ((newValue != null))
                    {
                        newValue.CollectionChanged += this.FixupChoiceLists;
                    }
                }
            }
        }

        /// <summary>
        /// Receives the value that was replaced so it can undo that object's link before linking
        /// the new one.
        /// </summary>
        private void FixupSurveyOption(SurveyOptions previousValue)
        {
            if ((previousValue != null))
            {
                // The old SurveyOptions is cleared only if it still points here, so a value that
                // was already moved to another version keeps its new owner.
                if ((previousValue.Questionnaire == this))
                {
                    previousValue.Questionnaire = null;
                }
            }
            if ((this.SurveyOption != null))
            {
                // Makes the new SurveyOptions point back at this version; a null new value leaves
                // nothing to link.
                this.SurveyOption.Questionnaire = this;
            }
        }

        /// <summary>
        /// Same rule as FixupSurveyOption: clear the old theme only if it points here, then link
        /// the new one.
        /// </summary>
        private void FixupTheme(Theme previousValue)
        {
            if ((previousValue != null))
            {
                if ((previousValue.Questionnaire == this))
                {
                    previousValue.Questionnaire = null;
                }
            }
            if ((this.Theme != null))
            {
                this.Theme.Questionnaire = this;
            }
        }

        /// <summary>
        /// Keeps three things consistent: the old parent's Versions, the new parent's Versions and
        /// this version's Id.
        /// </summary>
        private void FixupQuestionnaire(Questionnaire previousValue)
        {
            if ((previousValue != null))
            {
                // Contains guards Remove so an already detached version is left as is.
                if (previousValue.Versions.Contains(this))
                {
                    previousValue.Versions.Remove(this);
                }
            }
            if ((this.Questionnaire != null))
            {
                // Contains guards Add so the parent's Versions never holds this version twice when
                // the link is made from both sides.
                if (!this.Questionnaire.Versions.Contains(this))
                {
                    this.Questionnaire.Versions.Add(this);
                }
                // Example: parent with Id 12 assigned to a version whose Id is 0; Id becomes 12,
                // and the Id setter keeps the parent because the values now match.
                if ((this.Id != this.Questionnaire.Id))
                {
                    this.Id = this.Questionnaire.Id;
                }
            }
        }

        /// <summary>
        /// Handler for the Blocks collection: added blocks point their Questionnaire at this
        /// version, removed blocks let go of it.
        /// </summary>
        private void FixupBlocks(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems != null))
            {
                foreach (Block item in e.NewItems)
                {
                    ((Block)(item)).Questionnaire = this;
                }
            }
            // A removed block is cleared only if it still points here, so a block moved to another
            // version's collection keeps that link.
            if ((e.OldItems != null))
            {
                foreach (Block item in e.OldItems)
                {
                    if ((item.Questionnaire == this))
                    {
                        item.Questionnaire = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add/remove rule as FixupBlocks, applied to QuestionnaireLanguage.Questionnaire.
        /// </summary>
        private void FixupLanguages(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems != null))
            {
                foreach (QuestionnaireLanguage item in e.NewItems)
                {
                    item.Questionnaire = this;
                }
            }
            if ((e.OldItems != null))
            {
                foreach (QuestionnaireLanguage item in e.OldItems)
                {
                    if ((item.Questionnaire == this))
                    {
                        item.Questionnaire = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add/remove rule applied to each termination text's Questionnaire.
        /// </summary>
        private void FixupTerminationTexts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems != null))
            {
                foreach (QuestionnaireTerminationText item in e.NewItems)
                {
                    item.Questionnaire = this;
                }
            }
            if ((e.OldItems != null))
            {
                foreach (QuestionnaireTerminationText item in e.OldItems)
                {
                    if ((item.Questionnaire == this))
                    {
                        item.Questionnaire = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add/remove rule applied to each message text's Questionnaire.
        /// </summary>
        private void FixupMessageTexts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems != null))
            {
                foreach (QuestionnaireMessageText item in e.NewItems)
                {
                    item.Questionnaire = this;
                }
            }
            if ((e.OldItems != null))
            {
                foreach (QuestionnaireMessageText item in e.OldItems)
                {
                    if ((item.Questionnaire == this))
                    {
                        item.Questionnaire = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add/remove rule, but on SkipLogic.QuestionnaireVersion.
        /// </summary>
        private void FixupSkipLogics(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems != null))
            {
                foreach (SkipLogic item in e.NewItems)
                {
                    item.QuestionnaireVersion = this;
                }
            }
            if ((e.OldItems != null))
            {
                foreach (SkipLogic item in e.OldItems)
                {
                    if ((item.QuestionnaireVersion == this))
                    {
                        item.QuestionnaireVersion = null;
                    }
                }
            }
        }

        /// <summary>
        /// Added styles get this version's current Id and Version as key values; the removal branch
        /// changes nothing on the removed styles.
        /// </summary>
        private void FixupQuestionnaireQuestionTypeStyles(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems != null))
            {
                foreach (QuestionnaireQuestionTypeStyle item in e.NewItems)
                {
                    // Values are copied at add time, so a later change to Id or Version is not
                    // carried to styles already in the collection.
                    item.QuestionnaireId = Id;
                    item.Version = Version;
                }
            }
            if ((e.OldItems != null))
            {
                foreach (QuestionnaireQuestionTypeStyle item in e.OldItems)
                {
                }
            }
        }

        /// <summary>
        /// Same add/remove rule as FixupSkipLogics, on ChoiceList.QuestionnaireVersion.
        /// </summary>
        private void FixupChoiceLists(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems != null))
            {
                foreach (ChoiceList item in e.NewItems)
                {
                    item.QuestionnaireVersion = this;
                }
            }
            if ((e.OldItems != null))
            {
                foreach (ChoiceList item in e.OldItems)
                {
                    if ((item.QuestionnaireVersion == this))
                    {
                        item.QuestionnaireVersion = null;
                    }
                }
            }
        }

        /// <summary>
        /// Shallow copy with no unit of work: the duplicate comes from the parameterless
        /// constructor.
        /// </summary>
        public virtual IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        /// <summary>
        /// Copies Version and the six audit fields only; Id and every relation are left at the new
        /// object's values.
        /// </summary>
        public virtual IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            // With a unit of work the duplicate is created through its CreateObject; without one a
            // plain instance is built.
            var questionnaireVersion = unitOfWork != null ?
                unitOfWork.CreateObject<QuestionnaireVersion>() : new QuestionnaireVersion();
            questionnaireVersion.Version = this.Version;
            questionnaireVersion.CreationDate = this.CreationDate;
            questionnaireVersion.CreatedBy = this.CreatedBy;
            questionnaireVersion.LastModificationDate = this.LastModificationDate;
            questionnaireVersion.LastModifiedBy = this.LastModifiedBy;
            questionnaireVersion.PublishedDate = this.PublishedDate;
            questionnaireVersion.PublishedBy = this.PublishedBy;
            return questionnaireVersion;
        }

        /// <summary>
        /// Deep copy with no unit of work and the mapping discarded.
        /// </summary>
        public virtual IEntity CreateDeepCopy()
        {
            return this.CreateDeepCopy(null);
        }

        /// <summary>
        /// Same as the three-argument overload, for callers that do not need the original-to-copy
        /// mapping.
        /// </summary>
        public virtual IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return this.CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// The mapping must be complete before ReplaceReferences runs, because wiring only adds
        /// children that already have an entry in it.
        /// </summary>
        public virtual IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            var deepCopy = (QuestionnaireVersion)this.CreateCopy(unitOfWork);
            // Registers this version first so a child that links back to it finds the copy instead
            // of making a second one.
            mapping.Add(this, deepCopy);
            GenerateChildMapping(unitOfWork, mapping);
            // Wires the copy's relations from this source using the finished mapping; output
            // mapping lets the caller find the copy of any child.
            deepCopy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return deepCopy;
        }

        /// <summary>
        /// Walks every child collection and the survey options and theme, adding an
        /// original-to-copy pair for each child not yet seen and recursing into it. The parent
        /// questionnaire is not mapped, so a deep copy stays linked to the same parent.
        /// </summary>
        public virtual void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // ToArray takes a snapshot, so changes to Blocks during the loop cannot break the
            // enumeration.
            foreach (var item in this.Blocks.ToArray())
            {
                // Skips items already mapped as originals or present as copies, which stops
                // repeated copying when children share objects or link in a cycle.
                if (!(mapping.ContainsKey(item) || mapping.Values.Contains(item)))
                {
                    // The pair is added before recursing so the child's own children can see that
                    // it is already handled.
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var item in this.Languages.ToArray())
            {
                if (!(mapping.ContainsKey(item) || mapping.Values.Contains(item)))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var item in this.TerminationTexts.ToArray())
            {
                if (!(mapping.ContainsKey(item) || mapping.Values.Contains(item)))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var item in this.MessageTexts.ToArray())
            {
                if (!(mapping.ContainsKey(item) || mapping.Values.Contains(item)))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var item in this.SkipLogics.ToArray())
            {
                if (!(mapping.ContainsKey(item) || mapping.Values.Contains(item)))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var item in this.QuestionnaireQuestionTypeStyles.ToArray())
            {
                if (!(mapping.ContainsKey(item) || mapping.Values.Contains(item)))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var item in this.ChoiceLists.ToArray())
            {
                if (!(mapping.ContainsKey(item) || mapping.Values.Contains(item)))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            // Single references are mapped only when set; a null survey option or theme adds
            // nothing.
            if ((SurveyOption != null) && !(mapping.ContainsKey(SurveyOption) || mapping.Values.Contains(SurveyOption)))
            {
                mapping.Add(SurveyOption, SurveyOption.CreateCopy(unitOfWork));
                SurveyOption.GenerateChildMapping(unitOfWork, mapping);
            }
            if ((Theme != null) && !(mapping.ContainsKey(Theme) || mapping.Values.Contains(Theme)))
            {
                mapping.Add(Theme, Theme.CreateCopy(unitOfWork));
                Theme.GenerateChildMapping(unitOfWork, mapping);
            }
            // Hook for subclasses, run after the built-in children are mapped so an override can
            // see and extend the full mapping.
            CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// Entry point that starts a fresh visited set for the recursive wiring.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Called on the copy with the original as source; the source must be a
        /// QuestionnaireVersion or the casts below throw InvalidCastException.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Marks this copy as visited first, so a child that recurses back here does not wire
            // it again.
            replacedEntities.Add(this);
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            // Order matters: mapped links are set first, then any single link whose source value
            // was null or unmapped is copied straight from the source.
            this.ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// For each source relation with an entry in the mapping, the copy gets the mapped object
        /// and that object is wired in turn unless already visited.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;
            // Example: source Theme T mapped to T2; the copy's Theme becomes T2, FixupTheme points
            // T2 back at the copy, and T2 is then wired against T.
            if ((((QuestionnaireVersion)(source)).SurveyOption != null) && mapping.TryGetValue(((QuestionnaireVersion)(source)).SurveyOption, out mappedEntity))
            {
                this.SurveyOption = (SurveyOptions)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((SurveyOptions)(mappedEntity)).ReplaceReferences(((QuestionnaireVersion)(source)).SurveyOption, mapping, replacedEntities);
                }
            }
            if ((((QuestionnaireVersion)(source)).Theme != null) && mapping.TryGetValue(((QuestionnaireVersion)(source)).Theme, out mappedEntity))
            {
                this.Theme = (Theme)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((Theme)(mappedEntity)).ReplaceReferences(((QuestionnaireVersion)(source)).Theme, mapping, replacedEntities);
                }
            }
            // The parent questionnaire is mapped only if a caller or CustomizeChildMapping added
            // it; otherwise ResetUnmappedReferences shares the source's parent.
            if ((((QuestionnaireVersion)(source)).Questionnaire != null) && mapping.TryGetValue(((QuestionnaireVersion)(source)).Questionnaire, out mappedEntity))
            {
                this.Questionnaire = (Questionnaire)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((Questionnaire)(mappedEntity)).ReplaceReferences(((QuestionnaireVersion)(source)).Questionnaire, mapping, replacedEntities);
                }
            }
            // Iterates the source's snapshot and adds the mapped copy to this collection; the add
            // fires FixupBlocks, which sets the copy's back-reference.
            foreach (var item in ((QuestionnaireVersion)(source)).Blocks.ToArray())
            {
                if ((item != null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    // Blocks with no mapping entry are not added, so the copy's collections hold
                    // only copies, never originals.
                    this.Blocks.Add((Block)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((Block)(mappedEntity)).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((QuestionnaireVersion)(source)).Languages.ToArray())
            {
                if ((item != null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    this.Languages.Add((QuestionnaireLanguage)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((QuestionnaireLanguage)(mappedEntity)).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((QuestionnaireVersion)(source)).TerminationTexts.ToArray())
            {
                if ((item != null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    this.TerminationTexts.Add((QuestionnaireTerminationText)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((QuestionnaireTerminationText)(mappedEntity)).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((QuestionnaireVersion)(source)).MessageTexts.ToArray())
            {
                if ((item != null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    this.MessageTexts.Add((QuestionnaireMessageText)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((QuestionnaireMessageText)(mappedEntity)).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((QuestionnaireVersion)(source)).SkipLogics.ToArray())
            {
                if ((item != null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    this.SkipLogics.Add((SkipLogic)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((SkipLogic)(mappedEntity)).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((QuestionnaireVersion)(source)).QuestionnaireQuestionTypeStyles.ToArray())
            {
                if ((item != null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    this.QuestionnaireQuestionTypeStyles.Add((QuestionnaireQuestionTypeStyle)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((QuestionnaireQuestionTypeStyle)(mappedEntity)).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
            foreach (var item in ((QuestionnaireVersion)(source)).ChoiceLists.ToArray())
            {
                if ((item != null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    this.ChoiceLists.Add((ChoiceList)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((ChoiceList)(mappedEntity)).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// Only the three single references are handled; collections keep just the copies added in
        /// ReplaceMappedReferences.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // Example: the source's parent questionnaire 7 is not in the mapping, so the copy gets
            // questionnaire 7, joins its Versions and takes Id 7.
            if (((((QuestionnaireVersion)(source)).SurveyOption == null) || !mapping.ContainsKey(((QuestionnaireVersion)(source)).SurveyOption)))
            {
                this.SurveyOption = ((QuestionnaireVersion)(source)).SurveyOption;
            }
            if (((((QuestionnaireVersion)(source)).Theme == null) || !mapping.ContainsKey(((QuestionnaireVersion)(source)).Theme)))
            {
                this.Theme = ((QuestionnaireVersion)(source)).Theme;
            }
            if (((((QuestionnaireVersion)(source)).Questionnaire == null) || !mapping.ContainsKey(((QuestionnaireVersion)(source)).Questionnaire)))
            {
                this.Questionnaire = ((QuestionnaireVersion)(source)).Questionnaire;
            }
        }

        /// <summary>
        /// Hash equals the Id, so changing Id also changes where this entity falls in any
        /// hash-based set or dictionary that holds it.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// Returns the existing language entry for this code, or adds a new one; repeated calls
        /// with any letter case yield one entry.
        /// </summary>
        public IQuestionnaireLanguage AddLanguage(string language)
        {
            // Case-insensitive match: with an existing "en", a call with "EN" returns that entry
            // and adds nothing.
            var questionnaireLanguage = Languages.FirstOrDefault(l => l.Language.Equals(language, StringComparison.InvariantCultureIgnoreCase));
            if (questionnaireLanguage is null)
            {
                // New entries store the code in lower case; adding to Languages runs
                // FixupLanguages, which sets the entry's Questionnaire to this version. A null
                // language that matches nothing throws here.
                questionnaireLanguage = new QuestionnaireLanguage() { Language = language.ToLower() };
                Languages.Add(questionnaireLanguage);
            }
            return questionnaireLanguage;
        }

        /// <summary>
        /// The cast needs a Block; the add runs FixupBlocks, which links the block back to this
        /// version, and the same instance is returned.
        /// </summary>
        public IBlock AddBlock(IBlock _block)
        {
            Blocks.Add((Block)_block);
            return _block;
        }

        /// <summary>
        /// Removal runs FixupBlocks, which clears the block's Questionnaire only if it still points
        /// at this version.
        /// </summary>
        public void DeleteBlock(IBlock _block)
        {
            this.Blocks.Remove((Block)_block);
        }

        /// <summary>
        /// Removal runs FixupChoiceLists, which clears the list's QuestionnaireVersion if it still
        /// points here.
        /// </summary>
        public void DeleteChoiceList(IChoiceList _choiceList)
        {
            this.ChoiceLists.Remove((ChoiceList)_choiceList);
        }

        /// <summary>
        /// Sets the text for one error message in one language and returns the matching
        /// message-text entry.
        /// </summary>
        public ILocalizableText SetErrorMessageText(int _errorMessageId, string _language, string _text)
        {
            // The predicate selects the entry for this error id within MessageTexts' SetText.
            var messageText = MessageTexts.SetText(_language, _text, x => x.ErrorMessageId == _errorMessageId);
            // Stamping the id and this version onto the returned entry makes it match the
            // predicate on later calls even when SetText created it.
            messageText.ErrorMessageId = _errorMessageId;
            messageText.Questionnaire = this;
            return messageText;
        }

        /// <summary>
        /// Empty by default; overrides can add or swap entries in the mapping before
        /// ReplaceReferences uses it.
        /// </summary>
        protected virtual void CustomizeChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }
}
