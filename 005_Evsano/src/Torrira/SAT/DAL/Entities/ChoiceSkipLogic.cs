/*
 * Links a skip-logic rule to one Choice, one to one, on top of the SkipLogic base that carries the
 * syntax, condition and questionnaire fields. Setting Choice runs FixupChoice, which clears the
 * old choice's SkipLogic if it pointed here and points the new choice's SkipLogic at this object.
 * Deep copying maps this rule, its SkipLogicConditions and its Choice to fresh copies.
 * ReplaceReferences then walks the copy and redirects QuestionnaireVersion, Choice and the
 * conditions to their mapped copies; unmapped single references are shared with the source. A set
 * of already rewired copies keeps the walk from cycling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Evsano.API.SAT;
using Evsano.API.Entities;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract()]
    public class ChoiceSkipLogic : SkipLogic, IChoiceSkipLogic
    {
        #region Constructors
    
        public ChoiceSkipLogic()
        {
        }
    
        #endregion
        #region Navigation Properties
    
        private Choice _choice;
        public virtual Choice Choice
        {
            get
            {
                return _choice;
            }
            set
            {
                // Reassigning the same instance skips the fixup, so the choice's SkipLogic is not
                // written again.
                if (!ReferenceEquals(_choice, value))
                {
                    var previousValue = _choice;
                    _choice = value;
                    FixupChoice(previousValue);
                }
            }
        }

        #endregion
    
        #region Interface Profiles
    
        IChoice IChoiceSkipLogic.Choice
        {
            get { return this.Choice; }
            set { this.Choice = (Choice)value; }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Runs after _choice holds the new value. Because of the equality check, an old choice
        /// that has since been given a different skip logic keeps it.
        /// </summary>
        private void FixupChoice(Choice previousValue)
        {
            if (previousValue != null && previousValue.SkipLogic == this)
            {
                previousValue.SkipLogic = null;
            }
    
            if (this.Choice != null)
            {
                // Assigned without a check, so the new choice's SkipLogic is pointed here whatever
                // it held before.
                this.Choice.SkipLogic = this;
            }
        }

        #endregion
    
        #region Deep copy
        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies only scalar fields. Id, QuestionnaireVersion, Choice and the conditions are not
        /// copied, so a CreateCopy result alone has no Choice and none of the source's conditions.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            ChoiceSkipLogic copy = null;
            if (unitOfWork == null)
                copy = new ChoiceSkipLogic();
            else
                copy = unitOfWork.CreateObject<ChoiceSkipLogic>();
            copy.Version = Version;
            copy.Syntax = Syntax;
            copy.ConditionType = ConditionType;
            copy.SyntaxType = SyntaxType;
            copy.QuestionnaireId = QuestionnaireId;
            return copy;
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

        /// <summary>
        /// The mapping must be complete before ReplaceReferences runs, because that step redirects
        /// only references whose originals are keys in the mapping.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
    
            ChoiceSkipLogic copy = (ChoiceSkipLogic)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);
    
            this.GenerateChildMapping(unitOfWork, mapping);
    
            copy.ReplaceReferences(this, mapping);
            
            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Checking both keys and values skips any entity that is already an original or a copy.
        /// Shared or cyclic references are therefore copied once, and a copy is never copied again.
        /// Recursing into each new entry's GenerateChildMapping pulls in whatever that entity
        /// reaches.
        /// </summary>
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Iterates an array snapshot, so changes to SkipLogicConditions during the recursive
            // calls do not invalidate the loop.
            foreach (var skipLogicCondition in this.SkipLogicConditions.ToArray())
            {
                if (!mapping.ContainsKey(skipLogicCondition) &&
                    !mapping.Values.Contains(skipLogicCondition))
                {
                    mapping.Add(skipLogicCondition, skipLogicCondition.CreateCopy(unitOfWork));
                    skipLogicCondition.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            // The Choice is mapped after the conditions. Which of its own children get copies
            // depends on Choice.GenerateChildMapping.
            if (this.Choice != null && !mapping.ContainsKey(this.Choice) &&
                !mapping.Values.Contains(this.Choice))
            {
                mapping.Add(this.Choice, this.Choice.CreateCopy(unitOfWork));
                this.Choice.GenerateChildMapping(unitOfWork, mapping);
            }
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// This copy is added to replacedEntities before the walk begins. When the Choice copy's
        /// walk reaches this skip logic, it stops there instead of recursing back.
        /// </summary>
        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
    
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity target;
    
            // QuestionnaireVersion is not mapped by this class's GenerateChildMapping. It is
            // replaced only when another entity's mapping step added it; otherwise
            // ResetUnmappedReferences shares the source's QuestionnaireVersion.
            if (((ChoiceSkipLogic)source).QuestionnaireVersion != null &&  mapping.TryGetValue(((ChoiceSkipLogic)source).QuestionnaireVersion, out target))
            {
                this.QuestionnaireVersion = (QuestionnaireVersion)target;
    
                if (!replacedEntities.Contains(target)) 
                {
                    ((QuestionnaireVersion)target).ReplaceReferences(((ChoiceSkipLogic)source).QuestionnaireVersion, mapping, replacedEntities);
                }
            }
            if (((ChoiceSkipLogic)source).Choice != null &&  mapping.TryGetValue(((ChoiceSkipLogic)source).Choice, out target))
            {
                // Assigning the Choice copy runs FixupChoice, which points the copied choice's
                // SkipLogic at this copy.
                this.Choice = (Choice)target;
    
                if (!replacedEntities.Contains(target)) 
                {
                    ((Choice)target).ReplaceReferences(((ChoiceSkipLogic)source).Choice, mapping, replacedEntities);
                }
            }
            // Only mapped conditions are added. Unlike the single references, which fall back to
            // the source's object, a condition missing from the mapping is not carried over at
            // all.
            foreach (SkipLogicCondition skipLogicCondition in ((ChoiceSkipLogic)source).SkipLogicConditions.ToArray())
            {
                if (skipLogicCondition != null && mapping.TryGetValue(skipLogicCondition, out target))
                {
                    this.SkipLogicConditions.Add((SkipLogicCondition)target);
    
                    if (!replacedEntities.Contains(target)) 
                    {
                        ((SkipLogicCondition)target).ReplaceReferences(skipLogicCondition, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// A null source reference is carried over as null.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((ChoiceSkipLogic)source).QuestionnaireVersion == null || !mapping.ContainsKey(((ChoiceSkipLogic)source).QuestionnaireVersion))
            {
                this.QuestionnaireVersion = ((ChoiceSkipLogic)source).QuestionnaireVersion;
            }
            if (((ChoiceSkipLogic)source).Choice == null || !mapping.ContainsKey(((ChoiceSkipLogic)source).Choice))
            {
                this.Choice = ((ChoiceSkipLogic)source).Choice;
            }
        }

        /// <summary>
        /// Hashes by Id only, so changing Id while this object is a key in the copy mapping or in
        /// the replaced set makes lookups miss it.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        #endregion


    }
}
