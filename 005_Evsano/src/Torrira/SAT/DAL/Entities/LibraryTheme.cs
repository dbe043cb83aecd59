/*
 * Holds a library theme's display settings and makes shallow or deep copies of it. CreateCopy
 * copies the scalar settings, plus ContextId and UseS2, into a new object, which the unit of work
 * creates when one is given. A deep copy first maps this theme to its shallow copy.
 * GenerateChildMapping then adds copies of the element properties, texts and questionnaire to the
 * same original-to-copy dictionary. Last, ReplaceReferences walks the copy, pointing mapped
 * references at the copies and leaving unmapped ones on the originals, so the mapping must be
 * complete before that walk starts.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class LibraryTheme : Theme, ILibraryTheme
    {
        /// <summary>
        /// Backing field for UseS2; the field carries the DataMember attribute, while the UseS2
        /// property has none.
        /// </summary>
        [DataMember]
        private bool _useS2;



        [DataMember]
        public virtual int ContextId
        {
            get;
            set;
        }

        public virtual bool UseS2
        {
            get { return _useS2; }
            set { _useS2 = value; }
        }

        #region IEntity Members

        public override IEntity CreateCopy()
        {
            return this.CreateCopy(null);
        }

        public override IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // Id is not assigned, and neither are ThemeCategory, Questionnaire or the child
            // collections; ThemeCategoryId is copied as a plain value, and the object references
            // are filled in later by ReplaceReferences during a deep copy.
            LibraryTheme copy = unitOfWork == null ? new LibraryTheme() : unitOfWork.CreateObject<LibraryTheme>();

            copy.Version = Version;
            copy.ThemeCategoryId = ThemeCategoryId;
            copy.Name = Name;
            copy.PageHeaderVisible = PageHeaderVisible;
            copy.PageFooterVisible = PageFooterVisible;
            copy.PageTitleVisible = PageTitleVisible;
            copy.ProgressBarVisible = ProgressBarVisible;
            copy.ProgressBarLocationType = ProgressBarLocationType;
            copy.ProgressBarShowPercentage = ProgressBarShowPercentage;
            copy.ProgressBarShowLabel = ProgressBarShowLabel;
            copy.QuestionNameVisible = QuestionNameVisible;
            copy.QuestionLabelVisible = QuestionLabelVisible;
            copy.BackButtonVisible = BackButtonVisible;
            copy.BackButtonDisplayPositionType = BackButtonDisplayPositionType;
            copy.BackButtonType = BackButtonType;
            copy.NextButtonVisible = NextButtonVisible;
            copy.NextButtonDisplayPositionType = NextButtonDisplayPositionType;
            copy.NextButtonType = NextButtonType;
            copy.QuitButtonVisible = QuitButtonVisible;
            copy.QuitButtonDisplayPositionType = QuitButtonDisplayPositionType;
            copy.QuitButtonType = QuitButtonType;
            copy.RadioButtonType = RadioButtonType;
            copy.CheckBoxButtonType = CheckBoxButtonType;
            copy.SurveyShortcutVisible = SurveyShortcutVisible;
            copy.SurveyShortcutLocationType = SurveyShortcutLocationType;
            copy.QuestionBgSameAsBlock = QuestionBgSameAsBlock;
            copy.QuestionBlockBgSameAsPage = QuestionBlockBgSameAsPage;
            copy.HEAD = HEAD;
            copy.CustomCSS = CustomCSS;
            copy.CustomJavascript = CustomJavascript;
            copy.LastModifiedBy = LastModifiedBy;
            copy.LastModificationDate = LastModificationDate;
            copy.CreatedBy = CreatedBy;
            copy.CreationDate = CreationDate;
            copy.LanguageSelectorVisible = LanguageSelectorVisible;
            copy.LanguageSelectorLocationType = LanguageSelectorLocationType;
            copy.LanguageSelectorShowLabel = LanguageSelectorShowLabel;
            copy.LanguageSelectorType = LanguageSelectorType;
            copy.MobileUseStandardButtons = MobileUseStandardButtons;
            copy.CenterQuestions = CenterQuestions;
            copy.ClearButtonVisible = ClearButtonVisible;
            copy.ClearButtonDisplayPositionType = ClearButtonDisplayPositionType;
            copy.ClearButtonType = ClearButtonType;
            copy.TerminateButtonVisible = TerminateButtonVisible;
            copy.TerminateButtonDisplayPositionType = TerminateButtonDisplayPositionType;
            copy.TerminateButtonType = TerminateButtonType;
            copy.TooltipsVisible = TooltipsVisible;
            copy.UsePageHeaderMobile = UsePageHeaderMobile;
            copy.UsePageFooterMobile = UsePageFooterMobile;
            copy.PrintResponsesButtonVisible = PrintResponsesButtonVisible;
            copy.PrintResponsesButtonLocationType = PrintResponsesButtonLocationType;
            copy.SettingsJSON = SettingsJSON;

            copy.ContextId = ContextId;
            copy.UseS2 = UseS2;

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
            // The theme itself is the first entry, so a child whose walk leads back to it finds it
            // already mapped and does not copy it again.
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            LibraryTheme copy = (LibraryTheme)CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            GenerateChildMapping(unitOfWork, mapping);
            // Runs only after the whole graph is mapped; any reference not in the mapping at this
            // point stays on the original.
            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // ToArray takes a snapshot, so the loop does not enumerate the live collection. An
            // object is skipped when it is already a key, meaning it was copied earlier in this
            // walk, or already a value, meaning it is itself a copy; this keeps a shared child to
            // one copy and ends cycles.
            foreach (var obj in ThemeElementProperties.ToArray())
            {
                if (!mapping.ContainsKey(obj) && !mapping.Values.Contains(obj))
                {
                    // The child is mapped before its own children are walked, so a grandchild that
                    // refers back to it finds the entry.
                    mapping.Add(obj, obj.CreateCopy(unitOfWork));
                    obj.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var obj in ThemeTexts.ToArray())
            {
                if (!mapping.ContainsKey(obj) && !mapping.Values.Contains(obj))
                {
                    mapping.Add(obj, obj.CreateCopy(unitOfWork));
                    obj.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            // ThemeCategory is not added here, so unless CustomizeChildMapping adds it, the copy
            // shares the source's category.
            if (Questionnaire != null)
            {
                if (!mapping.ContainsKey(Questionnaire) && !mapping.Values.Contains(Questionnaire))
                {
                    mapping.Add(Questionnaire, Questionnaire.CreateCopy(unitOfWork));
                    Questionnaire.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            // Runs last, so any entries it adds can rely on the standard children already being
            // mapped.
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // Added before any child is visited, so a child walk that reaches this copy again sees
            // it in the set and skips a second pass.
            replacedEntities.Add(this);
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mapped;
            // source is cast to LibraryTheme throughout, so any other entity type throws
            // InvalidCastException. Example: if the source's category C maps to C', the copy takes
            // C', and C' is walked with C as its source unless it was already visited.
            if (((LibraryTheme)source).ThemeCategory != null && mapping.TryGetValue(((LibraryTheme)source).ThemeCategory, out mapped))
            {
                this.ThemeCategory = (ThemeCategory)mapped;
                if (!replacedEntities.Contains(mapped))
                {
                    ((ThemeCategory)mapped).ReplaceReferences(((LibraryTheme)source).ThemeCategory, mapping, replacedEntities);
                }
            }

            if (((LibraryTheme)source).Questionnaire != null && mapping.TryGetValue(((LibraryTheme)source).Questionnaire, out mapped))
            {
                this.Questionnaire = (QuestionnaireVersion)mapped;
                if (!replacedEntities.Contains(mapped))
                {
                    ((QuestionnaireVersion)mapped).ReplaceReferences(((LibraryTheme)source).Questionnaire, mapping, replacedEntities);
                }
            }

            // Collections are filled by adding, and only items with a mapped copy are added. An
            // unmapped item is missing from the copy, while an unmapped single reference falls
            // back to the original. The visited set keeps items from being added twice within one
            // walk.
            foreach (var element in ((LibraryTheme)source).ThemeElementProperties.ToArray())
            {
                if (element != null && mapping.TryGetValue(element, out mapped))
                {
                    this.ThemeElementProperties.Add((ThemeElementProperty)mapped);
                    if (!replacedEntities.Contains(mapped))
                    {
                        ((ThemeElementProperty)mapped).ReplaceReferences(element, mapping, replacedEntities);
                    }
                }
            }
            foreach (var element in ((LibraryTheme)source).ThemeTexts.ToArray())
            {
                if (element != null && mapping.TryGetValue(element, out mapped))
                {
                    this.ThemeTexts.Add((ThemeText)mapped);
                    if (!replacedEntities.Contains(mapped))
                    {
                        ((ThemeText)mapped).ReplaceReferences(element, mapping, replacedEntities);
                    }
                }
            }
        }

        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // Covers exactly the cases that ReplaceMappedReferences skipped: a null reference
            // stays null, and an unmapped one points at the same object as the source.
            if (((LibraryTheme)source).ThemeCategory == null || !mapping.ContainsKey(((LibraryTheme)source).ThemeCategory))
            {
                this.ThemeCategory = ((LibraryTheme)source).ThemeCategory;
            }

            if (((LibraryTheme)source).Questionnaire == null || !mapping.ContainsKey(((LibraryTheme)source).Questionnaire))
            {
                this.Questionnaire = ((LibraryTheme)source).Questionnaire;
            }
        }
        /// <summary>
        /// The hash is Id alone, so changing Id while this entity is a key in a mapping or a member
        /// of a visited set makes lookups there fail.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        #endregion
    }
}
