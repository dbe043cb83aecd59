/*
 * Holds a localized termination text linked to a questionnaire version and keeps both sides of
 * that link in step. Assigning Questionnaire moves the text from the old version's
 * TerminationTexts to the new one's and copies the version's Id and Version onto the text.
 * Changing QuestionnaireId to an id that differs from the linked version drops the reference.
 * Copies come in shallow and deep forms. A deep copy maps originals to copies, lets
 * CustomizeChildMapping add entries, then points the copy's Questionnaire at the mapped copy or,
 * failing that, at the source's own version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Evsano.API.Entities;
using Evsano.API.SAT;


namespace Torrira.SAT.DAL.Entities
{
    [DataContract()]
    public class QuestionnaireTerminationText : LocalizableText, IQuestionnaireTerminationText
    {
        #region Primitive Properties
    	
        /// <summary>
        /// Only the id is marked for the data contract, so the Questionnaire reference below is not
        /// part of the serialized data.
        /// </summary>
        [DataMember()]
        private int _questionnaireId;

        private QuestionnaireVersion _questionnaire;

        #endregion
        public QuestionnaireTerminationText()
        {
        }
    
    	
        public virtual int QuestionnaireId
        {
        	get { return _questionnaireId; }
            set
            {
                if (_questionnaireId != value)
                {
                    // For example, with a linked version whose Id is 5, setting 7 first nulls
                    // Questionnaire, which takes this text out of that version's collection, and
                    // then stores 7.
                    if (Questionnaire != null && Questionnaire.Id != value)
                    {
                        Questionnaire = null;
                    }
                    _questionnaireId = value;
                }
            }
        }

        #region Navigation Properties

        public virtual QuestionnaireVersion Questionnaire
        {
            get
            {
                return _questionnaire;
            }
            set
            {
                // Assigning the same instance again is ignored. When FixupQuestionnaire writes a
                // matching QuestionnaireId back, that setter leaves Questionnaire alone, so the
                // two setters do not call each other endlessly.
                if (!ReferenceEquals(_questionnaire, value))
                {
                    var previousValue = _questionnaire;
                    _questionnaire = value;
                    FixupQuestionnaire(previousValue);
                }
            }
        }


        IQuestionnaireVersion IQuestionnaireTerminationText.Questionnaire
        {
            get { return Questionnaire; }
            // A null value passes the cast, but an IQuestionnaireVersion of any other class throws
            // InvalidCastException.
            set { Questionnaire = (QuestionnaireVersion)value; }
        }


        private void FixupQuestionnaire(QuestionnaireVersion previousValue)
        {
            // The Contains checks keep the text from being added twice to a version's collection
            // and skip removal when it is not there.
            if (previousValue != null && previousValue.TerminationTexts.Contains(this))
            {
                previousValue.TerminationTexts.Remove(this);
            }

            if (Questionnaire != null)
            {
                if (!Questionnaire.TerminationTexts.Contains(this))
                {
                    Questionnaire.TerminationTexts.Add(this);
                }
                if (QuestionnaireId != Questionnaire.Id)
                {
                    QuestionnaireId = Questionnaire.Id;
                }
                // Version is overwritten from the linked questionnaire, so a text always carries
                // the version number of the questionnaire it is attached to.
                if (Version != Questionnaire.Version)
                {
                    Version = Questionnaire.Version;
                }
            }
        }

        #endregion

        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Without a unit of work the copy is a plain new object. Otherwise the unit of work
            // creates it.
            QuestionnaireTerminationText result = unitOfWork == null ? new QuestionnaireTerminationText() : unitOfWork.CreateObject<QuestionnaireTerminationText>();

            result.Version = this.Version;
            result.Language = this.Language;
            result.Text = this.Text;
            // Only the id is copied, not the Questionnaire reference. On the fresh copy
            // Questionnaire is null, so the setter just stores the id.
            result.QuestionnaireId = this.QuestionnaireId;

            return result;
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

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();

            var result = (QuestionnaireTerminationText)CreateCopy(unitOfWork);

            // The original is mapped to its copy before child mappings are generated, so every
            // later lookup can resolve it.
            mapping.Add(this, result);
            GenerateChildMapping(unitOfWork, mapping);

            result.ReplaceReferences(this, mapping);
            outMapping = mapping;

            return result;
        }

        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Recording this first lets a linked version that walks back to this text see it as
            // done, which stops the walk from looping.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity value;

            if (((QuestionnaireTerminationText)source).Questionnaire != null && mapping.TryGetValue(((QuestionnaireTerminationText)source).Questionnaire, out value))
            {
                this.Questionnaire = (QuestionnaireVersion)value;

                // The mapped version copy rewrites its own references only if it has not already
                // been visited in this pass.
                if (!replacedEntities.Contains((IEntity)value))
                {
                    ((QuestionnaireVersion)value).ReplaceReferences(((QuestionnaireTerminationText)source).Questionnaire, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((QuestionnaireTerminationText)source).Questionnaire == null || !mapping.ContainsKey(((QuestionnaireTerminationText)source).Questionnaire))
            {
                // A source version that is null or unmapped is shared by the copy. Assigning it
                // adds the copy to that version's TerminationTexts and overwrites the copy's
                // QuestionnaireId and Version.
                this.Questionnaire = ((QuestionnaireTerminationText)source).Questionnaire;
            }
        }
        
        public override int GetHashCode()
        {
        	// The hash is the Id value, so the mapping dictionaries and replacedEntities sets
        	// bucket these entities by Id.
        	return this.Id;
        }
    }
}
