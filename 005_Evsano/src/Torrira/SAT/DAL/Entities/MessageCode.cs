/*
 * Represents a named message code that owns a set of default message texts, and keeps each text's
 * MessageCode back-reference in step with that set. The collection is created on first read as a
 * FixupCollection whose change event runs FixupDefaultErrorMessageTexts. That handler sets the
 * back-reference on added texts and clears it on removed ones. Deep copying follows the shared
 * pattern: a shallow copy holding only Name, a mapping that gains a copy of each default text, and
 * a reference walk that adds those copies to the new code's collection.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;


using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class MessageCode : IMessageCode
    {
        [DataMember]
        private ICollection<DefaultMessageText> _defaultErrorMessageTexts;

        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Name { get; set; }

        IEnumerable<IDefaultMessageText> IMessageCode.DefaultErrorMessageTexts
        {
            get { return DefaultErrorMessageTexts; }
            // The value must be an ICollection<DefaultMessageText> or null; any other sequence
            // makes this setter throw InvalidCastException.
            set { DefaultErrorMessageTexts = (ICollection<DefaultMessageText>)value; }
        }

        public virtual ICollection<DefaultMessageText> DefaultErrorMessageTexts
        {
            get
            {
                // A null field is replaced on read, so this getter never returns null; the handler
                // is attached here because a new collection starts without one.
                if (this._defaultErrorMessageTexts == null)
                {
                    var newCollection = new FixupCollection<DefaultMessageText>();
                    newCollection.CollectionChanged += FixupDefaultErrorMessageTexts;
                    this._defaultErrorMessageTexts = newCollection;
                }
                return this._defaultErrorMessageTexts;
            }
            set
            {
                // Assigning the same instance does nothing, so the handler is not attached twice.
                // Only a FixupCollection gets the handler; any other collection is stored as it
                // is, and this class does not set back-references for items added to it.
                if (!ReferenceEquals(this._defaultErrorMessageTexts, value))
                {
                    var previousValue = this._defaultErrorMessageTexts as FixupCollection<DefaultMessageText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupDefaultErrorMessageTexts;
                    }
                    this._defaultErrorMessageTexts = value;
                    var newValue = value as FixupCollection<DefaultMessageText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupDefaultErrorMessageTexts;
                    }
                }
            }
        }

        private void FixupDefaultErrorMessageTexts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (DefaultMessageText item in e.NewItems)
                {
                    item.MessageCode = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (DefaultMessageText item in e.OldItems)
                {
                    // Clears the back-reference only while it still points at this code, so a text
                    // that has already moved to another code keeps its new owner.
                    if (ReferenceEquals(item.MessageCode, this))
                    {
                        item.MessageCode = null;
                    }
                }
            }
        }


        #region IEntity Members

        public virtual IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Only Name is copied. Id is left unset, and the texts are copied separately through
            // the mapping.
            MessageCode copy = unitOfWork == null ? new MessageCode() : unitOfWork.CreateObject<MessageCode>();
            copy.Name = Name;

            return copy;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return this.CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            MessageCode copy = (MessageCode)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Each text not yet in the mapping, as key or as value, gets a copy, and then maps its
            // own children.
            foreach (var obj in DefaultErrorMessageTexts.ToArray())
            {
                if (!mapping.ContainsKey(obj) && !mapping.Values.Contains(obj))
                {
                    mapping.Add(obj, obj.CreateCopy(unitOfWork));
                    obj.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mapped;

            // Each source text with a mapped copy is added to this copy's collection, and that
            // copy's references are replaced unless it was already handled in this walk. Texts
            // missing from the mapping are left out of the copy.
            foreach (var element in ((MessageCode)source).DefaultErrorMessageTexts.ToArray())
            {

                if (element != null && mapping.TryGetValue(element, out mapped))
                {
                    DefaultErrorMessageTexts.Add((DefaultMessageText)mapped);
                    if (!replacedEntities.Contains(mapped))
                    {
                        ((DefaultMessageText)mapped).ReplaceReferences(element, mapping, replacedEntities);
                    }
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
        }
        public override int GetHashCode()
        {
            return Id;
        }

        #endregion

        #region IMetadataEntity Members

        /// <summary>
        /// Always 0, so CreateCopy has no version to carry over.
        /// </summary>
        public int Version
        {
            get { return 0; }
        }

        #endregion
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)

        { }
    }
}
