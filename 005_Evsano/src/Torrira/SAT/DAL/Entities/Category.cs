/*
 * A category record holding a name and a context id, with the same copy members as the other
 * entities. It holds no references to other entities, so the rewiring steps do nothing, and
 * Version is fixed at 0.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class Category : ICategory
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual int ContextId { get; set; }

        #endregion

        #region Constructors

        public Category()
        { }

        #endregion

        #region ICopiableEntity Members

        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies Name and ContextId only; Id stays at its default. With no unit of work a plain
        /// new object is built; otherwise the unit of work creates it.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var result = unitOfWork == null ? new Category() : unitOfWork.CreateObject<Category>();
            result.Name = Name;
            result.ContextId = ContextId;
            return result;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// The mapping holds only source→copy plus any entries an override of CustomizeChildMapping
        /// adds, because GenerateChildMapping passes straight to that hook.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();

            var result = (Category)CreateCopy(unitOfWork);
            mapping.Add(this, result);

            GenerateChildMapping(unitOfWork, mapping);

            result.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return result;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// There are no references to rewire, so both overloads do nothing.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        { }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        { }

        #endregion

        #region Managed by Microsoft Visual Studio

        /// <summary>
        /// The hash is the Id, so categories with no Id set all hash to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }

        /// <summary>
        /// A constant, since a category carries no version of its own.
        /// </summary>
        public int Version => 0;

        #endregion

        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }
}
