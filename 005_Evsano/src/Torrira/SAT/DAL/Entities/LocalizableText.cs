/*
 * Stores one text in one language, with a version number, behind the same copy interface as the
 * other entities. It refers to no other entities, so a deep copy is the shallow copy plus its own
 * mapping entry, and both ReplaceReferences overloads do nothing.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class LocalizableText : ILocalizableText
    {
        [DataMember]
        public virtual int Id { get; set; }
        /// <summary>
        /// Serialized through the field; the Version property itself has no DataMember attribute.
        /// </summary>
        [DataMember]
        private int _version;
        public virtual int Version
        {
            get { return _version; }
            set { _version = value; }
        }
        [DataMember]
        public virtual string Language { get; set; }
        [DataMember]
        public virtual string Text { get; set; }

        #region IEntity Members

        public virtual IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies Version, Language and Text but not Id. The new object comes from the unit of
            // work when one is supplied.
            LocalizableText copy = unitOfWork == null ? new LocalizableText() : unitOfWork.CreateObject<LocalizableText>();

            copy.Version = Version;
            copy.Language = Language;
            copy.Text = Text;

            return copy;
        }


        public virtual IEntity CreateDeepCopy()
        {
            return this.CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            LocalizableText copy = (LocalizableText)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // There are no children to map; only the overridable hook runs, so a subclass can
            // still add entries.
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
        }
        /// <summary>
        /// Equals is not overridden, so two texts with the same Id are still distinct keys in a
        /// mapping, only with equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;

        }

        #endregion
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        { }
    }
}
