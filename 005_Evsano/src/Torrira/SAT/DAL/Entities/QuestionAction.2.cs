/*
 * Two question-action entity classes: one for actions run after a question is answered, one for
 * actions run before it loads. Each keeps a QuestionId key and a Question reference in step, and
 * lists itself in the matching collection on that question. Assigning either side of the link runs
 * a fixup that updates the other side and moves the action between question collections. Both
 * support shallow copies of scalar fields and two-pass deep copies. The first pass recursively
 * builds a map from each original entity to a new copy. The second rewires each copy's references
 * through that map and falls back to the original's references for anything left unmapped.
 */
namespace Torrira.SAT.DAL.Entities
{
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections;
    using System.Runtime.Serialization;
    using System;
    using Evsano.API.Entities;
    using Evsano.API.SAT;

    
    /// <summary>
    /// Post-answer variant; its question link is mirrored in Question.PostAnswerActions.
    /// </summary>
    [DataContract()]
    public class QuestionPostAnswerAction : QuestionAction, Evsano.API.Entities.IQuestionPostAnswerAction
    {
        #region Primitive Properties
        /// <summary>
        /// Only the key is a data member; _question has no DataMember attribute, so the data
        /// contract serializer carries the id but not the linked object.
        /// </summary>
        [DataMember()]
        private int _questionId;


        #endregion
        #region Navigation Properties
        private Question _question;

        #region IQuestionPostAnswerAction navigation properties

        /// <summary>
        /// Explicit interface view over Question; the setter casts, so an IQuestion of any other
        /// concrete type throws InvalidCastException, while null passes through and detaches.
        /// </summary>
        IQuestion Evsano.API.Entities.IQuestionPostAnswerAction.Question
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



        #endregion
        public QuestionPostAnswerAction()
        {
        }

        #region Primitive Properties

        public virtual int QuestionId
        {
            get
            {
                return _questionId;
            }
            // Changing the key to an id that differs from the attached Question's Id detaches that
            // question first, so the reference never disagrees with the key. Example: attached to
            // question 7, setting 9 nulls Question (which removes this action from question 7's
            // list) and stores 9; setting 7 while already 7 does nothing.
            set
            {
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

        #endregion

        #region Navigation Properties

        public virtual Question Question
        {
            get
            {
                return _question;
            }
            // Reference comparison makes reassigning the same instance a no-op, which also keeps
            // the fixup from looping when it writes QuestionId back.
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
        #endregion


        /// <summary>
        /// Restores consistency after Question changes: it unlinks from the old question's
        /// collection, links into the new one without duplicating, copies the new Id into
        /// QuestionId (the reference stays because the ids now match) and adopts its Version.
        /// Assigning null only unlinks and leaves QuestionId unchanged.
        /// </summary>
        private void FixupQuestion(Question previousValue)
        {
            if (previousValue != null && previousValue.PostAnswerActions.Contains(this))
            {
                previousValue.PostAnswerActions.Remove(this);
            }
            if (Question != null)
            {
                if (!Question.PostAnswerActions.Contains(this))
                {
                    Question.PostAnswerActions.Add(this);
                }
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
                // The action's Version follows the question it is attached to, overwriting
                // whatever it held.
                if (Version!=Question.Version)
                {
                    Version=Question.Version;
                }
            }
        }

        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        /// <summary>
        /// Shallow copy of scalar state only: Id and all references (Question, ExecutionCondition,
        /// Properties) stay unset, though QuestionId still names the same question. With a unit of
        /// work the instance comes from it; otherwise it is constructed directly.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var entity = unitOfWork == null ? new QuestionPostAnswerAction() : unitOfWork.CreateObject<QuestionPostAnswerAction>();
                entity.Version = this.Version;
                entity.Position = this.Position;
                entity.ActionType = this.ActionType;
                entity.Condition = this.Condition;
                entity.QuestionId = this.QuestionId;
            return entity;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return this.CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// The order matters: register this-to-copy, let GenerateChildMapping add copies of
        /// reachable children, then have the copy swap each mapped reference for its counterpart.
        /// Rewiring before the map is complete would leave copies pointing at originals. The
        /// finished map is returned so callers can find the copy of any child.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            
            var result = (QuestionPostAnswerAction)this.CreateCopy(unitOfWork);
            mapping.Add(this,result);

            this.GenerateChildMapping(unitOfWork, mapping);

            result.ReplaceReferences(this,mapping);

            outMapping=mapping;

            return result;
           
        }


        /// <summary>
        /// Copies each property and the execution condition that is neither a key (already copied)
        /// nor a value (itself a copy), then recurses so its children are mapped too; a child
        /// reached twice is copied once. Question is not added here, so unless another mapping step
        /// adds it, the copy stays attached to the original question.
        /// </summary>
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Iterates a snapshot array so the loop stays valid if the collection changes while
            // children are mapped.
            foreach (var reference in this.Properties.ToArray())
            {
                if (!mapping.ContainsKey(reference) && !mapping.Values.Contains(reference))
                {
                    mapping.Add(reference, reference.CreateCopy(unitOfWork));
                    reference.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            
            if (this.ExecutionCondition != null && !mapping.ContainsKey(this.ExecutionCondition) && !mapping.Values.Contains(this.ExecutionCondition))
            {
                mapping.Add(this.ExecutionCondition, this.ExecutionCondition.CreateCopy(unitOfWork));
                this.ExecutionCondition.GenerateChildMapping(unitOfWork, mapping);
            }
            
            

            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }


        /// <summary>
        /// Marks this entity visited before following references, so cycles such as action to
        /// question and back reach each copy only once.
        /// </summary>
        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// For each source reference that has a copy in the map, points this copy at it and
        /// recurses into it unless already visited. Assigning Question goes through its setter, so
        /// the fixup adds this copy to the copied question's PostAnswerActions.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity temp;
            if (((QuestionPostAnswerAction)source).ExecutionCondition != null && mapping.TryGetValue(((QuestionPostAnswerAction)source).ExecutionCondition, out temp))
            {
                this.ExecutionCondition = (QuestionActionExecutionCondition)temp;
                if (!replacedEntities.Contains(temp))
                {
                    ((QuestionActionExecutionCondition)temp).ReplaceReferences(((QuestionPostAnswerAction)source).ExecutionCondition, mapping, replacedEntities);
                }
            }
            if (((QuestionPostAnswerAction)source).Question != null && mapping.TryGetValue(((QuestionPostAnswerAction)source).Question, out temp))
            {
                this.Question = (Question)temp;
                if (!replacedEntities.Contains(temp))
                {
                    ((Question)temp).ReplaceReferences(((QuestionPostAnswerAction)source).Question, mapping, replacedEntities);
                }
            }
            // Only mapped properties are added to the copy's Properties; a property with no map
            // entry is not carried over.
            foreach (QuestionActionProperty property in ((QuestionPostAnswerAction)source).Properties.ToArray())
            {
                if (property != null && mapping.TryGetValue(property, out temp))
                {
                    this.Properties.Add((QuestionActionProperty)temp);
                    if (!replacedEntities.Contains(temp))
                    {
                        ((QuestionActionProperty)temp).ReplaceReferences(property, mapping, replacedEntities);
                    }
                }
            }
        }
        /// <summary>
        /// Any reference that is null or unmapped on the source is set to the source's own value,
        /// so the copy shares that object with the original. For Question this runs the fixup,
        /// adding the copy to the original question's PostAnswerActions and taking that question's
        /// Version.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((QuestionPostAnswerAction)source).ExecutionCondition == null || !mapping.ContainsKey(((QuestionPostAnswerAction)source).ExecutionCondition))
            {
                this.ExecutionCondition = ((QuestionPostAnswerAction)source).ExecutionCondition;
            }
            if (((QuestionPostAnswerAction)source).Question == null || !mapping.ContainsKey(((QuestionPostAnswerAction)source).Question))
            {
                this.Question = ((QuestionPostAnswerAction)source).Question;
            }
        }

        /// <summary>
        /// The hash is the Id alone, so changing Id while the entity is a key in a hash-based
        /// collection, such as the copy mapping, makes it unfindable.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }
    }

    /// <summary>
    /// Pre-load variant, built like QuestionPostAnswerAction but with its question link mirrored in
    /// Question.PreLoadActions.
    /// </summary>
    [DataContract()]
    public class QuestionPreLoadAction : QuestionAction, Evsano.API.Entities.IQuestionPreLoadAction
    {
        #region Primitive Properties
        [DataMember()]
        private int _questionId;


        #endregion
        #region Navigation Properties
        private Question _question;

        #region IQuestionPreLoadAction navigation properties

        IQuestion Evsano.API.Entities.IQuestionPreLoadAction.Question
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



        #endregion
        public QuestionPreLoadAction()
        {
        }

        #region Primitive Properties

        public virtual int QuestionId
        {
            get
            {
                return _questionId;
            }
            // Same rule as the post-answer action: a key that disagrees with the attached
            // question's Id detaches that question before storing.
            set
            {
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

        #endregion

        #region Navigation Properties

        public virtual Question Question
        {
            get
            {
                return _question;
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
        #endregion


        /// <summary>
        /// Moves this action from the previous question's PreLoadActions to the new one's, then
        /// aligns QuestionId and Version with the new question.
        /// </summary>
        private void FixupQuestion(Question previousValue)
        {
            if (previousValue != null && previousValue.PreLoadActions.Contains(this))
            {
                previousValue.PreLoadActions.Remove(this);
            }
            if (Question != null)
            {
                if (!Question.PreLoadActions.Contains(this))
                {
                    Question.PreLoadActions.Add(this);
                }
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
                if (Version!=Question.Version)
                {
                    Version=Question.Version;
                }
            }
        }

        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        /// <summary>
        /// Copies scalar fields only; Id and references are left to the deep-copy pass or the
        /// caller.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var entity = unitOfWork == null ? new QuestionPreLoadAction() : unitOfWork.CreateObject<QuestionPreLoadAction>();
                entity.Version = this.Version;
                entity.Position = this.Position;
                entity.ActionType = this.ActionType;
                entity.Condition = this.Condition;
                entity.QuestionId = this.QuestionId;
            return entity;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return this.CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Same order as the post-answer deep copy: register this-to-copy, generate child copies,
        /// then rewire references.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            
            var result = (QuestionPreLoadAction)this.CreateCopy(unitOfWork);
            mapping.Add(this,result);

            this.GenerateChildMapping(unitOfWork, mapping);

            result.ReplaceReferences(this,mapping);

            outMapping=mapping;

            return result;
           
        }


        /// <summary>
        /// Maps properties and the execution condition, copying each one not yet seen as an
        /// original or a copy, then hands over to CustomizeChildMapping.
        /// </summary>
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            foreach (var reference in this.Properties.ToArray())
            {
                if (!mapping.ContainsKey(reference) && !mapping.Values.Contains(reference))
                {
                    mapping.Add(reference, reference.CreateCopy(unitOfWork));
                    reference.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            
            if (this.ExecutionCondition != null && !mapping.ContainsKey(this.ExecutionCondition) && !mapping.Values.Contains(this.ExecutionCondition))
            {
                mapping.Add(this.ExecutionCondition, this.ExecutionCondition.CreateCopy(unitOfWork));
                this.ExecutionCondition.GenerateChildMapping(unitOfWork, mapping);
            }
            
            

            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }


        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// Rewires the copy to mapped counterparts; assigning Question adds this copy to that
        /// question's PreLoadActions through the fixup.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity temp;
            if (((QuestionPreLoadAction)source).ExecutionCondition != null && mapping.TryGetValue(((QuestionPreLoadAction)source).ExecutionCondition, out temp))
            {
                this.ExecutionCondition = (QuestionActionExecutionCondition)temp;
                if (!replacedEntities.Contains(temp))
                {
                    ((QuestionActionExecutionCondition)temp).ReplaceReferences(((QuestionPreLoadAction)source).ExecutionCondition, mapping, replacedEntities);
                }
            }
            if (((QuestionPreLoadAction)source).Question != null && mapping.TryGetValue(((QuestionPreLoadAction)source).Question, out temp))
            {
                this.Question = (Question)temp;
                if (!replacedEntities.Contains(temp))
                {
                    ((Question)temp).ReplaceReferences(((QuestionPreLoadAction)source).Question, mapping, replacedEntities);
                }
            }
            foreach (QuestionActionProperty property in ((QuestionPreLoadAction)source).Properties.ToArray())
            {
                if (property != null && mapping.TryGetValue(property, out temp))
                {
                    this.Properties.Add((QuestionActionProperty)temp);
                    if (!replacedEntities.Contains(temp))
                    {
                        ((QuestionActionProperty)temp).ReplaceReferences(property, mapping, replacedEntities);
                    }
                }
            }
        }
        /// <summary>
        /// Null or unmapped references fall back to the source's, so they are shared with the
        /// original.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((QuestionPreLoadAction)source).ExecutionCondition == null || !mapping.ContainsKey(((QuestionPreLoadAction)source).ExecutionCondition))
            {
                this.ExecutionCondition = ((QuestionPreLoadAction)source).ExecutionCondition;
            }
            if (((QuestionPreLoadAction)source).Question == null || !mapping.ContainsKey(((QuestionPreLoadAction)source).Question))
            {
                this.Question = ((QuestionPreLoadAction)source).Question;
            }
        }

        /// <summary>
        /// Id-based hash, with the same caveat as the post-answer action about changing Id while
        /// the entity is a key.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }
    }
}
