using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// Links a referent question and a reference question; one Version field serves both links, so
    /// the two questions are expected to share a version.
    /// </summary>
    [DataContract]
    public class IndexedQuestionReference : IIndexedQuestionReference
    {
    	#region Primitive Properties
    
        [DataMember]
        private int _referentQuestionId;
    
        [DataMember]
        private int _referenceQuestionId;
    
        [DataMember]
        private int _version;
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        public virtual int ReferentQuestionId
        {
            get
            {
                return _referentQuestionId;
            }
            set
            {
                if (_referentQuestionId != value)
                {
                    // A new id that does not match the linked referent question drops that link
                    // before the id is stored.
                    if (ReferentQuestion != null && ReferentQuestion.Id != value)
                    {
                        ReferentQuestion = null;
                    }
                    _referentQuestionId = value;
                }
            }
        }
    
        public virtual int ReferenceQuestionId
        {
            get
            {
                return _referenceQuestionId;
            }
            set
            {
                if (_referenceQuestionId != value)
                {
                    if (ReferenceQuestion != null && ReferenceQuestion.Id != value)
                    {
                        ReferenceQuestion = null;
                    }
                    _referenceQuestionId = value;
                }
            }
        }
        [DataMember]
        public virtual int ReferenceObjectId
        {
            get;
            set;
        }
        [DataMember]
        public virtual byte ReferenceObjectType
        {
            get;
            set;
        }
        public virtual int Version
        {
            get
            {
                return _version;
            }
            set
            {
                // Because the version is shared, a new value drops any linked question, referent
                // or reference, whose Version differs; when both are linked with different
                // versions, at most one can stay.
                if (_version != value)
                {
                    if (ReferentQuestion != null && ReferentQuestion.Version != value)
                    {
                        ReferentQuestion = null;
                    }
                    if (ReferenceQuestion != null && ReferenceQuestion.Version != value)
                    {
                        ReferenceQuestion = null;
                    }
                    _version = value;
                }
            }
        }
        [DataMember]
        public virtual int QuestionnaireId
        {
            get;
            set;
        }
    
    	#endregion
        #region Navigation Properties
    
        private Question _referentQuestion;
        public virtual Question ReferentQuestion
        {
            get
            {
                return _referentQuestion;
            }
            set
            {
                if (!ReferenceEquals(_referentQuestion, value))
                {
                    var previousValue = _referentQuestion;
                    _referentQuestion = value;
                    FixupReferentQuestion(previousValue);
                }
            }
        }
        IQuestion IIndexedQuestionReference.ReferentQuestion
        {
            get { return ReferentQuestion; }
            set { ReferentQuestion = (Question) value; }
        }
        private Question _referenceQuestion;
        public virtual Question ReferenceQuestion
        {
            get
            {
                return _referenceQuestion;
            }
            set
            {
                if (!ReferenceEquals(_referenceQuestion, value))
                {
                    var previousValue = _referenceQuestion;
                    _referenceQuestion = value;
                    FixupReferenceQuestion(previousValue);
                }
            }
        }
        IQuestion IIndexedQuestionReference.ReferenceQuestion
        {
            get { return ReferenceQuestion; }
            set { ReferenceQuestion = (Question) value; }
        }

        #endregion
        #region Association Fixup
    
        private void FixupReferentQuestion(Question previousValue)
        {
            if (previousValue != null && previousValue.IndexedQuestionReferents.Contains(this))
            {
                previousValue.IndexedQuestionReferents.Remove(this);
            }
    
            if (ReferentQuestion != null)
            {
                if (!ReferentQuestion.IndexedQuestionReferents.Contains(this))
                {
                    ReferentQuestion.IndexedQuestionReferents.Add(this);
                }
                // Fixup pushes the question's id and version into the fields; setting Version here
                // can in turn drop ReferenceQuestion if its version differs.
                if (ReferentQuestionId != ReferentQuestion.Id)
                {
                    ReferentQuestionId = ReferentQuestion.Id;
                }
                if (Version != ReferentQuestion.Version)
                {
                    Version = ReferentQuestion.Version;
                }
            }
        }
    
        private void FixupReferenceQuestion(Question previousValue)
        {
            if (previousValue != null && previousValue.IndexedQuestionReferences.Contains(this))
            {
                previousValue.IndexedQuestionReferences.Remove(this);
            }
    
            if (ReferenceQuestion != null)
            {
                if (!ReferenceQuestion.IndexedQuestionReferences.Contains(this))
                {
                    ReferenceQuestion.IndexedQuestionReferences.Add(this);
                }
                if (ReferenceQuestionId != ReferenceQuestion.Id)
                {
                    ReferenceQuestionId = ReferenceQuestion.Id;
                }
                // Aligning Version to the reference question can drop a ReferentQuestion on a
                // different version, so the question assigned last decides which link stays.
                if (Version != ReferenceQuestion.Version)
                {
                    Version = ReferenceQuestion.Version;
                }
            }
        }

        #endregion
        #region Copy Methods

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public virtual IEntity CreateCopy()
        {
            // A null unit of work creates the copy with new instead of through the unit of work.
            return CreateCopy(null);
        }
        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <param name="unitOfWork">The unit of work to use to create the new instance.</param>
        /// <returns>A copy of this instance.</returns>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies only scalar fields; the question links stay empty until ReplaceReferences
            // sets them.
            var copy = unitOfWork == null ? new IndexedQuestionReference() : unitOfWork.CreateObject<IndexedQuestionReference>();
        		
            // Ids are copied before Version, and the copy has no linked questions yet, so none of
            // these setters drop a link.
            copy.ReferentQuestionId = ReferentQuestionId;
            copy.ReferenceQuestionId = ReferenceQuestionId;
            copy.ReferenceObjectId = ReferenceObjectId;
            copy.ReferenceObjectType = ReferenceObjectType;
            copy.Version = Version;
            copy.QuestionnaireId = QuestionnaireId;
            return copy;
        }
        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public virtual IEntity CreateDeepCopy()
        {
             return CreateDeepCopy(null);
        }

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <param name="unitOfWork">The unit of work to use to create the new instance.</param>
        /// <returns>A deep copy of this instance.</returns>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
             IDictionary<IEntity, IEntity> mapping;
             return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <param name="unitOfWork">The unit of work to use to create the new instance.</param>
        /// <param name="outMapping">An out parameter representing the mapping from old to new instances.</param>
        /// <returns>A deep copy of this instance.</returns>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            // The source is mapped to its copy before the children are mapped, so anything walking
            // the mapping finds this pair already present.
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (IndexedQuestionReference)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            // Runs only after GenerateChildMapping, so links to questions that were mapped point
            // at their copies.
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }


        /// <summary>
        /// Generates the hierarchy of children.
        /// When overriden, adds children to the mapping.
        /// </summary>      
        /// <param name="unitOfWork">The unit of work to use to create the new instance.</param>
        /// <param name="mapping">The map from old to new instances.</param>
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// Replaces references via the given mapping.
        /// </summary>
        /// <param name="source">The source instance.</param>
        /// <param name="mapping">The map from old to new instances.</param>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Replaces references via the given mapping.
        /// </summary>
        /// <param name="source">The source instance.</param>
        /// <param name="mapping">The map from old to new instances.</param>
        /// <param name="replacedEntities">The set of entities previously replaced.</param>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Marks this copy as visited before walking into the questions, so a question that
            // links back to it is not processed again.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            // Must run after the mapped pass: questions missing from the mapping, or null, are
            // copied across as the same instances the source uses.
            ResetUnmappedReferences(source, mapping);
       
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
        	IEntity item;
            // Where a mapping exists, links to the copied question, then lets that question
            // replace its own references unless it was already handled in this pass.
            if (((IndexedQuestionReference)source).ReferentQuestion != null && mapping.TryGetValue(((IndexedQuestionReference)source).ReferentQuestion, out item))
            {
                ReferentQuestion = (Question) item;
                if (!replacedEntities.Contains(item))
                {
                    ((Question)item).ReplaceReferences(((IndexedQuestionReference)source).ReferentQuestion, mapping, replacedEntities);
                }
            }
            if (((IndexedQuestionReference)source).ReferenceQuestion != null && mapping.TryGetValue(((IndexedQuestionReference)source).ReferenceQuestion, out item))
            {
                ReferenceQuestion = (Question) item;
                if (!replacedEntities.Contains(item))
                {
                    ((Question)item).ReplaceReferences(((IndexedQuestionReference)source).ReferenceQuestion, mapping, replacedEntities);
                }
            }
        }

         private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // The checks here mirror those in ReplaceMappedReferences exactly, so each link is set
            // by only one of the two passes.
            if (((IndexedQuestionReference)source).ReferentQuestion == null || !mapping.ContainsKey(((IndexedQuestionReference)source).ReferentQuestion))
            {
                ReferentQuestion = ((IndexedQuestionReference)source).ReferentQuestion;
            }
            if (((IndexedQuestionReference)source).ReferenceQuestion == null || !mapping.ContainsKey(((IndexedQuestionReference)source).ReferenceQuestion))
            {
                ReferenceQuestion = ((IndexedQuestionReference)source).ReferenceQuestion;
            }
       	  }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Every unsaved instance with Id 0 gets the same hash code, so the mapping and set of
            // replaced entities fall back to Equals to tell them apart.
            return Id;
        }
        /// <summary>
        /// When overridden in a derived class, customizes mapping for Child Entities.
        /// </summary>       
        /// <param name="unitOfWork">The unit of work to use to create the new instance.</param>
        /// <param name="mapping">The map from old to new instances.</param>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

    	#endregion
    }
}
