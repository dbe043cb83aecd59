namespace Torrira.SAT.DAL.Entities
{
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using Evsano.API.Entities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evsano.API;
    using Evsano.API.SAT;

    /// <summary>
    /// The only changes from SkipLogic are the runtime type of the copies and the casts to
    /// SkipQuestionLogic in the mapping passes.
    /// </summary>
    [DataContract()]
    public class SkipQuestionLogic : SkipLogic, ISkipQuestionLogic
    {
        #region Copy & Mapping Methods

        /// <summary>
        /// Creates a new copy of this instance
        /// </summary>
        /// <returns>A new copy of this instance</returns>
        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        /// <summary>
        /// Creates a new copy of this instance using the specified IUnitOfWork
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // This must create a SkipQuestionLogic and not call base.CreateCopy, or the cast in
            // CreateDeepCopy would throw.
            var copy = unitOfWork == null ? new SkipQuestionLogic() : unitOfWork.CreateObject<SkipQuestionLogic>();
            copy.Version = this.Version;
            copy.Syntax = this.Syntax;
            copy.ConditionType = this.ConditionType;
            copy.SyntaxType = this.SyntaxType;
            copy.QuestionnaireId = this.QuestionnaireId;
            return copy;
        }

        /// <summary>
        /// Creates a new deep copy of this instance and all child entities
        /// </summary>
        /// <returns>A new copy of this instance</returns>
        public override IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        /// <summary>
        /// Creates a new deep copy of this instance and all child entities
        /// </summary>
        /// <returns>A new copy of this instance</returns>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> outMapping;
            return this.CreateDeepCopy(unitOfWork, out outMapping);
        }

        /// <summary>
        /// This repeats the base deep copy so that the cast and the mapping use the subclass's
        /// CreateCopy.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            var copy = (SkipQuestionLogic)this.CreateCopy(unitOfWork);

            mapping.Add(this, copy);
            this.GenerateChildMapping(unitOfWork, mapping);

            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Creates a new set of child copies and adds the copied child entities to the supplied mapping table.
        /// </summary>
        /// <param name="unitOfWork">Context to use when creating/retrieving new copies of child entities</param>
        /// <param name="mapping">Mapping table to add new entity copies to, hashed by original entities</param>
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Generate Onetomany Entity SkipLogicConditions
            foreach (SkipLogicCondition skipLogicCondition in this.SkipLogicConditions.ToArray())
            {
                if (mapping.ContainsKey(skipLogicCondition) || mapping.Values.Contains(skipLogicCondition))
                {
                    continue;
                }
                mapping.Add(skipLogicCondition, skipLogicCondition.CreateCopy(unitOfWork));
                skipLogicCondition.GenerateChildMapping(unitOfWork, mapping);
            }
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// Replaces all references to the child entities with copies from the mapping table.
        /// </summary>
        /// <param name="source">Source entity to copy references from if the mapping does not include the references</param>
        /// <param name="mapping">The mapping table of old to new copy entities</param>
        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Internal implementation of ReplaceReferences method, including a set of replaced entities to avoid circular references.
        /// </summary>
        /// <param name="mapping">The mapping table of old to new entities</param>
        /// <param name="replacedEntities">Set of entities that have already had their references replaced</param>
        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// Replaces all child entity references that are contained within the mapping table.  Preserves all references that are not in the mapping table.
        /// </summary>
        /// <param name="source">Source entity to copy references from if the mapping does not include the references</param>
        /// <param name="mapping">The mapping table of old to new entities</param>
        /// <param name="replacedEntites">Set of entities that have already had their references replaced</param>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntites)
        {
            IEntity dependentEntity;

            // Replace Manytoone references
            if (((SkipQuestionLogic)source).QuestionnaireVersion != null && mapping.TryGetValue(((SkipQuestionLogic)source).QuestionnaireVersion, out dependentEntity))
            {
                this.QuestionnaireVersion = (QuestionnaireVersion)dependentEntity;
                if (!replacedEntites.Contains(dependentEntity))
                {
                    ((QuestionnaireVersion)dependentEntity).ReplaceReferences(((SkipQuestionLogic)source).QuestionnaireVersion, mapping, replacedEntites);
                }
            }

            // Replace OnetoMany references
            foreach (SkipLogicCondition skipLogicCondition in ((SkipQuestionLogic)source).SkipLogicConditions.ToArray())
            {
                if (skipLogicCondition != null && mapping.TryGetValue(skipLogicCondition, out dependentEntity))
                {
                    this.SkipLogicConditions.Add((SkipLogicCondition)dependentEntity);
                    if (!replacedEntites.Contains(dependentEntity))
                    {
                        ((SkipLogicCondition)dependentEntity).ReplaceReferences(skipLogicCondition, mapping, replacedEntites);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces all child entity references that are not contained within the mapping table, setting them to null or preserving them according to foreign key rules
        /// </summary>
        /// <param name="source">Source entity to copy reference flags from if the mapping does not include the references</param>
        /// <param name="mapping">The mapping table of old to new entities</param>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // Fixup Manytoone references
            if (((SkipQuestionLogic)source).QuestionnaireVersion == null || !mapping.ContainsKey(((SkipQuestionLogic)source).QuestionnaireVersion))
            {
                // When the version is not mapped, the copy is attached to the original's version
                // and joins its SkipLogics.
                this.QuestionnaireVersion = ((SkipQuestionLogic)source).QuestionnaireVersion;
            }
        }

        #endregion

        /// <summary>
        /// Calculates the hashcode of this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is overridden again to match the base class: it uses the Id, and every
            // unsaved instance shares the hash 0.
            return this.Id;
        }
    }
}
