/*
 * Models a question category that owns a collection of questions and keeps each question's
 * back-reference to its category in step with that collection. The Questions getter lazily creates
 * an observable collection whose change handler sets or clears that back-reference, and the setter
 * moves the handler when the collection is swapped. Deep copying runs in three steps: CreateCopy
 * clones the scalar fields, GenerateChildMapping pairs every reachable question with a fresh copy,
 * and ReplaceReferences fills the copy's Questions from that mapping.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Model;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract()]
    public class QuestionCategory : Category, IQuestionCategory
    {
        private ICollection<Question> _questions;

        public QuestionCategory()
        {
            
            
        }
    
        /// <summary>
        /// The interface setter casts, so assigning a sequence that is not an
        /// ICollection&lt;Question&gt; throws InvalidCastException.
        /// </summary>
        IEnumerable<IQuestion> IQuestionCategory.Questions { get => Questions; set => Questions = (ICollection<Question>)value; }

        /// <summary>
        /// Never returns null: the first read creates an empty collection already wired to
        /// FixupQuestions, so adding through this getter sets the question's category.
        /// </summary>
        public virtual ICollection<Question> Questions { 
            get { if (_questions == null)
                { 
                    var newCollection = new FixupCollection<Question>();
                    newCollection.CollectionChanged += FixupQuestions;
                    _questions = newCollection;
                }
                return _questions;
            }
            set
            {
                // Reassigning the same instance does nothing, so the handler is never attached
                // twice to one collection.
                if (!ReferenceEquals(_questions, value))
                {
                    var previousValue = _questions as FixupCollection<Question>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestions;
                    }
                    _questions = value;
                    // Only a FixupCollection gets the handler; any other collection is stored as
                    // is, and changes to it leave the questions' back-references untouched.
                    var newValue = value as FixupCollection<Question>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestions;
                    }
                }
            }
        }

        /// <summary>
        /// Added questions take this category; a removed question is cleared only while it still
        /// points here, so one already moved to another category keeps its new owner.
        /// </summary>
        private void FixupQuestions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Question item in e.NewItems)
                {
                    item.QuestionCategory = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Question item in e.OldItems)
                {
                    if (ReferenceEquals(item.QuestionCategory, this))
                    {
                        item.QuestionCategory = null;
                    }
                }
            }
        }
        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Id and Questions are not copied, so the shallow copy starts with no questions.
            var copy = unitOfWork == null ? new QuestionCategory() : unitOfWork.CreateObject<QuestionCategory>();

            copy.Name = this.Name;
            copy.ContextId = this.ContextId;
            return copy;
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
            // The mapping pairs each original with its copy, starting with this category, and is
            // handed back so the caller can find the copy of any question.
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();

            var copy = (QuestionCategory)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);                        
            outMapping = mapping;
            return copy;
        }
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Enumerates a snapshot so copying cannot alter the collection being walked; a child
            // already present as key or value is skipped, which stops cycles and avoids copying a
            // copy.
            foreach (var child in Questions.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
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
            // Recording this entity first stops a question that refers back here from recursing
            // into it again.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            var source_strong = (QuestionCategory)source;
            // Each mapped copy is added to this category, whose handler points it back here, and
            // is then rewired against its own original unless already processed in this pass.
            foreach (var current in source_strong.Questions.ToArray())
            {
                if (current != null && mapping.TryGetValue(current, out IEntity mappedReference))
                {                    
                    Questions.Add((Question)mappedReference);
                    if (!replacedEntities.Contains(mappedReference))
                    {
                        ((Question)mappedReference).ReplaceReferences(current, mapping, replacedEntities);
                    }
                }  
               
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
        }
        public override int GetHashCode() { return Id; }
    }
}
