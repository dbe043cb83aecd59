/*
 * Represents a named, ordered group of question types and holds the group side of the
 * QuestionType–QuestionTypeGroup association. Its QuestionTypes collection handler sets each added
 * type's QuestionTypeGroup, and that type's own setter and fixup keep its key and membership in
 * step. Deep copying copies the group and maps a copy for each member type and its children. It
 * then adds the type copies to the group copy, which links them back to it.
 */
namespace Torrira.SAT.DAL.Entities
{
    using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    using Evsano.Model;

    [DataContract()]
    public class QuestionTypeGroup : IQuestionTypeGroup, IEntity, IMetadataEntity
    {
        #region Constructors
        public QuestionTypeGroup()
        {
        }

        #endregion

        #region Primitive Properties
        [DataMember()]
        public virtual int Id {get;set;}
        [DataMember()]
        public virtual string Name {get;set;}
        /// <summary>
        /// Byte, so values run from 0 to 255.
        /// </summary>
        [DataMember()]
        public virtual byte DisplayOrder {get;set;}

        #endregion

        #region Navigation Properties
        /// <summary>
        /// Serialized through the field, which bypasses the setter.
        /// </summary>
        [DataMember()]
        private ICollection<QuestionType> _questionTypes;
        public virtual ICollection<QuestionType> QuestionTypes
        {
            get
            {
                // Lazily creates a FixupCollection with FixupQuestionTypes attached. Any other
                // kind of collection assigned through the setter gets no handler.
                if (_questionTypes == null)
                {
                    var newCollection = new FixupCollection<QuestionType>();
                    newCollection.CollectionChanged += FixupQuestionTypes;
                    _questionTypes = newCollection;
                }
                return _questionTypes;
            }
            set
            {
                if (!ReferenceEquals(_questionTypes, value))
                {
                    var previousValue = _questionTypes as FixupCollection<QuestionType>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestionTypes;
                    }
                    _questionTypes = value;
                    var newValue = value as FixupCollection<QuestionType>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestionTypes;
                    }
                }
            }
        }
    
        #region API Explicit Interface Implementations

        IEnumerable<IQuestionType> IQuestionTypeGroup.QuestionTypes
        {
            get { return QuestionTypes; }
            set { QuestionTypes = (ICollection<QuestionType>)value; }
        }

        #endregion
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Example: adding type T moves it here. Setting T.QuestionTypeGroup to this removes T from
        /// its old group's list, and the old group's handler then skips clearing because T already
        /// points here. Removing T clears its group only if it still points at this group.
        /// </summary>
        private void FixupQuestionTypes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionType item in e.NewItems)
                {
                    item.QuestionTypeGroup = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (QuestionType item in e.OldItems)
                {
                    if (ReferenceEquals(item.QuestionTypeGroup, this))
                    {
                        item.QuestionTypeGroup = null;
                    }
                }
            }
        }

        #endregion

        #region Copy and Mapping
        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }
    
        /// <summary>
        /// Copies Name and DisplayOrder only; Id and the QuestionTypes list are not copied.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var copy = unitOfWork == null ? new QuestionTypeGroup() : unitOfWork.CreateObject<QuestionTypeGroup>();
    
            copy.Name = Name;
            copy.DisplayOrder = DisplayOrder;
            return copy;
        }
    
        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }
    
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> outMapping;
            return CreateDeepCopy(unitOfWork, out outMapping);
        }
    
        /// <summary>
        /// Example: for group G with types A and B, the mapping becomes G→G', A→A', B→B' plus their
        /// styles. ReplaceReferences then adds A' and B' to G'.QuestionTypes.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var deepCopy = (QuestionTypeGroup)CreateCopy(unitOfWork);
            mapping.Add(this, deepCopy);
            GenerateChildMapping(unitOfWork, mapping);
            deepCopy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return deepCopy;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
			// Uses the same snapshot and key/value checks as QuestionType, so each type is copied
			// once and existing copies are not copied again.
			foreach (var childEntity in QuestionTypes.ToArray())
			{
				if (!mapping.ContainsKey(childEntity) && !mapping.Values.Contains(childEntity))
				{
					mapping.Add(childEntity, childEntity.CreateCopy(unitOfWork));
					childEntity.GenerateChildMapping(unitOfWork, mapping);
				}
			}
			CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }
        
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // This copy is marked first, so the member type copies, whose mapped group is this
            // copy, do not call back into it.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }
        
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;
            foreach (var item in ((QuestionTypeGroup)source).QuestionTypes.ToArray())
            {
                if (!ReferenceEquals(item, null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    // The add fires FixupQuestionTypes, which points the type copy's
                    // QuestionTypeGroup and QuestionTypeGroupId at this copy.
                    QuestionTypes.Add((QuestionType) mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((QuestionType)mappedEntity).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
        }
    
        /// <summary>
        /// Nothing to reset, because the group holds no single-valued reference.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
        }
        #endregion


		/// <summary>
		/// Id-based hash with reference equality, as in QuestionType.
		/// </summary>
		public override int GetHashCode()
		{
			return this.Id;
		}


        public int Version { get { return 0; } }

        #region Partials
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping) { }
        #endregion
    }
}
