/*
 * Holds one language's text for a choice and keeps it linked both ways with its parent Choice.
 * Setting Choice runs FixupChoice, which moves this object between the old and new parent's
 * TranslatableChoiceSettings collections and copies the parent's Id and Version. Setting ChoiceId
 * to a number that differs from the attached Choice's Id detaches that Choice. A deep copy runs in
 * three steps: CreateCopy clones the values, GenerateChildMapping fills an original-to-copy map,
 * and ReplaceReferences points the copy's Choice at a mapped copy or back at the original.
 */
namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    
    [DataContract()]
    public class TranslatableChoiceSetting : LocalizableText, ITranslatableChoiceSetting
    {
    	
    	#region Primitive Properties
        [DataMember()]
        public virtual string Name { get; set; }

        [DataMember()]
        private int _choiceId;

    	#endregion

    	#region Navigation Properties
    	
        private Choice _choice;

        public virtual int ChoiceId
        {
            get { return this._choiceId; }
            set
            {
                // Example: Choice has Id 7 and ChoiceId is set to 9, so Choice becomes null, which
                // removes this object from choice 7's collection, and then the key becomes 9.
                // Setting 7 instead keeps the Choice. An unchanged key returns early, which also
                // ends the call that FixupChoice makes back into this setter.
                if (this._choiceId != value)
                {
                    if (this.Choice != null && this.Choice.Id != value)
                    {
                        this.Choice = null;
                    }
                    this._choiceId = value;
                }
            }
        }
        public virtual Choice Choice

        {

        	get { return this._choice; }

        	set
            {
                if (!ReferenceEquals(this._choice, value))
                {
                    var previousValue = this._choice;
                    this._choice = value;
                    this.FixupChoice(previousValue);
                }
            }

        }

        IChoice ITranslatableChoiceSetting.Choice
        {
            get { return this.Choice; }
            set { this.Choice = (Choice)value; }
        }
        /// <summary>
        /// Removes this object from the previous parent's collection. If a new parent is set, it
        /// adds this object once (the Contains check prevents duplicates), aligns ChoiceId with the
        /// parent's Id and takes the parent's Version. When the new value is null, only the removal
        /// happens and ChoiceId keeps its old number.
        /// </summary>
        private void FixupChoice(Choice previousValue)
        {
            if (previousValue != null && previousValue.TranslatableChoiceSettings.Contains(this))
            {
                previousValue.TranslatableChoiceSettings.Remove(this);
            }


            if (this.Choice != null)
            {
                if (!this.Choice.TranslatableChoiceSettings.Contains(this))
                {
                    this.Choice.TranslatableChoiceSettings.Add(this);
                }

                if (this.ChoiceId != this.Choice.Id)
                {
                    this.ChoiceId = this.Choice.Id;
                }
                                        if (this.Version != this.Choice.Version)
                    {
                        this.Version = this.Choice.Version;
                    }
            }
        }

        #endregion
        
        #region ICopyable Members

        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies values and the foreign key only. Choice is still null on the new object, so
            // the ChoiceId setter stores the key without detaching anything. With a unit of work,
            // the object is created through it rather than with new.
            var copy = unitOfWork == null ? new TranslatableChoiceSetting() : unitOfWork.CreateObject<TranslatableChoiceSetting>();

            copy.Version = this.Version;
            copy.Language = this.Language;
            copy.Text = this.Text;
            copy.Name = this.Name;
            copy.ChoiceId = this.ChoiceId;
            return copy;
        }

        public override IEntity CreateDeepCopy()
        {
            return this.CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> outMapping;
            return this.CreateDeepCopy(unitOfWork, out outMapping);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (TranslatableChoiceSetting)this.CreateCopy(unitOfWork);
            
            mapping.Add(this, copy);
            this.GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // This copy is marked as processed before any recursion, so a mapped Choice whose
            // references lead back here does not start a second pass on it. Mapped references are
            // replaced before unmapped ones are reset.
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            var typedSource = (TranslatableChoiceSetting)source;

            IEntity copy;

            if (typedSource.Choice != null && mapping.TryGetValue(typedSource.Choice, out copy))
            {
                this.Choice = (Choice)copy;

                if (!replacedEntities.Contains(copy))
                {
                    ((Choice)copy).ReplaceReferences(typedSource.Choice, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            var typedSource = (TranslatableChoiceSetting)source;

            
            // An unmapped Choice is shared rather than copied. The copy points at the original
            // parent, which through FixupChoice also adds the copy to that parent's collection. A
            // null Choice stays null.
            if (typedSource.Choice == null || !mapping.ContainsKey(typedSource.Choice))
				this.Choice = typedSource.Choice;
        }

        #endregion

        #region IHashCode

        /// <summary>
        /// Hashes by Id, so the deep-copy map and the processed set bucket entities by Id; Equals
        /// decides whether two entities in one bucket match.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }

        #endregion
    }
}
