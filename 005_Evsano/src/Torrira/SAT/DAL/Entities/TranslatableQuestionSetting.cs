/*
 * Holds one language's text for a question setting, linked to a Question, a
 * QuestionSettingDefinition and an optional SkipLogic. The Question link is kept both ways:
 * FixupQuestion moves this object between parents' TranslatableQuestionSettings collections and
 * copies the parent's Id and Version. The definition link only keeps QuestionSettingDefinitionId
 * equal to the definition's Id. SkipLogic is a plain property with no key and no fixup. Deep
 * copying builds an original-to-copy map, adding a copy of SkipLogic through
 * CustomizeChildMapping, and then rewires each of the three references on the copy.
 */
namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    
    [DataContract()]
    public class TranslatableQuestionSetting : LocalizableText, ITranslatableQuestionSetting
    {
    	    	
    	#region Primitive Properties
        
        /// <summary>
        /// These serialized fields hold the two foreign keys; the navigation properties carry no
        /// DataMember, so only these numbers go through the data contract.
        /// </summary>
        [DataMember()]
        private int _questionId;
    
        [DataMember()]
        private int _questionSettingDefinitionId;

    	#endregion

    	#region Navigation Properties
    	
        private Question _question;

        public virtual int QuestionId
        {
            get { return this._questionId; }
            set
            {
                if (this._questionId != value)
                {
                    // Example: Question has Id 4 and QuestionId is set to 5, so Question becomes
                    // null, which removes this object from question 4's collection, and then the
                    // key becomes 5. Setting 4 keeps the Question. The early return on an
                    // unchanged key ends the call that FixupQuestion makes back into this setter.
                    if (this.Question != null && this.Question.Id != value)
                    {
                        this.Question = null;
                    }
                    this._questionId = value;
                }
            }
        }
    
        public virtual Question Question
    	{
            get { return this._question; }
            set
            {
                if (!ReferenceEquals(this._question, value))
                {
                    var previousValue = this._question;
                    this._question = value;
                    this.FixupQuestion(previousValue);
                }
            }
        }

        IQuestion ITranslatableQuestionSetting.Question
        {
            get { return this.Question; }
            set { this.Question = (Question)value; }
        }

        /// <summary>
        /// SkipLogic has no matching Id field, so setting it changes nothing else, and a shallow
        /// copy carries no link to it.
        /// </summary>
        public virtual QuestionSettingSkipLogic SkipLogic { get; set; }
        IQuestionSettingSkipLogic ITranslatableQuestionSetting.SkipLogic
        {
            get { return this.SkipLogic; }
            set { this.SkipLogic = (QuestionSettingSkipLogic)value; }
        }

        private QuestionSettingDefinition _questionSettingDefinition;

        public virtual int QuestionSettingDefinitionId
        {
            get { return this._questionSettingDefinitionId; }
            set
            {
                if (this._questionSettingDefinitionId != value)
                {
                    // This works like QuestionId: a definition whose Id no longer matches the new
                    // key is dropped before the key is stored.
                    if (this.QuestionSettingDefinition != null && this.QuestionSettingDefinition.Id != value)
                    {
                        this.QuestionSettingDefinition = null;
                    }
                    this._questionSettingDefinitionId = value;
                }
            }
        }
        public virtual QuestionSettingDefinition QuestionSettingDefinition

        {

        	get { return this._questionSettingDefinition; }

        	set
            {
                if (!ReferenceEquals(this._questionSettingDefinition, value))
                {
                    var previousValue = this._questionSettingDefinition;
                    this._questionSettingDefinition = value;
                    this.FixupQuestionSettingDefinition(previousValue);
                }
            }

        }

        IQuestionSettingDefinition ITranslatableQuestionSetting.QuestionSettingDefinition
        {
            get { return this.QuestionSettingDefinition; }
            set { this.QuestionSettingDefinition = (QuestionSettingDefinition)value; }
        }
        /// <summary>
        /// Takes this object out of the old question's collection and adds it once to the new
        /// one's, then aligns QuestionId and Version with the new question. When the new value is
        /// null, only the removal happens and QuestionId keeps its old value.
        /// </summary>
        private void FixupQuestion(Question previousValue)
        {
            if (previousValue != null && previousValue.TranslatableQuestionSettings.Contains(this))
            {
                previousValue.TranslatableQuestionSettings.Remove(this);
            }


            if (this.Question != null)
            {
                if (!this.Question.TranslatableQuestionSettings.Contains(this))
                {
                    this.Question.TranslatableQuestionSettings.Add(this);
                }

                if (this.QuestionId != this.Question.Id)
                {
                    this.QuestionId = this.Question.Id;
                }
                                        if (this.Version != this.Question.Version)
                    {
                        this.Version = this.Question.Version;
                    }
            }
        }
    
        /// <summary>
        /// previousValue is not used: no collection on the definition is touched and Version is
        /// left unchanged. Only the Id is synced, and a null definition keeps the current key.
        /// </summary>
        private void FixupQuestionSettingDefinition(QuestionSettingDefinition previousValue)
        {
            if (this.QuestionSettingDefinition != null && this.QuestionSettingDefinitionId != this.QuestionSettingDefinition.Id)
            {
                this.QuestionSettingDefinitionId = this.QuestionSettingDefinition.Id;
            }
        }

        #endregion


        #region ICopyable Members

        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies the text, Version and both keys, but no navigation reference. Because those
            // references are null on the new object, the key setters just store the numbers.
            var copy = unitOfWork == null ? new TranslatableQuestionSetting() : unitOfWork.CreateObject<TranslatableQuestionSetting>();

            copy.Version = this.Version;
            copy.Language = this.Language;
            copy.Text = this.Text;
            copy.QuestionId = this.QuestionId;
            copy.QuestionSettingDefinitionId = this.QuestionSettingDefinitionId;
            return copy;
        }

        public override IEntity CreateDeepCopy()
        {
            return this.CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> outMapping;
            return this.CreateDeepCopy(unitOfWork, out outMapping);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (TranslatableQuestionSetting)this.CreateCopy(unitOfWork);
            
            // The original is mapped to its copy before the children are mapped, so references
            // back to this entity resolve to the copy.
            mapping.Add(this, copy);
            this.GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // The copy is recorded first so that cycles through Question, SkipLogic or the
            // definition do not rewire it twice.
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            var typedSource = (TranslatableQuestionSetting)source;

            IEntity copy;

            // For each reference the original has a mapped copy of, the copy is attached and, if
            // not yet processed, asked to rewire its own references against the matching original.
            if (typedSource.Question != null && mapping.TryGetValue(typedSource.Question, out copy))
            {
                this.Question = (Question)copy;

                if (!replacedEntities.Contains(copy))
                {
                    ((Question)copy).ReplaceReferences(typedSource.Question, mapping, replacedEntities);
                }
            }
            if (typedSource.SkipLogic != null && mapping.TryGetValue(typedSource.SkipLogic, out copy))
            {
                this.SkipLogic = (QuestionSettingSkipLogic)copy;

                if (!replacedEntities.Contains(copy))
                {
                    ((QuestionSettingSkipLogic)copy).ReplaceReferences(typedSource.SkipLogic, mapping, replacedEntities);
                }
            }
                        if (typedSource.QuestionSettingDefinition != null && mapping.TryGetValue(typedSource.QuestionSettingDefinition, out copy))
            {
                this.QuestionSettingDefinition = (QuestionSettingDefinition)copy;

                if (!replacedEntities.Contains(copy))
                {
                    ((QuestionSettingDefinition)copy).ReplaceReferences(typedSource.QuestionSettingDefinition, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            var typedSource = (TranslatableQuestionSetting)source;

            
            // Each unmapped reference is shared with the original. Assigning the original Question
            // also adds this copy to that question's collection through FixupQuestion. A null
            // reference stays null.
            if (typedSource.Question == null || !mapping.ContainsKey(typedSource.Question))
				this.Question = typedSource.Question;
            
            if (typedSource.SkipLogic == null || !mapping.ContainsKey(typedSource.SkipLogic))
				this.SkipLogic = typedSource.SkipLogic;
            
            if (typedSource.QuestionSettingDefinition == null || !mapping.ContainsKey(typedSource.QuestionSettingDefinition))
				this.QuestionSettingDefinition = typedSource.QuestionSettingDefinition;
        }

        #endregion

        #region IHashCode

        public override int GetHashCode()
        {
            // Hashes by Id, so map and set lookups bucket entities by Id and Equals settles
            // matches within a bucket.
            return this.Id;
        }

        #endregion

        /// <summary>
        /// Extends the base mapping with a copy of SkipLogic and then the SkipLogic's own children.
        /// The base implementation runs first.
        /// </summary>
        protected override void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            base.CustomizeChildMapping(unitOfWork, mapping);

            // SkipLogic is skipped when it is already a key (copied earlier) or already a value
            // (it is itself a copy made in this pass), so no entity is copied twice and no copy is
            // copied again.
            if (this.SkipLogic != null && !mapping.ContainsKey(this.SkipLogic) && !mapping.Values.Contains(this.SkipLogic))
            {
                mapping.Add(this.SkipLogic, this.SkipLogic.CreateCopy(unitOfWork));
                this.SkipLogic.GenerateChildMapping(unitOfWork, mapping);
            }
        }
    }
}
