/*
 * Defines three data-contract entities that keep foreign keys, navigation references and
 * back-reference collections consistent, and that can be copied shallowly or deeply.
 * QuestionSettingDefinition owns a lazily created FixupCollection whose change events set each
 * item's back-reference. QuestionSettingSkipLogic and QuestionShortText pair a QuestionId with a
 * Question reference: setting one updates or clears the other, and QuestionShortText also keeps
 * itself in the question's ShortTexts. A deep copy runs in order: CreateCopy copies scalar values,
 * GenerateChildMapping maps each original to its copy, and ReplaceReferences points the copy's
 * navigations at mapped copies or else back at the originals' own objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Specialized;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Model;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// Setting metadata with a collection of QuestionTypeSettingDefinition children; the copy
    /// methods carry only the four scalar settings, not Id or the children.
    /// </summary>
    [DataContract]
    public class QuestionSettingDefinition : IQuestionSettingDefinition
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        /// <summary>
        /// Stored as a raw byte; the Type property converts it to and from QuestionTypeSettingType
        /// by a plain cast in each direction.
        /// </summary>
        [DataMember]
        internal virtual byte SettingType { get; set; }

        [DataMember]
        public virtual bool Translatable { get; set; }

        [DataMember]
        public virtual bool Exclusive { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Serialized backing field for the navigation; code reads it through
        /// QuestionTypeSettingDefinitions, which creates it on first use.
        /// </summary>
        [DataMember]
        private ICollection<QuestionTypeSettingDefinition> _questionTypeSettingDefinitions;

        /// <summary>
        /// The interface setter casts the incoming sequence to
        /// ICollection&lt;QuestionTypeSettingDefinition&gt;, so any other enumerable type throws
        /// InvalidCastException; null passes the cast and is stored.
        /// </summary>
        System.Collections.Generic.IEnumerable<IQuestionTypeSettingDefinition> IQuestionSettingDefinition.QuestionTypeSettingDefinitions
        {
            get { return QuestionTypeSettingDefinitions; }
            set { QuestionTypeSettingDefinitions = (System.Collections.Generic.ICollection<QuestionTypeSettingDefinition>)value; }
        }
        public virtual ICollection<QuestionTypeSettingDefinition> QuestionTypeSettingDefinitions
        {
            get
            {
                // Lazy creation means the getter never returns null, and the new collection is
                // wired to the fixup handler before anyone can add to it.
                if (_questionTypeSettingDefinitions == null)
                {
                    var newCollection = new FixupCollection<QuestionTypeSettingDefinition>();
                    newCollection.CollectionChanged += FixupQuestionTypeSettingDefinitions;
                    _questionTypeSettingDefinitions = newCollection;
                }
                return _questionTypeSettingDefinitions;
            }
            set
            {
                // Reassigning the same instance is a no-op. Otherwise the old FixupCollection is
                // unhooked so later edits to it no longer touch this entity, and only a
                // FixupCollection gets the handler, so a plain collection assigned here gets no
                // back-reference fixup.
                if (!ReferenceEquals(_questionTypeSettingDefinitions, value))
                {
                    var previousValue = _questionTypeSettingDefinitions as FixupCollection<QuestionTypeSettingDefinition>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestionTypeSettingDefinitions;
                    }
                    // Assigning null stores null, but the next read of the getter replaces it with
                    // a fresh empty FixupCollection.
                    _questionTypeSettingDefinitions = value;
                    var newValue = value as FixupCollection<QuestionTypeSettingDefinition>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestionTypeSettingDefinitions;
                    }
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps each child's QuestionSettingDefinition in step with membership: added items point
        /// at this, removed items are cleared only if they still point at this, so a child already
        /// moved to another definition keeps its new owner.
        /// </summary>
        private void FixupQuestionTypeSettingDefinitions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionTypeSettingDefinition item in e.NewItems)
                {
                    item.QuestionSettingDefinition = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionTypeSettingDefinition item in e.OldItems)
                {
                    if (ReferenceEquals(item.QuestionSettingDefinition, this))
                    {
                        item.QuestionSettingDefinition = null;
                    }
                }
            }
        }

        #endregion

        public virtual IEntity CreateCopy()
        {
            // A null unit of work makes CreateCopy build the instance with plain new instead of
            // through the unit of work.
            return CreateCopy(null);
        }

        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Id is not copied, so the copy starts with Id 0 until it is assigned.
            var entity = unitOfWork != null ? unitOfWork.CreateObject<QuestionSettingDefinition>() : new QuestionSettingDefinition();
            entity.Name = Name;
            entity.SettingType = SettingType;
            entity.Translatable = Translatable;
            entity.Exclusive = Exclusive;
            return entity;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            // The root copy is recorded as this→copy before child mapping so later steps can find
            // it.
            var copy = (QuestionSettingDefinition)CreateCopy(unitOfWork);
            mapping.Add(this, copy);

            // Here GenerateChildMapping only calls the hook, which is empty by default, so the
            // mapping holds just this→copy unless a subclass adds entries.
            GenerateChildMapping(unitOfWork, mapping);

            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Marking this entity first lets recursive ReplaceReferences calls on cyclic graphs stop
        /// when they come back to it; both helpers are empty in this class.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
        }

        /// <summary>
        /// Hash code is the Id, so every new entity with Id 0 shares one bucket; Equals is not
        /// overridden in this class, so hash-based lookups still match by reference.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        public int Version
        {
            // Always 0.
            get { return 0; }
        }

        public QuestionTypeSettingType Type
        {
            get
            {
            	return (QuestionTypeSettingType) SettingType;
            }
            set
            {
                SettingType = (byte) value;
            }
        }

        /// <summary>
        /// Override point for subclasses to add extra original→copy pairs during deep copy.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }

    /// <summary>
    /// Skip logic owned by a question; adds a QuestionId foreign key and a Question navigation on
    /// top of SkipLogic.
    /// </summary>
    [DataContract]
    public class QuestionSettingSkipLogic : SkipLogic, IQuestionSettingSkipLogic
    {
        #region Primitive Properties

        public virtual int QuestionId
        {
            get
            {
                return this._questionId;
            }
            set
            {
                // Changing the key to a value that disagrees with the loaded Question drops that
                // reference. Example: Question.Id is 5 and QuestionId is set to 7, so Question
                // becomes null and _questionId becomes 7.
                if (this._questionId != value)
                {
                    if (Question != null && Question.Id != value)
                    {
                        Question = null;
                    }
                    this._questionId = value;
                }
            }
        }
        [DataMember]
        private int _questionId;

        #endregion

        #region Navigation Properties

        public virtual Question Question
        {
            get
            {
                return this._question;
            }
            set
            {
                // Fixup runs only when the reference actually changes, which also stops the
                // fixup's own QuestionId assignment from looping back.
                if (!ReferenceEquals(_question, value))
                {
                    var previousValue = _question;
                    _question = value;
                    FixupQuestion(previousValue);
                }
            }
        }
        private Question _question;
        IQuestion IQuestionSettingSkipLogic.Question
        {
            get
            {
                return Question;
            }
            set
            {
                Question = (Question)value;
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Copies the new question's Id and Version into this entity; assigning QuestionId equal to
        /// Question.Id passes the setter's check, so Question is kept. A null Question leaves
        /// QuestionId and Version unchanged, and no collection on the question is updated here.
        /// </summary>
        private void FixupQuestion(Question previousValue)
        {
            if (Question != null)
            {
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
                if (Version != Question.Version)
                {
                    Version = Question.Version;
                }
            }
        }

        #endregion

        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies scalar values and keys only; Question, QuestionnaireVersion and the
            // conditions are filled in later by ReplaceReferences.
            var entity = unitOfWork != null ? unitOfWork.CreateObject<QuestionSettingSkipLogic>() : new QuestionSettingSkipLogic();
            entity.Version = Version;
            entity.Syntax = Syntax;
            entity.ConditionType = ConditionType;
            entity.SyntaxType = SyntaxType;
            entity.QuestionnaireId = QuestionnaireId;
            // On the fresh copy Question is still null, so this assignment just stores the key.
            entity.QuestionId = QuestionId;
            return entity;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            var copy = (QuestionSettingSkipLogic)CreateCopy(unitOfWork);
            mapping.Add(this, copy);

            GenerateChildMapping(unitOfWork, mapping);

            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Iterates over a snapshot so the condition collection can change during copying. An
            // entry already present as a key, or already produced as a copy, is skipped so nothing
            // is copied twice. Each new condition copy is added before recursing into its own
            // children.
            foreach (SkipLogicCondition skipLogicCondition in SkipLogicConditions.ToArray())
            {
                if (!mapping.ContainsKey(skipLogicCondition) && !mapping.Values.Contains(skipLogicCondition))
                {
                    mapping.Add(skipLogicCondition, skipLogicCondition.CreateCopy(unitOfWork));
                    skipLogicCondition.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity other;
            // If the source's QuestionnaireVersion was copied, the copy points at that copy, which
            // is rewired next unless replacedEntities shows it was already processed.
            if (((QuestionSettingSkipLogic)source).QuestionnaireVersion != null && mapping.TryGetValue(((QuestionSettingSkipLogic)source).QuestionnaireVersion, out other))
            {
                QuestionnaireVersion = (QuestionnaireVersion)other;
                if (!replacedEntities.Contains(other))
                {
                    ((QuestionnaireVersion)other).ReplaceReferences(((QuestionSettingSkipLogic)source).QuestionnaireVersion, mapping, replacedEntities);
                }
            }
            // Same rule for Question. Assigning Question runs FixupQuestion, which also rewrites
            // QuestionId and Version from the mapped copy.
            if (((QuestionSettingSkipLogic)source).Question != null && mapping.TryGetValue(((QuestionSettingSkipLogic)source).Question, out other))
            {
                Question = (Question)other;
                if (!replacedEntities.Contains(other))
                {
                    ((Question)other).ReplaceReferences(((QuestionSettingSkipLogic)source).Question, mapping, replacedEntities);
                }
            }

            // Only conditions present in the mapping are added to the copy's collection; unmapped
            // source conditions leave no entry in it.
            foreach (SkipLogicCondition child in ((QuestionSettingSkipLogic)source).SkipLogicConditions.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out other))
                {
                    SkipLogicConditions.Add((SkipLogicCondition)other);
                    if (!replacedEntities.Contains(other))
                    {
                        ((SkipLogicCondition)other).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after ReplaceMappedReferences and touches only references that are null or
        /// unmapped, so mapped assignments are never undone. Example: deep-copying a skip logic
        /// alone leaves its Question unmapped, so the copy shares the original Question and takes
        /// that question's Id and Version.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((QuestionSettingSkipLogic)source).QuestionnaireVersion == null ||
                !mapping.ContainsKey(((QuestionSettingSkipLogic)source).QuestionnaireVersion))
            {
                QuestionnaireVersion = ((QuestionSettingSkipLogic)source).QuestionnaireVersion;
            }
            if (((QuestionSettingSkipLogic)source).Question == null ||
                !mapping.ContainsKey(((QuestionSettingSkipLogic)source).Question))
            {
                Question = ((QuestionSettingSkipLogic)source).Question;
            }
        }

        /// <summary>
        /// Hash code is the Id, so all unsaved instances with Id 0 hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }
    }

    /// <summary>
    /// Localized short text of a question; keeps the question's ShortTexts collection in step with
    /// its Question reference.
    /// </summary>
    [DataContract]
    public class QuestionShortText : LocalizableText, IQuestionShortText
    {
        #region Primitive Properties

        public virtual int QuestionId
        {
            get
            {
                return this._questionId;
            }
            set
            {
                // Same rule as the skip-logic key: a key that disagrees with the loaded Question
                // clears that reference before storing the value.
                if (this._questionId != value)
                {
                    if (Question != null && Question.Id != value)
                    {
                        Question = null;
                    }
                    this._questionId = value;
                }
            }
        }
        [DataMember]
        private int _questionId;

        #endregion

        #region Navigation Properties

        public virtual Question Question
        {
            get
            {
                return this._question;
            }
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
        private Question _question;
        IQuestion IQuestionShortText.Question
        {
            get
            {
                return Question;
            }
            set
            {
                Question = (Question)value;
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Moves this text between collections: it is removed from the previous question's
        /// ShortTexts and added to the new one's, and the Contains checks keep it from being listed
        /// twice. Id and Version are then copied from the new question; setting Question to null
        /// only removes it from the old collection.
        /// </summary>
        private void FixupQuestion(Question previousValue)
        {
            if (previousValue != null && previousValue.ShortTexts.Contains(this))
            {
                previousValue.ShortTexts.Remove(this);
            }

            if (Question != null)
            {
                if (!Question.ShortTexts.Contains(this))
                {
                    Question.ShortTexts.Add(this);
                }
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
                if (Version != Question.Version)
                {
                    Version = Question.Version;
                }
            }
        }

        #endregion

        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies Version, Language, Text and the key; Question is rewired afterwards by
            // ReplaceReferences.
            var entity = unitOfWork != null ? unitOfWork.CreateObject<QuestionShortText>() : new QuestionShortText();
            entity.Version = Version;
            entity.Language = Language;
            entity.Text = Text;
            entity.QuestionId = QuestionId;
            return entity;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            var copy = (QuestionShortText)CreateCopy(unitOfWork);
            mapping.Add(this, copy);

            GenerateChildMapping(unitOfWork, mapping);

            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// No child entities to map; only the customization hook runs.
        /// </summary>
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity other;
            // If the source's Question was copied, the copy points at that copy, whose own
            // references are rewired unless already processed.
            if (((QuestionShortText)source).Question != null && mapping.TryGetValue(((QuestionShortText)source).Question, out other))
            {
                Question = (Question)other;
                if (!replacedEntities.Contains(other))
                {
                    ((Question)other).ReplaceReferences(((QuestionShortText)source).Question, mapping, replacedEntities);
                }
            }
        }

        /// <summary>
        /// An unmapped or null source Question is shared as is. Through FixupQuestion, deep-copying
        /// a short text alone therefore adds the copy to the original question's ShortTexts.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((QuestionShortText)source).Question == null ||
                !mapping.ContainsKey(((QuestionShortText)source).Question))
            {
                Question = ((QuestionShortText)source).Question;
            }
        }

        /// <summary>
        /// Hash code is the Id, so new texts with Id 0 share a hash until saved.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }
    }
}
