/*
 * Holds one named setting of a choice, a Name with a string Value, and keeps its link to the
 * owning Choice consistent from both sides. Assigning Choice runs FixupChoice, which moves this
 * object between the old and new Choice.ChoiceSettings collections and copies the choice's Id and
 * Version into ChoiceId and Version. Setting either key to a value the current Choice does not
 * match drops the Choice link instead. The copy methods build a new instance from the scalar
 * fields, record original-to-copy pairs in a mapping, and then rewire the copy's Choice through
 * ReplaceReferences. GetValue reads Value back as a typed result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.Utilities;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract()]
    public class ChoiceSetting : IChoiceSetting
    {
        #region Constructors
    
        public ChoiceSetting()
        {
        }
    
        #endregion
        #region Primitive Properties
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
    
        /// <summary>
        /// The data member is the field, not the property, so DataContract serialization reads and
        /// writes it directly and never runs the setter's Choice check.
        /// </summary>
        [DataMember()]
        private int _version;

        public virtual int Version
        {
            get { return _version; }
            set
            {
                if (_version != value)
                {
                    // When FixupChoice writes Choice.Version back here, this check fails and the
                    // link survives. An outside assignment of, say, 3 while Choice.Version is 2
                    // sets Choice to null, which also removes this setting from that choice's
                    // ChoiceSettings.
                    if (this.Choice != null && this.Choice.Version != value)
                    {
                        this.Choice = null;
                    }
                    _version = value;
                }
            }
        }
    
        [DataMember()]
        private int _choiceId;

        public virtual int ChoiceId
        {
            get { return _choiceId; }
            set
            {
                if (_choiceId != value)
                {
                    // Example: with Choice.Id 7, assigning 9 nulls Choice, which also removes this
                    // setting from its ChoiceSettings, before 9 is stored. Assigning 7, as
                    // FixupChoice does, keeps the link.
                    if (this.Choice != null && this.Choice.Id != value)
                    {
                        this.Choice = null;
                    }
                    _choiceId = value;
                }
            }
        }
    
        [DataMember()]
        public virtual string Name
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Value
        {
            get;
            set;
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Not a data member, so serialization carries only ChoiceId and Version, and the object
        /// link has to be restored separately.
        /// </summary>
        private Choice _choice;
        public virtual Choice Choice
        {
            get
            {
                return _choice;
            }
            set
            {
                // Reference comparison means reassigning the same instance skips the fixup, so
                // nothing is re-added or re-synced.
                if (!ReferenceEquals(_choice, value))
                {
                    var previousValue = _choice;
                    _choice = value;
                    FixupChoice(previousValue);
                }
            }
        }

        #endregion
    
        #region Interface Profiles
    
        IChoice IChoiceSetting.Choice
        {
            get { return this.Choice; }
            // The cast throws InvalidCastException for an IChoice that is not a Choice. A null
            // value passes through and detaches the setting.
            set { this.Choice = (Choice)value; }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Runs after _choice already holds the new value, so this.Choice is the new choice.
        /// Removing from the old collection before adding to the new one means moving a setting
        /// from choice A to B leaves it only in B's collection.
        /// </summary>
        private void FixupChoice(Choice previousValue)
        {
            // The Contains checks keep the add and remove from duplicating or failing when a
            // collection already reflects the change.
            if (previousValue != null && previousValue.ChoiceSettings.Contains(this))
            {
                previousValue.ChoiceSettings.Remove(this);
            }
    
            if (this.Choice != null)
            {
                if (!this.Choice.ChoiceSettings.Contains(this))
                {
                    this.Choice.ChoiceSettings.Add(this);
                }
                // ChoiceId is synced before Version. Each setter then sees a value equal to the
                // choice's own, so neither assignment clears the Choice that was just set.
                if (ChoiceId != this.Choice.Id)
                {
                    ChoiceId = this.Choice.Id;
                }
                if (Version != this.Choice.Version)
                {
                    Version = this.Choice.Version;
                }
            }
        }

        #endregion
    
        #region Deep copy
        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Id is not copied, so the copy keeps whatever Id its construction gave it. Choice stays
        /// null here, so assigning Version and ChoiceId has no link to clear; ReplaceReferences
        /// wires Choice later.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            ChoiceSetting copy = null;
            if (unitOfWork == null)
                copy = new ChoiceSetting();
            else
                copy = unitOfWork.CreateObject<ChoiceSetting>();
            copy.Version = Version;
            copy.ChoiceId = ChoiceId;
            copy.Name = Name;
            copy.Value = Value;
            return copy;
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
        /// The steps must run in order: copy this entity, let GenerateChildMapping add copies of
        /// related entities keyed by their originals, then call ReplaceReferences on the copy.
        /// GenerateChildMapping adds nothing here beyond CustomizeChildMapping. So unless a
        /// subclass maps the Choice, the copy points at the source's Choice and, through
        /// FixupChoice, joins that choice's ChoiceSettings.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
    
            ChoiceSetting copy = (ChoiceSetting)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);
    
            this.GenerateChildMapping(unitOfWork, mapping);
    
            copy.ReplaceReferences(this, mapping);
            
            outMapping = mapping;
            return copy;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// replacedEntities collects copies that have already been rewired. When the Choice copy's
        /// walk reaches back to one of them, the recursion stops there instead of looping.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
    
            // Mapped references are replaced first, and ResetUnmappedReferences handles the rest.
            // The Choice therefore ends up either on its mapped copy or on the source's own
            // object.
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity target;
    
            if (((ChoiceSetting)source).Choice != null &&  mapping.TryGetValue(((ChoiceSetting)source).Choice, out target))
            {
                this.Choice = (Choice)target;
    
                if (!replacedEntities.Contains(target)) 
                {
                    ((Choice)target).ReplaceReferences(((ChoiceSetting)source).Choice, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // This also covers a null source Choice: the copy's Choice is then set to null.
            if (((ChoiceSetting)source).Choice == null || !mapping.ContainsKey(((ChoiceSetting)source).Choice))
            {
                this.Choice = ((ChoiceSetting)source).Choice;
            }
        }

        /// <summary>
        /// The hash is the Id, while Equals stays reference-based. Copies that share an Id still
        /// count as distinct keys in the mapping. Changing Id while the object is in a hash set or
        /// dictionary makes lookups miss it.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// Hook for subclasses to add more original-to-copy pairs before references are replaced.
        /// Entries added here decide which navigations the deep copy redirects to copies.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// A null or empty Value gives default(T) for every T, so an empty Value comes back as null
        /// even when T is string. Other strings are returned as they are, and any other type is
        /// handed to Serialization.DeserializeJson.
        /// </summary>
        public T GetValue<T>()
        {
            if (string.IsNullOrEmpty(Value)) return default(T);
            if (typeof(T) == typeof(string))
                return (T)(object)Value;
            else
            {
                return Serialization.DeserializeJson<T>(Value);
            }
        }

        #endregion

    }
}
