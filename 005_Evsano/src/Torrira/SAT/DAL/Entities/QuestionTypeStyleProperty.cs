/*
 * A name/value entry owned by one QuestionTypeStyle. Assigning QuestionTypeStyle moves the entry
 * between styles' property collections through FixupQuestionTypeStyle, while the style's
 * collection handler sets the reference back, so either side can be edited. Copy and deep copy
 * follow the same mapping-then-rewire scheme as QuestionTypeStyle, which calls these methods when
 * it copies its properties.
 */
using System;
using Evsano.Model;

namespace Torrira.SAT.DAL.Entities
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class QuestionTypeStyleProperty : Evsano.API.Entities.IQuestionTypeStyleProperty
    {
        #region Primitive Properties

        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Name
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Value
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Not a data member, so serialization carries Name and Value but not the owning style.
        /// </summary>
        private QuestionTypeStyle _questionTypeStyle;
        public virtual QuestionTypeStyle QuestionTypeStyle
        {
            get
            {
                return _questionTypeStyle;
            }
            set
            {
                // Reassigning the same style does nothing. This ends the round trip when the
                // style's collection handler sets this property to the style it already holds.
                if (!ReferenceEquals(_questionTypeStyle, value))
                {
                    var previousValue = _questionTypeStyle;
                    _questionTypeStyle = value;
                    FixupQuestionTypeStyle(previousValue);
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any IQuestionTypeStyle that is not a
        /// QuestionTypeStyle.
        /// </summary>
        Evsano.API.Entities.IQuestionTypeStyle Evsano.API.Entities.IQuestionTypeStyleProperty.QuestionTypeStyle { get { return this.QuestionTypeStyle; } set { this.QuestionTypeStyle = (QuestionTypeStyle)value; } }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Removing the entry from a FixupCollection fires the previous style's handler. That
        /// handler leaves the entry alone because its QuestionTypeStyle already points elsewhere.
        /// Adding it to the new style's collection fires the handler again, which assigns the same
        /// style and stops at the setter's reference check.
        /// </summary>
        private void FixupQuestionTypeStyle(QuestionTypeStyle previousValue)
        {
            if (previousValue != null && previousValue.QuestionTypeStyleProperties.Contains(this))
            {
                previousValue.QuestionTypeStyleProperties.Remove(this);
            }

            if (QuestionTypeStyle != null && !QuestionTypeStyle.QuestionTypeStyleProperties.Contains(this))
            {
                QuestionTypeStyle.QuestionTypeStyleProperties.Add(this);
            }
        }

        #endregion
        #region CopyObject

        public virtual Evsano.API.Entities.IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies only Name and Value; Id stays at its default and the owner is set later by
        /// ReplaceReferences or by adding the copy to a style.
        /// </summary>
        public virtual Evsano.API.Entities.IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            var newObject = (unitOfWork == null) ? new QuestionTypeStyleProperty() : unitOfWork.CreateObject<QuestionTypeStyleProperty>();
            newObject.Name = Name;
            newObject.Value = Value;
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
        /// Copying a lone property P maps only P→P', since GenerateChildMapping adds nothing by
        /// default. P's style is therefore unmapped, so ResetUnmappedReferences gives P' the same
        /// style, and the fixup adds P' to that style's collection beside P.
        /// </summary>
        public virtual Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork, out System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> outMapping)
        {
            var mapping = new System.Collections.Generic.Dictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity>();
            var newSelf = (QuestionTypeStyleProperty)CreateCopy(unitOfWork);
            mapping.Add(this, newSelf);
            GenerateChildMapping(unitOfWork, mapping);
            newSelf.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return newSelf;
        }

        public virtual void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            // Properties have no children of their own, so only the hook runs; QuestionTypeStyle
            // calls this for each property it copies.
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new System.Collections.Generic.HashSet<Evsano.API.Entities.IEntity>());
        }

        public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, System.Collections.Generic.ISet<Evsano.API.Entities.IEntity> replacedEntities)
        {
            // Marking this entity as handled first stops the style and its properties from
            // rewiring one another endlessly.
            replacedEntities.Add(this);
            ReplaceMappedReferences((QuestionTypeStyleProperty)source, mapping, replacedEntities);
            ResetUnmappedReferences((QuestionTypeStyleProperty)source, mapping);
        }

        private void ReplaceMappedReferences(QuestionTypeStyleProperty source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, System.Collections.Generic.ISet<Evsano.API.Entities.IEntity> replacedEntities)
        {
            Evsano.API.Entities.IEntity newEntity;

            // When the owning style was copied, this copy moves to the style's copy. During a
            // style deep copy that style copy is already in replacedEntities, so no further
            // recursion happens.
            if (source.QuestionTypeStyle != null && mapping.TryGetValue(source.QuestionTypeStyle, out newEntity))
            {
                this.QuestionTypeStyle = (QuestionTypeStyle)newEntity;
                if (!replacedEntities.Contains(newEntity))
                {
                    ((QuestionTypeStyle)newEntity).ReplaceReferences(source.QuestionTypeStyle, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(QuestionTypeStyleProperty source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            // A null or unmapped owner is taken from the source, so the copy joins the original
            // style's collection.
            if (source.QuestionTypeStyle == null || !mapping.ContainsKey(source.QuestionTypeStyle))
            {
                QuestionTypeStyle = source.QuestionTypeStyle;
            }
        }
        #endregion

        #region GetHashCode

        /// <summary>
        /// The hash follows Id, so unsaved entries with Id 0 share one hash code.
        /// </summary>
        public override int GetHashCode() 
        {
            return Id;
        }

        #endregion
    }
}
