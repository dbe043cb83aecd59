/*
 * A randomization rule over a run of blocks. It links to a start block, an end block, a
 * survey-options owner and, optionally, another randomization it synchronizes with. Each link is a
 * navigation plus a key, and all four navigations share the single Version field. Attaching any
 * navigation copies its Id into the matching key and its Version into Version. Changing Version
 * detaches every loaded navigation whose Version differs. Only the survey-options link also
 * updates the other side's collection, and copying follows the same CreateCopy,
 * GenerateChildMapping, ReplaceReferences sequence as the other entities.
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
    public class BlocksRandomization : IBlocksRandomization
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        private int _version;
        /// <summary>
        /// Detaches each loaded navigation whose Version isn't the new value, in the order end,
        /// start, survey options, synchronize-with, then stores the value. The fixups call this
        /// setter, so attaching one navigation can drop another. With StartBlock at Version 2,
        /// assigning an EndBlock at Version 3 sets Version to 3 and StartBlock becomes null, while
        /// StartBlockId keeps its value. SynchronizeWithId survives such detaches because
        /// _settingFK is raised; the other keys are never cleared by their fixups.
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
                        if (EndBlock != null && EndBlock.Version != value)
                        {
                            EndBlock = null;
                        }
                        if (StartBlock != null && StartBlock.Version != value)
                        {
                            StartBlock = null;
                        }
                        if (SurveyOption != null && SurveyOption.Version != value)
                        {
                            SurveyOption = null;
                        }
                        if (SynchronizeWith != null && SynchronizeWith.Version != value)
                        {
                            SynchronizeWith = null;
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

        /// <summary>
        /// Raw storage behind RandomizationPattern.
        /// </summary>
        [DataMember]
        public virtual byte RandomizationPatternType { get; set; }

        [DataMember]
        private int _endBlockId;
        /// <summary>
        /// A new key that differs from the loaded end block's Id detaches that block before the
        /// value is stored. StartBlockId and SurveyOptionsId follow the same pattern for their
        /// navigations.
        /// </summary>
        public virtual int EndBlockId
        {
            get
            {
                return _endBlockId;
            }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_endBlockId != value)
                    {
                        if (EndBlock != null && EndBlock.Id != value)
                        {
                            EndBlock = null;
                        }
                        _endBlockId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        [DataMember]
        private int _startBlockId;
        public virtual int StartBlockId
        {
            get
            {
                return _startBlockId;
            }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_startBlockId != value)
                    {
                        if (StartBlock != null && StartBlock.Id != value)
                        {
                            StartBlock = null;
                        }
                        _startBlockId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        [DataMember]
        private int _surveyOptionsId;
        public virtual int SurveyOptionsId
        {
            get
            {
                return _surveyOptionsId;
            }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_surveyOptionsId != value)
                    {
                        if (SurveyOption != null && SurveyOption.Id != value)
                        {
                            SurveyOption = null;
                        }
                        _surveyOptionsId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        [DataMember]
        private int _position;
        /// <summary>
        /// A plain stored order value with no link fixup.
        /// </summary>
        public virtual int Position
        {
            get
            {
                return _position;
            }
            set
            {
                this._position = value;
            }
        }


        [DataMember]
        private Nullable<int> _synchronizeWithId;
        /// <summary>
        /// A nullable key, where null means no synchronization partner. Setting a value the loaded
        /// partner doesn't have drops the partner first.
        /// </summary>
        public virtual Nullable<int> SynchronizeWithId
        {
            get
            {
                return _synchronizeWithId;
            }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_synchronizeWithId != value)
                    {
                        if (SynchronizeWith != null && SynchronizeWith.Id != value)
                        {
                            SynchronizeWith = null;
                        }
                        _synchronizeWithId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        /// <summary>
        /// Carried over unchanged by CreateCopy and not read anywhere in this class.
        /// </summary>
        [DataMember]
        public virtual int? SeedAjustment { get; set; }

        #endregion

        #region Navigation Properties

        private Block _endBlock;
        /// <summary>
        /// A new block runs FixupEndBlock, which only updates EndBlockId and Version and leaves the
        /// block's side untouched. Setting null keeps EndBlockId as it was. StartBlock behaves the
        /// same way.
        /// </summary>
        public virtual Block EndBlock
        {
            get
            {
                return _endBlock;
            }
            set
            {
                if (!ReferenceEquals(_endBlock, value))
                {
                    var previousValue = _endBlock;
                    _endBlock = value;
                    FixupEndBlock(previousValue);
                }
            }
        }
        /// <summary>
        /// The explicit interface setters cast, so passing a different implementation throws
        /// InvalidCastException.
        /// </summary>
        IBlock IBlocksRandomization.EndBlock { get { return EndBlock; } set { EndBlock = (Block)value; } }

        private Block _startBlock;
        public virtual Block StartBlock
        {
            get
            {
                return _startBlock;
            }
            set
            {
                if (!ReferenceEquals(_startBlock, value))
                {
                    var previousValue = _startBlock;
                    _startBlock = value;
                    FixupStartBlock(previousValue);
                }
            }
        }
        IBlock IBlocksRandomization.StartBlock { get { return StartBlock; } set { StartBlock = (Block)value; } }

        private SurveyOptions _surveyOption;
        public virtual SurveyOptions SurveyOption
        {
            get
            {
                return _surveyOption;
            }
            set
            {
                if (!ReferenceEquals(_surveyOption, value))
                {
                    var previousValue = _surveyOption;
                    _surveyOption = value;
                    FixupSurveyOption(previousValue);
                }
            }
        }
        ISurveyOptions IBlocksRandomization.SurveyOption { get { return SurveyOption; } set { SurveyOption = (SurveyOptions)value; } }

        private BlocksRandomization _synchronizeWith;
        /// <summary>
        /// Can point at another instance of this class, or at this one. Reassigning the same
        /// partner is a no-op because of the reference check.
        /// </summary>
        public virtual BlocksRandomization SynchronizeWith
        {
            get
            {
                return _synchronizeWith;
            }
            set
            {
                if (!ReferenceEquals(_synchronizeWith, value))
                {
                    var previousValue = _synchronizeWith;
                    _synchronizeWith = value;
                    FixupSynchronizeWith(previousValue);
                }
            }
        }
        IBlocksRandomization IBlocksRandomization.SynchronizeWith { get { return SynchronizeWith; } set { SynchronizeWith = (BlocksRandomization)value; } }



        #endregion

        #region Association Fixup

        /// <summary>
        /// True only inside the key and Version setters. Only FixupSynchronizeWith reads it, so
        /// that a detach caused by a setter keeps SynchronizeWithId.
        /// </summary>
        private bool _settingFK = false;

        private void FixupEndBlock(Block previousValue)
        {
            if (EndBlock != null)
            {
                if (EndBlockId != EndBlock.Id)
                {
                    EndBlockId = EndBlock.Id;
                }
                if (Version != EndBlock.Version)
                {
                    Version = EndBlock.Version;
                }
            }
        }

        private void FixupStartBlock(Block previousValue)
        {
            if (StartBlock != null)
            {
                if (StartBlockId != StartBlock.Id)
                {
                    StartBlockId = StartBlock.Id;
                }
                if (Version != StartBlock.Version)
                {
                    Version = StartBlock.Version;
                }
            }
        }

        /// <summary>
        /// Moves this object from the previous owner's BlocksRandomizations to the new owner's,
        /// adding it only if absent, then syncs SurveyOptionsId and Version. Setting null removes
        /// it from the old collection and keeps SurveyOptionsId.
        /// </summary>
        private void FixupSurveyOption(SurveyOptions previousValue)
        {
            if (previousValue != null && previousValue.BlocksRandomizations.Contains(this))
            {
                previousValue.BlocksRandomizations.Remove(this);
            }

            if (SurveyOption != null)
            {
                if (!SurveyOption.BlocksRandomizations.Contains(this))
                {
                    SurveyOption.BlocksRandomizations.Add(this);
                }
                if (SurveyOptionsId != SurveyOption.Id)
                {
                    SurveyOptionsId = SurveyOption.Id;
                }
                if (Version != SurveyOption.Version)
                {
                    Version = SurveyOption.Version;
                }
            }
        }

        /// <summary>
        /// Unlike the block fixups, assigning null directly clears SynchronizeWithId. When the null
        /// comes from a key or Version setter, the key is kept.
        /// </summary>
        private void FixupSynchronizeWith(BlocksRandomization previousValue, bool skipKeys = false)
        {
            if (SynchronizeWith != null)
            {
                if (SynchronizeWithId != SynchronizeWith.Id)
                {
                    SynchronizeWithId = SynchronizeWith.Id;
                }
                if (Version != SynchronizeWith.Version)
                {
                    Version = SynchronizeWith.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                SynchronizeWithId = null;
            }
        }

        #endregion

        #region ICopiableEntity Members

        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies the scalar values and all four keys but no navigation objects. The copy's
        /// navigations are still null while its keys are set, so nothing is detached. Id and
        /// GroupCount are not copied.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            var result = unitOfWork == null ? new BlocksRandomization() : unitOfWork.CreateObject<BlocksRandomization>();
            result.Version = Version;
            result.RandomizationPatternType = RandomizationPatternType;
            result.EndBlockId = EndBlockId;
            result.StartBlockId = StartBlockId;
            result.SurveyOptionsId = SurveyOptionsId;
            result.Position = Position;
            result.SynchronizeWithId = SynchronizeWithId;
            result.SeedAjustment = SeedAjustment;
            return result;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Unless an override of CustomizeChildMapping adds entries, the only mapped object is the
        /// source itself. Only a source that synchronizes with itself gets its partner link
        /// redirected to the copy; every other link ends up shared with the source.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();

            var result = (BlocksRandomization)CreateCopy(unitOfWork);
            mapping.Add(this, result);

            GenerateChildMapping(unitOfWork, mapping);

            result.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return result;
        }

        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// For each link whose target is in the mapping, this attaches the mapped copy and lets
        /// that copy rewire its own references unless it already has. replacedEntities stops
        /// cycles, for example two randomizations that synchronize with each other.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            var sourceBlocksRandomization = (BlocksRandomization)source;

            IEntity item;
            if (sourceBlocksRandomization.EndBlock != null && mapping.TryGetValue(sourceBlocksRandomization.EndBlock, out item))
            {
                EndBlock = (Block)item;

                if (!replacedEntities.Contains(item))
                {
                    EndBlock.ReplaceReferences(sourceBlocksRandomization.EndBlock, mapping, replacedEntities);
                }
            }
            if (sourceBlocksRandomization.StartBlock != null && mapping.TryGetValue(sourceBlocksRandomization.StartBlock, out item))
            {
                StartBlock = (Block)item;

                if (!replacedEntities.Contains(item))
                {
                    StartBlock.ReplaceReferences(sourceBlocksRandomization.StartBlock, mapping, replacedEntities);
                }
            }
            if (sourceBlocksRandomization.SurveyOption != null && mapping.TryGetValue(sourceBlocksRandomization.SurveyOption, out item))
            {
                SurveyOption = (SurveyOptions)item;

                if (!replacedEntities.Contains(item))
                {
                    SurveyOption.ReplaceReferences(sourceBlocksRandomization.SurveyOption, mapping, replacedEntities);
                }
            }
            if (sourceBlocksRandomization.SynchronizeWith != null && mapping.TryGetValue(sourceBlocksRandomization.SynchronizeWith, out item))
            {
                SynchronizeWith = (BlocksRandomization)item;

                if (!replacedEntities.Contains(item))
                {
                    SynchronizeWith.ReplaceReferences(sourceBlocksRandomization.SynchronizeWith, mapping, replacedEntities);
                }
            }
        }

        /// <summary>
        /// Runs after the mapped pass: each link whose source target is null or unmapped takes the
        /// source's object as is. Sharing SurveyOption this way also adds the copy to the source
        /// owner's BlocksRandomizations and copies that owner's Id and Version.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            var sourceBlocksRandomization = (BlocksRandomization)source;

            if (sourceBlocksRandomization.EndBlock == null || !mapping.ContainsKey(sourceBlocksRandomization.EndBlock))
            {
                EndBlock = sourceBlocksRandomization.EndBlock;
            }
            if (sourceBlocksRandomization.StartBlock == null || !mapping.ContainsKey(sourceBlocksRandomization.StartBlock))
            {
                StartBlock = sourceBlocksRandomization.StartBlock;
            }
            if (sourceBlocksRandomization.SurveyOption == null || !mapping.ContainsKey(sourceBlocksRandomization.SurveyOption))
            {
                SurveyOption = sourceBlocksRandomization.SurveyOption;
            }
            if (sourceBlocksRandomization.SynchronizeWith == null || !mapping.ContainsKey(sourceBlocksRandomization.SynchronizeWith))
            {
                SynchronizeWith = sourceBlocksRandomization.SynchronizeWith;
            }
        }

        #endregion

        #region Managed by Microsoft Visual Studio
        public override int GetHashCode()
        {
            return this.Id;
        }
        #endregion


        /// <summary>
        /// An enum view of the byte. The cast back keeps only the low byte, so only values from 0
        /// to 255 round trip.
        /// </summary>
        public Evsano.API.Enums.RandomizationPattern RandomizationPattern
        {
            get
            {
                return (Evsano.API.Enums.RandomizationPattern)RandomizationPatternType;
            }
            set
            {
                RandomizationPatternType = (byte)value;
            }
        }

        /// <summary>
        /// Exposes the block keys under the generic start and end names.
        /// </summary>
        public int StartEntityId => StartBlockId;

        public int EndEntityId => EndBlockId;

        /// <summary>
        /// Returns the partner only when a key is stored; otherwise it returns null.
        /// </summary>
        public IEntitiesRandomization SynchronizeWithEntitiesRandomization
        {
            get { return SynchronizeWithId.HasValue ? SynchronizeWith : null; }
        }

        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

        /// <summary>
        /// Not a data member and not copied by CreateCopy.
        /// </summary>
        public int? GroupCount { get; set; }
    }
}
