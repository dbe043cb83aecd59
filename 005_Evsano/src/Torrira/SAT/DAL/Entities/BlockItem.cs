/*
 * Base class for entities that belong to a block. It keeps three things in step: the Block
 * reference, the BlockId and Version keys, and the block's Items collection. Setting Block copies
 * the block's Id and Version into the keys and moves this item between Items collections. Changing
 * a key to a value the loaded block doesn't have detaches the block but keeps the new key. The
 * copy members are left to subclasses.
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
    public abstract class BlockItem : IBlockItem
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        private int _version;
        /// <summary>
        /// Changing Version to a value the loaded block doesn't have drops the block. Example:
        /// Block has Id 7 and Version 3; setting Version to 4 sets Block to null, which removes
        /// this item from that block's Items, and BlockId stays 7 because _settingFK is true during
        /// that reset.
        /// </summary>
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
                    _settingFK = true;
                    if (_version != value)
                    {
                        if (Block != null && Block.Version != value)
                        {
                            Block = null;
                        }
                        _version = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        [DataMember]
        private Nullable<int> _blockId;
        /// <summary>
        /// Works the same way as Version: a new value that differs from the loaded block's Id
        /// detaches the block and is then stored. Null means no block.
        /// </summary>
        public virtual Nullable<int> BlockId
        {
            get
            {
                return _blockId;
            }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_blockId != value)
                    {
                        if (Block != null && Block.Id != value)
                        {
                            Block = null;
                        }
                        _blockId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        [DataMember]
        public virtual int Position { get; set; }


        #endregion

        #region Navigation Properties

        private Block _block;
        /// <summary>
        /// The comparison is by reference, so assigning the same instance again runs no fixup.
        /// </summary>
        public virtual Block Block
        {
            get
            {
                return _block;
            }
            set
            {
                if (!ReferenceEquals(_block, value))
                {
                    var previousValue = _block;
                    _block = value;
                    FixupBlock(previousValue);
                }
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException for any other IBlock implementation; null passes
        /// through and detaches.
        /// </summary>
        IBlock IBlockItem.Block { get { return Block; } set { Block = (Block)value; } }

        #endregion

        #region Association Fixup

        /// <summary>
        /// True only while a key setter runs, so a Block reset that the setter causes doesn't clear
        /// the key being written.
        /// </summary>
        private bool _settingFK = false;

        /// <summary>
        /// Runs after _block changes. It removes this item from the previous block's Items and adds
        /// it to the new block's Items if absent. It then copies the new block's Id and Version
        /// into the keys. A direct assignment of null clears BlockId but keeps Version.
        /// </summary>
        private void FixupBlock(Block previousValue, bool skipKeys = false)
        {
            if (previousValue != null && previousValue.Items.Contains(this))
            {
                previousValue.Items.Remove(this);
            }

            if (Block != null)
            {
                if (!Block.Items.Contains(this))
                {
                    Block.Items.Add(this);
                }

                if (BlockId != Block.Id)
                {
                    BlockId = Block.Id;
                }

                if (Version != Block.Version)
                {
                    Version = Block.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                BlockId = null;
            }
        }

        #endregion

        /// <summary>
        /// The hash is the Id, so items with no Id set all hash to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }

        #region ISortableEntity Members

        /// <summary>
        /// The siblings used for sorting are the owning block's Items, so Block must be set or this
        /// throws NullReferenceException.
        /// </summary>
        public IEnumerable<ISortableEntity> ContainedList
        {
            get { return Block.Items; }
        }

        #endregion

        #region ICopiableEntity Members

        public abstract IEntity CreateCopy();

        public abstract IEntity CreateCopy(IUnitOfWork unitOfWork);

        public abstract IEntity CreateDeepCopy();

        public abstract IEntity CreateDeepCopy(IUnitOfWork unitOfWork);

        public abstract IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping);

        public abstract void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping);

        public abstract void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping);

        public abstract void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities);

        /// <summary>
        /// Hook for subclasses to add extra entries to a deep-copy mapping; it does nothing here.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

        #endregion
    }
}
