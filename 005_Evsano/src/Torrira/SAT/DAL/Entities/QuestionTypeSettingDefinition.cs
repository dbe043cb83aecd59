/*
 * Represents the link between one QuestionType and one QuestionSettingDefinition, carrying the
 * DefaultValue for that pair. Each side is held as both an integer key and an object reference.
 * Each setter keeps the two in step and keeps this entry in the referenced object's
 * QuestionTypeSettingDefinitions collection. It has no Id and no copy members of its own.
 */
namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    using Evsano.Model;

    [DataContract()]
    public class QuestionTypeSettingDefinition : IQuestionTypeSettingDefinition, IMetadataEntity
    {
        #region Constructors
        public QuestionTypeSettingDefinition()
        {
        }

        #endregion

        #region Primitive Properties
        [DataMember()]
        public virtual string DefaultValue {get;set;}
        /// <summary>
        /// Serialized through the fields, so deserialization sets keys without clearing references.
        /// The references themselves are not data members.
        /// </summary>
        [DataMember()]
        private int _questionSettingDefinitionId;
        public virtual int QuestionSettingDefinitionId
        {
            get
            {
                return _questionSettingDefinitionId;
            }
            set
            {
                // Setting a key that differs from the attached definition's Id drops the reference
                // before the new key is stored. Dropping it runs the fixup, which takes this entry
                // out of the old definition's list.
                if (_questionSettingDefinitionId != value)
                {
                    if (this.QuestionSettingDefinition != null && this.QuestionSettingDefinition.Id != value)
                    {
                        this.QuestionSettingDefinition = null;
                    }
                    _questionSettingDefinitionId = value;
                }
            }
        }
        [DataMember()]
        private int _questionTypeId;
        public virtual int QuestionTypeId
        {
            get
            {
                return _questionTypeId;
            }
            set
            {
                // Same rule for the type key. Example: a QuestionType with Id 3 is attached and
                // QuestionTypeId is set to 4. QuestionType is cleared and this entry leaves that
                // type's list.
                if (_questionTypeId != value)
                {
                    if (this.QuestionType != null && this.QuestionType.Id != value)
                    {
                        this.QuestionType = null;
                    }
                    _questionTypeId = value;
                }
            }
        }

        #endregion

        #region Navigation Properties
        private QuestionSettingDefinition _questionSettingDefinition;
        public virtual QuestionSettingDefinition QuestionSettingDefinition
        {
            get
            {
                return _questionSettingDefinition;
            }
            set
            {
                // The reference check skips fixup when nothing changed. This ends the
                // back-and-forth with the other side's collection handler.
                if (!ReferenceEquals(_questionSettingDefinition, value))
                {
                    var previousValue = _questionSettingDefinition;
                    _questionSettingDefinition = value;
                    FixupQuestionSettingDefinition(previousValue);
                }
            }
        }
    
        private QuestionType _questionType;
        public virtual QuestionType QuestionType
        {
            get
            {
                return _questionType;
            }
            set
            {
                if (!ReferenceEquals(_questionType, value))
                {
                    var previousValue = _questionType;
                    _questionType = value;
                    FixupQuestionType(previousValue);
                }
            }
        }
    
        #region API Explicit Interface Implementations

        IQuestionSettingDefinition IQuestionTypeSettingDefinition.QuestionSettingDefinition
        {
            get { return this.QuestionSettingDefinition; }
            // Casts throw InvalidCastException for other implementations of the interfaces.
            set { this.QuestionSettingDefinition = (QuestionSettingDefinition)value; }
        }

        IQuestionType IQuestionTypeSettingDefinition.QuestionType
        {
            get { return this.QuestionType; }
            set { this.QuestionType = (QuestionType)value; }
        }

        #endregion Explicit API Interface Implementations
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Runs after the reference changes. The entry leaves the old definition's list, joins the
        /// new one's list if missing, and then takes its Id as the key. A null reference leaves the
        /// key as it was.
        /// </summary>
        private void FixupQuestionSettingDefinition(QuestionSettingDefinition previousValue)
        {
            if (previousValue != null && previousValue.QuestionTypeSettingDefinitions.Contains(this))
            {
                previousValue.QuestionTypeSettingDefinitions.Remove(this);
            }
    
            if (QuestionSettingDefinition != null)
            {
                if (!QuestionSettingDefinition.QuestionTypeSettingDefinitions.Contains(this))
                {
                    QuestionSettingDefinition.QuestionTypeSettingDefinitions.Add(this);
                }
                if (QuestionSettingDefinitionId != QuestionSettingDefinition.Id)
                {
                    QuestionSettingDefinitionId = QuestionSettingDefinition.Id;
                }
            }
        }
    
        /// <summary>
        /// Same sequence for the question type side. When the collection raises CollectionChanged,
        /// QuestionType's handler assigns the same object back, and the setter ignores it.
        /// </summary>
        private void FixupQuestionType(QuestionType previousValue)
        {
            if (previousValue != null && previousValue.QuestionTypeSettingDefinitions.Contains(this))
            {
                previousValue.QuestionTypeSettingDefinitions.Remove(this);
            }
    
            if (QuestionType != null)
            {
                if (!QuestionType.QuestionTypeSettingDefinitions.Contains(this))
                {
                    QuestionType.QuestionTypeSettingDefinitions.Add(this);
                }
                if (QuestionTypeId != QuestionType.Id)
                {
                    QuestionTypeId = QuestionType.Id;
                }
            }
        }

        #endregion
    }
}
