/*
 * Holds one language's text for a variable setting, linked to a Variable and a
 * VariableSettingDefinition. The Variable link is kept both ways: FixupVariable moves this object
 * between parents' TranslatableVariableSettings collections and copies the parent's Id and
 * Version. The definition link only keeps VariableSettingDefinitionId in step with the
 * definition's Id. A deep copy clones the values and keys, maps the original to the copy, and then
 * points each reference on the copy at a mapped copy or back at the original entity.
 */
namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    
    [DataContract()]
    public class TranslatableVariableSetting : LocalizableText, ITranslatableVariableSetting
    {
    	    	
    	#region Primitive Properties
        
        /// <summary>
        /// Serialized foreign keys; the Variable and definition references are not DataMembers, so
        /// only these numbers cross the data contract.
        /// </summary>
        [DataMember()]
        private int _variableId;
    
        [DataMember()]
        private int _variableSettingDefinitionId;

    	#endregion

    	#region Navigation Properties
    	
        private Variable _variable;

        public virtual int VariableId
        {
            get { return this._variableId; }
            set
            {
                if (this._variableId != value)
                {
                    // Example: Variable has Id 3 and VariableId is set to 8, so Variable becomes
                    // null, which removes this object from variable 3's collection, and then the
                    // key becomes 8. Setting 3 keeps the Variable. The early return on an
                    // unchanged key ends the call that FixupVariable makes back into this setter.
                    if (this.Variable != null && this.Variable.Id != value)
                    {
                        this.Variable = null;
                    }
                    this._variableId = value;
                }
            }
        }
    
        public virtual Variable Variable
    	{
            get { return this._variable; }
            set
            {
                // Assigning the same instance again does nothing, so the fixup only runs on a real
                // change.
                if (!ReferenceEquals(this._variable, value))
                {
                    var previousValue = this._variable;
                    this._variable = value;
                    this.FixupVariable(previousValue);
                }
            }
        }

        IVariable ITranslatableVariableSetting.Variable
        {
            get { return this.Variable; }
            // The cast throws InvalidCastException for any IVariable that is not this layer's
            // Variable class.
            set { this.Variable = (Variable)value; }
        }

        private VariableSettingDefinition _variableSettingDefinition;

        public virtual int VariableSettingDefinitionId
        {
            get { return this._variableSettingDefinitionId; }
            set
            {
                if (this._variableSettingDefinitionId != value)
                {
                    if (this.VariableSettingDefinition != null && this.VariableSettingDefinition.Id != value)
                    {
                        this.VariableSettingDefinition = null;
                    }
                    this._variableSettingDefinitionId = value;
                }
            }
        }
        public virtual VariableSettingDefinition VariableSettingDefinition

        {

        	get { return this._variableSettingDefinition; }

        	set
            {
                if (!ReferenceEquals(this._variableSettingDefinition, value))
                {
                    var previousValue = this._variableSettingDefinition;
                    this._variableSettingDefinition = value;
                    this.FixupVariableSettingDefinition(previousValue);
                }
            }

        }

        IVariableSettingDefinition ITranslatableVariableSetting.VariableSettingDefinition
        {
            get { return this.VariableSettingDefinition; }
            set { this.VariableSettingDefinition = (VariableSettingDefinition)value; }
        }
        /// <summary>
        /// Takes this object out of the old variable's collection, adds it once to the new one's,
        /// and then aligns VariableId and Version with the new variable. When the new value is
        /// null, only the removal happens and VariableId keeps its old value.
        /// </summary>
        private void FixupVariable(Variable previousValue)
        {
            if (previousValue != null && previousValue.TranslatableVariableSettings.Contains(this))
            {
                previousValue.TranslatableVariableSettings.Remove(this);
            }


            if (this.Variable != null)
            {
                if (!this.Variable.TranslatableVariableSettings.Contains(this))
                {
                    this.Variable.TranslatableVariableSettings.Add(this);
                }

                if (this.VariableId != this.Variable.Id)
                {
                    this.VariableId = this.Variable.Id;
                }
                                        if (this.Version != this.Variable.Version)
                    {
                        this.Version = this.Variable.Version;
                    }
            }
        }
    
        /// <summary>
        /// Only the key is synced: no collection on the definition changes, Version is left alone,
        /// and a null definition keeps the current key.
        /// </summary>
        private void FixupVariableSettingDefinition(VariableSettingDefinition previousValue)
        {
            if (this.VariableSettingDefinition != null && this.VariableSettingDefinitionId != this.VariableSettingDefinition.Id)
            {
                this.VariableSettingDefinitionId = this.VariableSettingDefinition.Id;
            }
        }

        #endregion


        #region ICopyable Members

        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Copies the text, Version and both keys. No reference is copied, and because the
            // references are null on the new object, the key setters just store the numbers.
            var copy = unitOfWork == null ? new TranslatableVariableSetting() : unitOfWork.CreateObject<TranslatableVariableSetting>();

            copy.Version = this.Version;
            copy.Language = this.Language;
            copy.Text = this.Text;
            copy.VariableId = this.VariableId;
            copy.VariableSettingDefinitionId = this.VariableSettingDefinitionId;
            return copy;
        }

        public override IEntity CreateDeepCopy()
        {
            return this.CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> outMapping;
            return this.CreateDeepCopy(unitOfWork, out outMapping);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var copy = (TranslatableVariableSetting)this.CreateCopy(unitOfWork);
            
            // Mapping the original to its copy first lets children that refer back to this entity
            // resolve to the copy.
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

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // The copy is recorded as processed before recursing, which stops cycles through
            // Variable or the definition from rewiring it twice.
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            var typedSource = (TranslatableVariableSetting)source;

            IEntity copy;

            // A reference with a mapped copy is swapped for that copy, which then rewires its own
            // references unless it was already processed.
            if (typedSource.Variable != null && mapping.TryGetValue(typedSource.Variable, out copy))
            {
                this.Variable = (Variable)copy;

                if (!replacedEntities.Contains(copy))
                {
                    ((Variable)copy).ReplaceReferences(typedSource.Variable, mapping, replacedEntities);
                }
            }
                        if (typedSource.VariableSettingDefinition != null && mapping.TryGetValue(typedSource.VariableSettingDefinition, out copy))
            {
                this.VariableSettingDefinition = (VariableSettingDefinition)copy;

                if (!replacedEntities.Contains(copy))
                {
                    ((VariableSettingDefinition)copy).ReplaceReferences(typedSource.VariableSettingDefinition, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            var typedSource = (TranslatableVariableSetting)source;

            
            // An unmapped reference is shared with the original. Assigning the original Variable
            // adds this copy to that variable's collection through FixupVariable. A null reference
            // stays null.
            if (typedSource.Variable == null || !mapping.ContainsKey(typedSource.Variable))
				this.Variable = typedSource.Variable;
            
            if (typedSource.VariableSettingDefinition == null || !mapping.ContainsKey(typedSource.VariableSettingDefinition))
				this.VariableSettingDefinition = typedSource.VariableSettingDefinition;
        }

        #endregion

        #region IHashCode

        /// <summary>
        /// Hashes by Id, so lookups in the deep-copy map and the processed set bucket entities by
        /// Id.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }

        #endregion
    }
}
