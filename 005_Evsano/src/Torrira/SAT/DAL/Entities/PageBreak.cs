/*
 * A block item that marks a page break; its own state is Version, BlockId and Position. Copying
 * duplicates those values. A deep copy maps nothing beyond the break itself, so the copy's Block
 * stays the source's Block unless the mapping passed to ReplaceReferences, or
 * CustomizeChildMapping, holds a copy of that block.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class PageBreak : BlockItem, IPageBreak
    {
       
        #region IEntity Members

        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Id is not copied, and Block is not set here; BlockId is copied as a value, and Block
            // is assigned later by ReplaceReferences.
            PageBreak copy = unitOfWork == null ? new PageBreak() : unitOfWork.CreateObject<PageBreak>();

            copy.Version = Version;
            copy.BlockId = BlockId;
            copy.Position = Position;

            return copy;
        }


        public override IEntity CreateDeepCopy()
        {
            return this.CreateDeepCopy(null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            PageBreak copy = (PageBreak)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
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
            replacedEntities.Add(this);
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mapped;

            // Example: if block B is being copied as B' and the mapping holds B to B', this copy
            // points at B', and B' is walked with B as its source unless already visited.
            if (((PageBreak)source).Block != null && mapping.TryGetValue(((PageBreak)source).Block, out mapped))
            {
                this.Block = (Block)mapped;
                if (!replacedEntities.Contains(mapped))
                {
                    ((Block)mapped).ReplaceReferences(((PageBreak)source).Block, mapping, replacedEntities);
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // The complement of the case above: a null Block stays null, and an unmapped one is
            // shared with the source.
            if (((PageBreak)source).Block == null || !mapping.ContainsKey(((PageBreak)source).Block))
            {
                this.Block = ((PageBreak)source).Block;
            }
        }

        /// <summary>
        /// The hash is Id alone, so changing Id while the break is a key in a mapping or in a
        /// visited set makes lookups there fail.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }


        #endregion
    }
}
