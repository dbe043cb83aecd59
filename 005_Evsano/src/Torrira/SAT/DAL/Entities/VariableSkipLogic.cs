/*
 * Skip logic attached to a single variable, which keeps that variable's SkipLogic reference
 * pointing back at it and supports shallow and deep copies. Assigning Variable clears the old
 * variable's back-reference when it points here and sets the new variable's. A deep copy first
 * walks the conditions and the variable to map each original to a fresh copy. It then rewires the
 * copy's questionnaire version, variable and conditions to their mapped copies, keeping the
 * source's own questionnaire version and variable where they are not mapped.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Torrira.SAT.DAL.Entities
{ 
    [DataContract]
    public class VariableSkipLogic : SkipLogic, IVariableSkipLogic
    {
        #region Navigation Properties

        private Variable _variable;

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

        IVariable IVariableSkipLogic.Variable
        {
            get { return this.Variable; }
            set { this.Variable = (Variable)value; }
        }

        private void FixupVariable(Variable previousValue)
        {
                    // The old variable is cleared only if it still points to this skip logic, so a
                    // variable already given another skip logic keeps it.
                    if (previousValue != null && previousValue.SkipLogic == this)
                    {
                        previousValue.SkipLogic = null;
                    }

                    if (Variable != null)
                    {
                        Variable.SkipLogic = this;
                    }
        }

        #endregion
        #region IEntity Methods

        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        /// <summary>
        /// Copies scalar members inherited from SkipLogic; Id, Variable and the conditions are left
        /// for the deep-copy rewiring.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            VariableSkipLogic entity;

            if (unitOfWork == null)
                entity = new VariableSkipLogic();
            else
                entity = unitOfWork.CreateObject<VariableSkipLogic>();

            entity.Version = this.Version;
            entity.Syntax = this.Syntax;
            entity.ConditionType = this.ConditionType;
            entity.SyntaxType = this.SyntaxType;
            entity.QuestionnaireId = this.QuestionnaireId;

            return entity;
        }

        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;

            return this.CreateDeepCopy(unitOfWork, out mapping);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();

            var copy = (VariableSkipLogic)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            this.GenerateChildMapping(unitOfWork, mapping);

            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // ToArray takes a snapshot of the conditions before copying and recursion run.
            // Entities already present as an original or as a copy are skipped, so shared
            // conditions are copied once and copies are never copied again.
            foreach (var skipLogicCondition in this.SkipLogicConditions.ToArray())
            {
                if (!mapping.ContainsKey(skipLogicCondition) && !mapping.Values.Contains(skipLogicCondition))
                {
                    mapping.Add(skipLogicCondition, skipLogicCondition.CreateCopy(unitOfWork));
                    skipLogicCondition.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            // The variable is copied too, then asked to map its own children.
            if (this.Variable != null && !mapping.ContainsKey(this.Variable) && !mapping.Values.Contains(this.Variable))
            {
                mapping.Add(this.Variable, this.Variable.CreateCopy(unitOfWork));
                this.Variable.GenerateChildMapping(unitOfWork, mapping);
            }

            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);

            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;

            // QuestionnaireVersion is rewired only if something put it in the mapping;
            // GenerateChildMapping here does not add it.
            if (((VariableSkipLogic)source).QuestionnaireVersion != null && mapping.TryGetValue(((VariableSkipLogic)source).QuestionnaireVersion, out mappedEntity))
            {
                this.QuestionnaireVersion = (QuestionnaireVersion)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((QuestionnaireVersion)mappedEntity).ReplaceReferences(((VariableSkipLogic)source).QuestionnaireVersion, mapping, replacedEntities);
                }
            }
            
            if (((VariableSkipLogic)source).Variable != null && mapping.TryGetValue(((VariableSkipLogic)source).Variable, out mappedEntity))
            {
                this.Variable = (Variable)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((Variable)mappedEntity).ReplaceReferences(((VariableSkipLogic)source).Variable, mapping, replacedEntities);
                }
            }
            
            // Only mapped conditions are added to the copy, because ResetUnmappedReferences
            // handles just QuestionnaireVersion and Variable. For example, deep-copying skip logic
            // with conditions C1 and C2 maps both, so the copy's list gets the copies of C1 and
            // C2.
            foreach (SkipLogicCondition item in ((VariableSkipLogic)source).SkipLogicConditions.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out mappedEntity))
                {
                    this.SkipLogicConditions.Add((SkipLogicCondition)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((SkipLogicCondition)mappedEntity).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }

        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {

            // An unmapped questionnaire version is shared, so the copy points at the same object
            // as the source.
            if (((VariableSkipLogic)source).QuestionnaireVersion == null || !mapping.ContainsKey(((VariableSkipLogic)source).QuestionnaireVersion))
            {
                this.QuestionnaireVersion = ((VariableSkipLogic)source).QuestionnaireVersion;
            }

            // Likewise, an unmapped or null Variable is taken from the source; assigning it runs
            // FixupVariable, which points that variable's SkipLogic at the copy.
            if (((VariableSkipLogic)source).Variable == null || !mapping.ContainsKey(((VariableSkipLogic)source).Variable))
            {
                this.Variable = ((VariableSkipLogic)source).Variable;
            }

        }
        #endregion

        /// <summary>
        /// As with the other entities, the hash depends only on Id, so keep Id fixed while the
        /// entity is a mapping key.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.Id;
        }
    }
}
