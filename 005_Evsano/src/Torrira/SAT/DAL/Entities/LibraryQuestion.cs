/*
 * Defines a library question entity that can be cloned either shallowly or together with the
 * objects it owns. A shallow copy puts only scalar fields into a new instance, built directly or
 * by a unit of work. A deep copy runs in three stages: copy the question itself, walk its child
 * collections and logic objects to map each original to its copy, then have the copy rewire its
 * references through that map. One mapping dictionary and one set of already rewired entities are
 * passed down the whole recursion, which lets it skip entities it has already copied or rewired
 * when the graph loops back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// Of the members declared in this class, only ContextId is serialized under the data contract;
    /// the copy methods below must be kept in step with the Question relationships by hand.
    /// </summary>
    [DataContract]
    public class LibraryQuestion : Question, ILibraryQuestion
    {
        public LibraryQuestion() : base()
        {

        }

        /// <summary>
        /// Carried over by CreateCopy like the other scalar fields; nothing else in this class
        /// reads it.
        /// </summary>
        [DataMember]
        public virtual int ContextId { get; set; }
        #region Build methods

        public override IEntity CreateCopy()
        {
            // The cast picks the IUnitOfWork overload, and a null unit of work makes that overload
            // build the copy with a plain constructor.
            return CreateCopy((IUnitOfWork)null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Without a unit of work the copy is a bare new object; with one, the unit of work
            // creates it, so the caller decides which context the copy belongs to.
            LibraryQuestion t = (unitOfWork == null ? new LibraryQuestion() : unitOfWork.CreateObject<LibraryQuestion>());
            // Only scalar values and foreign-key ids are copied; Id, navigation references such as
            // Block and Type, and all child collections are left for the deep-copy wiring to fill
            // in.
            t.Version = this.Version;
            t.BlockId = this.BlockId;
            t.Position = this.Position;
            t.Name = this.Name;
            t.Active = this.Active;
            t.AnswerRequired = this.AnswerRequired;
            t.QuestionCategoryId = this.QuestionCategoryId;

            t.CreationDate = this.CreationDate;
            t.CreatedBy = this.CreatedBy;
            t.LastModificationDate = this.LastModificationDate;
            t.LastModifiedBy = this.LastModifiedBy;
            t.ContextId = this.ContextId;

            return t;
        }

        public override IEntity CreateDeepCopy()
        {
            // Same as the overload below with a null unit of work, so every copied entity is
            // created with new.
            return CreateDeepCopy((IUnitOfWork)null);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            // The original-to-copy mapping is built but thrown away here; callers that need to
            // find the copy of a given child use the three-argument overload.
            IDictionary<IEntity, IEntity> tmp;
            return CreateDeepCopy(unitOfWork, out tmp);
        }

        public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();

            // The root is copied first and registered before the children are walked, so it is
            // already a key when the walk runs and duplicate checks like those in
            // GenerateChildMapping skip it instead of copying it again.
            LibraryQuestion copy = (LibraryQuestion)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            this.GenerateChildMapping(unitOfWork, mapping);
            // Wiring runs only after the mapping is complete. Example: a question with settings S1
            // and S2 and ask logic A yields Q to Q', S1 to S1', S2 to S2' and A to A', and
            // ReplaceReferences then puts S1' and S2' into Q'.Settings and sets
            // Q'.AskQuestionLogic to A'.
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }


        /// <summary>
        /// Adds an original-to-copy pair for every owned child and recurses into it, so the mapping
        /// covers the whole owned subtree. Block, Type and QuestionCategory are never added here;
        /// they are swapped only if a caller's mapping already holds them.
        /// </summary>
        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Each collection is walked over an array snapshot, so changes to the collection
            // during recursion do not disturb the loop.
            foreach (QuestionSetting child in this.Settings.ToArray())
            {
                // Skips a child already mapped as an original, and also one that is itself a copy
                // made earlier, so a copy is never copied again.
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (QuestionShortText child in this.ShortTexts.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (QuestionText child in this.Texts.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (QuestionTitle child in this.Titles.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (Variable child in this.Variables.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (TranslatableQuestionSetting child in this.TranslatableQuestionSettings.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (QuestionPreLoadAction child in this.PreLoadActions.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (QuestionPostAnswerAction child in this.PostAnswerActions.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            // Indexed references are collected in both directions, and the same checks stop an
            // entity found in both lists from being copied twice.
            foreach (IndexedQuestionReference child in this.IndexedQuestionReferents.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (IndexedQuestionReference child in this.IndexedQuestionReferences.ToArray())
            {
                if (!mapping.ContainsKey(child) && !mapping.Values.Contains(child))
                {
                    mapping.Add(child, child.CreateCopy(unitOfWork));
                    child.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            // The two logic objects are single references that may be null, so they get a null
            // check before the same copy-and-recurse step.
            if (this.AskQuestionLogic != null && !mapping.ContainsKey(this.AskQuestionLogic) && !mapping.Values.Contains(this.AskQuestionLogic))
            {
                mapping.Add(this.AskQuestionLogic, this.AskQuestionLogic.CreateCopy(unitOfWork));
                this.AskQuestionLogic.GenerateChildMapping(unitOfWork, mapping);
            }
            if (this.SkipQuestionLogic != null && !mapping.ContainsKey(this.SkipQuestionLogic) && !mapping.Values.Contains(this.SkipQuestionLogic))
            {
                mapping.Add(this.SkipQuestionLogic, this.SkipQuestionLogic.CreateCopy(unitOfWork));
                this.SkipQuestionLogic.GenerateChildMapping(unitOfWork, mapping);
            }


            // Runs last, after every standard child is in the mapping, so it can read and extend
            // the full set.
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // A fresh visited set starts a rewiring pass from this entity.
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Marking this copy before descending means any child whose references lead back here
            // sees it in the set and does not rewire it again, which ends cycles.
            replacedEntities.Add(this);
            // Mapped references are swapped first; the reset step then only touches references
            // whose source value is null or absent from the mapping, so the two steps never
            // overwrite each other.
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// Source must be a LibraryQuestion, since every access casts it; any other entity type
        /// throws InvalidCastException.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity tmp;

            // When the source's Block has a copy, the copy takes it and is rewired against the
            // original Block unless it is already in the visited set.
            if (((LibraryQuestion)source).Block != null && mapping.TryGetValue(((LibraryQuestion)source).Block, out tmp))
            {
                this.Block = (Block)tmp;
                if (!replacedEntities.Contains(tmp))
                {
                    ((Block)tmp).ReplaceReferences(((LibraryQuestion)source).Block, mapping, replacedEntities);
                }
            }
            if (((LibraryQuestion)source).Type != null && mapping.TryGetValue(((LibraryQuestion)source).Type, out tmp))
            {
                this.Type = (QuestionType)tmp;
                if (!replacedEntities.Contains(tmp))
                {
                    ((QuestionType)tmp).ReplaceReferences(((LibraryQuestion)source).Type, mapping, replacedEntities);
                }
            }
            if (((LibraryQuestion)source).QuestionCategory != null && mapping.TryGetValue(((LibraryQuestion)source).QuestionCategory, out tmp))
            {
                this.QuestionCategory = (QuestionCategory)tmp;
                if (!replacedEntities.Contains(tmp))
                {
                    ((QuestionCategory)tmp).ReplaceReferences(((LibraryQuestion)source).QuestionCategory, mapping, replacedEntities);
                }
            }

            if (((LibraryQuestion)source).AskQuestionLogic != null && mapping.TryGetValue(((LibraryQuestion)source).AskQuestionLogic, out tmp))
            {
                this.AskQuestionLogic = (QuestionAskLogic)tmp;
                if (!replacedEntities.Contains(tmp))
                {
                    ((QuestionAskLogic)tmp).ReplaceReferences(((LibraryQuestion)source).AskQuestionLogic, mapping, replacedEntities);
                }
            }
            if (((LibraryQuestion)source).SkipQuestionLogic != null && mapping.TryGetValue(((LibraryQuestion)source).SkipQuestionLogic, out tmp))
            {
                this.SkipQuestionLogic = (SkipQuestionLogic)tmp;
                if (!replacedEntities.Contains(tmp))
                {
                    ((SkipQuestionLogic)tmp).ReplaceReferences(((LibraryQuestion)source).SkipQuestionLogic, mapping, replacedEntities);
                }
            }
            // Collection members are added to this copy's collections only when they have a copy
            // in the mapping; null members and unmapped members are skipped, so unlike single
            // references, unmapped children are not shared with the original.
            foreach (QuestionSetting child in ((LibraryQuestion)source).Settings.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.Settings.Add((QuestionSetting)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((QuestionSetting)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (QuestionShortText child in ((LibraryQuestion)source).ShortTexts.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.ShortTexts.Add((QuestionShortText)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((QuestionShortText)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (QuestionText child in ((LibraryQuestion)source).Texts.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.Texts.Add((QuestionText)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((QuestionText)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (QuestionTitle child in ((LibraryQuestion)source).Titles.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.Titles.Add((QuestionTitle)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((QuestionTitle)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (Variable child in ((LibraryQuestion)source).Variables.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.Variables.Add((Variable)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((Variable)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (TranslatableQuestionSetting child in ((LibraryQuestion)source).TranslatableQuestionSettings.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.TranslatableQuestionSettings.Add((TranslatableQuestionSetting)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((TranslatableQuestionSetting)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (QuestionPreLoadAction child in ((LibraryQuestion)source).PreLoadActions.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.PreLoadActions.Add((QuestionPreLoadAction)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((QuestionPreLoadAction)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (QuestionPostAnswerAction child in ((LibraryQuestion)source).PostAnswerActions.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.PostAnswerActions.Add((QuestionPostAnswerAction)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((QuestionPostAnswerAction)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (IndexedQuestionReference child in ((LibraryQuestion)source).IndexedQuestionReferents.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.IndexedQuestionReferents.Add((IndexedQuestionReference)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((IndexedQuestionReference)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }

            foreach (IndexedQuestionReference child in ((LibraryQuestion)source).IndexedQuestionReferences.ToArray())
            {
                if (child != null && mapping.TryGetValue(child, out tmp))
                {
                    this.IndexedQuestionReferences.Add((IndexedQuestionReference)tmp);
                    if (!replacedEntities.Contains(tmp))
                    {
                        ((IndexedQuestionReference)tmp).ReplaceReferences(child, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// For each single reference without a mapped copy, the copy points at the same object as
        /// the source. Example: a Block B that is not in the mapping leaves both questions
        /// referring to B, and a null AskQuestionLogic on the source sets the copy's to null.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // The condition is the exact negation of the mapped case above, so a reference set
            // there is never reset here.
            if (((LibraryQuestion)source).Block == null || !mapping.ContainsKey(((LibraryQuestion)source).Block))
            {
                this.Block = ((LibraryQuestion)source).Block;
            }
            if (((LibraryQuestion)source).Type == null || !mapping.ContainsKey(((LibraryQuestion)source).Type))
            {
                this.Type = ((LibraryQuestion)source).Type;
            }
            if (((LibraryQuestion)source).QuestionCategory == null || !mapping.ContainsKey(((LibraryQuestion)source).QuestionCategory))
            {
                this.QuestionCategory = ((LibraryQuestion)source).QuestionCategory;
            }
            if (((LibraryQuestion)source).AskQuestionLogic == null || !mapping.ContainsKey(((LibraryQuestion)source).AskQuestionLogic))
            {
                this.AskQuestionLogic = ((LibraryQuestion)source).AskQuestionLogic;
            }
            if (((LibraryQuestion)source).SkipQuestionLogic == null || !mapping.ContainsKey(((LibraryQuestion)source).SkipQuestionLogic))
            {
                this.SkipQuestionLogic = ((LibraryQuestion)source).SkipQuestionLogic;
            }
        }
        #endregion Build methods
        /// <summary>
        /// Hashing uses Id, so the mapping dictionary and visited set place entities by it; an
        /// entity's Id should not change while it is a key in either.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }
    }
}
