/*
 * Keeps a shortcut record in step with the block it branches to, the survey options whose
 * Shortcuts list holds it and its per-language button texts, and makes shallow and deep copies of
 * it. Setters for Version, BlockId and SurveyOptionsId drop a linked object that no longer
 * matches. Navigation setters run fixup methods that copy the linked object's Id and Version back
 * and keep the survey options' Shortcuts list current. The button-text collection raises change
 * events that set or clear each text's back reference, and ShortcutButtonText's own fixup edits
 * this collection in turn. Deep copying builds an original-to-copy map, then rewires references
 * through it.
 */
using System.Linq;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// Under the data contract only members marked DataMember are serialized: the Id, Position and
    /// ExitToType properties, the Version, BlockId and SurveyOptionsId backing fields and the
    /// button-text collection. The linked block and survey options are not serialized.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute]
    public class Shortcut : Evsano.API.Entities.IShortcut
    {
        #region Primitive Properties
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }
        /// <summary>
        /// The serializer reads and writes this field directly, so the link-dropping checks in the
        /// Version setter do not run when it is filled that way.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private int _version;
        /// <summary>
        /// A linked block or survey options must carry the same Version as this shortcut, and
        /// setting a new Version drops any link that does not match. For example, with a block at
        /// version 3 and survey options at version 4, setting Version to 4 clears BranchToBlock and
        /// keeps SurveyOption.
        /// </summary>
        public virtual int Version
        {
            get { return _version; }
            set
            {
                if (_version != value)
                {
                    if (this.BranchToBlock != null && this.BranchToBlock.Version != value)
                    {
                        this.BranchToBlock = null;
                    }
                    if (this.SurveyOption != null && this.SurveyOption.Version != value)
                    {
                        this.SurveyOption = null;
                    }
                    _version = value;
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Position
        {
            get;
            set;
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private int _blockId;
        /// <summary>
        /// BlockId holds the Id of BranchToBlock. Setting a different Id drops the linked block,
        /// while setting the Id it already has changes nothing.
        /// </summary>
        public virtual int BlockId
        {
            get { return _blockId; }
            set
            {
                if (_blockId != value)
                {
                    if (this.BranchToBlock != null && this.BranchToBlock.Id != value)
                    {
                        this.BranchToBlock = null;
                    }
                    _blockId = value;
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual byte ExitToType
        {
            get;
            set;
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private int _surveyOptionsId;
        /// <summary>
        /// Same rule as BlockId, applied to the SurveyOption link. Dropping that link through its
        /// setter also removes this shortcut from the old survey options' Shortcuts list.
        /// </summary>
        public virtual int SurveyOptionsId
        {
            get { return _surveyOptionsId; }
            set
            {
                if (_surveyOptionsId != value)
                {
                    if (this.SurveyOption != null && this.SurveyOption.Id != value)
                    {
                        this.SurveyOption = null;
                    }
                    _surveyOptionsId = value;
                }
            }
        }
    
        #endregion
        #region Navigation Properties
    
        private Block _branchToBlock;
        /// <summary>
        /// Runs the fixup only when a different object is assigned, so reassigning the same block
        /// does not resync BlockId or Version. Clearing the block leaves BlockId and Version as
        /// they were.
        /// </summary>
        public virtual Block BranchToBlock
        {
            get
            {
                return _branchToBlock;
            }
            set
            {
                if (!object.ReferenceEquals(_branchToBlock, value))
                {
                    var previousValue = _branchToBlock;
                    _branchToBlock = value;
                    FixupBranchToBlock(previousValue);
                }
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException for an IBlock that is not a Block; null passes
        /// through and clears the link.
        /// </summary>
        Evsano.API.Entities.IBlock Evsano.API.Entities.IShortcut.BranchToBlock
        {
            get
            {
                return this.BranchToBlock;
            }
            set
            {
                this.BranchToBlock = (Block)value;
            }
        }
    
        /// <summary>
        /// Stays null until first read through the ButtonTexts getter, unless it is set or filled
        /// by the serializer.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private Evsano.API.Entities.ILocalizableTextCollection<ShortcutButtonText> _buttonTexts;
        Evsano.API.Entities.ILocalizableTextEnumerable<Evsano.API.Entities.IShortcutButtonText> Evsano.API.Entities.IShortcut.ButtonTexts
        {
            get
            {
                return this.ButtonTexts;
            }
            set
            {
                this.ButtonTexts = (Evsano.API.Entities.ILocalizableTextCollection<ShortcutButtonText>)value;
            }
        }
        /// <summary>
        /// The getter creates an empty collection on first use and hooks FixupButtonTexts to it, so
        /// a collection set to null is replaced by a fresh one on the next read. The setter moves
        /// the handler from the old collection to the new one, so only the current collection
        /// drives back references.
        /// </summary>
        public virtual Evsano.API.Entities.ILocalizableTextCollection<ShortcutButtonText> ButtonTexts
        {
            get
            {
                if(_buttonTexts == null)
                {
                    _buttonTexts = new LocalizableTextCollection<ShortcutButtonText>();
                    ((LocalizableTextCollection<ShortcutButtonText>)_buttonTexts).CollectionChanged += FixupButtonTexts;
                }
                return _buttonTexts;
            }
            set
            {
                if(!object.ReferenceEquals(_buttonTexts, value))
                {
                    var previousValue = _buttonTexts as LocalizableTextCollection<ShortcutButtonText>;
                    if(previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupButtonTexts;
                    }
                    _buttonTexts = value;
                    // Only LocalizableTextCollection instances get the handler. Another
                    // ILocalizableTextCollection implementation is stored without one, so adding
                    // to it leaves each text's Shortcut unset.
                    var newValue = value as LocalizableTextCollection<ShortcutButtonText>;
                    if(newValue != null)
                    {
                        newValue.CollectionChanged += FixupButtonTexts;
                    }
                }
            }
        }
    
        private SurveyOptions _surveyOption;
        Evsano.API.Entities.ISurveyOptions Evsano.API.Entities.IShortcut.SurveyOption
        {
            get
            {
                return this.SurveyOption;
            }
            set
            {
                this.SurveyOption = (SurveyOptions)value;
            }
        }
        /// <summary>
        /// Assigning a survey options object runs FixupSurveyOption, which moves this shortcut
        /// between the old and new Shortcuts lists.
        /// </summary>
        public virtual SurveyOptions SurveyOption
        {
            get
            {
                return _surveyOption;
            }
            set
            {
                if (!object.ReferenceEquals(_surveyOption, value))
                {
                    var previousValue = _surveyOption;
                    _surveyOption = value;
                    FixupSurveyOption(previousValue);
                }
            }
        }
        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Copies the new block's Id and Version onto this shortcut, BlockId first. Both setters
        /// keep the block because its values match, but the Version change drops a SurveyOption of
        /// another version: linking a block at version 5 to a shortcut whose survey options are at
        /// version 4 leaves SurveyOption null.
        /// </summary>
        private void FixupBranchToBlock(Block previousValue)
        {
            if (this.BranchToBlock != null)
            {
                if (this.BlockId != this.BranchToBlock.Id)
                {
                    this.BlockId = this.BranchToBlock.Id;
                }
                if (this.Version != this.BranchToBlock.Version)
                {
                    this.Version = this.BranchToBlock.Version;
                }
            }
        }
    
    
        /// <summary>
        /// Removes this shortcut from the previous survey options' Shortcuts, adds it to the new
        /// one's unless already there, then copies the new Id and Version. The Contains checks keep
        /// the list free of duplicates. A Version change here drops a BranchToBlock of a different
        /// version.
        /// </summary>
        private void FixupSurveyOption(SurveyOptions previousValue)
        {
            if (previousValue != null && previousValue.Shortcuts.Contains(this))
            {
                previousValue.Shortcuts.Remove(this);
            }
    
            if (this.SurveyOption != null)
            {
                if (!this.SurveyOption.Shortcuts.Contains(this))
                {
                    this.SurveyOption.Shortcuts.Add(this);
                }
                if (this.SurveyOptionsId != this.SurveyOption.Id)
                {
                    this.SurveyOptionsId = this.SurveyOption.Id;
                }
                if (this.Version != this.SurveyOption.Version)
                {
                    this.Version = this.SurveyOption.Version;
                }
            }
        }
    
        /// <summary>
        /// Keeps each text's Shortcut in line with collection membership. Added texts point here,
        /// and ShortcutButtonText's fixup removes them from any other shortcut's list. A removed
        /// text is cleared only if it still points here: when a text moves to another shortcut, its
        /// fixup removes it from this list after its Shortcut already names the new owner, and the
        /// check keeps that new link. Events without NewItems or OldItems change nothing.
        /// </summary>
        private void FixupButtonTexts(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ShortcutButtonText item in e.NewItems)
                {
                    item.Shortcut = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ShortcutButtonText item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.Shortcut, this))
                    {
                        item.Shortcut = null;
                    }
                }
            }
        }
        #endregion

        #region ICopies
        public virtual Evsano.API.Entities.IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Shallow copy: copies the scalar fields but not Id, the button texts or the links, so the
        /// copy starts unlinked. With a unit of work the new object comes from its CreateObject;
        /// without one it is a plain instance.
        /// </summary>
        public virtual Evsano.API.Entities.IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            var copy = unitOfWork == null ? new Shortcut() : unitOfWork.CreateObject<Shortcut>();
            copy.Version = this.Version;
            copy.Position = this.Position;
            copy.BlockId = this.BlockId;
            copy.ExitToType = this.ExitToType;
            copy.SurveyOptionsId = this.SurveyOptionsId;

            return copy;
        }

        public virtual Evsano.API.Entities.IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public virtual Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Works in three steps: map this shortcut to its shallow copy, add copies of children to
        /// the map, then rewire the copy's links through the map. The returned map pairs each
        /// original with its copy, for example the shortcut and each of its button texts.
        /// </summary>
        public virtual Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork, out System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> outMapping)
        {
            var mapping = new System.Collections.Generic.Dictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity>();

            var copy = (Shortcut)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Adds a shallow copy of each button text to the map and lets that text add its own
        /// children, then calls the customization hook. It iterates over a snapshot array rather
        /// than the live collection.
        /// </summary>
        public virtual void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            foreach(var oldItem in ButtonTexts.ToArray())
            {
                // A text already present as an original or as a copy is skipped, so a text reached
                // twice, or a copy made earlier in the same pass, is not copied again.
                if(!mapping.ContainsKey(oldItem) && !mapping.Values.Contains(oldItem))
                {
                    mapping.Add(oldItem, oldItem.CreateCopy(unitOfWork));
                    oldItem.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new System.Collections.Generic.HashSet<Evsano.API.Entities.IEntity>());
        }

        /// <summary>
        /// Records this entity as rewired before recursing, so a cycle of links, such as shortcut
        /// to text and back, stops at an entity already in the set. Mapped links are set first, and
        /// unmapped ones then point at the source's targets.
        /// </summary>
        public virtual void ReplaceReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, System.Collections.Generic.ISet<Evsano.API.Entities.IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// For each link of the source that appears in the map, points this copy at the mapped copy
        /// and rewires that copy too unless that was already done. Mapped button texts are added to
        /// this collection, which also sets their Shortcut through FixupButtonTexts.
        /// </summary>
        private void ReplaceMappedReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, System.Collections.Generic.ISet<Evsano.API.Entities.IEntity> replacedEntities)
        {
            Evsano.API.Entities.IEntity replacement;
            if(((Shortcut)source).BranchToBlock != null &&
                mapping.TryGetValue(((Shortcut)source).BranchToBlock, out replacement))
            {
                this.BranchToBlock = (Block)replacement;
                if(!replacedEntities.Contains(replacement))
                    ((Block)replacement).ReplaceReferences(((Shortcut)source).BranchToBlock, mapping, replacedEntities);
            }
            if(((Shortcut)source).SurveyOption != null &&
                mapping.TryGetValue(((Shortcut)source).SurveyOption, out replacement))
            {
                this.SurveyOption = (SurveyOptions)replacement;
                if(!replacedEntities.Contains(replacement))
                    ((SurveyOptions)replacement).ReplaceReferences(((Shortcut)source).SurveyOption, mapping, replacedEntities);
            }
            foreach(var oldItem in ((Shortcut)source).ButtonTexts.ToArray())
            {
                if(oldItem != null && mapping.TryGetValue(oldItem, out replacement))
                {
                    this.ButtonTexts.Add((ShortcutButtonText)replacement);
                    if(!replacedEntities.Contains(replacement))
                        ((ShortcutButtonText)replacement).ReplaceReferences(oldItem, mapping, replacedEntities);
                }
            }
        }

        /// <summary>
        /// Links of the source that are null or absent from the map are shared rather than copied.
        /// A deep copy of a lone shortcut points at the same block and survey options as the
        /// original, and the survey options' Shortcuts list gains the copy. Unmapped button texts
        /// are not carried over.
        /// </summary>
        private void ResetUnmappedReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            if(((Shortcut)source).BranchToBlock == null || !mapping.ContainsKey(((Shortcut)source).BranchToBlock))
            {
                this.BranchToBlock = ((Shortcut)source).BranchToBlock;
            }
            if(((Shortcut)source).SurveyOption == null || !mapping.ContainsKey(((Shortcut)source).SurveyOption))
            {
                this.SurveyOption = ((Shortcut)source).SurveyOption;
            }
        }

        /// <summary>
        /// The hash is the Id, so entities with the same Id, such as new ones at zero, share a
        /// hash. Equals is not overridden in this class, so the maps and sets used for copying
        /// still match by reference.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }
        #endregion

        /// <summary>
        /// Reads and writes ExitToType as the enum; the value is stored as a byte.
        /// </summary>
        public Evsano.API.Enums.ShortcutExitToType ExitTo {
            get { return (Evsano.API.Enums.ShortcutExitToType)ExitToType; }
            set { ExitToType = (byte)value; }
        }

        /// <summary>
        /// Looks up the text for the given language through the collection's
        /// ILocalizableTextEnumerable GetText.
        /// </summary>
        public string GetText(string _language) {
            return ((Evsano.API.Entities.ILocalizableTextEnumerable<ShortcutButtonText>)ButtonTexts).GetText(_language);
        }

        /// <summary>
        /// Sets the text for a language in the collection, then links the returned text to this
        /// shortcut. Its fixup adds it to ButtonTexts if the collection did not already hold it,
        /// and copies this shortcut's Id and Version onto it.
        /// </summary>
        public Evsano.API.Entities.ILocalizableText SetText(string _language, string _text) {
            var buttonText = ButtonTexts.SetText(_language, _text);
            buttonText.Shortcut = this;
            return buttonText;
        }
        
        /// <summary>
        /// Empty hook called last in GenerateChildMapping. An override can add further originals
        /// and copies to the map before references are rewired.
        /// </summary>
        protected virtual void CustomizeChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping) { }
    }
}
