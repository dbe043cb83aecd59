/*
 * Represents one localized title attached to a question, keeping QuestionId, the Question
 * reference and that question's Titles collection in step whichever side changes. Assigning
 * Question moves the title between Titles collections and copies the question's Id and Version;
 * assigning a different QuestionId drops a reference that no longer matches. CreateCopy clones
 * scalar values only, and CreateDeepCopy builds an original-to-copy mapping, then
 * ReplaceReferences points the copy at the mapped question or, if none, at the original one.
 */
namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Evsano.API.SAT;
    using Evsano.API.Entities;

    [DataContract]
    public class QuestionTitle : LocalizableText, IQuestionTitle
    {
        #region Primitive Properties
    
        /// <summary>
        /// Only the key is serialized; the Question reference has no DataMember and must be
        /// reassigned after deserialization.
        /// </summary>
        [DataMember]
        private int _questionId;
        virtual public int QuestionId
        {
            get { return _questionId; }
            set
            {
                if (_questionId != value)
                {
                    // A mismatched question is cleared first, which via FixupQuestion removes this
                    // title from its Titles before the key changes.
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
    
        private Question _question;
        virtual public Question Question
        {
            get { return _question; }
            set
            {
                // Assigning the instance already held does nothing, so the fixup runs only on a
                // real change.
                if (!ReferenceEquals(_question, value))
                {
                    var __prevElement = _question;
                    _question = value;
                    FixupQuestion(__prevElement);
                }
            }
        }
        IQuestion IQuestionTitle.Question
        {
            get { return Question; }
            // Throws InvalidCastException for an IQuestion that isn't a Question; null detaches
            // the title.
            set { Question = (Question)value; }
        }
    
        #endregion
        #region Association Fixup
    
        private void FixupQuestion(Question previousValue)
        {
            // Clearing Question only removes the title from the old collection; QuestionId is left
            // as it was.
            if (previousValue != null && previousValue.Titles.Contains(this))
                previousValue.Titles.Remove(this);
    
            if (Question != null)
            {
                if (!Question.Titles.Contains(this))
                    Question.Titles.Add(this);
                // With Question already set, the QuestionId setter finds matching ids and keeps
                // the reference. Attaching to a question with Id 5 and Version 2 sets QuestionId 5
                // and Version 2.
                if (QuestionId != Question.Id)
                    QuestionId = Question.Id;
                if (Version != Question.Version)
                    Version = Question.Version;
            }
        }

        #endregion

        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
           // Only Version, Language, Text and QuestionId are copied; Id and Question stay default,
           // and a unit of work, when given, creates the instance.
           QuestionTitle  tmp = unitOfWork == null ? new QuestionTitle () : unitOfWork.CreateObject<QuestionTitle>();
           tmp.Version = this.Version;           tmp.Language = this.Language;           tmp.Text = this.Text;           tmp.QuestionId = this.QuestionId;                   return tmp;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> map;
            return CreateDeepCopy(unitOfWork, out map);
        }

        /// <summary>
        /// Example: copying title T of question Q gives T' with Q's id; if Q is not in the mapping,
        /// T' points at Q itself and is added to Q's Titles.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (QuestionTitle)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            // The mapping must hold child copies before references are replaced, or the copy keeps
            // original references.
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Nothing is added here; CustomizeChildMapping supplies any further entries.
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
            // Registering this entity as visited before recursing breaks cycles of mutual
            // references.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;
            if (((QuestionTitle )source).Question != null && mapping.TryGetValue(((QuestionTitle )source).Question, out mappedEntity))
            {
                Question = (Question)mappedEntity;
                // The mapped question copy is walked once, with the original question as source.
                if (!replacedEntities.Contains(mappedEntity))
                    ((Question)mappedEntity).ReplaceReferences(((QuestionTitle )source).Question, mapping, replacedEntities); // Recursive replacement of referenced entities
            }
        }
        
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // A null or unmapped question is shared with the source, so the copy joins the
            // original question's Titles.
            if (((QuestionTitle )source).Question == null || !mapping.ContainsKey(((QuestionTitle)source).Question))
                Question = ((QuestionTitle )source).Question;
        }

        /// <summary>
        /// Retrieves the Id of the Entity
        /// </summary>
        /// <returns>The Id of the Entity as int</returns>
        public override int GetHashCode()
        {
            // The hash is the Id, so changing Id while this entity sits in a mapping dictionary or
            // visited set leaves it in the wrong bucket.
            return Id;
        }
    }
}
