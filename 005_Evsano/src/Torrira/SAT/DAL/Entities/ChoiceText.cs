/*
 * Stores one localized text of a Choice, using Version, Language and Text from the LocalizableText
 * base plus a ChoiceId key kept in step with the Choice navigation. Assigning Choice runs
 * FixupChoice, which moves this text between the old and new Choice.Texts collections and copies
 * the choice's Id and Version onto this object. Setting ChoiceId to an id the current Choice does
 * not have drops that link. Deep copying copies the scalar fields, adds no children of its own,
 * and lets ReplaceReferences point the copy at the mapped Choice copy or, failing that, at the
 * source's Choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Evsano.API.SAT;
using Evsano.API.Entities;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract()]
    public class ChoiceText : LocalizableText, IChoiceText
    {
        #region Constructors
    
        public ChoiceText()
        {
        }
    
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// The data member is the field, so DataContract serialization bypasses the setter. Choice
        /// itself is not serialized, so only the id travels.
        /// </summary>
        [DataMember()]
        private int _choiceId;

        public virtual int ChoiceId
        {
            get { return _choiceId; }
            set
            {
                if (_choiceId != value)
                {
                    // Example: with Choice.Id 5, assigning 8 sets Choice to null, which removes
                    // this text from that choice's Texts, and then stores 8. The assignment of 5
                    // made by FixupChoice passes this check and keeps the link.
                    if (this.Choice != null && this.Choice.Id != value)
                    {
                        this.Choice = null;
                    }
                    _choiceId = value;
                }
            }
        }
    
        #endregion
        #region Navigation Properties
    
        private Choice _choice;
        public virtual Choice Choice
        {
            get
            {
                return _choice;
            }
            set
            {
                // Reassigning the same instance skips the fixup entirely.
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
    
        IChoice IChoiceText.Choice
        {
            get { return this.Choice; }
            // The cast throws for an IChoice that is not a Choice. A null value detaches the text.
            set { this.Choice = (Choice)value; }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Runs after _choice is replaced. The old choice's Texts loses this text and the new one
        /// gains it, with Contains checks to avoid double removal or duplicates.
        /// </summary>
        private void FixupChoice(Choice previousValue)
        {
            if (previousValue != null && previousValue.Texts.Contains(this))
            {
                previousValue.Texts.Remove(this);
            }
    
            if (this.Choice != null)
            {
                if (!this.Choice.Texts.Contains(this))
                {
                    this.Choice.Texts.Add(this);
                }
                // ChoiceId is synced first. The ChoiceId setter sees a value equal to Choice.Id,
                // so the link just set is kept.
                if (ChoiceId != this.Choice.Id)
                {
                    ChoiceId = this.Choice.Id;
                }
                if (Version != this.Choice.Version)
                {
                    // Version comes from LocalizableText, so this write goes through the base
                    // setter.
                    Version = this.Choice.Version;
                }
            }
        }

        #endregion
    
        #region Deep copy
        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Id is not copied, and Choice stays null until ReplaceReferences runs. The copy has no
        /// Choice yet, so assigning ChoiceId cannot clear anything.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            ChoiceText copy = null;
            if (unitOfWork == null)
                copy = new ChoiceText();
            else
                copy = unitOfWork.CreateObject<ChoiceText>();
            copy.Version = Version;
            copy.Language = Language;
            copy.Text = Text;
            copy.ChoiceId = ChoiceId;
            return copy;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// GenerateChildMapping maps nothing here but the CustomizeChildMapping hook. A plain deep
        /// copy therefore points at the source's Choice and, through FixupChoice, joins that
        /// choice's Texts.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
    
            ChoiceText copy = (ChoiceText)this.CreateCopy(unitOfWork);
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

        /// <summary>
        /// replacedEntities records rewired copies, so the walk into a Choice copy that leads back
        /// here stops instead of looping.
        /// </summary>
        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
    
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity target;
    
            if (((ChoiceText)source).Choice != null &&  mapping.TryGetValue(((ChoiceText)source).Choice, out target))
            {
                this.Choice = (Choice)target;
    
                if (!replacedEntities.Contains(target)) 
                {
                    ((Choice)target).ReplaceReferences(((ChoiceText)source).Choice, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // A null source Choice also gives the copy a null Choice.
            if (((ChoiceText)source).Choice == null || !mapping.ContainsKey(((ChoiceText)source).Choice))
            {
                this.Choice = ((ChoiceText)source).Choice;
            }
        }

        /// <summary>
        /// Hashes by Id only, while equality stays by reference.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        #endregion


    }
}
