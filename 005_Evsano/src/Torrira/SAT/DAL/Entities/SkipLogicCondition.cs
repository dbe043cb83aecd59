namespace Torrira.SAT.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    using Evsano.API.Enums;

    /// <summary>
    /// There are no comments for API.Entities.SkipLogicCondition in the schema.
    /// </summary>
    [DataContract()]
    public class SkipLogicCondition : ISkipLogicCondition
    {

        #region Primitive Properties

        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }

        /// <summary>
        /// There are no comments for Version in the schema.
        /// </summary>
        [DataMember()]
        private int _version;

        public virtual int Version
        {
            get
            {
                return _version;
            }
            set
            {
                // Each loaded navigation reference whose version differs is dropped, so the key
                // stays consistent with whichever object remains.
                if (_version != value)
                {
                    if (this.SkipLogic != null && this.SkipLogic.Version != value)
                    {
                        // Clearing SkipLogic removes this condition from that SkipLogic's
                        // collection. ShortcutId keeps its old value, because FixupSkipLogic has
                        // no else branch.
                        this.SkipLogic = null;
                    }
                    if (this.VariableToEvaluate != null && this.VariableToEvaluate.Version != value)
                    {
                        this.VariableToEvaluate = null;
                    }
                    _version = value;
                }
            }
        }

        /// <summary>
        /// There are no comments for OperatorType in the schema.
        /// </summary>
        [DataMember()]
        public virtual byte OperatorType
        {
            get;
            set;
        }

        /// <summary>
        /// There are no comments for Value in the schema.
        /// </summary>
        [DataMember()]
        public virtual string Value
        {
            get;
            set;
        }


        #endregion

        #region Navigation Properties

        [DataMember()]
        private int _shortcutId;

        /// <summary>
        /// There are no comments for property ShortcutId in the schema.
        /// </summary>
        public virtual int ShortcutId
        {
            get
            {
                return _shortcutId;
            }
            set
            {
                if (_shortcutId != value)
                {
                    // The owner is detached when its Id no longer matches. The int key cannot be
                    // null, so after detaching it still holds the last id.
                    if (this.SkipLogic != null && this.SkipLogic.Id != value)
                    {
                        this.SkipLogic = null;
                    }
                    _shortcutId = value;
                }
            }
        }

        [DataMember()]
        private int _variableToEvaluateId;

        /// <summary>
        /// There are no comments for property VariableToEvaluateId in the schema.
        /// </summary>
        public virtual int VariableToEvaluateId
        {
            get
            {
                return _variableToEvaluateId;
            }
            set
            {
                if (_variableToEvaluateId != value)
                {
                    if (this.VariableToEvaluate != null && this.VariableToEvaluate.Id != value)
                    {
                        this.VariableToEvaluate = null;
                    }
                    _variableToEvaluateId = value;
                }
            }
        }

        private SkipLogic _skipLogic;

        /// <summary>
        /// There are no comments for SkipLogic in the schema.
        /// </summary>
        public virtual SkipLogic SkipLogic
        {
            get
            {
                return _skipLogic;
            }
            set
            {
                // When the owner changes, FixupSkipLogic moves this condition between the two
                // collections and copies the owner's Id and Version.
                if (!ReferenceEquals(_skipLogic, value))
                {
                    var previousValue = _skipLogic;
                    _skipLogic = value;
                    FixupSkipLogic(previousValue);
                }
            }
        }


        ISkipLogic ISkipLogicCondition.SkipLogic
        {
            get { return SkipLogic; }
            set { SkipLogic = (SkipLogic)value; }
        }

        private Variable _variableToEvaluate;

        /// <summary>
        /// There are no comments for VariableToEvaluate in the schema.
        /// </summary>
        public virtual Variable VariableToEvaluate
        {
            get
            {
                return _variableToEvaluate;
            }
            set
            {
                if (!ReferenceEquals(_variableToEvaluate, value))
                {
                    var previousValue = _variableToEvaluate;
                    _variableToEvaluate = value;
                    FixupVariableToEvaluate(previousValue);
                }
            }
        }


        IVariable ISkipLogicCondition.VariableToEvaluate
        {
            get { return VariableToEvaluate; }
            set { VariableToEvaluate = (Variable)value; }
        }


        #endregion

        #region Association Fixup



        /// <summary>
        /// When the owner is cleared, unlike the SkipLogic side, no key is reset. The condition
        /// just leaves the old collection.
        /// </summary>
        private void FixupSkipLogic(SkipLogic previousValue)
        {
            if (previousValue != null && previousValue.SkipLogicConditions.Contains(this))
            {
                previousValue.SkipLogicConditions.Remove(this);
            }

            if (SkipLogic != null)
            {
                // The check stops a duplicate Add, and stops the collection's CollectionChanged
                // handler from setting SkipLogic back here and looping.
                if (!SkipLogic.SkipLogicConditions.Contains(this))
                {
                    SkipLogic.SkipLogicConditions.Add(this);
                }
                if (ShortcutId != SkipLogic.Id)
                {
                    ShortcutId = SkipLogic.Id;
                }
                // The Version setter drops VariableToEvaluate when its version differs, so the
                // owner's Version wins over the variable's.
                if (Version != SkipLogic.Version)
                {
                    Version = SkipLogic.Version;
                }
            }
        }

        /// <summary>
        /// This is one-way: a Variable holds no collection of conditions here, so only the keys are
        /// synced and previousValue is not used.
        /// </summary>
        private void FixupVariableToEvaluate(Variable previousValue)
        {
            if (VariableToEvaluate != null)
            {
                if (VariableToEvaluateId != VariableToEvaluate.Id)
                {
                    VariableToEvaluateId = VariableToEvaluate.Id;
                }
                // Setting Version here can detach SkipLogic if the owner's version differs; taking
                // a variable from another version moves the condition out of its owner.
                if (Version != VariableToEvaluate.Version)
                {
                    Version = VariableToEvaluate.Version;
                }
            }
        }

        #endregion

        #region Copy & Mapping Methods

        /// <summary>
        /// Creates a new copy of this instance
        /// </summary>
        /// <returns>A new copy of this instance</returns>
        public virtual IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        /// <summary>
        /// Creates a new copy of this instance using the specified IUnitOfWork
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var copy = unitOfWork == null ? new SkipLogicCondition() : unitOfWork.CreateObject<SkipLogicCondition>();
            copy.Version = this.Version;
            copy.OperatorType = this.OperatorType;
            copy.Value = this.Value;
            // ShortcutId and VariableToEvaluateId are copied as raw keys, and no navigation
            // reference is set; this works only because no reference is loaded on the fresh copy.
            copy.ShortcutId = this.ShortcutId;
            copy.VariableToEvaluateId = this.VariableToEvaluateId;
            return copy;
        }

        /// <summary>
        /// Creates a new deep copy of this instance and all child entities
        /// </summary>
        /// <returns>A new copy of this instance</returns>
        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        /// <summary>
        /// Creates a new deep copy of this instance and all child entities
        /// </summary>
        /// <returns>A new copy of this instance</returns>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> outMapping;
            return this.CreateDeepCopy(unitOfWork, out outMapping);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            var copy = (SkipLogicCondition)this.CreateCopy(unitOfWork);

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
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // A condition owns no child entities, so the only child mapping is whatever
            // CustomizeChildMapping adds.
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// Replaces all references to the child entities with copies from the mapping table.
        /// </summary>
        /// <param name="source">Source entity to copy references from if the mapping does not include the references</param>
        /// <param name="mapping">The mapping table of old to new copy entities</param>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Internal implementation of ReplaceReferences method, including a set of replaced entities to avoid circular references.
        /// </summary>
        /// <param name="mapping">The mapping table of old to new entities</param>
        /// <param name="replacedEntities">Set of entities that have already had their references replaced</param>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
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
            if (((SkipLogicCondition)source).SkipLogic != null && mapping.TryGetValue(((SkipLogicCondition)source).SkipLogic, out dependentEntity))
            {
                // The owner is swapped for its copy when the owner is mapped, which adds the copy
                // to the copied SkipLogic's collection.
                this.SkipLogic = (SkipLogic)dependentEntity;
                if (!replacedEntites.Contains(dependentEntity))
                {
                    ((SkipLogic)dependentEntity).ReplaceReferences(((SkipLogicCondition)source).SkipLogic, mapping, replacedEntites);
                }
            }
            // The variable is usually not in the mapping, so a copied condition normally keeps the
            // original Variable; ResetUnmappedReferences assigns it.
            if (((SkipLogicCondition)source).VariableToEvaluate != null && mapping.TryGetValue(((SkipLogicCondition)source).VariableToEvaluate, out dependentEntity))
            {
                this.VariableToEvaluate = (Variable)dependentEntity;
                if (!replacedEntites.Contains(dependentEntity))
                {
                    ((Variable)dependentEntity).ReplaceReferences(((SkipLogicCondition)source).VariableToEvaluate, mapping, replacedEntites);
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
            if (((SkipLogicCondition)source).SkipLogic == null || !mapping.ContainsKey(((SkipLogicCondition)source).SkipLogic))
            {
                // When the owner is not mapped, the copy joins the original owner's collection, so
                // a deep copy of a condition alone is added next to the original.
                this.SkipLogic = ((SkipLogicCondition)source).SkipLogic;
            }
            if (((SkipLogicCondition)source).VariableToEvaluate == null || !mapping.ContainsKey(((SkipLogicCondition)source).VariableToEvaluate))
            {
                this.VariableToEvaluate = ((SkipLogicCondition)source).VariableToEvaluate;
            }
        }

        /// <summary>
        /// Customizable partial method for altering copy/mapping behavior of child entities.  All references will be replaced after this call completes, so no additional fixup is necessary in this method.
        /// </summary>
        /// <param name="unitOfWork">The IUnitOfWork to use for copies of child entities</param>
        /// <param name="mapping">Mapping table of original entity to copied entity</param>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

        #endregion

        /// <summary>
        /// Calculates the hashcode of this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }

        public Evsano.API.Enums.OperatorType Operator
        {
            get { return (Evsano.API.Enums.OperatorType)this.OperatorType; }
            set { this.OperatorType = (byte)value; }
        }

        public string VariableName
        {
            get { return (this.VariableToEvaluate == null) ? null : VariableToEvaluate.Name; }
        }

        public override string ToString()
        {
            // A missing variable is shown as "???" in place of its name, so the text can still be
            // produced.
            return string.Format("{0} {1} {2}", ((VariableToEvaluate == null) ? "???" : VariableToEvaluate.Name), Operator, Value);
        }
    }
}
