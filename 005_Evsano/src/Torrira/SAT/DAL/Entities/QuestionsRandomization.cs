/*
 * Describes a randomization rule for questions of a block: a pattern type, start and end
 * questions, a position, an optional group count and an optional link to another rule it is
 * synchronized with. Each reference is paired with an id key, and setters on either side keep the
 * pair consistent. Assigning a reference whose Version differs copies that version here, after
 * which the Version setter drops each reference that no longer matches. Only Block is kept in step
 * with a collection on the other side. The _settingFK flag marks key and version updates so that
 * dropping SynchronizeWith during them keeps its key.
 */
namespace Torrira.SAT.DAL.Entities
{
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SAT;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class QuestionsRandomization : IQuestionsRandomization
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is not copied by CreateCopy and serves as the hash code.
        /// </summary>
        [DataMember]
        virtual public int Id
        {
            get;
            set;
        }
    
        [DataMember]
        private int _version;
        virtual public int Version
        {
            get { return _version; }
            set
            {
                try
                {
                    // The flag stays raised for the whole update and is cleared in finally even if
                    // a fixup throws, letting FixupSynchronizeWith tell a key change from a caller
                    // clearing the reference.
                    _settingFK = true;
                    if (_version != value)
                    {
                        // Each reference of another version is dropped while its key stays.
                        // Example: with Block at version 2 and StartQuestion at version 3, setting
                        // Version to 3 clears Block, removing this rule from its
                        // QuestionsRandomizations, and keeps StartQuestion.
                        if (StartQuestion != null && StartQuestion.Version != value)
                            StartQuestion = null;
                        if (EndQuestion != null && EndQuestion.Version != value)
                            EndQuestion = null;
                        if (Block != null && Block.Version != value)
                            Block = null;
                        if (SynchronizeWith != null && SynchronizeWith.Version != value)
                        {
                            // The field is cleared directly and the fixup is called with skipKeys,
                            // so SynchronizeWithId is kept rather than reset to null.
                            var __prevElement = _synchronizeWith;
                            _synchronizeWith = null;
                            FixupSynchronizeWith(__prevElement, true);
                        }
                        _version = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        /// <summary>
        /// Raw storage of the pattern; RandomizationPattern reads and writes it as the enum.
        /// </summary>
        [DataMember]
        virtual public byte RandomizationPatternType
        {
            get;
            set;
        }
    
        [DataMember]
        private int _startQuestionId;
        virtual public int StartQuestionId
        {
            get { return _startQuestionId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_startQuestionId != value)
                    {
                        // A start question with another Id is dropped; FixupStartQuestion does
                        // nothing for null, so only the reference changes.
                        if (StartQuestion != null && StartQuestion.Id != value)
                        {
                            StartQuestion = null;
                        }
                        _startQuestionId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        private int _endQuestionId;
        virtual public int EndQuestionId
        {
            get { return _endQuestionId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_endQuestionId != value)
                    {
                        // Same rule as StartQuestionId: a mismatched end question is dropped
                        // before the key is stored.
                        if (EndQuestion != null && EndQuestion.Id != value)
                        {
                            EndQuestion = null;
                        }
                        _endQuestionId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        private int _blockId;
        virtual public int BlockId
        {
            get { return _blockId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_blockId != value)
                    {
                        // Dropping a mismatched Block also removes this rule from that block's
                        // QuestionsRandomizations through FixupBlock.
                        if (Block != null && Block.Id != value)
                        {
                            Block = null;
                        }
                        _blockId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        private int _position;
        virtual public int Position
        {
            get { return _position; }
            set
            {
                {
                    // Position has no paired reference and no fixup, so it is stored as given.
                    _position = value;
                }
            }
        }
    
        [DataMember]
        private int? _synchronizeWithId;
        virtual public int? SynchronizeWithId
        {
            get { return _synchronizeWithId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_synchronizeWithId != value)
                    {
                        // The comparison is nullable: setting the key to null while a
                        // SynchronizeWith is present counts as a mismatch, so the reference is
                        // dropped and the key becomes null.
                        if (SynchronizeWith != null && SynchronizeWith.Id != value)
                        {
                            var __prevElement = _synchronizeWith;
                            _synchronizeWith = null;
                            FixupSynchronizeWith(__prevElement, true);
                        }
                        _synchronizeWithId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        virtual public int? GroupCount
        {
            get;
            set;
        }
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Navigation fields carry no DataMember; only the keys above are serialized.
        /// </summary>
        private Question _startQuestion;
        virtual public Question StartQuestion
        {
            get { return _startQuestion; }
            set
            {
                // Reassigning the same instance is a no-op, so fixups run only on a real change.
                if (!ReferenceEquals(_startQuestion, value))
                {
                    var __prevElement = _startQuestion;
                    _startQuestion = value;
                    FixupStartQuestion(__prevElement);
                }
            }
        }
        IQuestion IQuestionsRandomization.StartQuestion
        {
            get { return StartQuestion; }
            // Throws InvalidCastException for an IQuestion that isn't a Question; null is allowed.
            set { StartQuestion = (Question)value; }
        }
    
        private Question _endQuestion;
        virtual public Question EndQuestion
        {
            get { return _endQuestion; }
            set
            {
                if (!ReferenceEquals(_endQuestion, value))
                {
                    var __prevElement = _endQuestion;
                    _endQuestion = value;
                    FixupEndQuestion(__prevElement);
                }
            }
        }
        IQuestion IQuestionsRandomization.EndQuestion
        {
            get { return EndQuestion; }
            set { EndQuestion = (Question)value; }
        }
    
        private Block _block;
        virtual public Block Block
        {
            get { return _block; }
            set
            {
                if (!ReferenceEquals(_block, value))
                {
                    var __prevElement = _block;
                    _block = value;
                    FixupBlock(__prevElement);
                }
            }
        }
        IBlock IQuestionsRandomization.Block
        {
            get { return Block; }
            set { Block = (Block)value; }
        }
    
        /// <summary>
        /// Reference to another rule; its fixup touches no collection on that rule.
        /// </summary>
        private QuestionsRandomization _synchronizeWith;
        virtual public QuestionsRandomization SynchronizeWith
        {
            get { return _synchronizeWith; }
            set
            {
                if (!ReferenceEquals(_synchronizeWith, value))
                {
                    var __prevElement = _synchronizeWith;
                    _synchronizeWith = value;
                    FixupSynchronizeWith(__prevElement);
                }
            }
        }
        IQuestionsRandomization IQuestionsRandomization.SynchronizeWith
        {
            get { return SynchronizeWith; }
            set { SynchronizeWith = (QuestionsRandomization)value; }
        }
    
        #endregion
        #region Association Fixup
    
        /// <summary>
        /// True only while a key or Version setter runs; read solely by FixupSynchronizeWith.
        /// </summary>
        private bool _settingFK = false;
    
        private void FixupStartQuestion(Question previousValue)
        {
            // StartQuestion is one-sided: setting it to null leaves StartQuestionId unchanged.
            if (StartQuestion != null)
            {
                if (StartQuestionId != StartQuestion.Id)
                {
                    // The reference is already set, so the key setter finds matching ids and keeps
                    // it.
                    StartQuestionId = StartQuestion.Id;
                }
                if (Version != StartQuestion.Version)
                {
                    // Adopting the question's version can drop EndQuestion, Block or
                    // SynchronizeWith if their versions differ.
                    Version = StartQuestion.Version;
                }
            }
        }
    
        private void FixupEndQuestion(Question previousValue)
        {
            // EndQuestion follows the same one-sided rule: clearing it keeps EndQuestionId.
            if (EndQuestion != null)
            {
                if (EndQuestionId != EndQuestion.Id)
                {
                    EndQuestionId = EndQuestion.Id;
                }
                if (Version != EndQuestion.Version)
                {
                    Version = EndQuestion.Version;
                }
            }
        }
    
        private void FixupBlock(Block previousValue)
        {
            // Block is the two-sided association: the rule leaves the old block's list and joins
            // the new one.
            if (previousValue != null && previousValue.QuestionsRandomizations.Contains(this))
            {
                previousValue.QuestionsRandomizations.Remove(this);
            }
    
            if (Block != null)
            {
                if (!Block.QuestionsRandomizations.Contains(this))
                {
                    Block.QuestionsRandomizations.Add(this);
                }
                if (BlockId != Block.Id)
                {
                    BlockId = Block.Id;
                }
                if (Version != Block.Version)
                {
                    Version = Block.Version;
                }
            }
        }
    
        /// <summary>
        /// skipKeys is passed only by setters that cleared the field themselves.
        /// </summary>
        private void FixupSynchronizeWith(QuestionsRandomization previousValue, bool skipKeys = false)
        {
            if (SynchronizeWith != null)
            {
                if (SynchronizeWithId != SynchronizeWith.Id)
                {
                    SynchronizeWithId = SynchronizeWith.Id;
                }
                if (Version != SynchronizeWith.Version)
                {
                    Version = SynchronizeWith.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                // Reached only when a caller clears the reference outside key or version updates.
                // For example, SynchronizeWith = null on a rule linked to id 7 leaves
                // SynchronizeWithId null, while setting SynchronizeWithId to 8 drops the reference
                // and keeps 8.
                SynchronizeWithId = default(int?);
            }
        }
    
        #endregion

        virtual public IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        virtual public IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
           QuestionsRandomization  tmp = unitOfWork == null ? new QuestionsRandomization () : unitOfWork.CreateObject<QuestionsRandomization>();
           // Keys and scalars are copied but not Id or references. Version goes first, and on a
           // constructor-made instance no reference is set, so the key setters have nothing to
           // drop.
           tmp.Version = this.Version;           tmp.RandomizationPatternType = this.RandomizationPatternType;           tmp.StartQuestionId = this.StartQuestionId;           tmp.EndQuestionId = this.EndQuestionId;           tmp.BlockId = this.BlockId;           tmp.Position = this.Position;           tmp.SynchronizeWithId = this.SynchronizeWithId;           tmp.GroupCount = this.GroupCount;                   return tmp;
        }

        virtual public IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        virtual public IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> map;
            return CreateDeepCopy(unitOfWork, out map);
        }

        /// <summary>
        /// The returned mapping pairs this rule and every child added by CustomizeChildMapping with
        /// its copy.
        /// </summary>
        virtual public IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (QuestionsRandomization)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// By default the hook adds nothing, so only this rule is mapped and the copy's references
        /// end up shared with the source.
        /// </summary>
        virtual public void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }
        
        virtual public void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        virtual public void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // The visited set keeps each copy from being walked twice when references form a
            // cycle.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;
            // Each of the four references is handled alike: a mapped original is swapped for its
            // copy, which is then walked once with the original as source.
            if (((QuestionsRandomization )source).StartQuestion != null && mapping.TryGetValue(((QuestionsRandomization )source).StartQuestion, out mappedEntity))
            {
                StartQuestion = (Question)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                    ((Question)mappedEntity).ReplaceReferences(((QuestionsRandomization )source).StartQuestion, mapping, replacedEntities); // Recursive replacement of referenced entities
            }
            if (((QuestionsRandomization )source).EndQuestion != null && mapping.TryGetValue(((QuestionsRandomization )source).EndQuestion, out mappedEntity))
            {
                EndQuestion = (Question)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                    ((Question)mappedEntity).ReplaceReferences(((QuestionsRandomization )source).EndQuestion, mapping, replacedEntities); // Recursive replacement of referenced entities
            }
            if (((QuestionsRandomization )source).Block != null && mapping.TryGetValue(((QuestionsRandomization )source).Block, out mappedEntity))
            {
                Block = (Block)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                    ((Block)mappedEntity).ReplaceReferences(((QuestionsRandomization )source).Block, mapping, replacedEntities); // Recursive replacement of referenced entities
            }
            // A rule synchronized with itself is already in the mapping, so its copy points at
            // itself and recursion is skipped because the copy is already visited.
            if (((QuestionsRandomization )source).SynchronizeWith != null && mapping.TryGetValue(((QuestionsRandomization )source).SynchronizeWith, out mappedEntity))
            {
                SynchronizeWith = (QuestionsRandomization)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                    ((QuestionsRandomization)mappedEntity).ReplaceReferences(((QuestionsRandomization )source).SynchronizeWith, mapping, replacedEntities); // Recursive replacement of referenced entities
            }
        }
        
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // Null or unmapped references are shared with the source; for Block this adds the copy
            // to the original block's QuestionsRandomizations.
            if (((QuestionsRandomization )source).StartQuestion == null || !mapping.ContainsKey(((QuestionsRandomization)source).StartQuestion))
                StartQuestion = ((QuestionsRandomization )source).StartQuestion;
            if (((QuestionsRandomization )source).EndQuestion == null || !mapping.ContainsKey(((QuestionsRandomization)source).EndQuestion))
                EndQuestion = ((QuestionsRandomization )source).EndQuestion;
            if (((QuestionsRandomization )source).Block == null || !mapping.ContainsKey(((QuestionsRandomization)source).Block))
                Block = ((QuestionsRandomization )source).Block;
            if (((QuestionsRandomization )source).SynchronizeWith == null || !mapping.ContainsKey(((QuestionsRandomization)source).SynchronizeWith))
                SynchronizeWith = ((QuestionsRandomization )source).SynchronizeWith;
        }

        /// <summary>
        /// Retrieves the Id of the Entity
        /// </summary>
        /// <returns>The Id of the Entity as int</returns>
        public override int GetHashCode()
        {
            // Hashing by Id means changing Id while this rule is a key in a mapping or visited set
            // leaves it in the wrong bucket.
            return Id;
        }

        public RandomizationPattern RandomizationPattern
        {
            // The cast does not check the byte against the enum's defined members, so an unknown
            // stored value comes back as an undefined RandomizationPattern.
            get { return (RandomizationPattern)RandomizationPatternType; }
            set { RandomizationPatternType = (byte)value; }
        }



        /// <summary>
        /// These return the stored question ids even when the references aren't loaded.
        /// </summary>
        public int StartEntityId => StartQuestionId;

        public int EndEntityId => EndQuestionId;

        public IEntitiesRandomization SynchronizeWithEntitiesRandomization
        {
            get 
            { 
                // A null key wins over the reference; with a key but no loaded reference, null is
                // returned as well.
                if (SynchronizeWithId == null)
                    return null;
                return SynchronizeWith;
            }
        }

        /// <summary>
        /// Customizes child entities mapping
        /// </summary>
        /// <param name="unitOfWork">Unit of work for deep copy</param>
        /// <param name="mapping">Dictionary containing all copied entities</param>
        virtual protected void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

        /// <summary>
        /// No seed adjustment is provided; every instance returns null.
        /// </summary>
        public int? SeedAjustment => null;
    }
}
