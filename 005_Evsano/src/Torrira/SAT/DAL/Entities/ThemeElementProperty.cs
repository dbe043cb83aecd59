/*
 * Stores one named value for a theme element and keeps its link to a Theme consistent from both
 * sides. Setting Theme removes this object from the previous theme's ThemeElementProperties, adds
 * it to the new one's, and copies the theme's Id and Version into ThemeId and Version. Changing
 * ThemeId or Version to a value that disagrees with the linked Theme drops the link instead. Deep
 * copying follows CreateCopy, GenerateChildMapping, then ReplaceReferences, and a Theme not found
 * in the mapping is shared by the copy rather than copied.
 */
#pragma warning disable 1591

namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class ThemeElementProperty : Evsano.API.Entities.IThemeElementProperty
    {
        /// <summary>
        /// Default constructor. Present because EF requires it.
        /// </summary>
        public ThemeElementProperty()
        {
        }
    
        [DataMember()]
        public virtual int Id { get; set; }

        [DataMember()]
        private int _version;
        public virtual int Version
        {
            get { return _version; }
            set
            {
                if (_version != value)
                {
                    // A version that differs from the theme's unlinks the theme before storing it;
                    // e.g. Theme.Version 3 and new value 4 sets Theme to null, then Version
                    // becomes 4.
                    if (this.Theme != null && this.Theme.Version != value)
                    {
                        this.Theme = null;
                    }
                    _version = value;
                }
            }
        }

        [DataMember()]
        public virtual byte ThemeElementType { get; set; }

        [DataMember()]
        private int _themeId;
        public virtual int ThemeId
        {
            get { return _themeId; }
            set
            {
                if (_themeId != value)
                {
                    // Same rule as Version: ThemeId 9 while Theme.Id is 7 unlinks the theme, which
                    // through FixupTheme removes this object from that theme's list, then 9 is
                    // stored.
                    if (this.Theme != null && this.Theme.Id != value)
                    {
                        this.Theme = null;
                    }
                    _themeId = value;
                }
            }
        }

        [DataMember()]
        public virtual string Name { get; set; }

        [DataMember()]
        public virtual string Value { get; set; }

        private Theme _theme;
        public virtual Theme Theme { 
            get 
            {
                return _theme;
            } 
            set 
            {
                // FixupTheme runs only when the reference really changes; previousValue lets it
                // detach from the old theme.
                if (!ReferenceEquals(_theme, value))
                {
                    var previousValue = _theme;
                    _theme = value;
                    this.FixupTheme(previousValue);
                }
            }
        }

        Evsano.API.Entities.ITheme Evsano.API.Entities.IThemeElementProperty.Theme { get => this.Theme; set => this.Theme = (Theme)value; }

        private void FixupTheme(Theme previousValue)
        {
            if (previousValue != null && previousValue.ThemeElementProperties.Contains(this))
            {
                previousValue.ThemeElementProperties.Remove(this);
            }
    
            if (this.Theme != null)
            {
                if (!this.Theme.ThemeElementProperties.Contains(this))
                {
                    this.Theme.ThemeElementProperties.Add(this);
                }
                // These writes happen after _theme is assigned, so the ThemeId and Version setters
                // see a matching theme and keep the link; a theme with Id 7 and Version 3 yields
                // ThemeId 7 and Version 3.
                if (ThemeId != this.Theme.Id)
                {
                    ThemeId = this.Theme.Id;
                }
                if (Version != this.Theme.Version)
                {
                    Version = this.Theme.Version;
                }
            }
        }
    
    	public virtual Evsano.API.Entities.IEntity CreateCopy()
    	{
    		return this.CreateCopy(null);
    	}
    	
    	public virtual Evsano.API.Entities.IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
    	{
    	 	var copy = unitOfWork == null ? new ThemeElementProperty() : unitOfWork.CreateObject<ThemeElementProperty>();
    
    		// Copies the scalar fields including ThemeId and Version, but not Id or Theme; on a
    		// copy made by the constructor Theme is null, so these setters only store values.
    		copy.Version = this.Version;
    		copy.ThemeElementType = this.ThemeElementType;
    		copy.ThemeId = this.ThemeId;
    		copy.Name = this.Name;
    		copy.Value = this.Value;
    		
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
    		var copy = (ThemeElementProperty) this.CreateCopy(unitOfWork);
    		
      		// Only this object is mapped unless CustomizeChildMapping adds entries, so the copy's
      		// Theme is normally set by ResetUnmappedReferences to the source's Theme.
      		mapping.Add(this, copy);
    		this.GenerateChildMapping(unitOfWork, mapping);
      		copy.ReplaceReferences(this, mapping);
      		
      		outMapping = mapping;
    		
    		return copy;
    	}
    
    	public virtual void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    		this.CustomizeChildMapping(unitOfWork, mapping);
    	}
    	
    	public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    	 	ReplaceReferences(source, mapping, new HashSet<Evsano.API.Entities.IEntity>());
    	}
    	
    	public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, ISet<Evsano.API.Entities.IEntity> replacedEntities)
    	{
    		// Recorded before recursing so a theme that leads back here does not process this copy
    		// again.
    		replacedEntities.Add(this);
    		
    		ReplaceMappedReferences(source, mapping, replacedEntities);
    		ResetUnmappedReferences(source, mapping);
    	}
    	
    	private void ReplaceMappedReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, ISet<Evsano.API.Entities.IEntity> replacedEntities)
    	{
    		Evsano.API.Entities.IEntity mappedCopy;
    			
    		if (((ThemeElementProperty)source).Theme != null && mapping.TryGetValue(((ThemeElementProperty)source).Theme, out mappedCopy))
    		{
     			// Linking the mapped theme copy runs FixupTheme, which adds this copy to its
     			// ThemeElementProperties and syncs ThemeId and Version.
     			this.Theme = (Theme)mappedCopy;
    			if (!replacedEntities.Contains(mappedCopy))
    			{
    				((Theme)mappedCopy).ReplaceReferences(((ThemeElementProperty)source).Theme, mapping, replacedEntities);
    			}
    		}
    	}
    	
    	private void ResetUnmappedReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    		// When the source has no theme or its theme was not copied, the copy points at the
    		// same Theme and, through FixupTheme, joins that theme's ThemeElementProperties; a
    		// null source theme leaves the copy's Theme null.
    		if (((ThemeElementProperty)source).Theme == null || !mapping.ContainsKey(((ThemeElementProperty)source).Theme))
    		{
     			this.Theme = ((ThemeElementProperty)source).Theme;
     		}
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
