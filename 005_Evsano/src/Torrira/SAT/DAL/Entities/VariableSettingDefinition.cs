/*
 * Describes a kind of variable setting by name, stored type and whether it can be translated, with
 * no references to other entities. The copy methods therefore copy only those scalars. A deep copy
 * maps this to a fresh copy and has no references to rewrite.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Torrira.SAT.DAL.Entities
{ 
    [DataContract]
    public class VariableSettingDefinition : IVariableSettingDefinition
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual string Name { get; set; }
    
        /// <summary>
        /// Raw storage for Type; the Type property casts to and from this byte, so CreateCopy
        /// carries the type by copying it.
        /// </summary>
        [DataMember]
        internal virtual byte SettingType { get; set; }
    
        [DataMember]
        public virtual bool Translatable { get; set; }


        #endregion

        #region IEntity Methods

        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Id is not copied, so the copy is a new entity; with a unit of work, it is created
        /// through CreateObject.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            VariableSettingDefinition entity;

            if (unitOfWork == null)
                entity = new VariableSettingDefinition();
            else
                entity = unitOfWork.CreateObject<VariableSettingDefinition>();

            entity.Name = this.Name;
            entity.SettingType = this.SettingType;
            entity.Translatable = this.Translatable;

            return entity;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return this.CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;

            return this.CreateDeepCopy(unitOfWork, out mapping);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();

            var copy = (VariableSettingDefinition)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            // Only CustomizeChildMapping can add entries, so by default the returned mapping holds
            // just this and its copy.
            this.GenerateChildMapping(unitOfWork, mapping);

            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// There are no navigation properties, so there is nothing to rewire; both overloads leave
        /// the copy as CreateCopy made it.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // Do nothing by default
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Do nothing by default
        }

        #endregion

        public override int GetHashCode()
        {
            // The hash depends only on Id, so keep Id fixed while the entity is a key in a copy
            // mapping.
            return (int)this.Id;
        }

        #region IMetadataEntity

        /// <summary>
        /// Always 0; the definition carries no version of its own.
        /// </summary>
        public int Version
        {
            get { return 0; }
        }

        public VariableSettingType Type
        {
            get { return (VariableSettingType)this.SettingType; }
            set { this.SettingType = (byte)value; }
        }

        #endregion

        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }
}
