/*
 * Block-level skip logic with copy support. A deep copy runs in three passes. CreateCopy clones
 * the scalar fields. GenerateChildMapping pairs each skip-logic condition with a fresh copy and
 * recurses into that condition. ReplaceReferences then rewires the clone to the mapped copies and
 * keeps the source's own object for anything left unmapped. A shared replacedEntities set lets
 * each clone rewire itself only once, which stops endless recursion when entities refer back to
 * each other.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class BlockSkipLogic : SkipLogic, IBlockSkipLogic
    {
        #region Constructors

        public BlockSkipLogic()
        { }

        #endregion

        #region ICopiableEntity Members

        public override IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies only scalar values and the questionnaire key; Id, the conditions and the
        /// questionnaire version object are left to the reference passes. With no unit of work a
        /// plain new object is built; otherwise the unit of work creates it.
        /// </summary>
        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var result = unitOfWork == null ? new BlockSkipLogic() : unitOfWork.CreateObject<BlockSkipLogic>();
            result.Version = Version;
            result.Syntax = Syntax;
            result.ConditionType = ConditionType;
            result.SyntaxType = SyntaxType;
            result.QuestionnaireId = QuestionnaireId;

            return result;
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
        /// Example: for a source with conditions c1 and c2, the mapping ends as {source→result,
        /// c1→c1', c2→c2'} plus any entries the conditions add. The result holds c1' and c2' and
        /// shares the source's questionnaire version unless that version was mapped.
        /// </summary>
        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();

            var result = (BlockSkipLogic)CreateCopy(unitOfWork);
            mapping.Add(this, result);

            GenerateChildMapping(unitOfWork, mapping);

            result.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return result;
        }

        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // ToArray takes a snapshot, so changes to the collection during copying don't break
            // the loop.
            foreach (var item in SkipLogicConditions.ToArray())
            {
                // Skips conditions that were already copied and objects that are themselves
                // copies, so nothing is copied twice.
                if (!mapping.ContainsKey(item) && !mapping.Values.Contains(item))
                {
                    mapping.Add(item, item.CreateCopy(unitOfWork));
                    item.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Marks this clone before recursing, so any cycle leading back here stops.
            replacedEntities.Add(this);

            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            var sourceBlockSkipLogic = (BlockSkipLogic)source;

            IEntity item;
            if (sourceBlockSkipLogic.QuestionnaireVersion != null && mapping.TryGetValue(sourceBlockSkipLogic.QuestionnaireVersion, out item))
            {
                QuestionnaireVersion = (QuestionnaireVersion)item;

                if (!replacedEntities.Contains(item))
                {
                    QuestionnaireVersion.ReplaceReferences(sourceBlockSkipLogic.QuestionnaireVersion, mapping, replacedEntities);
                }
            }

            // Only mapped conditions are added to the clone; a source condition with no copy is
            // not carried over and is not shared either.
            foreach (var skipLogicCondition in sourceBlockSkipLogic.SkipLogicConditions.ToArray())
            {
                if (skipLogicCondition != null && mapping.TryGetValue(skipLogicCondition, out item))
                {
                    SkipLogicConditions.Add((SkipLogicCondition)item);

                    if (!replacedEntities.Contains(item))
                    {
                        ((SkipLogicCondition)item).ReplaceReferences(skipLogicCondition, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the mapped pass. A questionnaire version that is null or has no copy is
        /// shared with the source as is.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            var sourceBlockSkipLogic = (BlockSkipLogic)source;

            if (sourceBlockSkipLogic.QuestionnaireVersion == null || !mapping.ContainsKey(sourceBlockSkipLogic.QuestionnaireVersion))
            {
                QuestionnaireVersion = sourceBlockSkipLogic.QuestionnaireVersion;
            }
        }

        #endregion

        #region Managed by Microsoft Visual Studio
        /// <summary>
        /// The hash is the inherited Id.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }
        #endregion
    }
}
