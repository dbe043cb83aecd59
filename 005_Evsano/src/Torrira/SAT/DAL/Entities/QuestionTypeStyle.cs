/*
 * Represents a named style for a question type that owns a collection of QuestionTypeStyleProperty
 * name/value entries and is serializable as a data contract. Changing either end of a relationship
 * runs a fixup that updates the other end: assigning QuestionType adds this style to that type's
 * QuestionTypeStyles and syncs QuestionTypeId, and changes to the property collection repoint each
 * property's QuestionTypeStyle. Deep copy works in two passes: GenerateChildMapping builds an
 * original-to-copy dictionary over the style and its properties, then ReplaceReferences rewires
 * each copy through that dictionary and keeps links to unmapped entities as they were.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using Evsano.API.Entities;
using Evsano.Model;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public partial class QuestionTypeStyle : Evsano.API.Entities.IQuestionTypeStyle
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
        public virtual int ContextId
        {
            get;
            set;
        }

        [DataMember]
        public virtual string Name
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<DateTime> CreationDate
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<DateTime> LastModificationDate
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<int> LastModifiedBy
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized as the backing field, so deserialization writes it directly and skips the
        /// setter's check against QuestionType.
        /// </summary>
        [DataMember]
        private int _questionTypeId;
        public virtual int QuestionTypeId
        {
            get
            {
                return _questionTypeId;
            }
            set
            {
                // An id that disagrees with a loaded QuestionType drops the navigation reference
                // so the two cannot name different types. For example, with QuestionType.Id 5, the
                // value 7 clears QuestionType while 5 keeps it. Clearing runs FixupQuestionType,
                // which removes this style from the old type's QuestionTypeStyles.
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

        #region IQuestionTypeStyle Members

        System.Collections.Generic.IEnumerable<Evsano.API.Entities.IQuestionTypeStyleProperty> Evsano.API.Entities.IQuestionTypeStyle.QuestionTypeStyleProperties 
        {
            get { return QuestionTypeStyleProperties; }
            // The cast throws InvalidCastException unless the value is an
            // ICollection<QuestionTypeStyleProperty>. Assigning through the property setter
            // applies the same handler subscription rules.
            set { QuestionTypeStyleProperties = (System.Collections.Generic.ICollection<QuestionTypeStyleProperty>)value; }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Serialized as the field, so a deserialized collection is stored without the setter and
        /// has no CollectionChanged handler attached.
        /// </summary>
        [DataMember]
        private ICollection<QuestionTypeStyleProperty> _questionTypeStyleProperties;
        public virtual ICollection<QuestionTypeStyleProperty> QuestionTypeStyleProperties
        {
            get
            {
                // Created lazily on first read with the fixup handler attached, so callers never
                // get null and added items have their back-reference set.
                if (_questionTypeStyleProperties == null)
                {
                    var newCollection = new FixupCollection<QuestionTypeStyleProperty>();
                    newCollection.CollectionChanged += FixupQuestionTypeStyleProperties;
                    _questionTypeStyleProperties = newCollection;
                }
                return _questionTypeStyleProperties;
            }
            set
            {
                // The handler moves from the old collection to the new one only when they are
                // different objects. A collection that is not a FixupCollection is stored but gets
                // no handler, so adding to it does not update the items' QuestionTypeStyle.
                if (!ReferenceEquals(_questionTypeStyleProperties, value))
                {
                    var previousValue = _questionTypeStyleProperties as FixupCollection<QuestionTypeStyleProperty>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestionTypeStyleProperties;
                    }
                    _questionTypeStyleProperties = value;
                    var newValue = value as FixupCollection<QuestionTypeStyleProperty>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestionTypeStyleProperties;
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
                // Reassigning the same reference skips the fixup entirely.
                if (!ReferenceEquals(_questionType, value))
                {
                    // The old value is handed to the fixup so this style can be taken out of the
                    // previous type's collection.
                    var previousValue = _questionType;
                    _questionType = value;
                    FixupQuestionType(previousValue);
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any IQuestionType that is not a QuestionType.
        /// </summary>
        Evsano.API.Entities.IQuestionType Evsano.API.Entities.IQuestionTypeStyle.QuestionType { get { return this.QuestionType; } set { this.QuestionType = (QuestionType)value; } }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps both ends consistent after QuestionType changes: the style leaves the previous
        /// type's QuestionTypeStyles, joins the new type's list if it is not already there, and
        /// QuestionTypeId takes the new type's Id. The Contains checks prevent duplicates when the
        /// other side has already made the change. Setting QuestionType to null removes the style
        /// from the old type but leaves QuestionTypeId unchanged.
        /// </summary>
        private void FixupQuestionType(QuestionType previousValue)
        {
            if (previousValue != null && previousValue.QuestionTypeStyles.Contains(this))
            {
                previousValue.QuestionTypeStyles.Remove(this);
            }

            if (QuestionType != null)
            {
                if (!QuestionType.QuestionTypeStyles.Contains(this))
                {
                    QuestionType.QuestionTypeStyles.Add(this);
                }
                if (QuestionTypeId != QuestionType.Id)
                {
                    // Going through the setter does not clear QuestionType here, because the new
                    // id matches QuestionType.Id.
                    QuestionTypeId = QuestionType.Id;
                }
            }
        }

        /// <summary>
        /// Runs on each change to the lazily created collection. Setting item.QuestionTypeStyle
        /// triggers the item's own fixup. That fixup's Contains check finds the item already
        /// present, so it is not added twice.
        /// </summary>
        private void FixupQuestionTypeStyleProperties(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionTypeStyleProperty item in e.NewItems)
                {
                    item.QuestionTypeStyle = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionTypeStyleProperty item in e.OldItems)
                {
                    // An item already moved to another style keeps that owner; only items that
                    // still point here are detached.
                    if (ReferenceEquals(item.QuestionTypeStyle, this))
                    {
                        item.QuestionTypeStyle = null;
                    }
                }
            }
        }

        #endregion
        #region CopyObject

        public virtual Evsano.API.Entities.IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies the scalar fields and QuestionTypeId into a new instance, created by the unit of
        /// work when one is given. Id, the QuestionType reference and the properties are left for
        /// the deep copy to wire.
        /// </summary>
        public virtual Evsano.API.Entities.IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            var newObject = (unitOfWork == null) ? new QuestionTypeStyle() : unitOfWork.CreateObject<QuestionTypeStyle>();
            newObject.ContextId = ContextId;
            newObject.Name = Name;
            newObject.CreationDate = CreationDate;
            newObject.CreatedBy = CreatedBy;
            newObject.LastModificationDate = LastModificationDate;
            newObject.LastModifiedBy = LastModifiedBy;
            newObject.QuestionTypeId = QuestionTypeId;
            return newObject;
        }

        #endregion

        #region DeepCopyObject

        public virtual Evsano.API.Entities.IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public virtual Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> outMapping;
            return CreateDeepCopy(unitOfWork, out outMapping);
        }

        /// <summary>
        /// Starts the mapping with this→copy, adds the properties, then rewires the copy. For a
        /// style S with properties P1 and P2 the mapping is {S→S', P1→P1', P2→P2'}.
        /// ReplaceReferences adds P1' and P2' to S'.QuestionTypeStyleProperties, and because
        /// S.QuestionType is not a key, S' gets the same QuestionType as S.
        /// </summary>
        public virtual Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork, out System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> outMapping)
        {
            var mapping = new Dictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity>();
            var newSelf = (QuestionTypeStyle)CreateCopy(unitOfWork);
            mapping.Add(this, newSelf);
            GenerateChildMapping(unitOfWork, mapping);
            newSelf.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return newSelf;
        }

        public virtual void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            // Iterates a snapshot of the collection. An item already present as a key was copied
            // earlier, and one present as a value is itself a copy, so both are skipped.
            foreach (var item in QuestionTypeStyleProperties.ToArray())
            {
                if (!mapping.ContainsKey(item) && !mapping.Values.Contains(item))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            // Called last, so the hook sees a mapping that already holds every property.
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<Evsano.API.Entities.IEntity>());
        }

        /// <summary>
        /// Marks this entity as handled before recursing, so a cycle through QuestionType or the
        /// properties ends instead of repeating. Mapped links are redirected first; then links to
        /// entities outside the mapping are taken from source.
        /// </summary>
        public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, System.Collections.Generic.ISet<Evsano.API.Entities.IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences((QuestionTypeStyle)source, mapping, replacedEntities);
            ResetUnmappedReferences((QuestionTypeStyle)source, mapping);
        }

        private void ReplaceMappedReferences(QuestionTypeStyle source, IDictionary<IEntity, IEntity> mapping, System.Collections.Generic.ISet<Evsano.API.Entities.IEntity> replacedEntities)
        {
            Evsano.API.Entities.IEntity newEntity;

            // A link to a mapped entity is redirected to its copy, and that copy is rewired only
            // if it has not been handled yet.
            if (source.QuestionType != null && mapping.TryGetValue(source.QuestionType, out newEntity))
            {
                this.QuestionType = (QuestionType)newEntity;
                if (!replacedEntities.Contains(newEntity))
                {
                    ((QuestionType)newEntity).ReplaceReferences(source.QuestionType, mapping, replacedEntities);
                }
            }

            foreach (var item in source.QuestionTypeStyleProperties.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out newEntity))
                {
                    // The copy is added through the collection, so when it is a FixupCollection
                    // the change handler points the copy back at this style.
                    QuestionTypeStyleProperties.Add((QuestionTypeStyleProperty)newEntity);
                    if (!replacedEntities.Contains(newEntity))
                    {
                        ((QuestionTypeStyleProperty)newEntity).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
        }

        private void ResetUnmappedReferences(QuestionTypeStyle source, IDictionary<IEntity, IEntity> mapping)
        {
            // A null or unmapped QuestionType is shared with the source rather than copied. The
            // assignment's fixup adds this copy to that type's QuestionTypeStyles.
            if (source.QuestionType == null || !mapping.ContainsKey(source.QuestionType))
            {
                QuestionType = source.QuestionType;
            }
        }
        #endregion

        #region GetHashCode

        /// <summary>
        /// The hash follows Id, so entities that still have Id 0 share one hash code, and an
        /// entity's hash changes when its Id is assigned.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        #endregion
    }
}
