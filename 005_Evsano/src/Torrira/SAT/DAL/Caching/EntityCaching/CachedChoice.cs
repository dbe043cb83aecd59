/*
 * Holds a read-only, in-memory copy of a choice. The constructor copies the scalar fields, keeps
 * the owning CachedChoiceList, and rebuilds texts, settings and translatable settings as cached
 * children that point back to this object. Skip and display logic are wrapped in CachedSkipLogic
 * only when they carry something to evaluate. Collection and reference setters throw
 * UnableModifyCacheEntityPropertyException. SkipToQuestion throws on read because it is not
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;


namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedChoice: Choice, IChoice
    {
        private BaseQuestionnaireCache cache;
        /// <summary>
        /// The owning list is passed in by CachedChoiceList.LoadChoices, so ChoiceList returns the
        /// parent without any lookup.
        /// </summary>
        private CachedChoiceList choiceList;
        private CachedSkipLogic skipLogic;
        private CachedSkipLogic displayLogic;
        LocalizableTextCollection<ChoiceText> texts;
        List<ChoiceSetting> choiceSettings;
        LocalizableTextCollection<TranslatableChoiceSetting> choiceTranslatableSettings;

        public CachedChoice(BaseQuestionnaireCache _cache, IChoice _choice, CachedChoiceList _choiceList)
        {
            cache = _cache;

            Id = _choice.Id;
            QuestionId = _choice.QuestionId;
            ChoiceListId = _choice.ChoiceListId;
            Available = _choice.Available;
            Exclusive = _choice.Exclusive;
            Fixed = _choice.Fixed;
            Default = _choice.Default;
            OpenEndType = _choice.OpenEndType;
            OpenEndHeight = _choice.OpenEndHeight;
            OpenEndWidth = _choice.OpenEndWidth;
            OpenEndMaxLength = _choice.OpenEndMaxLength;
            OpenEndMinLength = _choice.OpenEndMinLength;
            OpenEndSize = _choice.OpenEndSize;
            OpenEndLines = _choice.OpenEndLines;
            OpenEndDisplayWhenSelected = _choice.OpenEndDisplayWhenSelected;
            EnforceOpenEnd = _choice.EnforceOpenEnd;
            Visible = _choice.Visible;
            Value = _choice.Value;
            Position = _choice.Position;
            ParentValue = _choice.ParentValue;
            choiceList = _choiceList;
            IChoiceSkipLogic choiceSkipLogic = _choice.SkipLogic;
            IChoiceDisplayLogic choiceDisplayLogic = _choice.DisplayLogic;

            // Logic is kept only if it is a Grouping or has at least one condition. For example,
            // non-grouping logic with zero conditions leaves skipLogic null, so IChoice.SkipLogic
            // then returns null. For a Grouping, the || stops before the conditions are counted.
            if (choiceSkipLogic != null)
            {
                if (choiceSkipLogic.SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Grouping || choiceSkipLogic.SkipLogicConditions.Count() > 0)
                {
                    skipLogic = new CachedSkipLogic(_cache, choiceSkipLogic);
                }
            }
            if (choiceDisplayLogic != null)
            {

                // The same rule as for skip logic applies here, and the result fills displayLogic,
                // which IChoice.DisplayLogic returns.
                if (choiceDisplayLogic.SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Grouping || choiceDisplayLogic.SkipLogicConditions.Count() > 0)
                {
                    displayLogic = new CachedSkipLogic(_cache, choiceDisplayLogic);
                }
            }

            // Each child gets this as its owner, so a text's Choice points at this cached choice
            // and not at the source entity.
            texts = new LocalizableTextCollection<ChoiceText>();
            foreach (IChoiceText text in _choice.Texts)
            {
                texts.Add(new CachedChoiceText(text, this));
            }

            choiceSettings = new List<ChoiceSetting>();
            foreach (IChoiceSetting choiceSetting in _choice.ChoiceSettings)
            {
                choiceSettings.Add(new CachedChoiceSetting(choiceSetting, this));
            }

            choiceTranslatableSettings = new LocalizableTextCollection<TranslatableChoiceSetting>();
            foreach (ITranslatableChoiceSetting translatableChoiceSetting in _choice.TranslatableChoiceSettings)
            {
                // Unlike texts and plain settings, translatable settings also receive the cache.
                choiceTranslatableSettings.Add(new CachedTranslatableChoiceSetting(cache, this, translatableChoiceSetting));
            }
        }
        public override ILocalizableTextCollection<ChoiceText> Texts
        {
            get
            {
                return texts;
            }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override Question SkipToQuestion
        {
            // Reading this always throws, so callers must work from the copied fields and cannot
            // follow the question reference from a cached choice.
            get { throw new PropertyNotCachedException("CachedChoice.SkipToQuestion"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ICollection<ChoiceSetting> ChoiceSettings
        {
            get
            {
                return choiceSettings;
            }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ILocalizableTextCollection<TranslatableChoiceSetting> TranslatableChoiceSettings
        {
            get
            {
                return choiceTranslatableSettings;
            }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        /// <summary>
        /// Explicit IChoice view over the same collection that the TranslatableChoiceSettings
        /// override returns, so both views show the same items.
        /// </summary>
        ILocalizableTextEnumerable<ITranslatableChoiceSetting> IChoice.TranslatableChoiceSettings
        {
            get
            {
                return choiceTranslatableSettings;
            }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ChoiceList ChoiceList
        {
            get { return choiceList; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        /// <summary>
        /// Returns the CachedSkipLogic built in the constructor through IChoice.
        /// </summary>
        IChoiceSkipLogic IChoice.SkipLogic
        {
            get
            {
                return skipLogic;
            }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        IChoiceDisplayLogic IChoice.DisplayLogic
        {
            get
            { 
                return displayLogic; 
            }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
    }
}
