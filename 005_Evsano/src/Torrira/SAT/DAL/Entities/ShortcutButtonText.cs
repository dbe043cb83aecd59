/*
 * Holds one button text of a shortcut and keeps its link to that shortcut consistent from both
 * sides. Setting Shortcut removes the text from the previous shortcut's ButtonTexts, adds it to
 * the new one's and copies that shortcut's Id and Version. Setting a different ShortcutId drops
 * the link. Copying follows the same shallow-copy, map and rewire scheme as Shortcut, with no
 * children of its own.
 */
namespace Torrira.SAT.DAL.Entities
{
    [global::System.Runtime.Serialization.DataContractAttribute]
    public class ShortcutButtonText : LocalizableText, Evsano.API.Entities.IShortcutButtonText
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private int _shortcutId;
        /// <summary>
        /// ShortcutId holds the Id of the linked shortcut. A different value drops the link, which
        /// also removes this text from that shortcut's ButtonTexts.
        /// </summary>
        public virtual int ShortcutId
        {
            get { return _shortcutId; }
            set
            {
                if (_shortcutId != value)
                {
                    if (this.Shortcut != null && this.Shortcut.Id != value)
                    {
                        this.Shortcut = null;
                    }
                    _shortcutId = value;
                }
            }
        }
    
        #endregion
        #region Navigation Properties
    
        private Shortcut _shortcut;
        /// <summary>
        /// The cast throws InvalidCastException for an IShortcut that is not a Shortcut; null
        /// clears the link.
        /// </summary>
        Evsano.API.Entities.IShortcut Evsano.API.Entities.IShortcutButtonText.Shortcut
        {
            get
            {
                return this.Shortcut;
            }
            set
            {
                this.Shortcut = (Shortcut)value;
            }
        }
        /// <summary>
        /// Runs the fixup only when the reference changes.
        /// </summary>
        public virtual Shortcut Shortcut
        {
            get
            {
                return _shortcut;
            }
            set
            {
                if (!object.ReferenceEquals(_shortcut, value))
                {
                    var previousValue = _shortcut;
                    _shortcut = value;
                    FixupShortcut(previousValue);
                }
            }
        }
        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Removing from the previous list raises that shortcut's FixupButtonTexts, which leaves
        /// Shortcut alone because it no longer points there. Adding to the new list sets Shortcut
        /// to the value it already has, so no loop arises. Clearing the link leaves ShortcutId and
        /// Version unchanged.
        /// </summary>
        private void FixupShortcut(Shortcut previousValue)
        {
            if (previousValue != null && previousValue.ButtonTexts.Contains(this))
            {
                previousValue.ButtonTexts.Remove(this);
            }
    
            if (this.Shortcut != null)
            {
                if (!this.Shortcut.ButtonTexts.Contains(this))
                {
                    this.Shortcut.ButtonTexts.Add(this);
                }
                if (this.ShortcutId != this.Shortcut.Id)
                {
                    this.ShortcutId = this.Shortcut.Id;
                }
                if (Version != this.Shortcut.Version)
                {
                    Version = this.Shortcut.Version;
                }
            }
        }

        #endregion

        #region ICopies
        public override Evsano.API.Entities.IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies Version, Language, Text and ShortcutId but not Id or the Shortcut link.
        /// </summary>
        public override Evsano.API.Entities.IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            var copy = unitOfWork == null ? new ShortcutButtonText() : unitOfWork.CreateObject<ShortcutButtonText>();
            copy.Version = this.Version;
            copy.Language = this.Language;
            copy.Text = this.Text;
            copy.ShortcutId = this.ShortcutId;

            return copy;
        }

        public override Evsano.API.Entities.IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public override Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Deep copying a text on its own maps only the text, so its copy shares the original's
        /// shortcut. For a text of shortcut S, the copy ends up in S.ButtonTexts with ShortcutId
        /// equal to S.Id.
        /// </summary>
        public override Evsano.API.Entities.IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork, out System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> outMapping)
        {
            var mapping = new System.Collections.Generic.Dictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity>();

            var copy = (ShortcutButtonText)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// A text has no children, so only the customization hook adds entries.
        /// </summary>
        public override void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new System.Collections.Generic.HashSet<Evsano.API.Entities.IEntity>());
        }

        /// <summary>
        /// Marks this text as rewired, then links it to the mapped shortcut copy or, failing that,
        /// to the source's shortcut.
        /// </summary>
        public override void ReplaceReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, System.Collections.Generic.ISet<Evsano.API.Entities.IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// When the map holds the source's shortcut, links to its copy and rewires that copy unless
        /// that was already done. In a shortcut deep copy the shortcut copy is already in the set,
        /// so recursion stops here.
        /// </summary>
        private void ReplaceMappedReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping, System.Collections.Generic.ISet<Evsano.API.Entities.IEntity> replacedEntities)
        {
            Evsano.API.Entities.IEntity replacement;
            if(((ShortcutButtonText)source).Shortcut != null &&
                mapping.TryGetValue(((ShortcutButtonText)source).Shortcut, out replacement))
            {
                this.Shortcut = (Shortcut)replacement;
                if(!replacedEntities.Contains(replacement))
                    ((Shortcut)replacement).ReplaceReferences(((ShortcutButtonText)source).Shortcut, mapping, replacedEntities);
            }
        }

        /// <summary>
        /// Without a mapped shortcut, the copy joins the source's shortcut, or stays unlinked when
        /// the source has none.
        /// </summary>
        private void ResetUnmappedReferences(Evsano.API.Entities.IEntity source, System.Collections.Generic.IDictionary<Evsano.API.Entities.IEntity, Evsano.API.Entities.IEntity> mapping)
        {
            if(((ShortcutButtonText)source).Shortcut == null || !mapping.ContainsKey(((ShortcutButtonText)source).Shortcut))
            {
                this.Shortcut = ((ShortcutButtonText)source).Shortcut;
            }
        }

        /// <summary>
        /// The hash is the Id, so texts with equal Id share a hash, as in Shortcut.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }
        #endregion
    }
}
