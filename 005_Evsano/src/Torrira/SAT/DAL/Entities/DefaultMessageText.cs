/*
 * Holds one default text, per Language, of a MessageCode, keeping the ErrorMessageId key and the
 * MessageCode navigation consistent. Assigning MessageCode runs FixupMessageCode, which moves this
 * text between the old and new DefaultErrorMessageTexts collections and copies the code's Id into
 * ErrorMessageId. Setting ErrorMessageId to an id the current MessageCode does not have drops that
 * link. Unlike the choice entities, no version is synced, because Version is read-only. Deep
 * copying copies ErrorMessageId, Language and Text, then ReplaceReferences points the copy at a
 * mapped MessageCode copy or else at the source's MessageCode.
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
    public class DefaultMessageText : IDefaultMessageText
    {
        #region Constructors
    
        public DefaultMessageText()
        {
        }
    
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// The data member is the field, so DataContract serialization sets the id without running
        /// the setter's MessageCode check. MessageCode itself is not serialized.
        /// </summary>
        [DataMember()]
        private int _errorMessageId;

        public virtual int ErrorMessageId
        {
            get { return _errorMessageId; }
            set
            {
                if (_errorMessageId != value)
                {
                    // Example: with MessageCode.Id 12, assigning 4 clears MessageCode, which
                    // removes this text from its DefaultErrorMessageTexts, and then stores 4. The
                    // assignment of 12 made by FixupMessageCode keeps the link.
                    if (this.MessageCode != null && this.MessageCode.Id != value)
                    {
                        this.MessageCode = null;
                    }
                    _errorMessageId = value;
                }
            }
        }
    
        [DataMember()]
        public virtual string Language
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Text
        {
            get;
            set;
        }
    
        /// <summary>
        /// CreateCopy does not copy Id, and GetHashCode returns it.
        /// </summary>
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }

        #endregion
        #region Navigation Properties
    
        private MessageCode _messageCode;
        public virtual MessageCode MessageCode
        {
            get
            {
                return _messageCode;
            }
            set
            {
                // Reassigning the same instance skips the fixup, so the collection is not touched
                // again.
                if (!ReferenceEquals(_messageCode, value))
                {
                    var previousValue = _messageCode;
                    _messageCode = value;
                    FixupMessageCode(previousValue);
                }
            }
        }

        #endregion
    
        #region Interface Profiles
    
        IMessageCode IDefaultMessageText.MessageCode
        {
            get { return this.MessageCode; }
            // The cast throws for an IMessageCode that is not a MessageCode. A null value detaches
            // the text.
            set { this.MessageCode = (MessageCode)value; }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Runs after _messageCode holds the new value. The Contains checks keep the remove and add
        /// from failing or duplicating when a collection already reflects the change.
        /// </summary>
        private void FixupMessageCode(MessageCode previousValue)
        {
            if (previousValue != null && previousValue.DefaultErrorMessageTexts.Contains(this))
            {
                previousValue.DefaultErrorMessageTexts.Remove(this);
            }
    
            if (this.MessageCode != null)
            {
                if (!this.MessageCode.DefaultErrorMessageTexts.Contains(this))
                {
                    this.MessageCode.DefaultErrorMessageTexts.Add(this);
                }
                // The value written equals MessageCode.Id, so the ErrorMessageId setter keeps the
                // link just made.
                if (ErrorMessageId != this.MessageCode.Id)
                {
                    ErrorMessageId = this.MessageCode.Id;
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
        /// Id is not copied, and MessageCode stays null until ReplaceReferences runs. Assigning
        /// ErrorMessageId on the fresh copy therefore has no link to clear.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            DefaultMessageText copy = null;
            if (unitOfWork == null)
                copy = new DefaultMessageText();
            else
                copy = unitOfWork.CreateObject<DefaultMessageText>();
            copy.ErrorMessageId = ErrorMessageId;
            copy.Language = Language;
            copy.Text = Text;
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
        /// The mapping must be filled before ReplaceReferences runs. GenerateChildMapping adds only
        /// what CustomizeChildMapping adds, so a plain deep copy shares the source's MessageCode
        /// and, through the fixup, joins its DefaultErrorMessageTexts.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
    
            DefaultMessageText copy = (DefaultMessageText)this.CreateCopy(unitOfWork);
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
        /// This copy is recorded before the walk, so a walk through the MessageCode copy that
        /// returns here stops instead of looping.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
    
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity target;
    
            // A mapped MessageCode is replaced by its copy. That copy's own references are rewired
            // unless it has already been walked in this pass.
            if (((DefaultMessageText)source).MessageCode != null &&  mapping.TryGetValue(((DefaultMessageText)source).MessageCode, out target))
            {
                this.MessageCode = (MessageCode)target;
    
                if (!replacedEntities.Contains(target)) 
                {
                    ((MessageCode)target).ReplaceReferences(((DefaultMessageText)source).MessageCode, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // When the source has no MessageCode, the copy's MessageCode is set to null.
            if (((DefaultMessageText)source).MessageCode == null || !mapping.ContainsKey(((DefaultMessageText)source).MessageCode))
            {
                this.MessageCode = ((DefaultMessageText)source).MessageCode;
            }
        }

        /// <summary>
        /// Hashes by Id only, so Id has to stay fixed while this object is a key in the copy
        /// mapping or in the replaced set.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// Getter only, so CreateCopy has no version to carry and FixupMessageCode syncs only
        /// ErrorMessageId.
        /// </summary>
        public int Version
        {
            // The metadata text entities do not support versioning.  
            // Return a meaningless version value so behaviors which require it
            // will work properly.
            get { return -1; }
        }

        /// <summary>
        /// Hook for subclasses to add original-to-copy pairs before ReplaceReferences runs; by
        /// default it adds nothing.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

        #endregion
    }
}
