/*
 * Stores a localized text for a theme, linked to a Theme and to a ThemeDefaultText, with the copy
 * routines of the entity API. The Theme link is kept in step from both sides: setting it moves
 * this text between themes' ThemeTexts and copies the theme's Id and Version, while the
 * ThemeDefaultText link only syncs ThemeDefaultTextId. Changing either id to a value that
 * disagrees with the linked object drops that link. In a deep copy each reference found in the
 * mapping points to its copy, and each one not found is shared with the source.
 */
#pragma warning disable 1591

namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class ThemeText : LocalizableText, Evsano.API.Entities.IThemeText
    {
        /// <summary>
        /// Default constructor. Present because EF requires it.
        /// </summary>
        public ThemeText()
        {
        }
    
        [DataMember()]
        private int _themeDefaultTextId;
        public virtual int ThemeDefaultTextId
        {
            get { return _themeDefaultTextId; }
            set
            {
                if (_themeDefaultTextId != value)
                {
                    // An id that differs from the linked default text's Id clears the link first;
                    // e.g. linked Id 5 and new value 6 sets ThemeDefaultText to null, then stores
                    // 6.
                    if (this.ThemeDefaultText != null && this.ThemeDefaultText.Id != value)
                    {
                        this.ThemeDefaultText = null;
                    }
                    _themeDefaultTextId = value;
                }
            }
        }

        [DataMember()]
        private int _themeId;
        public virtual int ThemeId
        {
            get { return _themeId; }
            set
            {
                if (_themeId != value)
                {
                    // Clearing Theme runs FixupTheme, which removes this text from the old theme's
                    // ThemeTexts before the new id is stored.
                    if (this.Theme != null && this.Theme.Id != value)
                    {
                        this.Theme = null;
                    }
                    _themeId = value;
                }
            }
        }

        private ThemeDefaultText _themeDefaultText;
        public virtual ThemeDefaultText ThemeDefaultText { 
            get 
            {
                return _themeDefaultText;
            } 
            set 
            {
                if (!ReferenceEquals(_themeDefaultText, value))
                {
                    var previousValue = _themeDefaultText;
                    _themeDefaultText = value;
                    // Setting null leaves ThemeDefaultTextId as it was; only a non-null default
                    // text rewrites the id.
                    this.FixupThemeDefaultText(previousValue);
                }
            }
        }

        Evsano.API.Entities.IThemeDefaultText Evsano.API.Entities.IThemeText.ThemeDefaultText { get => this.ThemeDefaultText; set => this.ThemeDefaultText = (ThemeDefaultText)value; }

        private Theme _theme;
        public virtual Theme Theme { 
            get 
            {
                return _theme;
            } 
            set 
            {
                if (!ReferenceEquals(_theme, value))
                {
                    var previousValue = _theme;
                    _theme = value;
                    this.FixupTheme(previousValue);
                }
            }
        }

        Evsano.API.Entities.ITheme Evsano.API.Entities.IThemeText.Theme { get => this.Theme; set => this.Theme = (Theme)value; }

        private void FixupThemeDefaultText(ThemeDefaultText previousValue)
        {
            // ThemeDefaultText keeps no collection of texts, so unlike FixupTheme there is no list
            // on the other side to update.
            if (this.ThemeDefaultText != null)
            {
                if (ThemeDefaultTextId != this.ThemeDefaultText.Id)
                {
                    ThemeDefaultTextId = this.ThemeDefaultText.Id;
                }
            }
        }
    
        private void FixupTheme(Theme previousValue)
        {
            if (previousValue != null && previousValue.ThemeTexts.Contains(this))
            {
                previousValue.ThemeTexts.Remove(this);
            }
    
            if (this.Theme != null)
            {
                if (!this.Theme.ThemeTexts.Contains(this))
                {
                    this.Theme.ThemeTexts.Add(this);
                }
                // Runs after _theme is assigned, so the ThemeId setter sees a matching theme and
                // keeps the link; the inherited Version is then overwritten with the theme's
                // version.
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
    
    	public override Evsano.API.Entities.IEntity CreateCopy()
    	{
    		return this.CreateCopy(null);
    	}
    	
    	public override Evsano.API.Entities.IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
    	{
    	 	var copy = unitOfWork == null ? new ThemeText() : unitOfWork.CreateObject<ThemeText>();
    
    		// Copies the inherited Version, Language and Text plus both id fields, but not Id or
    		// either navigation reference.
    		copy.Version = this.Version;
    		copy.Language = this.Language;
    		copy.Text = this.Text;
    		copy.ThemeDefaultTextId = this.ThemeDefaultTextId;
    		copy.ThemeId = this.ThemeId;
    		
    		return copy;
    	}
    	
    	public override Evsano.API.Entities.IEntity CreateDeepCopy()
    	{
    		return this.CreateDeepCopy(null);
    	}
    	
    	public override Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
    	{
    	 	IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping;
    	 	return this.CreateDeepCopy(unitOfWork, out mapping);
    	}
    	
    	public override Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork, out IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> outMapping)
    	{
    		var mapping = new Dictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity>();
    		var copy = (ThemeText) this.CreateCopy(unitOfWork);
    		
      		// Only this text is mapped unless CustomizeChildMapping adds entries, so both
      		// references normally end up shared: the copy joins the source theme's ThemeTexts and
      		// points at the same default text.
      		mapping.Add(this, copy);
    		this.GenerateChildMapping(unitOfWork, mapping);
      		copy.ReplaceReferences(this, mapping);
      		
      		outMapping = mapping;
    		
    		return copy;
    	}
    
    	public override void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    		this.CustomizeChildMapping(unitOfWork, mapping);
    	}
    	
    	public override void ReplaceReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    	 	ReplaceReferences(source, mapping, new HashSet<Evsano.API.Entities.IEntity>());
    	}
    	
    	public override void ReplaceReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, ISet<Evsano.API.Entities.IEntity> replacedEntities)
    	{
    		// Recorded before recursing so entities that lead back to this copy do not process it
    		// twice.
    		replacedEntities.Add(this);
    		
    		ReplaceMappedReferences(source, mapping, replacedEntities);
    		ResetUnmappedReferences(source, mapping);
    	}
    	
    	private void ReplaceMappedReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, ISet<Evsano.API.Entities.IEntity> replacedEntities)
    	{
    		Evsano.API.Entities.IEntity mappedCopy;
    			
    		// The default text link is resolved before the theme link; setting a mapped copy runs
    		// the matching fixup, which syncs the id.
    		if (((ThemeText)source).ThemeDefaultText != null && mapping.TryGetValue(((ThemeText)source).ThemeDefaultText, out mappedCopy))
    		{
     			this.ThemeDefaultText = (ThemeDefaultText)mappedCopy;
    			if (!replacedEntities.Contains(mappedCopy))
    			{
    				((ThemeDefaultText)mappedCopy).ReplaceReferences(((ThemeText)source).ThemeDefaultText, mapping, replacedEntities);
    			}
    		}
    			
    		if (((ThemeText)source).Theme != null && mapping.TryGetValue(((ThemeText)source).Theme, out mappedCopy))
    		{
     			// Setting the theme copy adds this text to its ThemeTexts and copies its Id and
     			// Version.
     			this.Theme = (Theme)mappedCopy;
    			if (!replacedEntities.Contains(mappedCopy))
    			{
    				((Theme)mappedCopy).ReplaceReferences(((ThemeText)source).Theme, mapping, replacedEntities);
    			}
    		}
    	}
    	
    	private void ResetUnmappedReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    		// Each check is the inverse of its mapped case, so a reference set from the mapping
    		// above is not overwritten; an unmapped or null source reference is taken as is.
    		if (((ThemeText)source).ThemeDefaultText == null || !mapping.ContainsKey(((ThemeText)source).ThemeDefaultText))
    		{
     			this.ThemeDefaultText = ((ThemeText)source).ThemeDefaultText;
     		}
    		if (((ThemeText)source).Theme == null || !mapping.ContainsKey(((ThemeText)source).Theme))
    		{
     			this.Theme = ((ThemeText)source).Theme;
     		}
    	}
    	
    	public override int GetHashCode()
    	{
    	 	// The mapping dictionary and replacedEntities set hash by this Id; a fresh copy holds
    	 	// whatever Id it was created with, since CreateCopy does not set it.
    	 	return this.Id;
    	}
    }
}
