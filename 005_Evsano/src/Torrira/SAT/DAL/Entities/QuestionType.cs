/*
 * Represents one question type record: scalar settings, a foreign key and object reference to its
 * QuestionTypeGroup, and child collections of styles and setting definitions. Setters on the
 * reference, the key and the collections keep both ends of each association in step, so assigning
 * either end updates the other. CreateCopy copies only scalar values. CreateDeepCopy maps the type
 * and its styles to fresh copies, then ReplaceReferences rewires the copy to those copies or back
 * to unmapped originals. The remaining members add setting definitions and look them up by name.
 */
namespace Torrira.SAT.DAL.Entities
{
    using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    using Evsano.Model;

    [DataContract()]
    public class QuestionType : IQuestionType, IEntity, IMetadataEntity
    {
        #region Constructors
        public QuestionType()
        {
        }

        #endregion

        #region Primitive Properties
        [DataMember()]
        public virtual int Id {get;set;}
        [DataMember()]
        public virtual string Name {get;set;}
        /// <summary>
        /// Serialized through the field, so deserialization sets the key without running the setter
        /// and without clearing QuestionTypeGroup. The group reference itself is not a data member;
        /// only this key is serialized.
        /// </summary>
        [DataMember()]
        private int _questionTypeGroupId;
        public virtual int QuestionTypeGroupId
        {
            get
            {
                return _questionTypeGroupId;
            }
            set
            {
                // Keeps key and reference consistent by dropping a loaded group whose Id differs.
                // Example: a group with Id 5 is attached and the key is set to 7.
                // QuestionTypeGroup becomes null, which removes this type from that group's
                // QuestionTypes, and then 7 is stored. Setting a value equal to the attached
                // group's Id keeps the group.
                if (_questionTypeGroupId != value)
                {
                    if (this.QuestionTypeGroup != null && this.QuestionTypeGroup.Id != value)
                    {
                        this.QuestionTypeGroup = null;
                    }
                    _questionTypeGroupId = value;
                }
            }
        }
        [DataMember()]
        public virtual string QuestionHTMLTemplate {get;set;}
        [DataMember()]
        public virtual string DisplayIconUrl {get;set;}
        [DataMember()]
        public virtual string EditorControlName {get;set;}
        [DataMember()]
        public virtual string QuickEditorControlName {get;set;}
        [DataMember()]
        public virtual string TranslatorControlName {get;set;}
        [DataMember()]
        public virtual string ValidatorClassName {get;set;}
        [DataMember()]
        public virtual string ManagerAssemblyName {get;set;}
        [DataMember()]
        public virtual string ManagerClassName {get;set;}
        [DataMember()]
        private bool _hasNoRender;
        public virtual bool HasNoRender
        {
            get
            {
                return _hasNoRender;
            }
            set
            {
                _hasNoRender = value;
            }
        }
        [DataMember()]
        public virtual bool IsSingleVariable {get;set;}

        #endregion

        #region Navigation Properties
        /// <summary>
        /// Not a data member, so only QuestionTypeGroupId survives serialization.
        /// </summary>
        private QuestionTypeGroup _questionTypeGroup;
        public virtual QuestionTypeGroup QuestionTypeGroup
        {
            get
            {
                return _questionTypeGroup;
            }
            set
            {
                // Fixup runs only on a real change, which also ends the recursion. The group's
                // collection handler assigns this same group back, and the reference check turns
                // that into a no-op.
                if (!ReferenceEquals(_questionTypeGroup, value))
                {
                    var previousValue = _questionTypeGroup;
                    _questionTypeGroup = value;
                    FixupQuestionTypeGroup(previousValue);
                }
            }
        }
    
        [DataMember()]
        private ICollection<QuestionTypeStyle> _questionTypeStyles;
        public virtual ICollection<QuestionTypeStyle> QuestionTypeStyles
        {
            get
            {
                // Lazily creates a FixupCollection with FixupQuestionTypeStyles attached, so
                // adding or removing through this property updates each style's QuestionType.
                if (_questionTypeStyles == null)
                {
                    var newCollection = new FixupCollection<QuestionTypeStyle>();
                    newCollection.CollectionChanged += FixupQuestionTypeStyles;
                    _questionTypeStyles = newCollection;
                }
                return _questionTypeStyles;
            }
            set
            {
                // Moves the handler from the old collection to the new one. A value that is not a
                // FixupCollection is stored with no handler, so later changes to it do not update
                // the styles' QuestionType.
                if (!ReferenceEquals(_questionTypeStyles, value))
                {
                    var previousValue = _questionTypeStyles as FixupCollection<QuestionTypeStyle>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestionTypeStyles;
                    }
                    _questionTypeStyles = value;
                    var newValue = value as FixupCollection<QuestionTypeStyle>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestionTypeStyles;
                    }
                }
            }
        }

        [DataMember()]
        private ICollection<QuestionTypeSettingDefinition> _questionTypeSettingDefinitions;
        public virtual ICollection<QuestionTypeSettingDefinition> QuestionTypeSettingDefinitions
        {
            get
            {
                if (_questionTypeSettingDefinitions == null)
                {
                    var newCollection = new FixupCollection<QuestionTypeSettingDefinition>();
                    newCollection.CollectionChanged += FixupQuestionTypeSettingDefinitions;
                    _questionTypeSettingDefinitions = newCollection;
                }
                return _questionTypeSettingDefinitions;
            }
            set
            {
                // Same handler swap as QuestionTypeStyles, using
                // FixupQuestionTypeSettingDefinitions.
                if (!ReferenceEquals(_questionTypeSettingDefinitions, value))
                {
                    var previousValue = _questionTypeSettingDefinitions as FixupCollection<QuestionTypeSettingDefinition>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupQuestionTypeSettingDefinitions;
                    }
                    _questionTypeSettingDefinitions = value;
                    var newValue = value as FixupCollection<QuestionTypeSettingDefinition>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupQuestionTypeSettingDefinitions;
                    }
                }
            }
        }
    
        #region API Explicit Interface Implementations

        /// <summary>
        /// Interface setters cast to the concrete types, so a value from another implementation
        /// throws InvalidCastException. The collection setters likewise need an ICollection of the
        /// concrete item type.
        /// </summary>
        IQuestionTypeGroup IQuestionType.QuestionTypeGroup
        {
            get { return this.QuestionTypeGroup; }
            set { this.QuestionTypeGroup = (QuestionTypeGroup)value; }
        }

        IEnumerable<IQuestionTypeStyle> IQuestionType.QuestionTypeStyles
        {
            get { return QuestionTypeStyles; }
            set { QuestionTypeStyles = (ICollection<QuestionTypeStyle>)value; }
        }

        IEnumerable<IQuestionTypeSettingDefinition> IQuestionType.QuestionTypeSettingDefinitions
        {
            get { return QuestionTypeSettingDefinitions; }
            set { QuestionTypeSettingDefinitions = (ICollection<QuestionTypeSettingDefinition>)value; }
        }

        #endregion
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Runs after the reference has changed. It detaches this type from the previous group's
        /// list and attaches it to the new group's list if missing. It then copies the new group's
        /// Id into the key. Setting null leaves QuestionTypeGroupId unchanged.
        /// </summary>
        private void FixupQuestionTypeGroup(QuestionTypeGroup previousValue)
        {
            if (previousValue != null && previousValue.QuestionTypes.Contains(this))
            {
                previousValue.QuestionTypes.Remove(this);
            }
    
            if (QuestionTypeGroup != null)
            {
                if (!QuestionTypeGroup.QuestionTypes.Contains(this))
                {
                    QuestionTypeGroup.QuestionTypes.Add(this);
                }
                if (QuestionTypeGroupId != QuestionTypeGroup.Id)
                {
                    // The key setter sees a matching group Id here, so it keeps the reference.
                    QuestionTypeGroupId = QuestionTypeGroup.Id;
                }
            }
        }
    
        /// <summary>
        /// Added styles are pointed at this type. A removed style is cleared only if it still
        /// points here, so a style already moved to another type keeps its new owner.
        /// </summary>
        private void FixupQuestionTypeStyles(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionTypeStyle item in e.NewItems)
                {
                    item.QuestionType = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (QuestionTypeStyle item in e.OldItems)
                {
                    if (ReferenceEquals(item.QuestionType, this))
                    {
                        item.QuestionType = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupQuestionTypeStyles for setting definitions. Assigning QuestionType runs
        /// that entry's own fixup, which also sets its QuestionTypeId to this Id.
        /// </summary>
        private void FixupQuestionTypeSettingDefinitions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionTypeSettingDefinition item in e.NewItems)
                {
                    item.QuestionType = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (QuestionTypeSettingDefinition item in e.OldItems)
                {
                    if (ReferenceEquals(item.QuestionType, this))
                    {
                        item.QuestionType = null;
                    }
                }
            }
        }

        #endregion

        #region Copy and Mapping
        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }
    
        /// <summary>
        /// Copies scalar columns only. Id, the group reference and the child collections are not
        /// copied, though QuestionTypeGroupId carries over. With a unit of work, the new object
        /// comes from unitOfWork.CreateObject instead of the constructor.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var copy = unitOfWork == null ? new QuestionType() : unitOfWork.CreateObject<QuestionType>();
    
            copy.Name = Name;
            copy.QuestionTypeGroupId = QuestionTypeGroupId;
            copy.QuestionHTMLTemplate = QuestionHTMLTemplate;
            copy.DisplayIconUrl = DisplayIconUrl;
            copy.EditorControlName = EditorControlName;
            copy.QuickEditorControlName = QuickEditorControlName;
            copy.TranslatorControlName = TranslatorControlName;
            copy.ValidatorClassName = ValidatorClassName;
            copy.ManagerAssemblyName = ManagerAssemblyName;
            copy.ManagerClassName = ManagerClassName;
            copy.HasNoRender = HasNoRender;
            copy.IsSingleVariable = IsSingleVariable;
            return copy;
        }
    
        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }
    
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> outMapping;
            return CreateDeepCopy(unitOfWork, out outMapping);
        }
    
        /// <summary>
        /// The three steps run in order. First this is mapped to its shallow copy, then copies of
        /// reachable children are added to the mapping, then the copy rebuilds its references from
        /// it. The mapping is returned so callers can find the copy of any child. In this class
        /// only styles and the group are handled, not QuestionTypeSettingDefinitions.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var deepCopy = (QuestionType)CreateCopy(unitOfWork);
            mapping.Add(this, deepCopy);
            GenerateChildMapping(unitOfWork, mapping);
            deepCopy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return deepCopy;
        }

        /// <summary>
        /// ToArray takes a snapshot, so the collection can change during recursion. A child is
        /// skipped if it is already a key (copied once) or already a value (it is itself a copy).
        /// This stops shared children from being copied twice and stops cycles from recursing
        /// forever. CustomizeChildMapping runs last.
        /// </summary>
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
			foreach (var childEntity in QuestionTypeStyles.ToArray())
			{
				if (!mapping.ContainsKey(childEntity) && !mapping.Values.Contains(childEntity))
				{
					mapping.Add(childEntity, childEntity.CreateCopy(unitOfWork));
					childEntity.GenerateChildMapping(unitOfWork, mapping);
				}
			}
			CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }
        
        /// <summary>
        /// This entity is recorded before recursing. A related entity reached again, such as the
        /// group copy pointing back at this copy, is then not processed twice.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }
        
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;
            // If the source's group was copied, as when the deep copy started from the group, this
            // copy is pointed at the copied group. That group then rebuilds its own references
            // unless it already has.
            if(((QuestionType)source).QuestionTypeGroup != null && mapping.TryGetValue(((QuestionType)source).QuestionTypeGroup, out mappedEntity))
            {
                this.QuestionTypeGroup = (QuestionTypeGroup)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((QuestionTypeGroup)mappedEntity).ReplaceReferences(((QuestionType)source).QuestionTypeGroup, mapping, replacedEntities);
                }
            }
            foreach (var item in ((QuestionType)source).QuestionTypeStyles.ToArray())
            {
                if (!ReferenceEquals(item, null) && mapping.TryGetValue(item, out mappedEntity))
                {
                    // Adding through the property fires FixupQuestionTypeStyles, which sets the
                    // style copy's QuestionType to this copy. Source styles that are not in the
                    // mapping are left out.
                    QuestionTypeStyles.Add((QuestionTypeStyle) mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((QuestionTypeStyle)mappedEntity).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
        }
    
        /// <summary>
        /// When the group is not in the mapping, the copy shares the source's original group, or
        /// stays null. Example: deep copying a single QuestionType maps only it and its styles. The
        /// copy therefore joins the original group's QuestionTypes and takes that group's Id as
        /// QuestionTypeGroupId.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if(((QuestionType)source).QuestionTypeGroup == null || !mapping.ContainsKey(((QuestionType)source).QuestionTypeGroup))
            {
                this.QuestionTypeGroup = ((QuestionType)source).QuestionTypeGroup;
            }
        }
        #endregion


		/// <summary>
		/// The hash is the Id while Equals stays reference equality. Mapping dictionaries and the
		/// replacedEntities set still tell distinct objects apart, but all entities with the same
		/// Id share one hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return this.Id;
		}


        /// <summary>
        /// Fixed at 0 for every instance.
        /// </summary>
        public int Version { get { return 0; } }

        #region Partials
        public IQuestionTypeSettingDefinition AddSettingDefinition(IQuestionSettingDefinition _settingDefinition)
        {
            // Uses an empty string as the default value.
            return this.AddSettingDefinition(_settingDefinition, string.Empty);
        }

        public IQuestionTypeSettingDefinition AddSettingDefinition(IQuestionSettingDefinition _settingDefinition, string _defaultValue)
        {
            // Assigning QuestionType first runs FixupQuestionType on the new entry, linking it to
            // this type and setting QuestionTypeId from this Id. The cast throws
            // InvalidCastException if _settingDefinition is not a concrete
            // QuestionSettingDefinition.
            var typeSettingDefinition = new QuestionTypeSettingDefinition
            {
                QuestionType = this,
                QuestionTypeId= this.Id,
                DefaultValue = _defaultValue,
                QuestionSettingDefinitionId = _settingDefinition.Id,
                QuestionSettingDefinition = (QuestionSettingDefinition) _settingDefinition,
            };

            this.QuestionTypeSettingDefinitions.Add(typeSettingDefinition);

            return typeSettingDefinition;
        }

        public void AddQuestionTypeStyle(IQuestionTypeStyle _questionTypeStyle)
        {
            this.QuestionTypeStyles.Add((QuestionTypeStyle)_questionTypeStyle);
        }

        /// <summary>
        /// True when exactly one entry matches. More than one match throws from SingleOrDefault.
        /// </summary>
        public bool HasSettingDefinition(string _name)
        {
            return GetSettingDefinition(_name) != null;
        }

        public IQuestionTypeSettingDefinition GetTypeSettingDefinition(string _name)
        {
            // Matching is culture-invariant and ignores case, so "Width" finds "width". Each entry
            // needs a QuestionSettingDefinition with a non-null Name, or the lambda throws
            // NullReferenceException. A null _name matches nothing and gives null.
            return this.QuestionTypeSettingDefinitions.SingleOrDefault(x => x.QuestionSettingDefinition.Name.Equals(_name, StringComparison.InvariantCultureIgnoreCase));
        }

        public IQuestionSettingDefinition GetSettingDefinition(string _name)
        {
            // Returns the linked QuestionSettingDefinition of the matching entry, or null when
            // none matches.
            var iQuestionTypeSettingDefinition = GetTypeSettingDefinition(_name);
            if (iQuestionTypeSettingDefinition != null)
                return iQuestionTypeSettingDefinition.QuestionSettingDefinition;

            return null;
        }

        /// <summary>
        /// Empty extension point called at the end of GenerateChildMapping. Overrides can add more
        /// source-to-copy pairs.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping) { }
        #endregion
    }
}
