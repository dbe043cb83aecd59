/*
 * Stores one named string value of a question-type style, keyed by questionnaire, version and
 * owning style id; the owning style's collection fixup sets those ids when the property is added.
 * It has no navigation references, so a deep copy is a shallow copy of every field except Id,
 * registered in a fresh mapping, and ReplaceReferences does nothing.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class QuestionnaireQuestionTypeStyleProperty : IQuestionnaireQuestionTypeStyleProperty
    {
        #region Primitive Properties

        [DataMember]
        public virtual int QuestionnaireId { get; set; }

        [DataMember]
        public virtual int Version { get; set; }

        [DataMember]
        public virtual int QuestionnaireQuestionTypeStyleId { get; set; }

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual string Value { get; set; }

        #endregion Primitive Properties

        #region IEntity

        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies every value except Id, including QuestionnaireQuestionTypeStyleId. When the copy
        /// is added to a copied style's FixupCollection, that style's fixup overwrites this id.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var item = unitOfWork == null ? new QuestionnaireQuestionTypeStyleProperty() : unitOfWork.CreateObject<QuestionnaireQuestionTypeStyleProperty>();

            item.QuestionnaireId = QuestionnaireId;
            item.Version = Version;
            item.QuestionnaireQuestionTypeStyleId = QuestionnaireQuestionTypeStyleId;
            item.Name = Name;
            item.Value = Value;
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

        /// <summary>
        /// The returned mapping holds this entity, its copy and anything CustomizeChildMapping
        /// adds; ReplaceReferences on the copy changes nothing.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (QuestionnaireQuestionTypeStyleProperty)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// There are no references to rewire, so both overloads are empty and leave
        /// replacedEntities untouched.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
        }




        #endregion IEntity

        /// <summary>
        /// Properties with equal Id share a hash, so Id must stay unchanged while the property is a
        /// mapping key.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        #region Extended Methods

        /// <summary>
        /// Overridable hook for extra mapping entries; it is empty by default.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        { }
        #endregion
    }
}
