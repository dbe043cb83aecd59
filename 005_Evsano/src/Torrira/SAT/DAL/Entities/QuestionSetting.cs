/*
 * A question setting entity holding a string value for a question, linked by key and reference to
 * a setting definition and optionally to skip logic. The definition link keeps its id and
 * reference in step, but unlike the question actions nothing is registered on the definition's
 * side. Deep copying follows the same map-then-rewire scheme, but only skip logic is duplicated as
 * a child, so a copy shares the original's definition.
 */
namespace Torrira.SAT.DAL.Entities
{
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    
    [DataContract()]
    public class QuestionSetting : IQuestionSetting
    {
        #region Primitive Properties
        /// <summary>
        /// Version and the definition key are serialized through these backing fields; the two
        /// navigation fields are not data members, so only ids travel with a serialized setting.
        /// </summary>
        [DataMember()]
        private int _version;

        [DataMember()]
        private int _questionSettingDefinitionId;

        #endregion
        #region Navigation Properties
        private QuestionSettingDefinition _questionSettingDefinition;

        #region IQuestionSetting navigation properties

        /// <summary>
        /// The explicit interface setters cast to the concrete class, so any other implementation
        /// of the interface throws InvalidCastException.
        /// </summary>
        IQuestionSettingSkipLogic IQuestionSetting.SkipLogic
        {
            get
            {
                return SkipLogic;
            }
            set
            {
                SkipLogic = (QuestionSettingSkipLogic)value;
            }
        }

        IQuestionSettingDefinition IQuestionSetting.QuestionSettingDefinition
        {
            get
            {
                return QuestionSettingDefinition;
            }
            set
            {
                QuestionSettingDefinition = (QuestionSettingDefinition)value;
            }
        }
        #endregion

        #endregion
        public QuestionSetting()
        {
        }

        #region Primitive Properties

        [DataMember()]
        public virtual int Id { get; set; }

        public virtual int Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// A plain key with no navigation property here, so nothing keeps it in step with a
        /// question object.
        /// </summary>
        [DataMember()]
        public virtual int QuestionId { get; set; }

        [DataMember()]
        public virtual string Value { get; set; }

        public virtual int QuestionSettingDefinitionId
        {
            get
            {
                return _questionSettingDefinitionId;
            }
            // Example: attached to definition 3, setting 5 nulls QuestionSettingDefinition and
            // then stores 5; setting 3 while already 3 changes nothing.
            set
            {
                if (_questionSettingDefinitionId != value)
                {
                    if (QuestionSettingDefinition != null && QuestionSettingDefinition.Id != value)
                    {
                        QuestionSettingDefinition = null;
                    }
                    _questionSettingDefinitionId = value;
                }
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Auto-property with no fixup; assigning it updates nothing else on either side.
        /// </summary>
        public virtual QuestionSettingSkipLogic SkipLogic { get; set; }

        public virtual QuestionSettingDefinition QuestionSettingDefinition
        {
            get
            {
                return _questionSettingDefinition;
            }
            set
            {
                if (!ReferenceEquals(_questionSettingDefinition, value))
                {
                    var previousValue = _questionSettingDefinition;
                    _questionSettingDefinition = value;
                    FixupQuestionSettingDefinition(previousValue);
                }
            }
        }
        #endregion


        /// <summary>
        /// Only pushes the new definition's Id into the key. The previous definition is not
        /// touched, and assigning null leaves the key as it was.
        /// </summary>
        private void FixupQuestionSettingDefinition(QuestionSettingDefinition previousValue)
        {
            if (QuestionSettingDefinition != null)
            {
                if (QuestionSettingDefinitionId != QuestionSettingDefinition.Id)
                {
                    QuestionSettingDefinitionId = QuestionSettingDefinition.Id;
                }
            }
        }

        public virtual IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        /// <summary>
        /// Copies Version, QuestionId, Value and the definition key. Id and both references start
        /// unset, so the copy has a definition id but no definition object until ReplaceReferences
        /// runs.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var entity = unitOfWork == null ? new QuestionSetting() : unitOfWork.CreateObject<QuestionSetting>();
                entity.Version = this.Version;
                entity.QuestionId = this.QuestionId;
                entity.Value = this.Value;
                entity.QuestionSettingDefinitionId = this.QuestionSettingDefinitionId;
            return entity;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return this.CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Order matters: register this-to-copy, collect child copies, then rewire; the returned
        /// map links each original to its copy.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            
            var result = (QuestionSetting)this.CreateCopy(unitOfWork);
            mapping.Add(this,result);

            this.GenerateChildMapping(unitOfWork, mapping);

            result.ReplaceReferences(this,mapping);

            outMapping=mapping;

            return result;
           
        }


        /// <summary>
        /// Only CustomizeChildMapping contributes children here, so overriding it changes what a
        /// deep copy duplicates.
        /// </summary>
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }


        /// <summary>
        /// Marking this visited before recursing keeps shared or cyclic references from being
        /// rewired twice.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// A mapped SkipLogic or definition is replaced by its copy, which is then rewired
        /// recursively unless already visited.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity temp;
            if (((QuestionSetting)source).SkipLogic != null && mapping.TryGetValue(((QuestionSetting)source).SkipLogic, out temp))
            {
                this.SkipLogic = (QuestionSettingSkipLogic)temp;
                if (!replacedEntities.Contains(temp))
                {
                    ((QuestionSettingSkipLogic)temp).ReplaceReferences(((QuestionSetting)source).SkipLogic, mapping, replacedEntities);
                }
            }
            if (((QuestionSetting)source).QuestionSettingDefinition != null && mapping.TryGetValue(((QuestionSetting)source).QuestionSettingDefinition, out temp))
            {
                this.QuestionSettingDefinition = (QuestionSettingDefinition)temp;
                if (!replacedEntities.Contains(temp))
                {
                    ((QuestionSettingDefinition)temp).ReplaceReferences(((QuestionSetting)source).QuestionSettingDefinition, mapping, replacedEntities);
                }
            }
        }
        /// <summary>
        /// Anything null or unmapped is taken from the source as-is. In a plain deep copy the
        /// definition is never mapped, so the copy points at the same definition object as the
        /// original.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((QuestionSetting)source).SkipLogic == null || !mapping.ContainsKey(((QuestionSetting)source).SkipLogic))
            {
                this.SkipLogic = ((QuestionSetting)source).SkipLogic;
            }
            if (((QuestionSetting)source).QuestionSettingDefinition == null || !mapping.ContainsKey(((QuestionSetting)source).QuestionSettingDefinition))
            {
                this.QuestionSettingDefinition = ((QuestionSetting)source).QuestionSettingDefinition;
            }
        }

        /// <summary>
        /// The hash is the Id alone while Equals is not overridden here, so dictionaries still
        /// match by reference; changing Id after insertion breaks lookup.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }


        #region CustomizeChildMappings
        /// <summary>
        /// Copies SkipLogic unless it is already an original or a copy in the map, then maps its
        /// children recursively.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            if (this.SkipLogic != null && !mapping.ContainsKey(this.SkipLogic) && !mapping.Values.Contains(this.SkipLogic))
            {
                mapping.Add(this.SkipLogic, this.SkipLogic.CreateCopy(unitOfWork));
                this.SkipLogic.GenerateChildMapping(unitOfWork, mapping);
            }
        }
        #endregion

    }
}
