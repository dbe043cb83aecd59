/*
 * Models one language entry of a questionnaire version, keyed by QuestionnaireId and Version, and
 * keeps those keys, the Questionnaire reference and that version's Languages collection consistent
 * whichever side changes. Setting a key to a value the attached version does not have detaches it;
 * setting the version removes this entry from the previous one's Languages, adds it to the new
 * one's and copies its Id and Version into the keys. Copying clones the scalar fields and then
 * points the copy either at the mapped copy of the version or, when that version has no copy, at
 * the same version as the source.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract()]
    public class QuestionnaireLanguage : IQuestionnaireLanguage
    {
        public QuestionnaireLanguage()
        {
            
            
        }
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember()]
        private int _version;
        public virtual int Version 
        {
            get { return _version; }
            set {
				           
                    // A number the attached version does not carry drops the reference, so key and
                    // reference never disagree; setting the same value leaves both alone.
                    if (_version != value)
                    {
                        if (Questionnaire != null && Questionnaire.Version != value)
                        {
                            Questionnaire = null;
                        }
                        _version = value;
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
        private int _questionnaireId;
        public virtual int QuestionnaireId 
        {
            get { return _questionnaireId; }
            set {
				           
                    // As with Version, an Id that differs from the attached version's Id detaches
                    // it.
                    if (_questionnaireId != value)
                    {
                        if (Questionnaire != null && Questionnaire.Id != value)
                        {
                            Questionnaire = null;
                        }
                        _questionnaireId = value;
                    }
            }
        }
    
        private QuestionnaireVersion _questionnaire;
        public virtual QuestionnaireVersion Questionnaire
        {
            get
            {
    
                return _questionnaire;
            }
            set
            {
                // FixupQuestionnaire runs after the field is set, so its checks see the new
                // version.
                if (!ReferenceEquals(_questionnaire, value))
                {
                    var previousValue = _questionnaire;
                    _questionnaire = value;
                    FixupQuestionnaire(previousValue);
                }
            }
        }

        IQuestionnaireVersion IQuestionnaireLanguage.Questionnaire { get => Questionnaire; set => Questionnaire = (QuestionnaireVersion)value; }

        /// <summary>
        /// Adds without duplicating and copies both keys. Setting QuestionnaireId first is
        /// harmless: the value equals the new version's Id, so that setter keeps the reference.
        /// </summary>
        private void FixupQuestionnaire(QuestionnaireVersion previousValue)
        {
            if (previousValue != null && previousValue.Languages.Contains(this))
            {
                previousValue.Languages.Remove(this);
            }
    
            if (Questionnaire != null)
            {
                if (!Questionnaire.Languages.Contains(this))
                {
                    Questionnaire.Languages.Add(this);
                }
                if (QuestionnaireId != Questionnaire.Id)
                {
                    QuestionnaireId = Questionnaire.Id;
                }
                if (Version != Questionnaire.Version)
                {
                    Version = Questionnaire.Version;
                }
            }
        }
        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies keys and language but not Id; the reference to the version is set later by
            // ReplaceReferences.
            var copy = unitOfWork == null ? new QuestionnaireLanguage() : unitOfWork.CreateObject<QuestionnaireLanguage>();

            copy.Version = this.Version;
            copy.Language = this.Language;
            copy.QuestionnaireId = this.QuestionnaireId;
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
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();

            var copy = (QuestionnaireLanguage)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);                        
            outMapping = mapping;
            return copy;
        }
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {              
            // A language has no child collections, so only the hook runs.
            CustomizeChildMapping(unitOfWork, mapping);
        }
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            var source_strong = (QuestionnaireLanguage)source;
            // When the source's version has a copy in the mapping, this entry is attached to that
            // copy, which is then rewired unless already processed in this pass.
            if (source_strong.Questionnaire != null && mapping.TryGetValue(source_strong.Questionnaire, out var mappedQuestionnaire))
            {                    
                Questionnaire = (QuestionnaireVersion)mappedQuestionnaire;
                if (!replacedEntities.Contains(mappedQuestionnaire))
                {
                    ((QuestionnaireVersion)mappedQuestionnaire).ReplaceReferences(source_strong.Questionnaire, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            var source_strong = (QuestionnaireLanguage)source;
            // With no version or an uncopied one, the copy shares the source's version; copying a
            // language on its own therefore attaches the copy to the same version and adds it to
            // that version's Languages.
            if (source_strong.Questionnaire == null || !mapping.ContainsKey(source_strong.Questionnaire))
            {
                Questionnaire = source_strong.Questionnaire;
            }
        }
        /// <summary>
        /// Entries whose Id is 0 share one hash code; mapping lookups still separate instances,
        /// since Equals is left at reference equality.
        /// </summary>
        public override int GetHashCode() { return Id; }
        /// <summary>
        /// Empty hook called by GenerateChildMapping; a subclass can add pairs to the mapping here.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }
}
