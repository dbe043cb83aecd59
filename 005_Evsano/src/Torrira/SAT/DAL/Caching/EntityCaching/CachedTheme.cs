/*
 * Builds a read-only, in-memory copy of a theme. The constructor copies each display, button,
 * language-selector and custom-code setting from the source ITheme, then wraps its texts and
 * element properties in cached children that receive this instance as owner. The two collections
 * are served from private fields, and every setter throws
 * UnableModifyCacheEntityPropertyException. The Questionnaire and ThemeCategory navigations throw
 * PropertyNotCachedException, so only copied ids such as ThemeCategoryId are available for those
 * links.
 */
using Evsano.API.Entities;
using Torrira.SAT.DAL.Entities;
using System;
using System.Collections.Generic;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedTheme : Theme
    {
        /// <summary>
        /// Cached texts built in the constructor; the ThemeTexts override returns this same
        /// instance.
        /// </summary>
        private LocalizableTextCollection<ThemeText> themeTexts;
        /// <summary>
        /// Cached element properties, held as a plain List and returned as-is by the
        /// ThemeElementProperties override.
        /// </summary>
        private ICollection<ThemeElementProperty> themeElementProperties;

        /// <summary>
        /// The source theme is only read, and no reference to it is kept after construction; the
        /// cache is passed on only to the text children.
        /// </summary>
        public CachedTheme(BaseQuestionnaireCache cache, ITheme themeToCache)
        {
            // Plain value copy: a property of ITheme gets cached only if it has an assignment
            // here.
            Id = themeToCache.Id;
            Version = themeToCache.Version;
            ThemeCategoryId = themeToCache.ThemeCategoryId;
            Name = themeToCache.Name;
            PageHeaderVisible = themeToCache.PageHeaderVisible;
            PageFooterVisible = themeToCache.PageFooterVisible;
            PageTitleVisible = themeToCache.PageTitleVisible;
            ProgressBarVisible = themeToCache.ProgressBarVisible;
            ProgressBarLocationType = themeToCache.ProgressBarLocationType;
            ProgressBarShowPercentage = themeToCache.ProgressBarShowPercentage;
            ProgressBarShowLabel = themeToCache.ProgressBarShowLabel;
            LanguageSelector = themeToCache.LanguageSelector;
            LanguageSelectorLocation = themeToCache.LanguageSelectorLocation;
            LanguageSelectorLocationType = themeToCache.LanguageSelectorLocationType;
            LanguageSelectorShowLabel = themeToCache.LanguageSelectorShowLabel;
            LanguageSelectorType = themeToCache.LanguageSelectorType;
            LanguageSelectorVisible = themeToCache.LanguageSelectorVisible;
            QuestionNameVisible = themeToCache.QuestionNameVisible;
            QuestionLabelVisible = themeToCache.QuestionLabelVisible;
            BackButtonVisible = themeToCache.BackButtonVisible;
            BackButtonDisplayPositionType = themeToCache.BackButtonDisplayPositionType;
            BackButtonType = themeToCache.BackButtonType;
            NextButtonVisible = themeToCache.NextButtonVisible;
            NextButtonDisplayPositionType = themeToCache.NextButtonDisplayPositionType;
            NextButtonType = themeToCache.NextButtonType;
            QuitButtonVisible = themeToCache.QuitButtonVisible;
            QuitButtonDisplayPositionType = themeToCache.QuitButtonDisplayPositionType;
            QuitButtonType = themeToCache.QuitButtonType;
            RadioButtonType = themeToCache.RadioButtonType;
            CheckBoxButtonType = themeToCache.CheckBoxButtonType;
            SurveyShortcutVisible = themeToCache.SurveyShortcutVisible;
            SurveyShortcutLocationType = themeToCache.SurveyShortcutLocationType;
            QuestionBgSameAsBlock = themeToCache.QuestionBgSameAsBlock;
            QuestionBlockBgSameAsPage = themeToCache.QuestionBlockBgSameAsPage;
            HEAD = themeToCache.HEAD;
            CustomCSS = themeToCache.CustomCSS;
            CustomJavascript = themeToCache.CustomJavascript;
            LastModifiedBy = themeToCache.LastModifiedBy;
            LastModificationDate = themeToCache.LastModificationDate;
            MobileUseStandardButtons = themeToCache.MobileUseStandardButtons;
            CenterQuestions = themeToCache.CenterQuestions;
            ClearButtonVisible = themeToCache.ClearButtonVisible;
            ClearButtonDisplayPositionType = themeToCache.ClearButtonDisplayPositionType;
            ClearButtonType = themeToCache.ClearButtonType;
            TerminateButtonVisible = themeToCache.TerminateButtonVisible;
            TerminateButtonDisplayPositionType = themeToCache.TerminateButtonDisplayPositionType;
            TerminateButtonType = themeToCache.TerminateButtonType;
            TooltipsVisible = themeToCache.TooltipsVisible;
            CustomInput = themeToCache.CustomInput;
            UsePageHeaderMobile = themeToCache.UsePageHeaderMobile;
            UsePageFooterMobile = themeToCache.UsePageFooterMobile;
            PrintResponsesButtonVisible = themeToCache.PrintResponsesButtonVisible;
            PrintResponsesButtonLocationType = themeToCache.PrintResponsesButtonLocationType;
            SettingsJSON = themeToCache.SettingsJSON;
            EnableBacklink = themeToCache.EnableBacklink;

            // Each text is wrapped with the cache, its source and this instance as owner.
            themeTexts = new LocalizableTextCollection<ThemeText>();
            foreach (IThemeText text in themeToCache.ThemeTexts)
            {
                themeTexts.Add(new CachedThemeText(cache, text, this));
            }

            themeElementProperties = new List<ThemeElementProperty>();
            foreach (IThemeElementProperty elementProperty in themeToCache.ThemeElementProperties)
            {
                // Element properties get no cache reference, only the owner; their Theme and
                // ThemeId come from this instance.
                themeElementProperties.Add(new CachedThemeElementProperty(elementProperty, this));
            }
        }

        /// <summary>
        /// Returns the list built at construction; replacing it throws
        /// UnableModifyCacheEntityPropertyException.
        /// </summary>
        public override ICollection<ThemeElementProperty> ThemeElementProperties
        {
            get
            {
                return themeElementProperties;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        public override ILocalizableTextCollection<ThemeText> ThemeTexts
        {
            get
            {
                return themeTexts;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        /// <summary>
        /// Not held in the cache: reading throws PropertyNotCachedException, so code working with a
        /// cached theme cannot navigate to its questionnaire.
        /// </summary>
        public override QuestionnaireVersion Questionnaire
        {
            get
            {
                throw new PropertyNotCachedException("CachedTheme.Questionnaire");
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        /// <summary>
        /// Reading the category throws as well; the copied ThemeCategoryId is the only link kept.
        /// </summary>
        public override ThemeCategory ThemeCategory
        {
            get
            {
                throw new PropertyNotCachedException("CachedTheme.ThemeCategory");
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }
    }
}
