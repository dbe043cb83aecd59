/*
 * Holds one localized message text for a questionnaire version and its message code, and keeps the
 * foreign-key ids, the navigation references and the questionnaire's MessageTexts collection
 * consistent with each other. Assigning a reference runs a fixup that copies the referenced Id
 * (and, for the questionnaire, its Version) into this entity and moves it between MessageTexts
 * collections. Assigning an id that differs from the loaded reference's Id drops that reference.
 * Copying starts with CreateCopy for the scalar values. CreateDeepCopy then builds an
 * original-to-copy mapping, and ReplaceReferences points the copy either at mapped copies or back
 * at the original's shared references.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Model;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// Only the two id fields are marked DataMember, so a serialized instance carries the ids while
    /// the navigation fields are left at their default null when it is deserialized.
    /// </summary>
    [DataContract]
    public class QuestionnaireMessageText : LocalizableText, IQuestionnaireMessageText
    {
        #region Primitive Properties

        [DataMember]
        private int _errorMessageId;

        [DataMember]
        private int _questionnaireId;

        // ReSharper disable FieldCanBeMadeReadOnly.Local

        private MessageCode _messageCode;

        private QuestionnaireVersion _questionnaire;

        // ReSharper restore FieldCanBeMadeReadOnly.Local

        public virtual int ErrorMessageId
        {
            get
            {
                return _errorMessageId;
            }
            // If the new id differs from the loaded MessageCode's Id, the reference is cleared
            // before the id is stored, so a stale reference is not kept. Clearing runs
            // FixupMessageCode with a null code, which does nothing. Setting the same value is a
            // no-op.
            set
            {
                if (_errorMessageId != value)
                {
                    if (MessageCode != null && MessageCode.Id != value)
                    {
                        MessageCode = null;
                    }
                    _errorMessageId = value;
                }
            }
        }

        /// <summary>
        /// Same rule as ErrorMessageId, but clearing Questionnaire also removes this text from that
        /// questionnaire's MessageTexts through FixupQuestionnaire.
        /// </summary>
        public virtual int QuestionnaireId
        {
            get
            {
                return _questionnaireId;
            }
            set
            {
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

        /// <summary>
        /// Setting the same instance again does nothing. For a new instance, FixupMessageCode
        /// copies its Id into ErrorMessageId. For example, a code with Id 7 assigned while
        /// ErrorMessageId is 3 sets ErrorMessageId to 7, and the id setter keeps the reference
        /// because the ids now match.
        /// </summary>
        public virtual MessageCode MessageCode
        {
            get
            {
                return _messageCode;
            }
            set
            {
                if (!ReferenceEquals(_messageCode, value))
                {
                    var previousValue = _messageCode;
                    _messageCode = value;
                    FixupMessageCode(previousValue);
                }
            }
        }

        /// <summary>
        /// The setter casts to the concrete MessageCode, so any other IMessageCode implementation
        /// throws InvalidCastException.
        /// </summary>
        IMessageCode IQuestionnaireMessageText.MessageCode
        {
            get => MessageCode;
            set => MessageCode = (MessageCode)value;
        }

        /// <summary>
        /// The field is stored before the fixup runs, so FixupQuestionnaire sees the new
        /// questionnaire while still holding the old one to detach from.
        /// </summary>
        public virtual QuestionnaireVersion Questionnaire
        {
            get
            {
                return _questionnaire;
            }
            set
            {
                if (!ReferenceEquals(_questionnaire, value))
                {
                    var previousValue = _questionnaire;
                    _questionnaire = value;
                    FixupQuestionnaire(previousValue);
                }
            }
        }

        /// <summary>
        /// Same cast rule as the MessageCode interface property, here for QuestionnaireVersion.
        /// </summary>
        IQuestionnaireVersion IQuestionnaireMessageText.Questionnaire
        {
            get => Questionnaire;
            set => Questionnaire = (QuestionnaireVersion)value;
        }

        #endregion Navigation Properties

        #region Association Fixup

        /// <summary>
        /// Syncs the id only when a code is assigned; setting MessageCode to null leaves
        /// ErrorMessageId at its last value.
        /// </summary>
        private void FixupMessageCode(MessageCode previousValue)
        {            
            if (MessageCode != null && ErrorMessageId != MessageCode.Id)
            {
                ErrorMessageId = MessageCode.Id;
            }
        }
       
        /// <summary>
        /// Detaches this text from the previous questionnaire's MessageTexts. If a new
        /// questionnaire is set, it adds this text to that questionnaire's MessageTexts once and
        /// copies its Id and Version here. Setting null only detaches, and QuestionnaireId and
        /// Version stay unchanged.
        /// </summary>
        private void FixupQuestionnaire(QuestionnaireVersion previousValue)
        {
            if (previousValue != null && previousValue.MessageTexts.Contains(this))
            {
                previousValue.MessageTexts.Remove(this);
            }

            if (Questionnaire != null)
            {
                if (!Questionnaire.MessageTexts.Contains(this))
                {
                    Questionnaire.MessageTexts.Add(this);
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
        #endregion Association Fixup

        #region IEntity

        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies the text values and both foreign-key ids, but not Id or the references. The copy
        /// is created by the unit of work when one is given, otherwise it is a plain new instance.
        /// On the fresh item the references are null, so the id setters just store the values.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var item = unitOfWork == null ? new QuestionnaireMessageText() : unitOfWork.CreateObject<QuestionnaireMessageText>();
            item.Version = Version;
            item.Language = Language;
            item.Text = Text;
            item.ErrorMessageId = ErrorMessageId;
            item.QuestionnaireId = QuestionnaireId;
            return item;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            return CreateDeepCopy(unitOfWork, out _);
        }

        /// <summary>
        /// Maps this entity to its shallow copy and lets GenerateChildMapping add entries, then the
        /// copy rewires its references against the mapping. The mapping is returned so callers can
        /// find the copy of any mapped entity.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (QuestionnaireMessageText)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// This entity owns no child collections, so only the CustomizeChildMapping hook adds
        /// entries.
        /// </summary>
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Adding this entity to replacedEntities before recursing stops cycles: a referenced copy
        /// that leads back here finds it already in the set. source must be a
        /// QuestionnaireMessageText, or the casts below throw.
        /// </summary>
        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// For each source reference that has a copy in the mapping, points this copy at that copy
        /// and lets it rewire its own references once. Assigning Questionnaire also adds this copy
        /// to the copied questionnaire's MessageTexts and takes that questionnaire's Id and
        /// Version.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {            
            if (((QuestionnaireMessageText)source).MessageCode != null && mapping.TryGetValue(((QuestionnaireMessageText)source).MessageCode, out IEntity newMessageCode))
            {
                MessageCode = (MessageCode)newMessageCode;
                if (!replacedEntities.Contains(newMessageCode))
                {
                    ((MessageCode)newMessageCode).ReplaceReferences(((QuestionnaireMessageText)source).MessageCode, mapping, replacedEntities);
                }
            }
            if (((QuestionnaireMessageText)source).Questionnaire != null && mapping.TryGetValue(((QuestionnaireMessageText)source).Questionnaire, out IEntity newQuestionnaire))
            {
                Questionnaire = (QuestionnaireVersion)newQuestionnaire;
                if (!replacedEntities.Contains(newQuestionnaire))
                {
                    ((QuestionnaireVersion)newQuestionnaire).ReplaceReferences(((QuestionnaireMessageText)source).Questionnaire, mapping, replacedEntities);
                }
            }
        }

        /// <summary>
        /// A null or unmapped source reference is shared as is. For example, a MessageCode outside
        /// the copied graph stays the same instance in both entities, and its Id is written into
        /// ErrorMessageId.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((QuestionnaireMessageText)source).MessageCode == null || !mapping.ContainsKey(((QuestionnaireMessageText)source).MessageCode))
            {
                MessageCode = ((QuestionnaireMessageText)source).MessageCode;
            }
            if (((QuestionnaireMessageText)source).Questionnaire == null || !mapping.ContainsKey(((QuestionnaireMessageText)source).Questionnaire))
            {
                Questionnaire = ((QuestionnaireMessageText)source).Questionnaire;
            }
        }




        #endregion IEntity

        /// <summary>
        /// Entities with equal Id share a hash, so Id must not change while the entity is a key in
        /// a hash set or dictionary, such as the copy mapping.
        /// </summary>
        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode", Justification = "Used to group entities with the same database identity")]
        public override int GetHashCode()
        {
            return Id;
        }
    }
}
