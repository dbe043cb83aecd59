namespace Torrira.SAT.DAL.Entities
{
    using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;
    using System;
    using System.Collections.Generic;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SAT;
    using Evsano.Model;

    /// <summary>
    /// There are no comments for API.Entities.SkipLogic in the schema.
    /// </summary>
    [DataContract()]
    public class SkipLogic : ISkipLogic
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
                try
                {
                    // The flag stays set while the old version is unlinked, so
                    // FixupQuestionnaireVersion does not clear QuestionnaireId as a side effect of
                    // changing Version.
                    _settingFK = true;
                    if (_version != value)
                    {
                        // A loaded QuestionnaireVersion whose Version no longer matches is
                        // detached, because the key pair (QuestionnaireId, Version) must describe
                        // the same row as the navigation property.
                        if (this.QuestionnaireVersion != null && this.QuestionnaireVersion.Version != value)
                        {
                            var previousValue = _questionnaireVersion;
                            // The field is cleared directly rather than through the property so
                            // the property setter's fixup does not run a second time;
                            // skipKeys=true keeps the keys that are being set.
                            _questionnaireVersion = null;
                            FixupQuestionnaireVersion(previousValue, true);
                        }
                        // The new value is stored only after the unlink, because
                        // FixupQuestionnaireVersion reads Version and would compare it against the
                        // old number otherwise.
                        _version = value;
                    }
                }
                finally
                {
                    // The reset sits in finally so that an exception from the collection fixup
                    // cannot leave _settingFK stuck at true, which would stop later fixups from
                    // clearing the key.
                    _settingFK = false;
                }
            }
        }

        /// <summary>
        /// There are no comments for Syntax in the schema.
        /// </summary>
        [DataMember()]
        public virtual string Syntax
        {
            get;
            set;
        }

        /// <summary>
        /// There are no comments for ConditionType in the schema.
        /// </summary>
        [DataMember()]
        public virtual byte ConditionType
        {
            get;
            set;
        }

        /// <summary>
        /// There are no comments for SyntaxType in the schema.
        /// </summary>
        [DataMember()]
        public virtual byte SyntaxType
        {
            get;
            set;
        }


        #endregion

        #region Navigation Properties
        [DataMember()]
        private int? _questionnaireId;

        /// <summary>
        /// There are no comments for property QuestionnaireId in the schema.
        /// </summary>
        public virtual int? QuestionnaireId
        {
            get
            {
                return _questionnaireId;
            }
            set
            {
                try
                {
                    // The same guard as in Version: changing the id must not let the detach step
                    // null the id that is being assigned.
                    _settingFK = true;
                    if (_questionnaireId != value)
                    {
                        // A null value never equals the loaded version's Id, so setting
                        // QuestionnaireId to null always detaches a loaded QuestionnaireVersion.
                        if (this.QuestionnaireVersion != null && this.QuestionnaireVersion.Id != value)
                        {
                            var previousValue = _questionnaireVersion;
                            _questionnaireVersion = null;
                            FixupQuestionnaireVersion(previousValue, true);
                        }
                        _questionnaireId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        [DataMember()]
        private ICollection<SkipLogicCondition> _skipLogicConditions;

        /// <summary>
        /// The interface setter casts, so it throws InvalidCastException unless the value is an
        /// ICollection&lt;SkipLogicCondition&gt;; an array passes the cast, but adding to it later
        /// throws NotSupportedException.
        /// </summary>
        IEnumerable<ISkipLogicCondition> ISkipLogic.SkipLogicConditions
        {
            get { return SkipLogicConditions; }
            set { SkipLogicConditions = (ICollection<SkipLogicCondition>)value; }
        }

        /// <summary>
        /// There are no comments for property SkipLogicConditions in the schema.
        /// </summary>
        public virtual ICollection<SkipLogicCondition> SkipLogicConditions
        {
            get
            {
                // The collection is created lazily and wired to FixupSkipLogicConditions, so
                // conditions added through the getter get their back reference set.
                if (_skipLogicConditions == null)
                {
                    var newCollection = new FixupCollection<SkipLogicCondition>();
                    newCollection.CollectionChanged += FixupSkipLogicConditions;
                    _skipLogicConditions = newCollection;
                }
                return _skipLogicConditions;
            }
            set
            {
                if (!ReferenceEquals(_skipLogicConditions, value))
                {
                    // Only a FixupCollection raises change events. Any other ICollection is stored
                    // as it is, and adding to it later will not set SkipLogic on the items.
                    var previousValue = _skipLogicConditions as FixupCollection<SkipLogicCondition>;
                    if (previousValue != null)
                    {
                        // The handler is removed from the old collection so that edits to a
                        // collection that has been replaced no longer change this entity's
                        // conditions.
                        previousValue.CollectionChanged -= FixupSkipLogicConditions;
                    }
                    _skipLogicConditions = value;
                    var newValue = value as FixupCollection<SkipLogicCondition>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSkipLogicConditions;
                    }
                }
            }
        }

        private QuestionnaireVersion _questionnaireVersion;

        /// <summary>
        /// There are no comments for QuestionnaireVersion in the schema.
        /// </summary>
        public virtual QuestionnaireVersion QuestionnaireVersion
        {
            get
            {
                return _questionnaireVersion;
            }
            set
            {
                // Assigning the same instance again is a no-op, so the collection add and the key
                // copy run only on a real change.
                if (!ReferenceEquals(_questionnaireVersion, value))
                {
                    var previousValue = _questionnaireVersion;
                    _questionnaireVersion = value;
                    FixupQuestionnaireVersion(previousValue);
                }
            }
        }

        IQuestionnaireVersion ISkipLogic.QuestionnaireVersion
        {
            get
            {
                return QuestionnaireVersion;
            }
            set
            {
                QuestionnaireVersion = (QuestionnaireVersion)value;
            }
        }

        #endregion

        #region Association Fixup
        /// <summary>
        /// This is true only while a key setter (Version or QuestionnaireId) is running; while it
        /// is set, removing the navigation reference leaves QuestionnaireId alone.
        /// </summary>
        private bool _settingFK;

        /// <summary>
        /// Keeps both ends of the relation in step: this entity leaves the old version's
        /// SkipLogics, joins the new one, and copies its Id and Version into the key properties.
        /// skipKeys=true is passed by the key setters, which assign the key themselves.
        /// </summary>
        private void FixupQuestionnaireVersion(QuestionnaireVersion previousValue, bool skipKeys = false)
        {
            // The Contains check stops the Remove from raising a second change event when the
            // other side has already removed this item.
            if (previousValue != null && previousValue.SkipLogics.Contains(this))
            {
                previousValue.SkipLogics.Remove(this);
            }

            if (QuestionnaireVersion != null)
            {
                // The check stops a duplicate entry, and it stops an endless loop if the
                // collection's own fixup sets QuestionnaireVersion back to this version.
                if (!QuestionnaireVersion.SkipLogics.Contains(this))
                {
                    QuestionnaireVersion.SkipLogics.Add(this);
                }
                // The key is written only when it differs. Writing it goes through the
                // QuestionnaireId setter, which sees that the loaded version matches and so keeps
                // it.
                if (QuestionnaireId != QuestionnaireVersion.Id)
                {
                    QuestionnaireId = QuestionnaireVersion.Id;
                }
                if (Version != QuestionnaireVersion.Version)
                {
                    Version = QuestionnaireVersion.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                // With no version, the nullable id is cleared. Version is left as it was, because
                // it is an int and not part of a nullable key.
                QuestionnaireId = default(int?);
            }
        }

        private void FixupSkipLogicConditions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Every added condition is pointed at this entity. Its own setter then moves it out of
            // any other SkipLogic's collection and copies this Id into ShortcutId.
            if (e.NewItems != null)
            {
                foreach (SkipLogicCondition item in e.NewItems)
                {
                    item.SkipLogic = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (SkipLogicCondition item in e.OldItems)
                {
                    // A removed condition is cleared only if it still points here. One that was
                    // already moved to another SkipLogic keeps its new owner.
                    if (ReferenceEquals(item.SkipLogic, this))
                    {
                        item.SkipLogic = null;
                    }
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
            // Through a unit of work the copy is created by that context; without one it is a
            // plain object that no context tracks.
            var copy = unitOfWork == null ? new SkipLogic() : unitOfWork.CreateObject<SkipLogic>();
            copy.Version = this.Version;
            copy.Syntax = this.Syntax;
            copy.ConditionType = this.ConditionType;
            copy.SyntaxType = this.SyntaxType;
            // Only the scalar key is copied. The QuestionnaireVersion reference and the conditions
            // are left for ReplaceReferences, so a shallow copy has no conditions.
            copy.QuestionnaireId = this.QuestionnaireId;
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
            // The mapping goes from each original entity to its copy. Entities that are absent
            // from it keep their original references in the copy.
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            var copy = (SkipLogic)this.CreateCopy(unitOfWork);

            mapping.Add(this, copy);
            // Children must all be in the mapping before references are rewritten, or a condition
            // that is not yet mapped would be skipped by ReplaceMappedReferences.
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
            // Generate Onetomany Entity SkipLogicConditions
            foreach (SkipLogicCondition skipLogicCondition in this.SkipLogicConditions.ToArray())
            {
                // Entities that are already mapped, or that are themselves copies, are skipped, so
                // a shared or circular graph is copied only once.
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
            // This entity is recorded first, so that a child that points back here does not
            // recurse into it again.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            // The unmapped pass runs after the mapped one, and it only fills in references that
            // have no copy in the mapping.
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
            if (((SkipLogic)source).QuestionnaireVersion != null && mapping.TryGetValue(((SkipLogic)source).QuestionnaireVersion, out dependentEntity))
            {
                this.QuestionnaireVersion = (QuestionnaireVersion)dependentEntity;
                if (!replacedEntites.Contains(dependentEntity))
                {
                    ((QuestionnaireVersion)dependentEntity).ReplaceReferences(((SkipLogic)source).QuestionnaireVersion, mapping, replacedEntites);
                }
            }

            // Replace OnetoMany references
            foreach (SkipLogicCondition skipLogicCondition in ((SkipLogic)source).SkipLogicConditions.ToArray())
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
            if (((SkipLogic)source).QuestionnaireVersion == null || !mapping.ContainsKey(((SkipLogic)source).QuestionnaireVersion))
            {
                // Sets the copy to the original's version, or to null when there is none; going
                // through the property setter also adds the copy to that version's SkipLogics.
                this.QuestionnaireVersion = ((SkipLogic)source).QuestionnaireVersion;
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
            // The hash is the database Id, so every unsaved entity (Id 0) lands in one bucket.
            // Changing Id while the entity is a key in the mapping dictionary or the replaced set
            // would make it impossible to find.
            return this.Id;
        }

        public bool HasExtendedOperators { get; set; }

        public Evsano.API.Enums.ConditionType ConditionOperator
        {
            // The enum is stored as a byte, so each ConditionType value must lie between 0 and
            // 255.
            get { return (Evsano.API.Enums.ConditionType)this.ConditionType; }
            set { this.ConditionType = (byte)value; }
        }

        public Evsano.API.Enums.SkipLogicSyntaxType SkipLogicSyntaxType
        {
            get { return (Evsano.API.Enums.SkipLogicSyntaxType)this.SyntaxType; }
            set { this.SyntaxType = (byte)value; }
        }

        public ISkipLogicCondition AddCondition(IVariable _variableToEvaluate, OperatorType _operator, string _value)
        {
            // The condition is not tied to its owner until the Add below. Its VariableToEvaluate
            // fixup has already copied the variable's Id and Version into its keys.
            var skipLogicCondition = new SkipLogicCondition
            {
                VariableToEvaluate = (Variable)_variableToEvaluate,
                Operator = _operator,
                Value = _value
            };

            SkipLogicConditions.Add(skipLogicCondition);

            return skipLogicCondition;
        }

        /// <summary>
        /// Returns null and changes nothing when no condition has that Id. Conditions that are not
        /// yet saved all have Id 0, so 0 matches the first of them.
        /// </summary>
        public ISkipLogicCondition UpdateCondition(int _conditionId, IVariable _variableToEvaluate, OperatorType _operator, string _value)
        {
            var skipLogicCondition = SkipLogicConditions.FirstOrDefault(c => c.Id == _conditionId);

            if (skipLogicCondition != null)
            {
                skipLogicCondition.VariableToEvaluate = (Variable)_variableToEvaluate;
                skipLogicCondition.Operator = _operator;
                skipLogicCondition.Value = _value;
            }

            return skipLogicCondition;
        }

        public bool IsEmpty()
        {
            // Advanced mode counts as empty when it has no conditions; Scripting mode counts as
            // empty when Syntax is blank. Any other syntax type is never empty.
            return (SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Advanced &&
                    (SkipLogicConditions == null || SkipLogicConditions.Count() == 0)) ||
                   (SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Scripting &&
                    string.IsNullOrWhiteSpace(Syntax));
        }
    }
}
