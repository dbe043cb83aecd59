/*
 * Models a display-logic rule tied one-to-one to a Choice, and builds shallow and deep copies of
 * it. Assigning Choice runs FixupChoice, which keeps the choice's DisplayLogic pointing back at
 * this object. A deep copy runs in three steps. CreateCopy clones the scalar fields.
 * GenerateChildMapping records an original-to-copy pair for each condition and for the choice.
 * ReplaceReferences then rewires the copy through that mapping and falls back to the source's own
 * objects for anything left unmapped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evsano.API.SAT;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.Model;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class ChoiceDisplayLogic : SkipLogic, IChoiceDisplayLogic
    {
        /// <summary>
        /// Backing field for Choice; assign through the property so the back-reference fixup runs.
        /// </summary>
        private Choice _choice;
        public ChoiceDisplayLogic()
        {
            
        }

        public virtual Choice Choice
        {
            get { return _choice; }
            set
            {
                // The reference check keeps a reassignment of the same choice from re-running the
                // fixup.
                if (!ReferenceEquals(_choice, value))
                {
                    var previousValue = _choice;
                    _choice = value;
                    FixupChoice(previousValue);
                }
            }
        }

        IChoice IChoiceDisplayLogic.Choice
        {
            get { return Choice; }
            // The cast throws InvalidCastException if the value is an IChoice that is not a
            // Choice.
            set { Choice = (Choice)value; }
        }

        private void FixupChoice(Choice previousValue)
        {
            // The old choice is cleared only if it still points at this logic, so a choice already
            // attached to another logic keeps that link.
            if (previousValue != null && ReferenceEquals(previousValue.DisplayLogic, this))
            {
                previousValue.DisplayLogic = null;
            }

            if (Choice != null)
            {
                Choice.DisplayLogic = this;
            }
        }
        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Only scalar fields are copied; conditions and the choice stay empty until
        /// ReplaceReferences fills them. With a null unit of work a plain instance is created
        /// instead of one from the unit of work.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var copy = unitOfWork == null ? new ChoiceDisplayLogic() : unitOfWork.CreateObject<ChoiceDisplayLogic>();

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
            return CreateDeepCopy(unitOfWork, out _);
        }

        /// <summary>
        /// Example: a logic L with condition C and choice H yields the mapping {L→L', C→C', H→H'},
        /// after which L'.ReplaceReferences(L, mapping) links L' to C' and H'.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> result = new Dictionary<IEntity, IEntity>();
            var copy = (ChoiceDisplayLogic)CreateCopy(unitOfWork);
            result.Add(this, copy);
            GenerateChildMapping(unitOfWork, result);
            copy.ReplaceReferences(this, result);
            outMapping = result;
            return copy;
        }

        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Iterates over a snapshot, so changes made to the collection while children are
            // mapped cannot break the enumeration.
            foreach (var skipLogicCondition in SkipLogicConditions.ToArray())
            {
                // Skips an entity that already has a copy, or that is itself a copy, so each
                // object in a shared or cyclic graph is copied once.
                if (!mapping.ContainsKey(skipLogicCondition) && !mapping.Values.Contains(skipLogicCondition))
                {
                    mapping.Add(skipLogicCondition, skipLogicCondition.CreateCopy(unitOfWork));
                    skipLogicCondition.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            if (Choice != null && !mapping.ContainsKey(Choice) && !mapping.Values.Contains(Choice))
            {
                mapping.Add(Choice, Choice.CreateCopy(unitOfWork));
                Choice.GenerateChildMapping(unitOfWork, mapping);
            }

            CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Marking this entity as visited first stops cycles between mutually referencing
            // entities from recursing endlessly.
            replacedEntities.Add(this);

            ReplaceMappedReferences(source, mapping, replacedEntities);

            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // The source must be a ChoiceDisplayLogic, otherwise the cast throws. Each linked
            // target is rewired only if it has not already been visited.
            if (((ChoiceDisplayLogic)source).QuestionnaireVersion != null && mapping.TryGetValue(((ChoiceDisplayLogic)source).QuestionnaireVersion, out IEntity target))
            {
                QuestionnaireVersion = (QuestionnaireVersion)target;
                if(replacedEntities.Contains(target) == false)
                    ((QuestionnaireVersion)target).ReplaceReferences(((ChoiceDisplayLogic)source).QuestionnaireVersion, mapping, replacedEntities);
            }
            if (((ChoiceDisplayLogic)source).Choice != null && mapping.TryGetValue(((ChoiceDisplayLogic)source).Choice, out target))
            {
                Choice = (Choice)target;
                if(replacedEntities.Contains(target) == false)
                    ((Choice)target).ReplaceReferences(((ChoiceDisplayLogic)source).Choice, mapping, replacedEntities);
            }

            foreach (var skipLogicCondition in ((ChoiceDisplayLogic)source).SkipLogicConditions.ToArray())
            {
                if (skipLogicCondition != null && mapping.TryGetValue(skipLogicCondition, out target))
                {
                    SkipLogicConditions.Add((SkipLogicCondition)target);
                    
                    if(replacedEntities.Contains(target) == false)
                        ((SkipLogicCondition)target).ReplaceReferences(skipLogicCondition, mapping, replacedEntities);
                }
            }
        }

        /// <summary>
        /// Any reference the mapping does not cover is set to the source's own object, so the copy
        /// shares it. For Choice, the setter's fixup then points that original choice's
        /// DisplayLogic at the copy.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            if (((ChoiceDisplayLogic)source).QuestionnaireVersion == null || !mapping.ContainsKey(((ChoiceDisplayLogic)source).QuestionnaireVersion))
            {
                QuestionnaireVersion = ((ChoiceDisplayLogic)source).QuestionnaireVersion;
            }
            if (((ChoiceDisplayLogic)source).Choice == null || !mapping.ContainsKey(((ChoiceDisplayLogic)source).Choice))
            {
                Choice = ((ChoiceDisplayLogic)source).Choice;
            }
        }

        /// <summary>
        /// Entities with equal Ids hash alike. The Id should not change while the entity is a key
        /// in a mapping dictionary or in the visited set.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }
    }
}
