/*
 * Represents a block of a questionnaire version as a serializable entity and keeps its two-way
 * links in step: setting the questionnaire moves the block between questionnaires' Blocks
 * collections, and adding or removing items or randomizations sets or clears their Block
 * back-reference. CreateCopy copies only scalar settings. CreateDeepCopy first builds a mapping
 * from originals to copies with GenerateChildMapping, then runs ReplaceReferences on the copy so
 * that it points at mapped copies, or at the source's own objects where none were mapped.
 * AddQuestion and AddPageBreak insert items and shift the positions of those at or after the
 * insertion point.
 */
namespace Torrira.SAT.DAL.Entities {
	using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.Serialization;
	using Evsano.API;
	using Evsano.API.Entities;
	using Evsano.API.SAT;
	using Evsano.Model;
	using Evsano.Model.SAT;
	using Torrira.SAT.DAL.Entities;

    /// <summary>
    /// Only members marked DataMember are serialized; Version, QuestionnaireId and the flags travel
    /// through their backing fields, while Questionnaire, Items and Theme are not serialized.
    /// </summary>
    [DataContract]
    public class Block : IBlock {
        [DataMember]
        private Int32 _version;
        
        [DataMember]
        private Boolean _autoPageBreakAfterQuestion;
        
        [DataMember]
        private Boolean _autoAdvance;
        
        [DataMember]
        private Int32 _questionnaireId;
        
        [DataMember]
        private Boolean _isSection;

        private QuestionnaireVersion _questionnaire;
        private ICollection<BlockItem> _items;

		[DataMember]
		private ICollection<QuestionsRandomization> _questionsRandomizations;

		[DataMember]
		private Boolean _useDefaultTheme = true;

		[DataMember]
		private Boolean _displayShortcuts = true;



        public Block() {
            
        }

        #region Properties

        [DataMember]
        public virtual Int32 Id { get; set; }
        
        public virtual Int32 Version {
            get {
                return _version;    
            }
            // Moving to another version detaches a questionnaire whose Version differs, and that
            // detaching goes through FixupQuestionnaire. Setting the same value changes nothing.
            set {
                if (_version != value) {
                    if (this.Questionnaire != null && Questionnaire.Version != value) {
                        this.Questionnaire = null;
                    }
                    _version = value;
                }
            }
        }
        
        [DataMember]
        public virtual String Name { get; set; }
        
        [DataMember]
        public virtual String Description { get; set; }
        
        [DataMember]
        public virtual Boolean EnableLooping { get; set; }
        
        [DataMember]
        public virtual Int32 MaxLoopSize { get; set; }
        
        public virtual Boolean UseDefaultTheme {
			get {
				return _useDefaultTheme;
			}
			set {
				_useDefaultTheme = value;
			}
        }

        public virtual Boolean DisplayShortcuts {
			get {
				return _displayShortcuts;
			}
			set {
				_displayShortcuts = value;
			}
        }

        public virtual Boolean AutoPageBreakAfterQuestion {
			get {
				return _autoPageBreakAfterQuestion;
			}
			set {
				_autoPageBreakAfterQuestion = value;
			}
        }

		public virtual Boolean AutoAdvance {
			get {
				return _autoAdvance;
			}
			set {
				_autoAdvance = value;
			}
        }

        public virtual Int32 QuestionnaireId {
            get {
                return _questionnaireId;    
            }
            // Works like Version: a new id that differs from the attached questionnaire's Id
            // detaches it before the id is stored.
            set {
                if (_questionnaireId != value) {
                    if (this.Questionnaire != null && Questionnaire.Id != value) {
                        this.Questionnaire = null;
                    }
                    _questionnaireId = value;
                }
            }
        }
        
        [DataMember]
        public virtual Int32 Position { get; set; }

		public virtual Boolean IsSection {
			get {
				return _isSection;
			}
			set {
				_isSection = value;
			}
		}

		public virtual QuestionnaireVersion Questionnaire {
			get {
				return _questionnaire;
			}
			// The new value is stored before FixupQuestionnaire runs because the fixup reads
			// this.Questionnaire. Only the previous value is passed to it.
			set {
				if(_questionnaire != value) {
					QuestionnaireVersion previousValue = this._questionnaire;
					this._questionnaire = value;
					FixupQuestionnaire(previousValue);
				}
			}
		}

		IQuestionnaireVersion IBlock.Questionnaire {
			get {
				return this.Questionnaire;
			}
			set {
				// The cast throws InvalidCastException for an IQuestionnaireVersion that is not a
				// QuestionnaireVersion. A null value passes through.
				this.Questionnaire = (QuestionnaireVersion)value;
			}
		}

		System.Collections.Generic.IEnumerable<IBlockItem> Evsano.API.Entities.IBlock.Items {
			get {
				return this.Items;
			}
			// Any IEnumerable that is not an ICollection<BlockItem> makes this cast throw.
			set {
				this.Items = (ICollection<BlockItem>)value;
			}
		}

		public virtual ICollection<BlockItem> Items {
			get {
				// Created lazily with FixupItems attached, so that later adds and removes keep
				// each BlockItem.Block in step.
				if (_items == null) {
					var newCollection = new FixupCollection<BlockItem>();
					newCollection.CollectionChanged += this.FixupItems;
					_items = newCollection;
				}
				return _items;
			}
			set {
				// The handler moves from the old collection to the new one. A collection that is
				// not a FixupCollection gets no handler, so adding to it leaves Block unset on the
				// items.
				if (_items != value) {
					var oldCollection = _items as FixupCollection<BlockItem>;
					if (oldCollection != null) {
						oldCollection.CollectionChanged -= this.FixupItems;
					}
					_items = value;
					var newCollection = value as FixupCollection<BlockItem>;
					if (newCollection != null) {
						newCollection.CollectionChanged += this.FixupItems;
					}
				}
			}
		}

		System.Collections.Generic.IEnumerable<IQuestionsRandomization> Evsano.API.Entities.IBlock.QuestionsRandomizations {
			get {
				return this.QuestionsRandomizations;
			}
			set {
				this.QuestionsRandomizations = (ICollection<QuestionsRandomization>)value;
			}
		}

		public virtual ICollection<QuestionsRandomization> QuestionsRandomizations {
			get {
				// Created lazily and swapped in the same way as Items, with
				// FixupQuestionsRandomizations as the handler.
				if (_questionsRandomizations == null) {
					var newCollection = new FixupCollection<QuestionsRandomization>();
					newCollection.CollectionChanged += this.FixupQuestionsRandomizations;
					_questionsRandomizations = newCollection;
				}
				return _questionsRandomizations;
			}
			set {
				if (_questionsRandomizations != value) {
					var oldCollection = _questionsRandomizations as FixupCollection<QuestionsRandomization>;
					if (oldCollection != null) {
						oldCollection.CollectionChanged -= this.FixupQuestionsRandomizations;
					}
					_questionsRandomizations = value;
					var newCollection = value as FixupCollection<QuestionsRandomization>;
					if (newCollection != null) {
						newCollection.CollectionChanged += this.FixupQuestionsRandomizations;
					}
				}
			}
		}

		[DataMember]
		public virtual BlockSkipLogic SkipLogic { get; set; }
			
		IBlockSkipLogic IBlock.SkipLogic {
			get {
				return this.SkipLogic;
			}
			set {
				this.SkipLogic = (BlockSkipLogic)value;
			}
		}

		public virtual Theme Theme { get; set; }

		ITheme IBlock.Theme {
			get {
				return this.Theme;
			}
			set {
				this.Theme = (Theme)value;
			}
		}
		#endregion

		#region Events, Functions, Helper Functions

		/// <summary>
		/// The Contains checks keep the block from being listed twice. Example: a block on
		/// questionnaire Id 7, Version 2 is set to one with Id 9, Version 3. It is removed from 7's
		/// Blocks and added to 9's, then QuestionnaireId becomes 9 and Version becomes 3. Both now
		/// match the attached questionnaire, so their setters do not detach it again.
		/// </summary>
		private void FixupQuestionnaire(QuestionnaireVersion previousValue) {
            if (previousValue != null && previousValue.Blocks.Contains(this)) {
                previousValue.Blocks.Remove(this);
            }

			if(this.Questionnaire != null) {
				if(!Questionnaire.Blocks.Contains(this)) {
					Questionnaire.Blocks.Add(this);
				}
				if(QuestionnaireId != Questionnaire.Id) {
					QuestionnaireId = Questionnaire.Id;
				}
				if(Version != Questionnaire.Version) {
					Version = Questionnaire.Version;
				}
			}
		}

		/// <summary>
		/// New items point at this block. A removed item is cleared only if it still points here,
		/// so an item already moved to another block keeps its new owner.
		/// </summary>
		private void FixupItems(object sender, NotifyCollectionChangedEventArgs e) {
			if(e.NewItems != null) {
				foreach(var newItem in e.NewItems) {
					((BlockItem)newItem).Block = this;
				}
			}
			if(e.OldItems != null) {
				foreach(BlockItem oldItem in e.OldItems) {
					if(oldItem.Block == this) {
						oldItem.Block = null;
					}
				}
			}
		}

		/// <summary>
		/// Same rules as FixupItems, applied to randomizations.
		/// </summary>
		private void FixupQuestionsRandomizations(object sender, NotifyCollectionChangedEventArgs e) {
			if(e.NewItems != null) {
				foreach(var newItem in e.NewItems) {
					((QuestionsRandomization)newItem).Block = this;
				}
			}
			if(e.OldItems != null) {
				foreach(QuestionsRandomization oldItem in e.OldItems) {
					if(oldItem.Block == this) {
						oldItem.Block = null;
					}
				}
			}
		}

        #region copy methods

		public virtual IEntity CreateCopy() {
			return this.CreateCopy(null);
		}

		/// <summary>
		/// Shallow copy: Id, Questionnaire, Items, QuestionsRandomizations, SkipLogic and Theme are
		/// not copied. The fresh copy has no questionnaire, so setting Version and QuestionnaireId
		/// just stores them.
		/// </summary>
		public virtual IEntity CreateCopy(IUnitOfWork unitOfWork) {
            var item = unitOfWork == null ? new Block() : unitOfWork.CreateObject<Block>();
			item.Version = this.Version;
			item.Name = this.Name;
			item.Description = this.Description;
			item.EnableLooping = this.EnableLooping;
			item.MaxLoopSize = this.MaxLoopSize;
			item.UseDefaultTheme = this.UseDefaultTheme;
			item.DisplayShortcuts = this.DisplayShortcuts;
            item.AutoPageBreakAfterQuestion = this.AutoPageBreakAfterQuestion;
            item.AutoAdvance = this.AutoAdvance;
			item.QuestionnaireId = this.QuestionnaireId;
			item.Position = this.Position;
			item.IsSection = this.IsSection;
			return item;
		}
		
		public virtual IEntity CreateDeepCopy() {
			return this.CreateDeepCopy(null);
		}

		public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork) {
			IDictionary<IEntity, IEntity> outMapping;
			return this.CreateDeepCopy(unitOfWork, out outMapping);
		}
		
		/// <summary>
		/// The returned mapping pairs every original entity with its copy, with this block mapped
		/// to outItem. Children must be mapped before ReplaceReferences runs, because that step
		/// looks up every target in the mapping.
		/// </summary>
		public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping) {
			var mapping = new Dictionary<IEntity, IEntity>();
			var outItem = (Block)this.CreateCopy(unitOfWork);
			mapping.Add(this, outItem);
			this.GenerateChildMapping(unitOfWork, mapping);
			outItem.ReplaceReferences(this, mapping);
			outMapping = mapping;
			return outItem;
		}

		/// <summary>
		/// A child is skipped if it is already a key or is itself a copy in the mapping's values,
		/// which stops endless recursion on shared or cyclic references. ToArray iterates over a
		/// snapshot. Questionnaire is never mapped here, so a copied block keeps the source's
		/// questionnaire. CustomizeChildMapping runs last.
		/// </summary>
		public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping) {
            foreach (var newItem in this.Items.ToArray()) {
                if (!mapping.ContainsKey(newItem) && !mapping.Values.Contains(newItem)) {
                    mapping.Add(newItem, newItem.CreateCopy(unitOfWork));
                    newItem.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var newItem in this.QuestionsRandomizations.ToArray()) {
                if (!mapping.ContainsKey(newItem) && !mapping.Values.Contains(newItem)) {
                    mapping.Add(newItem, newItem.CreateCopy(unitOfWork));
                    newItem.GenerateChildMapping(unitOfWork, mapping);
                }
            }
			if (this.SkipLogic != null && !mapping.ContainsKey(this.SkipLogic) && !mapping.Values.Contains(this.SkipLogic)) {
				mapping.Add(this.SkipLogic, this.SkipLogic.CreateCopy(unitOfWork));
				this.SkipLogic.GenerateChildMapping(unitOfWork, mapping);
			}
			if (this.Theme != null && !mapping.ContainsKey(this.Theme) && !mapping.Values.Contains(this.Theme)) {
				mapping.Add(this.Theme, this.Theme.CreateCopy(unitOfWork));
				this.Theme.GenerateChildMapping(unitOfWork, mapping);
			}
            this.CustomizeChildMapping(unitOfWork, mapping);
		}

		public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping) {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// replacedEntities records visited entities so that cycles through parents and children
        /// end. Mapped references are replaced before unmapped ones are reset.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities) {
            replacedEntities.Add(this);
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
		}
        
        /// <summary>
        /// Each reference of the source found in the mapping is pointed at its copy. The walk then
        /// recurses into that copy unless it was already visited. Adding to Items goes through
        /// FixupItems, so each copied item's Block becomes this copy.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities) {
			IEntity target;
			if (((Block)source).Questionnaire != null && mapping.TryGetValue(((Block)source).Questionnaire, out target)) {
				this.Questionnaire = (QuestionnaireVersion)target;
				if (!replacedEntities.Contains(target)) {
					((QuestionnaireVersion)target).ReplaceReferences(((Block)source).Questionnaire, mapping, replacedEntities);
                }
			}
			if (((Block)source).SkipLogic != null && mapping.TryGetValue(((Block)source).SkipLogic, out target)) {
				this.SkipLogic = (BlockSkipLogic)target;
				if (!replacedEntities.Contains(target)) {
					((BlockSkipLogic)target).ReplaceReferences(((Block)source).SkipLogic, mapping, replacedEntities);
                }
			}
			if (((Block)source).Theme != null && mapping.TryGetValue(((Block)source).Theme, out target)) {
				this.Theme = (Theme)target;
				if (!replacedEntities.Contains(target)) {
					((Theme)target).ReplaceReferences(((Block)source).Theme, mapping, replacedEntities);
                }
			}
			foreach (var entity in ((Block)source).Items.ToArray()) {
				if(entity != null && mapping.TryGetValue(entity, out target)) {
					this.Items.Add((BlockItem)target);
					if (!replacedEntities.Contains(target)) {
						((BlockItem)target).ReplaceReferences(entity, mapping, replacedEntities);
                    }
				}
			}
			foreach (var entity in ((Block)source).QuestionsRandomizations.ToArray()) {
				if(entity != null && mapping.TryGetValue(entity, out target)) {
					this.QuestionsRandomizations.Add((QuestionsRandomization)target);
					if (!replacedEntities.Contains(target)) {
						((QuestionsRandomization)target).ReplaceReferences(entity, mapping, replacedEntities);
                    }
				}
			}
        }

        /// <summary>
        /// References that are null or not in the mapping are shared with the source. Example: a
        /// deep copy of a block alone finds the source's questionnaire unmapped and attaches the
        /// copy to that same questionnaire. Through FixupQuestionnaire this adds the copy to its
        /// Blocks.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping) {
			if (((Block)source).Questionnaire == null || !mapping.ContainsKey(((Block)source).Questionnaire)) {
				this.Questionnaire = ((Block)source).Questionnaire;
			}
			if (((Block)source).SkipLogic == null || !mapping.ContainsKey(((Block)source).SkipLogic)) {
				this.SkipLogic = ((Block)source).SkipLogic;
			}
			if (((Block)source).Theme == null || !mapping.ContainsKey(((Block)source).Theme)) {
				this.Theme = ((Block)source).Theme;
			}
		}
		#endregion
		
		#region Hash code generation 

		/// <summary>
		/// The hash depends only on Id, so unsaved blocks with the same default Id share a hash.
		/// Equals is not overridden, so they still compare by reference.
		/// </summary>
		public override int GetHashCode() {
            return this.Id;
		}

		#endregion

		#region convenience methods

        /// <summary>
        /// Adds a question to the Items collection
        /// </summary>
        /// <param name="_question">The question to add.</param>
        public void AddQuestion(IQuestion _question) {
            // A null question is ignored. Positions shift before the add, so the question keeps
            // its own Position while existing items at or after it move down by one. The cast
            // throws for an IQuestion that is not a Question.
            if (_question != null) {
                this.AdjustBlockItemPositions(_question);
                this.Items.Add((Question)_question);
            }
        }

        /// <summary>
        /// Adds a page break to the Items collection
        /// </summary>
        /// <param name="position">The position of the page break.</param>
        /// <param name="adjustPositions">Whether the positions of the following items are shifted.</param>
        public IPageBreak AddPageBreak(Int32 position, Boolean adjustPositions = true) {
            // Example: items at positions 0, 1 and 2. AddPageBreak(1) moves them to 0, 2 and 3,
            // then adds the break at 1. With adjustPositions false the break is added without
            // shifting, and it may share a position with an existing item.
            var pageBreak = new PageBreak();
            pageBreak.Position = position;
            if (adjustPositions) {
                this.AdjustBlockItemPositions(pageBreak);
            }
            this.Items.Add(pageBreak);
            return pageBreak;
        }

        private void AdjustBlockItemPositions(IBlockItem _blockItem) {
            foreach (var item in this.Items) {
                // Items sharing the new item's Id are not shifted, which keeps the new item itself
                // in place if it is already in the collection.
                if (item.Position >= _blockItem.Position && _blockItem.Id != item.Id)
                    item.Position++;
            }
        }

        public void AddQuestionsRandomization(IQuestionsRandomization _randomization) {
			// The as cast turns a value of any other type into null before it is added.
			this.QuestionsRandomizations.Add(_randomization as QuestionsRandomization);
        }
        #endregion
        public IEnumerable<ISortableEntity> ContainedList {
            // Sibling blocks of the same questionnaire version. This throws NullReferenceException
            // when no questionnaire is attached.
            get { return this.Questionnaire.Blocks; }
        }

        /// <summary>
        /// Hook for subclasses, called after the built-in children are mapped. It does nothing
        /// here.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping) {

        }
        #endregion
    }
}
