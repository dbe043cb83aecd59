/*
 * Represents one localized text attached to a question, and keeps the QuestionId key, the Question
 * reference and that question's Texts collection consistent whichever side is changed. Assigning
 * Question runs a fixup that moves this text between Texts collections and copies the question's
 * Id and Version. Changing QuestionId to a different value drops a reference that no longer
 * matches. Copying goes in two stages: CreateCopy clones scalar values only, then CreateDeepCopy
 * builds an original-to-copy mapping and lets ReplaceReferences point the copy's Question at the
 * mapped copy or, failing that, at the original question.
 */
namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Evsano.API.SAT;
    using Evsano.API.Entities;

    [DataContract]
    public class QuestionText : LocalizableText, IQuestionText
    {
        #region Primitive Properties
    
        /// <summary>
        /// The key is the serialized field; the Question reference carries no DataMember, so a
        /// deserialized instance holds only the id until Question is assigned.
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
                    // A reference to a question with another Id is dropped first, which through
                    // FixupQuestion also removes this text from that question's Texts; the new key
                    // is stored afterwards.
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
                // Reassigning the same instance is a no-op, so the fixup runs only on an actual
                // change.
                if (!ReferenceEquals(_question, value))
                {
                    var __prevElement = _question;
                    _question = value;
                    FixupQuestion(__prevElement);
                }
            }
        }
        IQuestion IQuestionText.Question
        {
            get { return Question; }
            // The cast throws InvalidCastException for an IQuestion that isn't a Question; null
            // passes and detaches the text.
            set { Question = (Question)value; }
        }
    
        #endregion
        #region Association Fixup
    
        private void FixupQuestion(Question previousValue)
        {
            // Setting Question to null only removes the text from the old collection; QuestionId
            // keeps its previous value.
            if (previousValue != null && previousValue.Texts.Contains(this))
                previousValue.Texts.Remove(this);
    
            if (Question != null)
            {
                if (!Question.Texts.Contains(this))
                    Question.Texts.Add(this);
                // Question is already assigned here, so the QuestionId setter sees matching ids
                // and does not clear it again. For example, attaching to a question with Id 12 and
                // Version 4 sets QuestionId to 12 and Version to 4.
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
           // Id and the Question reference stay at their defaults; with a unit of work the
           // instance comes from it rather than from the constructor.
           QuestionText  tmp = unitOfWork == null ? new QuestionText () : unitOfWork.CreateObject<QuestionText>();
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
        /// Example: copying text T that points at question Q gives T' with Q's id; unless Q was
        /// added to the mapping, T' ends up pointing at Q itself and joins Q's Texts.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (QuestionText)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            // Child copies must be in the mapping before references are replaced, or the copy
            // would keep pointing at originals.
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Adds nothing itself; only entries that CustomizeChildMapping adds are mapped besides
        /// this text.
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
            // Marking this entity as visited before recursing stops endless loops between entities
            // that refer to each other.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;
            if (((QuestionText )source).Question != null && mapping.TryGetValue(((QuestionText )source).Question, out mappedEntity))
            {
                Question = (Question)mappedEntity;
                // The mapped copy is walked once, with the original question as its source.
                if (!replacedEntities.Contains(mappedEntity))
                    ((Question)mappedEntity).ReplaceReferences(((QuestionText )source).Question, mapping, replacedEntities); // Recursive replacement of referenced entities
            }
        }
        
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // A null or unmapped question is shared with the source, so the copy attaches to the
            // same original question.
            if (((QuestionText )source).Question == null || !mapping.ContainsKey(((QuestionText)source).Question))
                Question = ((QuestionText )source).Question;
        }

        /// <summary>
        /// Retrieves the Id of the Entity
        /// </summary>
        /// <returns>The Id of the Entity as int</returns>
        public override int GetHashCode()
        {
            // Because the hash is the Id, changing Id while this entity is a key in a mapping
            // dictionary or visited set leaves it in the wrong bucket.
            return Id;
        }
    }
}
