/*
 * Holds a default text entry with a name, a type byte and an item byte, plus the copy routines of
 * the entity API. The entity holds no references to other entities, so a deep copy is a field copy
 * stored in a mapping under the source.
 */
#pragma warning disable 1591

namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class ThemeDefaultText: Evsano.API.Entities.IThemeDefaultText
    {
        /// <summary>
        /// Default constructor. Present because EF requires it.
        /// </summary>
        public ThemeDefaultText()
        {
        }
    
        [DataMember()]
        public virtual int Id { get; set; }

        [DataMember()]
        public virtual string Name { get; set; }

        [DataMember()]
        public virtual byte Type { get; set; }

        [DataMember()]
        public virtual byte Item { get; set; }

        /// <summary>
        /// The backing field, not the UseS2 property, carries DataMember, so serialization reads
        /// and writes the field directly; it starts as false.
        /// </summary>
        [DataMember()]
        private bool _useS2 = false;

        /// <summary>
        /// Always 0; no version is stored for this entity.
        /// </summary>
        public int Version { get => 0; }

        /// <summary>
        /// Views the raw Type byte as the enum; any stored byte converts, even one with no named
        /// member.
        /// </summary>
        public Evsano.API.Enums.ThemeDefaultTextType TypeEnum { get => (Evsano.API.Enums.ThemeDefaultTextType)this.Type; set => this.Type = (byte)value; }

        public virtual bool UseS2 { get => _useS2; set => _useS2 = value; }

        public virtual Evsano.API.Entities.IEntity CreateCopy()
    	{
    		return this.CreateCopy(null);
    	}
    	
    	public virtual Evsano.API.Entities.IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
    	{
    	 	// Copies Name, Type, Item and UseS2 but not Id; with a unit of work the new object
    	 	// comes from it instead of the constructor.
    	 	var copy = unitOfWork == null ? new ThemeDefaultText() : unitOfWork.CreateObject<ThemeDefaultText>();
    
    		copy.Name = this.Name;
    		copy.Type = this.Type;
    		copy.Item = this.Item;
    		copy.UseS2 = this.UseS2;
    		
    		return copy;
    	}
    	
    	public virtual Evsano.API.Entities.IEntity CreateDeepCopy()
    	{
    		return this.CreateDeepCopy(null);
    	}
    	
    	public virtual Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
    	{
    	 	IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping;
    	 	return this.CreateDeepCopy(unitOfWork, out mapping);
    	}
    	
    	public virtual Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork, out IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> outMapping)
    	{
    		var mapping = new Dictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity>();
    		var copy = (ThemeDefaultText) this.CreateCopy(unitOfWork);
    		
      		mapping.Add(this, copy);
    		this.GenerateChildMapping(unitOfWork, mapping);
      		copy.ReplaceReferences(this, mapping);
      		
      		outMapping = mapping;
    		
    		return copy;
    	}
    
    	public virtual void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    		// There are no child entities to map; only the CustomizeChildMapping hook runs, which
    		// is empty here and open to subclasses.
    		this.CustomizeChildMapping(unitOfWork, mapping);
    	}
    	
    	public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    	}
    	
    	/// <summary>
    	/// Nothing to rewire, since the entity holds no references; replacedEntities is left
    	/// unchanged.
    	/// </summary>
    	public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, ISet<Evsano.API.Entities.IEntity> replacedEntities)
    	{
    	}
    	
    	public override int GetHashCode()
    	{
    	 	return this.Id;
    	}
    	
    	protected virtual void CustomizeChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    	}
    }
}
