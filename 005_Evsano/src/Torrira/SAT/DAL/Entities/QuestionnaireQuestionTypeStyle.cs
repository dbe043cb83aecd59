/*
 * Holds one questionnaire-version style for a question type, together with its named property
 * values, and keeps QuestionTypeId and the QuestionType reference in step. The properties live in
 * a FixupCollection whose CollectionChanged handler stamps each added property with this style's
 * QuestionnaireId, Version and Id. A deep copy maps the style and each property not yet mapped to
 * shallow copies. ReplaceReferences then adds the mapped property copies to the new style's
 * collection and points QuestionType at a mapped copy or at the original's shared instance.
 * GetProperty and the base-interface property expose the properties for lookup by name.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class QuestionnaireQuestionTypeStyle : IQuestionnaireQuestionTypeStyle
    {        
        #region Primitive Properties

        [DataMember]
        public virtual int QuestionnaireId { get; set; }

        [DataMember]
        public virtual int Version { get; set; }

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual DateTime? LastModificationDate { get; set; }

        [DataMember]
        public virtual int? LastModifiedBy { get; set; }

        [DataMember]
        private int _questionTypeId;

        public virtual int QuestionTypeId
        {
            get
            {
                return _questionTypeId;
            }
            // As with the other id-and-reference pairs, a new id that differs from the loaded
            // QuestionType's Id drops that reference before the id is stored.
            set
            {
                if (_questionTypeId != value)
                {
                    if (QuestionType != null && QuestionType.Id != value)
                    {
                        QuestionType = null;
                    }
                    _questionTypeId = value;
                }
            }
        }        

        #endregion

        #region Navigation Properties

        [DataMember]
        private ICollection<QuestionnaireQuestionTypeStyleProperty> _questionnaireQuestionTypeStyleProperties;

        /// <summary>
        /// The setter casts the sequence to ICollection of the concrete type, so a lazy sequence or
        /// a collection of another element type throws InvalidCastException.
        /// </summary>
        IEnumerable<IQuestionnaireQuestionTypeStyleProperty> IQuestionnaireQuestionTypeStyle.QuestionnaireQuestionTypeStyleProperties
        {
            get => QuestionnaireQuestionTypeStyleProperties;
            set
            {
                QuestionnaireQuestionTypeStyleProperties = (ICollection<QuestionnaireQuestionTypeStyleProperty>)value;
            }
        }

        public virtual ICollection<QuestionnaireQuestionTypeStyleProperty> QuestionnaireQuestionTypeStyleProperties
        {
            get
            {
                // The collection is created on first read with the fixup handler already attached,
                // so the getter never returns null.
                if (_questionnaireQuestionTypeStyleProperties == null)
                {
                    var newCollection = new FixupCollection<QuestionnaireQuestionTypeStyleProperty>();
                    newCollection.CollectionChanged += FixupQuestionnaireQuestionTypeStyleProperties;
                    _questionnaireQuestionTypeStyleProperties = newCollection;
                }
                return _questionnaireQuestionTypeStyleProperties;
            }
            // Moves the fixup handler from the old collection to the new one. Only FixupCollection
            // instances get the handler, so items added to a collection of any other type are not
            // stamped with this style's ids.
            set
            {
                if (!ReferenceEquals(_questionnaireQuestionTypeStyleProperties, value))
                {
                    var previousValue = _questionnaireQuestionTypeStyleProperties as FixupCollection<QuestionnaireQuestionTypeStyleProperty>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestionnaireQuestionTypeStyleProperties;
                    }
                    _questionnaireQuestionTypeStyleProperties = value;
                    var newValue = value as FixupCollection<QuestionnaireQuestionTypeStyleProperty>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestionnaireQuestionTypeStyleProperties;
                    }
                }
            }
        }


        private QuestionType _questionType;

        public virtual QuestionType QuestionType
        {
            get
            {
                return _questionType;
            }
            set
            {
                if (!ReferenceEquals(_questionType, value))
                {
                    var previousValue = _questionType;
                    _questionType = value;
                    FixupQuestionType(previousValue);
                }
            }
        }

        IQuestionType IQuestionnaireQuestionTypeStyle.QuestionType
        {
            get => QuestionType;
            set => QuestionType = (QuestionType)value;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Copies the new QuestionType's Id into QuestionTypeId; setting null leaves the id as it
        /// was.
        /// </summary>
        private void FixupQuestionType(QuestionType previousValue)
        {
            if (QuestionType != null && QuestionTypeId != QuestionType.Id)
            {
                QuestionTypeId = QuestionType.Id;
            }
        }

        /// <summary>
        /// Stamps each added property with this style's current ids. For example, a style with
        /// QuestionnaireId 12, Version 3 and Id 40 gives an added property 12, 3 and 40. The values
        /// are copied only when an item is added, so later changes to the style are not pushed to
        /// items already present. Removed items are left unchanged.
        /// </summary>
        private void FixupQuestionnaireQuestionTypeStyleProperties(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionnaireQuestionTypeStyleProperty item in e.NewItems)
                {
                    item.QuestionnaireId = QuestionnaireId;
                    item.Version = Version;
                    item.QuestionnaireQuestionTypeStyleId = Id;
                    
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionnaireQuestionTypeStyleProperty item in e.OldItems)
                {                    
                }
            }
        }

        #endregion Association Fixup

        #region IEntity

        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies the scalar values and QuestionTypeId, but not Id, the QuestionType reference or
        /// the properties; the deep-copy steps handle those.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var item = unitOfWork == null ? new QuestionnaireQuestionTypeStyle() : unitOfWork.CreateObject<QuestionnaireQuestionTypeStyle>();
            
            item.QuestionnaireId = QuestionnaireId;
            item.Version = Version;            
            item.Name = Name;            
            item.LastModificationDate = LastModificationDate;
            item.LastModifiedBy = LastModifiedBy;            
            item.QuestionTypeId = QuestionTypeId;
            return item;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            return CreateDeepCopy(unitOfWork, out _);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (QuestionnaireQuestionTypeStyle)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Maps each property that is not already in the mapping, as an original or as a copy, to a
        /// shallow copy and recurses into it. Iterating over a ToArray snapshot keeps the loop
        /// independent of the live collection. The Values check scans the whole mapping. The hook
        /// runs last, so overrides see the property entries.
        /// </summary>
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            foreach (var item in QuestionnaireQuestionTypeStyleProperties.ToArray())
            {
                if (!mapping.ContainsKey(item) && !mapping.Values.Contains(item))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Adding this style to replacedEntities first stops cycles through referenced copies.
        /// source must be a QuestionnaireQuestionTypeStyle, or the casts below throw.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {            
            if (((QuestionnaireQuestionTypeStyle)source).QuestionType != null && mapping.TryGetValue(((QuestionnaireQuestionTypeStyle)source).QuestionType, out IEntity newQuestionType))
            {
                QuestionType = (QuestionType)newQuestionType;
                if (!replacedEntities.Contains(newQuestionType))
                {
                    ((QuestionType)newQuestionType).ReplaceReferences(((QuestionnaireQuestionTypeStyle)source).QuestionType, mapping, replacedEntities);
                }
            }
            // Only properties with a copy in the mapping are added, so the copy never shares
            // property instances with the original. When the collection is a FixupCollection,
            // adding stamps each property copy with this style's QuestionnaireId, Version and
            // whatever Id it has at that moment.
            foreach (var item in ((QuestionnaireQuestionTypeStyle)source).QuestionnaireQuestionTypeStyleProperties.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out IEntity newItem))
                {
                    QuestionnaireQuestionTypeStyleProperties.Add((QuestionnaireQuestionTypeStyleProperty)newItem);
                    if (!replacedEntities.Contains(newItem))
                    {
                        ((QuestionnaireQuestionTypeStyleProperty)newItem).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// Only QuestionType is reset: a null or unmapped source reference is shared, and its Id is
        /// written into QuestionTypeId.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((QuestionnaireQuestionTypeStyle)source).QuestionType == null || !mapping.ContainsKey(((QuestionnaireQuestionTypeStyle)source).QuestionType))
            {
                QuestionType = ((QuestionnaireQuestionTypeStyle)source).QuestionType;
            }
        }




        #endregion IEntity

        /// <summary>
        /// Styles with equal Id share a hash, so Id must not change while the style is a key in the
        /// copy mapping or in replacedEntities.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// Returns the first property whose Name matches, ignoring case under the invariant
        /// culture, or null if none matches. Each property's Name must be non-null, because Equals
        /// is called on it.
        /// </summary>
        public IBaseQuestionTypeStyleProperty GetProperty(string _name)
        {
            return QuestionnaireQuestionTypeStyleProperties.FirstOrDefault(p => p.Name.Equals(_name, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Exposes the properties as the base interface type through a lazy projection over the
        /// live collection.
        /// </summary>
        IEnumerable<IBaseQuestionTypeStyleProperty> IBaseQuestionTypeStyle.QuestionTypeStyleProperties
        {
            get { return QuestionnaireQuestionTypeStyleProperties.Select(_property => _property); }
        }

        #region Extended Methods        

        /// <summary>
        /// Overridable hook that can add more original-to-copy entries after the properties are
        /// mapped; it is empty by default.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        { }

        #endregion
    }
}
