/*
 * Keeps a category's themes and each theme's ThemeCategory back-reference in step, and builds deep
 * copies of a category with its themes. Reading Themes creates a FixupCollection on first use;
 * each add or remove it reports through CollectionChanged sets or clears the theme's
 * ThemeCategory. A deep copy runs in order: CreateCopy copies scalar fields, GenerateChildMapping
 * records a copy for each reachable theme, and ReplaceReferences fills the copy's Themes from that
 * mapping, so the mapping must be complete before references are replaced.
 */
#pragma warning disable 1591

namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    [DataContract()]
    public class ThemeCategory: Category, Evsano.API.Entities.IThemeCategory
    {
        /// <summary>
        /// Backing store for Themes; null until first read. Only a FixupCollection stored here gets
        /// the FixupThemes handler.
        /// </summary>
        private ICollection<Theme> _themes;
    
        /// <summary>
        /// Default constructor. Present because EF requires it.
        /// </summary>
        public ThemeCategory()
        {
        }
    
        /// <summary>
        /// The setter casts its value, so an IEnumerable that is not an ICollection&lt;Theme&gt;
        /// throws InvalidCastException.
        /// </summary>
        System.Collections.Generic.IEnumerable<Evsano.API.Entities.ITheme> Evsano.API.Entities.IThemeCategory.Themes { get => Themes; set => Themes = (System.Collections.Generic.ICollection<Theme>)value; }

        public virtual ICollection<Theme> Themes
        {
            get
            {
                if (_themes == null)
                {
                    var newCollection = new FixupCollection<Theme>();
                    newCollection.CollectionChanged += FixupThemes;
                    _themes = newCollection;
                }
                return _themes;
            }
            set
            {
                // Moves the FixupThemes subscription from the old collection to the new one, and
                // skips the same instance so the handler is not attached twice. A collection that
                // is not a FixupCollection gets no handler, and its changes leave ThemeCategory
                // untouched.
                if (!ReferenceEquals(_themes, value))
                {
                    var previousValue = _themes as FixupCollection<Theme>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupThemes;
                    }
                    _themes = value;
                    var newValue = value as FixupCollection<Theme>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupThemes;
                    }
                }
            }
        }
        
        private void FixupThemes(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Theme item in e.NewItems)
                {
                    item.ThemeCategory = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Theme item in e.OldItems)
                {
                    // Clears only when the removed theme still points here, so a theme already
                    // moved to another category keeps its new owner.
                    if (ReferenceEquals(item.ThemeCategory, this))
                    {
                        item.ThemeCategory = null;
                    }
                }
            }
        }
    
    	public override Evsano.API.Entities.IEntity CreateCopy()
    	{
    		return this.CreateCopy(null);
    	}
    	
    	public override Evsano.API.Entities.IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
    	{
    	 	// Copies only Name and ContextId; Id and Themes are not copied, so the copy's Themes
    	 	// starts empty.
    	 	var copy = unitOfWork == null ? new ThemeCategory() : unitOfWork.CreateObject<ThemeCategory>();
    
    		copy.Name = this.Name;
    		copy.ContextId = this.ContextId;
    		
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
    		var copy = (ThemeCategory) this.CreateCopy(unitOfWork);
    		
      		// The root is mapped first so references back to this category can resolve to the
      		// copy.
      		mapping.Add(this, copy);
    		this.GenerateChildMapping(unitOfWork, mapping);
      		copy.ReplaceReferences(this, mapping);
      		
      		outMapping = mapping;
    		
    		return copy;
    	}
    
    	public override void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    		// Iterates a snapshot so the collection may change while copies are made. A theme
    		// already present as a key or as a copy is skipped, which stops repeats and cycles; a
    		// theme reached earlier through another path keeps its first copy.
    		foreach (var themeItem in this.Themes.ToArray())
    		{
    			if (!mapping.ContainsKey(themeItem) && !mapping.Values.Contains(themeItem))
    			{
    				mapping.Add(themeItem, themeItem.CreateCopy(unitOfWork));
    				themeItem.GenerateChildMapping(unitOfWork, mapping);
    			}
    		}
    		
    		this.CustomizeChildMapping(unitOfWork, mapping);
    	}
    	
    	public override void ReplaceReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    	 	ReplaceReferences(source, mapping, new HashSet<Evsano.API.Entities.IEntity>());
    	}
    	
    	public override void ReplaceReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, ISet<Evsano.API.Entities.IEntity> replacedEntities)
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
    			
     		foreach (var sourceReferenceTheme in (((ThemeCategory)source).Themes).ToArray())
    		{
    			if (sourceReferenceTheme != null && mapping.TryGetValue(sourceReferenceTheme, out mappedCopy))
    			{
     				// Adding to the copy's FixupCollection sets the theme copy's ThemeCategory to
     				// this copy. Themes absent from the mapping are not added and stay only with
     				// the source category.
     				this.Themes.Add((Theme)mappedCopy);
    				if (!replacedEntities.Contains(mappedCopy))
    				{
    					((Theme)mappedCopy).ReplaceReferences(sourceReferenceTheme, mapping, replacedEntities);
    				}
    			}
    		}
    	}
    	
    	private void ResetUnmappedReferences(Evsano.API.Entities.IEntity source, IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
    	{
    	}
    	
    	public override int GetHashCode()
    	{
    	 	// The mapping dictionary and replacedEntities set hash by this Id.
    	 	return this.Id;
    	}
    }
}
