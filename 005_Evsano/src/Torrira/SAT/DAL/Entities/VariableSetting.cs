/*
 * Holds one setting value for a variable and keeps its foreign-key ids and its object references
 * in step. Setting Variable or VariableSettingDefinition runs a fixup that copies the referenced
 * Id into the key properties, and for Variable also its Version. For Variable, the fixup also
 * moves this setting between the variables' Settings collections. Changing a key to a value the
 * current reference does not match drops that reference. CreateCopy copies scalar values only,
 * while CreateDeepCopy maps originals to copies and then points the copy at mapped copies or,
 * failing that, at the source's own referenced objects.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Torrira.SAT.DAL.Entities
{ 
    [DataContract]
    public class VariableSetting : IVariableSetting
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        private int _version;

        /// <summary>
        /// Assigning a version that differs from Variable.Version sets Variable to null. Through
        /// FixupVariable, that also removes this setting from that variable's Settings, and the new
        /// number is stored afterwards.
        /// </summary>
        public virtual int Version
        {
            get { return _version; }
            set
            {
                if (_version != value)
                {
                    if (Variable != null && Variable.Version != value)
                    {
                        Variable = null;
                    }
                    _version = value;
                }
            }
        }

        [DataMember]
        public virtual string Value { get; set; }

        [DataMember]
        private int _variableId;

        /// <summary>
        /// Same rule as Version: an id that does not match Variable.Id detaches the variable. When
        /// FixupVariable writes Variable.Id here, the ids match, so the reference survives. For
        /// example, with Variable.Id 7 and VariableId 3, FixupVariable assigns 7, the check 7 != 7
        /// fails, and only the field changes.
        /// </summary>
        public virtual int VariableId
        {
            get { return _variableId; }
            set
            {
                if (_variableId != value)
                {
                    if (Variable != null && Variable.Id != value)
                    {
                        Variable = null;
                    }
                    _variableId = value;
                }
            }
        }

        [DataMember]
        private int _variableSettingDefinitionId;

        /// <summary>
        /// A mismatched id clears VariableSettingDefinition; unlike Variable, there is no
        /// collection on the definition to update.
        /// </summary>
        public virtual int VariableSettingDefinitionId
        {
            get { return _variableSettingDefinitionId; }
            set
            {
                if (_variableSettingDefinitionId != value)
                {
                    if (VariableSettingDefinition != null && VariableSettingDefinition.Id != value)
                    {
                        VariableSettingDefinition = null;
                    }
                    _variableSettingDefinitionId = value;
                }
            }
        }


        #endregion
    
        #region Navigation Properties

        private Variable _variable;

        /// <summary>
        /// Because this is a reference comparison, reassigning the same object does nothing; only a
        /// real change reaches FixupVariable with the old value.
        /// </summary>
        public virtual Variable Variable
        {
            get => _variable;
            set
            {
                if (!ReferenceEquals(_variable, value))
                {
                    var previousValue = _variable;
                    _variable = value;
                    this.FixupVariable(previousValue);
                }
            }
        }

        IVariable IVariableSetting.Variable
        {
            get { return this.Variable; }
            // The cast requires the concrete Variable type; other IVariable implementations throw
            // InvalidCastException.
            set { this.Variable = (Variable)value; }
        }

        private VariableSettingDefinition _variableSettingDefinition;

        public virtual VariableSettingDefinition VariableSettingDefinition
        {
            get => _variableSettingDefinition;
            set
            {
                if (!ReferenceEquals(_variableSettingDefinition, value))
                {
                    var previousValue = _variableSettingDefinition;
                    _variableSettingDefinition = value;
                    this.FixupVariableSettingDefinition(previousValue);
                }
            }
        }

        IVariableSettingDefinition IVariableSetting.VariableSettingDefinition
        {
            get { return this.VariableSettingDefinition; }
            set { this.VariableSettingDefinition = (VariableSettingDefinition)value; }
        }

        #endregion

        #region Association Fixup

        private void FixupVariable(Variable previousValue)
        {
                    // Contains is checked before Remove and Add, so running the fixup when the
                    // collections are already correct changes nothing.
                    if (previousValue != null && previousValue.Settings.Contains(this))
                    {
                        previousValue.Settings.Remove(this);
                    }

                    if (Variable != null)
                    {
                        if (!Variable.Settings.Contains(this))
                        {
                            Variable.Settings.Add(this);
                        }
                        // Keys are copied from the new variable; setting Variable to null leaves
                        // VariableId and Version at their old values.
                        if (this.VariableId != Variable.Id)
                        {
                            this.VariableId = Variable.Id;
                        }
                        if (this.Version != Variable.Version)
                        {
                            this.Version = Variable.Version;
                        }
                    }
        }

        private void FixupVariableSettingDefinition(VariableSettingDefinition previousValue)
        {
                    // A null definition leaves VariableSettingDefinitionId unchanged.
                    if (VariableSettingDefinition != null && this.VariableSettingDefinitionId != VariableSettingDefinition.Id)
                    {
                        this.VariableSettingDefinitionId = VariableSettingDefinition.Id;
                    }
        }

        #endregion
        #region IEntity Methods

        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Id and navigation references are not copied, so the copy starts detached with only Value
        /// and the key values. With a unit of work, the instance comes from CreateObject instead of
        /// new.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            VariableSetting entity;

            if (unitOfWork == null)
                entity = new VariableSetting();
            else
                entity = unitOfWork.CreateObject<VariableSetting>();

            entity.Version = this.Version;
            entity.Value = this.Value;
            entity.VariableId = this.VariableId;
            entity.VariableSettingDefinitionId = this.VariableSettingDefinitionId;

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

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();

            // The mapping starts with this mapped to copy. GenerateChildMapping adds only what
            // CustomizeChildMapping adds, so by default the Variable and the definition are not
            // copied.
            var copy = (VariableSetting)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            this.GenerateChildMapping(unitOfWork, mapping);

            // With nothing else mapped, the copy gets the source's own Variable and definition.
            // For example, copying a setting under variable V sets copy.Variable to V, which adds
            // the copy to V.Settings and sets its VariableId and Version from V.
            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Recorded before recursing, so cycles through Variable or the definition stop instead
            // of recursing forever.
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);

            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;

            // The source must be a VariableSetting. Each mapped reference is replaced by its copy,
            // and that copy is rewired in turn unless it was already visited.
            if (((VariableSetting)source).Variable != null && mapping.TryGetValue(((VariableSetting)source).Variable, out mappedEntity))
            {
                this.Variable = (Variable)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((Variable)mappedEntity).ReplaceReferences(((VariableSetting)source).Variable, mapping, replacedEntities);
                }
            }

            if (((VariableSetting)source).VariableSettingDefinition != null && mapping.TryGetValue(((VariableSetting)source).VariableSettingDefinition, out mappedEntity))
            {
                this.VariableSettingDefinition = (VariableSettingDefinition)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((VariableSettingDefinition)mappedEntity).ReplaceReferences(((VariableSetting)source).VariableSettingDefinition, mapping, replacedEntities);
                }
            }

        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            
            // Handles the references ReplaceMappedReferences skipped: null or unmapped ones are
            // taken over from the source, so the copy shares them.
            if (((VariableSetting)source).Variable == null || !mapping.ContainsKey(((VariableSetting)source).Variable))
            {
                this.Variable = ((VariableSetting)source).Variable;
            }

            if (((VariableSetting)source).VariableSettingDefinition == null || !mapping.ContainsKey(((VariableSetting)source).VariableSettingDefinition))
            {
                this.VariableSettingDefinition = ((VariableSetting)source).VariableSettingDefinition;
            }

        }
        #endregion

        /// <summary>
        /// The hash depends only on Id, so an entity's Id should not change while it is a key in a
        /// mapping dictionary or a replacedEntities set.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.Id;
        }

        /// <summary>
        /// Override to add copies of child entities to the mapping before ReplaceReferences runs;
        /// the default adds nothing.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }
}
