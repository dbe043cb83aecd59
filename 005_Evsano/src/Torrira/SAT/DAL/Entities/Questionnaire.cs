/*
 * Models a questionnaire with its scalar metadata and its collection of versions, keeping each
 * version's back-reference to the questionnaire in step with that collection. The Versions getter
 * lazily creates an observable collection whose handler sets or clears
 * QuestionnaireVersion.Questionnaire, and the setter moves that handler when the collection is
 * swapped. Deep copying clones the scalar fields, maps every reachable version to a fresh copy,
 * then rebuilds the copy's Versions from that mapping. Helper members pick the version open for
 * editing, numbered 0, and the latest published one.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract()]
    public class Questionnaire : IQuestionnaire
    {
        public Questionnaire()
        {
            
            
        }
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Name
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Description
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual byte Status
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual int ContextId
        {
            get;
            set;
        }
    
        /// <summary>
        /// DataMember sits on the backing field, so the contract serializer reads and writes _useS2
        /// directly instead of going through the property.
        /// </summary>
        [DataMember()]
        private bool _useS2;
        public virtual bool UseS2 
        {
            get { return _useS2; }
            set { this._useS2 = value; }
        }
    
        [DataMember()]
        public virtual Nullable<System.DateTime> CreationDate
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<System.DateTime> LastModificationDate
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual Nullable<int> LastModifiedBy
        {
            get;
            set;
        }

        IEnumerable<IQuestionnaireVersion> IQuestionnaire.Versions { get => Versions; set => Versions = (ICollection<QuestionnaireVersion>)value; }

        /// <summary>
        /// As with _useS2, serialization fills this field directly, so a deserialized collection is
        /// stored without passing through the Versions setter.
        /// </summary>
        [DataMember()]
        private ICollection<QuestionnaireVersion> _versions;
        public virtual ICollection<QuestionnaireVersion> Versions { 
            // The first read creates an empty collection wired to FixupVersions, so this getter
            // never returns null.
            get {
                if (_versions == null)
                {
                    var newCollection = new FixupCollection<QuestionnaireVersion>();
                    newCollection.CollectionChanged += FixupVersions;
                    _versions = newCollection;
                }
                return _versions;
            }
            set
            {
                // Assigning the same instance again does nothing, so the handler is never attached
                // twice to one collection.
                if (!ReferenceEquals(_versions, value))
                {
                    var previousValue = _versions as FixupCollection<QuestionnaireVersion>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVersions;
                    }
                    _versions = value;
                    // A collection that is not a FixupCollection is stored without a handler, so
                    // adding to it does not set the versions' back-reference.
                    var newValue = value as FixupCollection<QuestionnaireVersion>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVersions;
                    }
                }
            }
        }

        /// <summary>
        /// Added versions take this questionnaire; a removed version is cleared only while it still
        /// points here, so one already moved elsewhere keeps its new owner.
        /// </summary>
        private void FixupVersions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (QuestionnaireVersion item in e.NewItems)
                {
                    item.Questionnaire = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (QuestionnaireVersion item in e.OldItems)
                {
                    if (ReferenceEquals(item.Questionnaire, this))
                    {
                        item.Questionnaire = null;
                    }
                }
            }
        }
        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies all scalar metadata, audit dates and user ids included, but neither Id nor
            // Versions; the deep copy rebuilds Versions afterwards.
            var copy = unitOfWork == null ? new Questionnaire() : unitOfWork.CreateObject<Questionnaire>();

            copy.Name = this.Name;
            copy.Description = this.Description;
            copy.Status = this.Status;
            copy.ContextId = this.ContextId;
            copy.UseS2 = this.UseS2;
            copy.CreationDate = this.CreationDate;
            copy.CreatedBy = this.CreatedBy;
            copy.LastModificationDate = this.LastModificationDate;
            copy.LastModifiedBy = this.LastModifiedBy;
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

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            // The mapping starts with this questionnaire and its copy and is returned so the
            // caller can find the copy of any version.
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();

            var copy = (Questionnaire)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);                        
            outMapping = mapping;
            return copy;
        }
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Enumerates a snapshot; a version already present as key or value is skipped, which
            // prevents cycles and copying a copy.
            foreach (var child in Versions.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }            
            CustomizeChildMapping(unitOfWork, mapping);
        }
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Recording this entity first stops children that point back at it from recursing into
            // it again.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            var source_strong = (Questionnaire)source;
            // Each mapped copy is added to this questionnaire's Versions, whose handler points the
            // copy back here, and is then rewired against its own original unless already
            // processed.
            foreach (var current in source_strong.Versions.ToArray())
            {
                if (current != null && mapping.TryGetValue(current, out IEntity mappedReference))
                {                    
                    Versions.Add((QuestionnaireVersion)mappedReference);
                    if (!replacedEntities.Contains(mappedReference))
                    {
                        ((QuestionnaireVersion)mappedReference).ReplaceReferences(current, mapping, replacedEntities);
                    }
                }  
               
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
        }
        /// <summary>
        /// Every questionnaire whose Id is still 0 shares one hash code; Equals is left at
        /// reference equality, so mapping lookups still tell instances apart.
        /// </summary>
        public override int GetHashCode() { return Id; }
        #region Helper Methods for editing 
        /// <summary>
        /// A questionnaire itself reports version 0, the same number GetEditionVersion looks for.
        /// </summary>
        public int Version { get => 0; }

        /// <summary>
        /// Returns the version numbered 0, or null when there is none.
        /// </summary>
        public IQuestionnaireVersion GetEditionVersion() => Versions.Where(_version => _version.Version == 0).FirstOrDefault();
         
        /// <summary>
        /// Among versions with a published date, returns the highest number: with 0 unpublished and
        /// 1 and 2 published the result is 2; null when none is published.
        /// </summary>
        public IQuestionnaireVersion GetPublishedVersion() => Versions.Where(_version => _version.PublishedDate != null).OrderByDescending(_version => _version.Version).FirstOrDefault();

        #endregion
        /// <summary>
        /// Empty hook that GenerateChildMapping calls last; a subclass can add extra pairs to the
        /// mapping here.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }
}
