/*
 * Models a survey display theme as a data-contract entity: visibility flags, layout codes, button
 * styles, custom markup, and two child collections (element properties and localized texts). Each
 * navigation property setter calls a fixup method, and each collection change raises a handler, so
 * both ends of a relationship stay consistent. The ThemeCategory reference and the ThemeCategoryId
 * foreign key are kept in step through a shared reentrancy flag. The copy methods build a map from
 * original to copied entities, then rewire the copy's references through that map. The remaining
 * helpers do lookups and upserts on the child collections, or transfer settings to and from other
 * themes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System.Runtime.Serialization;
using Evsano.Model;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// There are no comments for Theme in the schema.
    /// </summary>
    [DataContract]
    public class Theme : ITheme, IEntity, IVersionable
    {
        /// <summary>
        /// True only while the ThemeCategoryId setter runs. FixupThemeCategory reads it to tell a
        /// category cleared by that setter (the new key must survive) from a category cleared by a
        /// caller (the key must be nulled too).
        /// </summary>
        private bool _settingFK = false;

        [DataMember]
        public virtual int Id { get; set; }

        /// <summary>
        /// The version is serialized through this field rather than through the Version property,
        /// which carries no DataMember attribute.
        /// </summary>
        [DataMember]
        private int _version;
        public virtual int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// There are no comments for ThemeCategoryId in the schema.
        /// </summary>
        [DataMember]
        private Nullable<int> _themeCategoryId;

        /// <summary>
        /// Changing the key drops a loaded category whose Id no longer matches, then stores the new
        /// key. For example, if ThemeCategory has Id 4 and the key is set to 7, the category is
        /// cleared, this theme leaves its Themes list, and the key ends at 7. Setting the key to
        /// the value it already holds does nothing.
        /// </summary>
        public virtual Nullable<int> ThemeCategoryId
        {
            get { return _themeCategoryId; }
            set
            {
                try
                {
                    // This must be raised before ThemeCategory is cleared. Clearing it runs
                    // FixupThemeCategory, which would otherwise null the key that is about to be
                    // assigned.
                    _settingFK = true;
                    if (_themeCategoryId != value)
                    {
                        // A category whose Id already equals the new value is kept, so setting the
                        // key to match a loaded category leaves the navigation intact.
                        if (ThemeCategory != null && ThemeCategory.Id != value)
                        {
                            ThemeCategory = null;
                        }
                        _themeCategoryId = value;
                    }
                }
                finally
                {
                    // Resetting the flag in finally keeps it from staying true if the category
                    // fixup throws, which would block later key resets.
                    _settingFK = false;
                }
            }
        }

        [DataMember]
        public virtual String Name { get; set; }

        /// <summary>
        /// A newly constructed Theme starts with this element visible. The other bool fields with
        /// initializers follow the same pattern, each with its own starting value.
        /// </summary>
        [DataMember]
        private bool _pageHeaderVisible = true;
        public virtual bool PageHeaderVisible
        {
            get { return _pageHeaderVisible; }
            set { _pageHeaderVisible = value; }
        }

        [DataMember]
        private bool _pageFooterVisible = true;
        public virtual bool PageFooterVisible
        {
            get { return _pageFooterVisible; }
            set { _pageFooterVisible = value; }
        }

        [DataMember]
        private bool _pageTitleVisible = true;
        public virtual bool PageTitleVisible
        {
            get { return _pageTitleVisible; }
            set { _pageTitleVisible = value; }
        }

        [DataMember]
        private bool _progressBarVisible = true;
        public virtual bool ProgressBarVisible
        {
            get { return _progressBarVisible; }
            set { _progressBarVisible = value; }
        }

        /// <summary>
        /// There are no comments for ProgressBarLocationType in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> ProgressBarLocationType { get; set; }

        /// <summary>
        /// There are no comments for ProgressBarShowPercentage in the schema.
        /// </summary>
        [DataMember]
        public virtual bool ProgressBarShowPercentage { get; set; }

        [DataMember]
        private bool _progressBarShowLabel = true;
        public virtual bool ProgressBarShowLabel
        {
            get { return _progressBarShowLabel; }
            set { _progressBarShowLabel = value; }
        }

        [DataMember]
        private bool _questionNameVisible = true;
        public virtual bool QuestionNameVisible
        {
            get { return _questionNameVisible; }
            set { _questionNameVisible = value; }
        }

        [DataMember]
        private bool _questionLabelVisible = true;
        public virtual bool QuestionLabelVisible
        {
            get { return _questionLabelVisible; }
            set { _questionLabelVisible = value; }
        }

        [DataMember]
        private bool _backButtonVisible = true;
        public virtual bool BackButtonVisible
        {
            get { return _backButtonVisible; }
            set { _backButtonVisible = value; }
        }

        /// <summary>
        /// There are no comments for System.Byte in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> BackButtonDisplayPositionType { get; set; }

        /// <summary>
        /// There are no comments for System.Byte in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> BackButtonType { get; set; }

        [DataMember]
        private bool _nextButtonVisible = true;

        public virtual bool NextButtonVisible
        {
            get { return _nextButtonVisible; }
            set { _nextButtonVisible = value; }
        }

        /// <summary>
        /// There are no comments for System.Byte in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> NextButtonDisplayPositionType { get; set; }

        /// <summary>
        /// There are no comments for System.Byte in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> NextButtonType { get; set; }

        [DataMember]
        private bool _quitButtonVisible = true;
        public virtual bool QuitButtonVisible
        {
            get { return _quitButtonVisible; }
            set { _quitButtonVisible = value; }
        }

        /// <summary>
        /// There are no comments for System.Byte in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> QuitButtonDisplayPositionType { get; set; }

        /// <summary>
        /// There are no comments for System.Byte in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> QuitButtonType { get; set; }

        /// <summary>
        /// There are no comments for System.Byte in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> RadioButtonType { get; set; }

        /// <summary>
        /// There are no comments for System.Byte in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> CheckBoxButtonType { get; set; }
               
        [DataMember]
        private bool _surveyShortcutVisible = true;

        public virtual bool SurveyShortcutVisible
        {
            get { return _surveyShortcutVisible; }
            set { _surveyShortcutVisible = value; }
        }

        /// <summary>
        /// There are no comments for SurveyShortcutLocationType in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> SurveyShortcutLocationType { get; set; }

        [DataMember]
        private bool _questionBgSameAsBlock = true;
        public virtual bool QuestionBgSameAsBlock
        {
            get { return _questionBgSameAsBlock; }
            set { _questionBgSameAsBlock = value; }
        }

        [DataMember]
        private bool _questionBlockBgSameAsPage = true;
        public virtual bool QuestionBlockBgSameAsPage
        {
            get { return _questionBlockBgSameAsPage; }
            set { _questionBlockBgSameAsPage = value; }
        }

        /// <summary>
        /// There are no comments for HEAD in the schema.
        /// </summary>
        [DataMember]
        public virtual String HEAD { get; set; }

        /// <summary>
        /// There are no comments for CustomCSS in the schema.
        /// </summary>
        [DataMember]
        public virtual String CustomCSS { get; set; }

        /// <summary>
        /// There are no comments for CustomJavascript in the schema.
        /// </summary>
        [DataMember]
        public virtual String CustomJavascript { get; set; }

        /// <summary>
        /// There are no comments for LastModifiedBy in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<int> LastModifiedBy { get; set; }

        /// <summary>
        /// There are no comments for LastModificationDate in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<DateTime> LastModificationDate { get; set; }

        /// <summary>
        /// There are no comments for CreatedBy in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<int> CreatedBy { get; set; }

        /// <summary>
        /// There are no comments for CreationDate in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<DateTime> CreationDate { get; set; }

        /// <summary>
        /// There are no comments for LanguageSelectorVisible in the schema.
        /// </summary>
        [DataMember]
        public virtual bool LanguageSelectorVisible { get; set; }

        /// <summary>
        /// There are no comments for LanguageSelectorLocationType in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> LanguageSelectorLocationType { get; set; }

        /// <summary>
        /// There are no comments for LanguageSelectorShowLabel in the schema.
        /// </summary>
        [DataMember]
        public virtual bool LanguageSelectorShowLabel { get; set; }

        /// <summary>
        /// There are no comments for LanguageSelectorType in the schema.
        /// </summary>
        [DataMember]
        public virtual Nullable<byte> LanguageSelectorType { get; set; }

        [DataMember]
        public virtual bool MobileUseStandardButtons { get; set; }

        [DataMember]
        public virtual bool CenterQuestions { get; set; }

        /// <summary>
        /// Unlike most visibility flags here, the clear button starts hidden on a new Theme.
        /// </summary>
        [DataMember]
        private bool _clearButtonVisible = false;

        public virtual bool ClearButtonVisible
        {
            get { return _clearButtonVisible; }
            set { _clearButtonVisible = value; }
        }

        [DataMember]
        public virtual Nullable<byte> ClearButtonDisplayPositionType { get; set; }

        [DataMember]
        public virtual Nullable<byte> ClearButtonType { get; set; }

        [DataMember]
        private bool _terminateButtonVisible = false;

        public virtual bool TerminateButtonVisible
        {
            get { return _terminateButtonVisible; }
            set { _terminateButtonVisible = value; }
        }

        [DataMember]
        public virtual Nullable<byte> TerminateButtonDisplayPositionType { get; set; }

        [DataMember]
        public virtual Nullable<byte> TerminateButtonType { get; set; }

        [DataMember]
        private bool _tooltipsVisible = true;

        public virtual bool TooltipsVisible
        {
            get { return _tooltipsVisible; }
            set { _tooltipsVisible = value; }
        }

        [DataMember]
        private bool _usePageHeaderMobile = false;

        public virtual bool UsePageHeaderMobile
        {
            get { return _usePageHeaderMobile; }
            set { _usePageHeaderMobile = value; }
        }

        [DataMember]
        private bool _usePageFooterMobile = false;

        public virtual bool UsePageFooterMobile
        {
            get { return _usePageFooterMobile; }
            set { _usePageFooterMobile = value; }
        }

        [DataMember]
        private bool _printResponsesButtonVisible = true;

        public virtual bool PrintResponsesButtonVisible
        {
            get { return _printResponsesButtonVisible; }
            set { _printResponsesButtonVisible = value; }
        }

        [DataMember]
        public virtual Nullable<byte> PrintResponsesButtonLocationType { get; set; }

        [DataMember]
        public virtual string SettingsJSON { get; set; }

        [DataMember]
        public virtual bool EnableBacklink { get; set; }


        /// <summary>
        /// The setter acts only when it receives a different object. It stores the new category
        /// first, so FixupThemeCategory sees the new value, and passes the old one in for
        /// detaching.
        /// </summary>
        public virtual ThemeCategory ThemeCategory
        {
            get { return _themeCategory; }
            set
            {
                if (!ReferenceEquals(_themeCategory, value))
                {
                    var previousValue = _themeCategory;
                    _themeCategory = value;
                    FixupThemeCategory(previousValue);
                }
            }
        }
        /// <summary>
        /// This backing field has no DataMember attribute, so the category object is not
        /// serialized; only ThemeCategoryId travels with the contract.
        /// </summary>
        private ThemeCategory _themeCategory;

        /// <summary>
        /// The explicit interface setter casts to the concrete ThemeCategory. Any other
        /// IThemeCategory implementation throws InvalidCastException.
        /// </summary>
        IThemeCategory ITheme.ThemeCategory
        {
            get { return ThemeCategory; }
            set { ThemeCategory = (ThemeCategory)value; }
        }

        /// <summary>
        /// The setter casts the incoming sequence to ICollection&lt;ThemeElementProperty&gt;, so it
        /// accepts only sequences that are such a collection.
        /// </summary>
        IEnumerable<IThemeElementProperty> ITheme.ThemeElementProperties
        {
            get { return ThemeElementProperties; }
            set { ThemeElementProperties = (ICollection<ThemeElementProperty>)value; }
        }


        /// <summary>
        /// The getter creates the collection on first read and wires FixupThemeElementProperties to
        /// it, so items added from then on are attached to this theme.
        /// </summary>
        [DataMember]
        public virtual ICollection<ThemeElementProperty> ThemeElementProperties
        {
            get
            {
                if (_themeElementProperties == null)
                {
                    var newCollection = new FixupCollection<ThemeElementProperty>();
                    newCollection.CollectionChanged += FixupThemeElementProperties;
                    _themeElementProperties = newCollection;
                }
                return _themeElementProperties;
            }
            set
            {
                // Replacing the collection detaches the handler from the old FixupCollection, so
                // changes to the old collection no longer touch items' Theme references.
                if (!ReferenceEquals(_themeElementProperties, value))
                {
                    var previousValue = _themeElementProperties as FixupCollection<ThemeElementProperty>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupThemeElementProperties;
                    }
                    _themeElementProperties = value;
                    // A collection of any other type is stored without a handler, so adding to or
                    // removing from it does not set or clear item.Theme.
                    var newValue = value as FixupCollection<ThemeElementProperty>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupThemeElementProperties;
                    }
                }
            }
        }
        [DataMember]
        private ICollection<ThemeElementProperty> _themeElementProperties;

        ILocalizableTextEnumerable<IThemeText> ITheme.ThemeTexts
        {
            get { return ThemeTexts; }
            set { ThemeTexts = (ILocalizableTextCollection<ThemeText>)value; }
        }


        /// <summary>
        /// Works like ThemeElementProperties: the collection is created lazily with FixupThemeTexts
        /// attached, and a replacement moves the handler only when both collections are
        /// LocalizableTextCollection instances.
        /// </summary>
        [DataMember]
        public virtual ILocalizableTextCollection<ThemeText> ThemeTexts
        {
            get
            {
                if (_themeTexts == null)
                {
                    var newCollection = new LocalizableTextCollection<ThemeText>();
                    newCollection.CollectionChanged += FixupThemeTexts;
                    _themeTexts = newCollection;
                }
                return _themeTexts;
            }
            set
            {
                if (!ReferenceEquals(_themeTexts, value))
                {
                    var previousValue = _themeTexts as LocalizableTextCollection<ThemeText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupThemeTexts;
                    }
                    _themeTexts = value;
                    var newValue = value as LocalizableTextCollection<ThemeText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupThemeTexts;
                    }
                }
            }
        }
        [DataMember]
        private ILocalizableTextCollection<ThemeText> _themeTexts;

        /// <summary>
        /// This is a one-to-one link. FixupQuestionnaire releases the previous questionnaire and
        /// points the new one's Theme back at this instance.
        /// </summary>
        public virtual QuestionnaireVersion Questionnaire
        {
            get { return _questionnaire; }
            set
            {
                if (!ReferenceEquals(_questionnaire, value))
                {
                    var previousValue = _questionnaire;
                    _questionnaire = value;
                    FixupQuestionnaire(previousValue);
                }
            }
        }
        /// <summary>
        /// Unlike the category, the questionnaire object itself is part of the data contract.
        /// </summary>
        [DataMember]
        private QuestionnaireVersion _questionnaire;

        IQuestionnaireVersion ITheme.Questionnaire
        {
            get { return Questionnaire; }
            set { Questionnaire = (QuestionnaireVersion)value; }
        }

        /// <summary>
        /// Keeps both sides of the category link consistent. This theme is removed from the old
        /// category's Themes and added once to the new one, and the foreign key is copied from the
        /// new category. The Contains checks prevent duplicate entries when the category's own
        /// fixup has already added this theme.
        /// </summary>
        private void FixupThemeCategory(ThemeCategory previousValue)
        {
            if (previousValue != null && previousValue.Themes.Contains(this))
            {
                previousValue.Themes.Remove(this);
            }

            if (ThemeCategory != null)
            {
                if (!ThemeCategory.Themes.Contains(this))
                {
                    ThemeCategory.Themes.Add(this);
                }
                // Assigning the key here goes through the ThemeCategoryId setter. Because the ids
                // now match, that setter keeps the category it finds there.
                if (ThemeCategoryId != ThemeCategory.Id)
                {
                    ThemeCategoryId = ThemeCategory.Id;
                }
            }
            else if (!_settingFK)
            {
                // A caller cleared the category, so the key is nulled to match. When the clear
                // came from the key setter itself, _settingFK skips this step.
                ThemeCategoryId = null;
            }
        }

        /// <summary>
        /// The old questionnaire is released only if it still points at this theme. If it was
        /// already moved to another theme, that link is left alone.
        /// </summary>
        private void FixupQuestionnaire(QuestionnaireVersion previousValue)
        {
            if (previousValue != null && previousValue.Theme == this)
            {
                previousValue.Theme = null;
            }

            if (Questionnaire != null)
            {
                Questionnaire.Theme = this;
            }
        }

        /// <summary>
        /// Runs on every change to ThemeElementProperties. Added items are claimed by this theme,
        /// and removed items are released.
        /// </summary>
        private void FixupThemeElementProperties(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ThemeElementProperty item in e.NewItems)
                {
                    item.Theme = this;
                }
            }

            // A removed item is released only while it still points here, so an item that was
            // moved into another theme's collection first keeps its new owner.
            if (e.OldItems != null)
            {
                foreach (ThemeElementProperty item in e.OldItems)
                {
                    if (item.Theme == this)
                    {
                        item.Theme = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same ownership rules as FixupThemeElementProperties, applied to the localized texts.
        /// </summary>
        private void FixupThemeTexts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ThemeText item in e.NewItems)
                {
                    item.Theme = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ThemeText item in e.OldItems)
                {
                    if (item.Theme == this)
                    {
                        item.Theme = null;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a standalone copy that is not attached to any unit of work.
        /// </summary>
        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies scalar settings only. Id, the ThemeCategory and Questionnaire objects, and both
        /// child collections are not copied. CustomInput, IsModule and the navigation bar
        /// properties are not copied either.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // With a unit of work, the copy is created through it; without one, a plain Theme is
            // constructed.
            var target = unitOfWork == null ? new Theme() : unitOfWork.CreateObject<Theme>();
            target.Version = Version;
            // Only the key is copied here. The category object is attached later by
            // ReplaceReferences during a deep copy.
            target.ThemeCategoryId = ThemeCategoryId;
            target.Name = Name;
            target.PageHeaderVisible = PageHeaderVisible;
            target.PageFooterVisible = PageFooterVisible;
            target.PageTitleVisible = PageTitleVisible;
            target.ProgressBarVisible = ProgressBarVisible;
            target.ProgressBarLocationType = ProgressBarLocationType;
            target.ProgressBarShowPercentage = ProgressBarShowPercentage;
            target.ProgressBarShowLabel = ProgressBarShowLabel;
            target.QuestionNameVisible = QuestionNameVisible;
            target.QuestionLabelVisible = QuestionLabelVisible;
            target.BackButtonVisible = BackButtonVisible;
            target.BackButtonDisplayPositionType = BackButtonDisplayPositionType;
            target.BackButtonType = BackButtonType;
            target.NextButtonVisible = NextButtonVisible;
            target.NextButtonDisplayPositionType = NextButtonDisplayPositionType;
            target.NextButtonType = NextButtonType;
            target.QuitButtonVisible = QuitButtonVisible;
            target.QuitButtonDisplayPositionType = QuitButtonDisplayPositionType;
            target.QuitButtonType = QuitButtonType;
            target.RadioButtonType = RadioButtonType;
            target.CheckBoxButtonType = CheckBoxButtonType;
            target.SurveyShortcutVisible = SurveyShortcutVisible;
            target.SurveyShortcutLocationType = SurveyShortcutLocationType;
            target.QuestionBgSameAsBlock = QuestionBgSameAsBlock;
            target.QuestionBlockBgSameAsPage = QuestionBlockBgSameAsPage;
            target.HEAD = HEAD;
            target.CustomCSS = CustomCSS;
            target.CustomJavascript = CustomJavascript;
            target.LastModifiedBy = LastModifiedBy;
            target.LastModificationDate = LastModificationDate;
            target.CreatedBy = CreatedBy;
            target.CreationDate = CreationDate;
            target.LanguageSelectorVisible = LanguageSelectorVisible;
            target.LanguageSelectorLocationType = LanguageSelectorLocationType;
            target.LanguageSelectorShowLabel = LanguageSelectorShowLabel;
            target.LanguageSelectorType = LanguageSelectorType;
            target.MobileUseStandardButtons = MobileUseStandardButtons;
            target.CenterQuestions = CenterQuestions;
            target.ClearButtonVisible = ClearButtonVisible;
            target.ClearButtonDisplayPositionType = ClearButtonDisplayPositionType;
            target.ClearButtonType = ClearButtonType;
            target.TerminateButtonVisible = TerminateButtonVisible;
            target.TerminateButtonDisplayPositionType = TerminateButtonDisplayPositionType;
            target.TerminateButtonType = TerminateButtonType;
            target.TooltipsVisible = TooltipsVisible;
            target.UsePageHeaderMobile = UsePageHeaderMobile;
            target.UsePageFooterMobile = UsePageFooterMobile;
            target.PrintResponsesButtonVisible = PrintResponsesButtonVisible;
            target.PrintResponsesButtonLocationType = PrintResponsesButtonLocationType;
            target.SettingsJSON = SettingsJSON;
            target.EnableBacklink = EnableBacklink;
            return target;
        }

        /// <summary>
        /// The discard drops the original-to-copy mapping when the caller does not need it.
        /// </summary>
        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null, out _);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            return CreateDeepCopy(unitOfWork, out _);
        }

        /// <summary>
        /// Deep copy in three steps: copy this theme's scalars, map every reachable child to a
        /// fresh copy, then point the copy's references at those copies. For a theme with two
        /// element properties, one text and a questionnaire, the mapping ends with at least five
        /// entries (this theme, two properties, the text and the questionnaire), plus whatever the
        /// questionnaire adds for its own children.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            var mapping = new Dictionary<IEntity, IEntity>();
            var target = (Theme)CreateCopy(unitOfWork);
            // The root is mapped before children are explored, so any child that refers back to
            // this theme resolves to the copy instead of being copied again.
            mapping.Add(this, target);
            GenerateChildMapping(unitOfWork, mapping);
            // Rewiring runs only after the mapping is complete, so every mapped child is found by
            // the time references are replaced.
            target.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return target;
        }

        /// <summary>
        /// Adds a copy of each element property, each text and the questionnaire to the mapping,
        /// then recurses into each one's own children. The shared mapping carries results across
        /// every entity in the graph.
        /// </summary>
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // ToArray takes a snapshot, so the loop is not affected if recursion changes the
            // collection.
            foreach (var current in ThemeElementProperties.ToArray())
            {
                // An entity already in the mapping as a key has been copied. One found among the
                // values is itself a copy. Skipping both cases prevents duplicate copies and
                // endless recursion on cyclic graphs.
                if (!mapping.ContainsKey(current) && !mapping.Values.Contains(current))
                {
                    mapping.Add(current, current.CreateCopy(unitOfWork));
                    current.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            foreach (var current in ThemeTexts.ToArray())
            {
                if (!mapping.ContainsKey(current) && !mapping.Values.Contains(current))
                {
                    mapping.Add(current, current.CreateCopy(unitOfWork));
                    current.GenerateChildMapping(unitOfWork, mapping);
                }
            }
            // The questionnaire is copied along with the theme. The category is not mapped here,
            // so ResetUnmappedReferences later points the copy at the original category.
            if (Questionnaire != null && !mapping.ContainsKey(Questionnaire) && !mapping.Values.Contains(Questionnaire))
            {
                mapping.Add(Questionnaire, Questionnaire.CreateCopy(unitOfWork));
                Questionnaire.GenerateChildMapping(unitOfWork, mapping);
            }
            // The extension hook runs last, so an override sees every child mapping built above.
            CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// Starts a rewiring pass with an empty visited set.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Called on the copy, with source being the original. The visited set is shared across the
        /// whole graph, so each copy is rewired only once.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // This theme is marked as visited before recursing, so a child that points back here
            // does not rewire it again.
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// For each reference in the source that has a mapped copy, the copy's reference is pointed
        /// at that copy, and the copy is rewired in turn if it has not been visited.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            // The cast assumes source is a Theme; any other IEntity throws InvalidCastException.
            if (((Theme)source).ThemeCategory != null && mapping.TryGetValue(((Theme)source).ThemeCategory, out var replacementThemeCategory))
            {
                ThemeCategory = (ThemeCategory)replacementThemeCategory;
                if (!replacedEntities.Contains(replacementThemeCategory))
                {
                    ((ThemeCategory)replacementThemeCategory).ReplaceReferences(((Theme)source).ThemeCategory, mapping, replacedEntities);
                }
            }
            if (((Theme)source).Questionnaire != null && mapping.TryGetValue(((Theme)source).Questionnaire, out var replacementQuestionnaire))
            {
                Questionnaire = (QuestionnaireVersion)replacementQuestionnaire;
                if (!replacedEntities.Contains(replacementQuestionnaire))
                {
                    ((QuestionnaireVersion)replacementQuestionnaire).ReplaceReferences(((Theme)source).Questionnaire, mapping, replacedEntities);
                }
            }
            // Each mapped child copy is added to this copy's collection. The Add fires the fixup
            // handler, which sets the child's Theme to this copy. Children without a mapping are
            // skipped, not shared.
            foreach (var current in ((Theme)source).ThemeElementProperties.ToArray())
            {
                if (current != null && mapping.TryGetValue(current, out var replacementItem))
                {
                    // Nothing prevents a second add of the same copy if this method runs twice for
                    // one theme; the visited set is what keeps it to one run.
                    ThemeElementProperties.Add((ThemeElementProperty)replacementItem);
                    if (!replacedEntities.Contains(replacementItem))
                    {
                        ((ThemeElementProperty)replacementItem).ReplaceReferences(current, mapping, replacedEntities);
                    }
                }
            }
            foreach (var current in ((Theme)source).ThemeTexts.ToArray())
            {
                if (current != null && mapping.TryGetValue(current, out var replacementItem))
                {
                    ThemeTexts.Add((ThemeText)replacementItem);
                    if (!replacedEntities.Contains(replacementItem))
                    {
                        ((ThemeText)replacementItem).ReplaceReferences(current, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// Any reference that is null in the source, or has no copy in the mapping, is shared: the
        /// copy points at the same original object.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // Sharing the category runs FixupThemeCategory, which adds this copy to the original
            // category's Themes and sets the matching key.
            if (((Theme)source).ThemeCategory == null || !mapping.ContainsKey(((Theme)source).ThemeCategory))
            {
                ThemeCategory = ((Theme)source).ThemeCategory;
            }
            // Assigning an unmapped original questionnaire runs FixupQuestionnaire, which points
            // that questionnaire's Theme at this copy.
            if (((Theme)source).Questionnaire == null || !mapping.ContainsKey(((Theme)source).Questionnaire))
            {
                Questionnaire = ((Theme)source).Questionnaire;
            }
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash follows Id, so every unsaved theme with the same Id shares a hash. An Id
            // change while the theme sits in a hash-based collection makes it unfindable there.
            // Equals is not overridden, so equality stays by reference.
            return Id;
        }

        /// <summary>
        /// Upserts one element property. It updates the value of an existing property with the same
        /// element type and name, or creates a new one and adds it, and returns the property either
        /// way.
        /// </summary>
        public IThemeElementProperty SetElementProperty(ThemeElementType _elementType, string _name, string _value)
        {
            // Names match case-insensitively, so "Color" and "color" update the same property. The
            // first match wins if there are several.
            var elementProperty = ThemeElementProperties.Where(_x => _x.ThemeElementType == (int)_elementType && string.Equals(_x.Name, _name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if (elementProperty != null)
            {
                elementProperty.Value = _value;
            }
            else
            {
                // The new property gets this theme's current Id as ThemeId.
                elementProperty = new ThemeElementProperty()
                {
                    ThemeId = Id,
                    ThemeElementType = (byte)_elementType,
                    Name = _name,
                    Value = _value
                };
                // Adding to the collection runs FixupThemeElementProperties, which also sets the
                // new property's Theme reference.
                ThemeElementProperties.Add(elementProperty);
            }
            return elementProperty;
        }

        /// <summary>
        /// Matches by default text id and exact, case-sensitive language string. Returns null when
        /// there is no match.
        /// </summary>
        public ILocalizableText GetThemeText(int themeDefaultTextId, String language)
        {
            return ThemeTexts.FirstOrDefault(x => x.ThemeDefaultTextId == themeDefaultTextId && x.Language == language);
        }

        /// <summary>
        /// Only texts whose ThemeDefaultText object is loaded can match. Texts created by id alone,
        /// without that object, are not found here. useS2 must also equal the default text's UseS2
        /// flag.
        /// </summary>
        public ILocalizableText GetThemeTextByItem(int themeTextItem, String language, bool useS2 = false)
        {
            return ThemeTexts.FirstOrDefault(x => x.ThemeDefaultText != null && x.ThemeDefaultText.Item == themeTextItem && x.ThemeDefaultText.UseS2 == useS2 && x.Language == language);
        }

        /// <summary>
        /// Same rules as GetThemeTextByItem, but matched by the default text's name instead of its
        /// item number.
        /// </summary>
        public ILocalizableText GetThemeTextByName(String name, String language, bool useS2 = false)
        {
            return ThemeTexts.FirstOrDefault(x => x.ThemeDefaultText != null && x.ThemeDefaultText.Name == name && x.ThemeDefaultText.UseS2 == useS2 && x.Language == language);
        }

        /// <summary>
        /// Upserts the text for one default text and language, and sets both the id and the
        /// ThemeDefaultText reference on a new entry. SingleOrDefault throws
        /// InvalidOperationException if the collection already holds two entries for the same id
        /// and language.
        /// </summary>
        public ILocalizableText SetThemeText(IThemeDefaultText defaultText, string language, string text)
        {
            // The defaultText parameter is dereferenced here, so a null argument throws
            // NullReferenceException.
            var themeText = ThemeTexts.SingleOrDefault(x => x.ThemeDefaultTextId == defaultText.Id && x.Language == language);
            if (themeText == null)
            {
                themeText = new ThemeText()
                {
                    ThemeId = Id,
                    ThemeDefaultTextId = defaultText.Id,
                    ThemeDefaultText = (ThemeDefaultText)defaultText,
                    Language = language
                };
                ThemeTexts.Add((ThemeText)themeText);
            }
            themeText.Text = text;
            return themeText;
        }

        /// <summary>
        /// Upserts by id alone. A newly created entry has no ThemeDefaultText reference, so
        /// GetThemeTextByItem and GetThemeTextByName skip it until that reference is filled in.
        /// </summary>
        public ILocalizableText SetThemeText(int themeDefaultTextId, string language, string text)
        {
            var themeText = ThemeTexts.SingleOrDefault(x => x.ThemeDefaultTextId == themeDefaultTextId && x.Language == language);
            if (themeText != null)
            {
                themeText.Text = text;
            }
            else
            {
                // The text is set in the initializer here, while the other overload assigns it
                // after the lookup; both end with the text stored.
                themeText = new ThemeText()
                {
                    ThemeId = Id,
                    ThemeDefaultTextId = themeDefaultTextId,
                    Language = language,
                    Text = text
                };
                ThemeTexts.Add((ThemeText)themeText);
            }
            return themeText;
        }

        /// <summary>
        /// Removing from the collection runs the fixup handler, which clears the property's Theme
        /// reference. An argument that is not a ThemeElementProperty throws InvalidCastException.
        /// </summary>
        public void DeleteElementProperty(IThemeElementProperty _property)
        {
            ThemeElementProperties.Remove((ThemeElementProperty)_property);
        }

        /// <summary>
        /// These wrappers expose the raw nullable byte codes as enums. A null code reads as the
        /// enum value 0, and the setter stores the enum's byte value.
        /// </summary>
        public ThemeElementDisplayPosition ProgressBarLocation
        {
            get
            {
                return (ThemeElementDisplayPosition)(ProgressBarLocationType ?? 0); //None
            }
            set
            {
                // The setter always stores a value, so once an enum is assigned the code is never
                // null again.
                ProgressBarLocationType = (byte)value;
            }
        }

        public ThemeElementDisplayPosition LanguageSelectorLocation
        {
            get
            {
                return (ThemeElementDisplayPosition)(LanguageSelectorLocationType ?? 0); //None
            }
            set
            {
                LanguageSelectorLocationType = (byte)value;
            }
        }

        public ThemeLanguageSelectorType LanguageSelector
        {
            get
            {
                return (ThemeLanguageSelectorType)(LanguageSelectorType ?? 0);
            }
            set
            {
                LanguageSelectorType = (byte)value;
            }
        }

        public ThemeElementDisplayPosition BackButtonDisplayPosition
        {
            get
            {
                return (ThemeElementDisplayPosition)(BackButtonDisplayPositionType ?? 0); //None
            }
            set
            {
                BackButtonDisplayPositionType = (byte)value;
            }
        }

        public ThemeButtonType BackButton
        {
            get
            {
                return (ThemeButtonType)(BackButtonType ?? 0); //Standard
            }
            set
            {
                BackButtonType = (byte)value;
            }
        }

        public ThemeElementDisplayPosition NextButtonDisplayPosition
        {
            get
            {
                return (ThemeElementDisplayPosition)(NextButtonDisplayPositionType ?? 0); //None
            }
            set
            {
                NextButtonDisplayPositionType = (byte)value;
            }
        }

        public ThemeButtonType NextButton
        {
            get
            {
                return (ThemeButtonType)(NextButtonType ?? 0); //Standard
            }
            set
            {
                NextButtonType = (byte)value;
            }
        }

        public ThemeElementDisplayPosition QuitButtonDisplayPosition
        {
            get
            {
                return (ThemeElementDisplayPosition)(QuitButtonDisplayPositionType ?? 0); //None
            }
            set
            {
                QuitButtonDisplayPositionType = (byte)value;
            }
        }

        public ThemeButtonType QuitButton
        {
            get
            {
                return (ThemeButtonType)(QuitButtonType ?? 0); //Standard
            }
            set
            {
                QuitButtonType = (byte)value;
            }
        }

        public ThemeElementDisplayPosition ClearButtonDisplayPosition
        {
            get
            {
                return (ThemeElementDisplayPosition)(ClearButtonDisplayPositionType ?? 0); //None
            }
            set
            {
                ClearButtonDisplayPositionType = (byte)value;
            }
        }
        public ThemeButtonType ClearButton
        {
            get
            {
                return (ThemeButtonType)(ClearButtonType ?? 0); //Standard
            }
            set
            {
                ClearButtonType = (byte)value;
            }
        }
        public ThemeElementDisplayPosition TerminateButtonDisplayPosition
        {
            get
            {
                return (ThemeElementDisplayPosition)(TerminateButtonDisplayPositionType ?? 0); //None
            }
            set
            {
                TerminateButtonDisplayPositionType = (byte)value;
            }
        }

        public ThemeButtonType TerminateButton
        {
            get
            {
                return (ThemeButtonType)(TerminateButtonType ?? 0); //Standard
            }
            set
            {
                TerminateButtonType = (byte)value;
            }
        }

        /// <summary>
        /// Radio and checkbox styles read a null code as enum value 1 rather than 0.
        /// </summary>
        public ThemeButtonType RadioButton
        {
            get
            {
                return (ThemeButtonType)(RadioButtonType ?? 1); //Themed CSS
            }
            set
            {
                RadioButtonType = (byte)value;
            }
        }

        public ThemeButtonType CheckBoxButton
        {
            get
            {
                return (ThemeButtonType)(CheckBoxButtonType ?? 1); //Themed CSS
            }
            set
            {
                CheckBoxButtonType = (byte)value;
            }
        }

        /// <summary>
        /// The two location wrappers use ThemeElementLocation, not ThemeElementDisplayPosition, and
        /// also map null to 0.
        /// </summary>
        public ThemeElementLocation SurveyShorcutsLocation
        {
            get
            {
                return (ThemeElementLocation)(SurveyShortcutLocationType ?? 0);
            }
            set
            {
                SurveyShortcutLocationType = (byte)value;
            }
        }

        public ThemeElementLocation PrintResponsesButtonLocation
        {
            get
            {
                return (ThemeElementLocation)(PrintResponsesButtonLocationType ?? 0);
            }
            set
            {
                PrintResponsesButtonLocationType = (byte)value;
            }
        }

        /// <summary>
        /// Builds a new LibraryTheme carrying this theme's settings, element properties and texts.
        /// Id, Version, EnableBacklink, CreatedBy, CreationDate, the category and the questionnaire
        /// are not transferred.
        /// </summary>
        public ILibraryTheme ToLibraryTheme()
        {
            var libraryTheme = new LibraryTheme();
            libraryTheme.Name = Name;
            libraryTheme.PageHeaderVisible = PageHeaderVisible;
            libraryTheme.PageFooterVisible = PageFooterVisible;
            libraryTheme.PageTitleVisible = PageTitleVisible;
            libraryTheme.ProgressBarVisible = ProgressBarVisible;
            libraryTheme.ProgressBarLocationType = ProgressBarLocationType;
            libraryTheme.ProgressBarShowPercentage = ProgressBarShowPercentage;
            libraryTheme.ProgressBarShowLabel = ProgressBarShowLabel;
            // Both the enum wrappers and the raw codes are assigned for the language selector; the
            // raw codes are written after the wrappers.
            libraryTheme.LanguageSelector = LanguageSelector;
            libraryTheme.LanguageSelectorLocation = LanguageSelectorLocation;
            libraryTheme.LanguageSelectorLocationType = LanguageSelectorLocationType;
            libraryTheme.LanguageSelectorShowLabel = LanguageSelectorShowLabel;
            libraryTheme.LanguageSelectorType = LanguageSelectorType;
            libraryTheme.LanguageSelectorVisible = LanguageSelectorVisible;
            libraryTheme.QuestionNameVisible = QuestionNameVisible;
            libraryTheme.QuestionLabelVisible = QuestionLabelVisible;
            libraryTheme.TooltipsVisible = TooltipsVisible;
            libraryTheme.BackButtonVisible = BackButtonVisible;
            libraryTheme.BackButtonDisplayPositionType = BackButtonDisplayPositionType;
            libraryTheme.BackButtonType = BackButtonType;
            libraryTheme.NextButtonVisible = NextButtonVisible;
            libraryTheme.NextButtonDisplayPositionType = NextButtonDisplayPositionType;
            libraryTheme.NextButtonType = NextButtonType;
            libraryTheme.QuitButtonVisible = QuitButtonVisible;
            libraryTheme.QuitButtonDisplayPositionType = QuitButtonDisplayPositionType;
            libraryTheme.QuitButtonType = QuitButtonType;
            libraryTheme.RadioButtonType = RadioButtonType;
            libraryTheme.CheckBoxButtonType = CheckBoxButtonType;
            libraryTheme.SurveyShortcutVisible = SurveyShortcutVisible;
            libraryTheme.SurveyShortcutLocationType = SurveyShortcutLocationType;
            libraryTheme.QuestionBgSameAsBlock = QuestionBgSameAsBlock;
            libraryTheme.QuestionBlockBgSameAsPage = QuestionBlockBgSameAsPage;
            libraryTheme.HEAD = HEAD;
            libraryTheme.CustomCSS = CustomCSS;
            libraryTheme.CustomJavascript = CustomJavascript;
            libraryTheme.LastModifiedBy = LastModifiedBy;
            libraryTheme.LastModificationDate = LastModificationDate;
            libraryTheme.MobileUseStandardButtons = MobileUseStandardButtons;
            libraryTheme.CenterQuestions = CenterQuestions;
            libraryTheme.ClearButtonVisible = ClearButtonVisible;
            libraryTheme.ClearButtonDisplayPositionType = ClearButtonDisplayPositionType;
            libraryTheme.ClearButtonType = ClearButtonType;
            libraryTheme.TerminateButtonVisible = TerminateButtonVisible;
            libraryTheme.TerminateButtonDisplayPositionType = TerminateButtonDisplayPositionType;
            libraryTheme.TerminateButtonType = TerminateButtonType;
            // CustomInput is transferred here even though CreateCopy does not copy it.
            libraryTheme.CustomInput = CustomInput;
            libraryTheme.UsePageHeaderMobile = UsePageHeaderMobile;
            libraryTheme.UsePageFooterMobile = UsePageFooterMobile;
            libraryTheme.PrintResponsesButtonVisible = PrintResponsesButtonVisible;
            libraryTheme.PrintResponsesButtonLocationType = PrintResponsesButtonLocationType;
            libraryTheme.SettingsJSON = SettingsJSON;

            // Properties are added through the library theme's own SetElementProperty, so entries
            // that differ only in name case merge into one.
            foreach (var themeElementProperty in ThemeElementProperties)
            {
                libraryTheme.SetElementProperty((ThemeElementType)themeElementProperty.ThemeElementType, themeElementProperty.Name, themeElementProperty.Value);
            }
            foreach (var themeText in ThemeTexts)
            {
                // New text objects are created, so the library theme does not share texts with
                // this theme. Only the default text id is carried over, not the ThemeDefaultText
                // object.
                libraryTheme.ThemeTexts.Add(new ThemeText()
                {
                    ThemeDefaultTextId = themeText.ThemeDefaultTextId,
                    ThemeId = libraryTheme.Id,
                    Text = themeText.Text,
                    Language = themeText.Language
                }
                );
            }

            return libraryTheme;
        }

        /// <summary>
        /// This is a possible temporary workaround for default Theme importing. We need to mark 'Default Text Elements'
        /// Theme Categories somehow to denote them from other categories. For this initial implementation of Clear Buttons
        /// we aren't adding another Themed Element through SQL because we'd need to backport these changes. So for now, we can
        /// use the first "Default Text Elements" theme to set the initial value for clear buttons states. Once we have a better 
        /// way to identify these Categories we can update this to make sure it is called on import.
        /// </summary>
        public ThemeButtonType QuestionClearButton
        {
            // The value is stored as an element property of type DefaultQuestionText rather than
            // as a column. For example, an enum whose byte value is 2 is saved as the string "2"
            // and parsed back here.
            get
            {
                // The name is compared with case-sensitive Equals, while SetElementProperty
                // matches names case-insensitively.
                var element = ThemeElementProperties.Where(e => e.ThemeElementType == (byte)ThemeElementType.DefaultQuestionText && e.Name.Equals("QuestionClearButtonType")).FirstOrDefault();
                if (element != null)
                {
                    // byte.Parse throws FormatException on text that is not a number, and
                    // OverflowException for values above 255.
                    return (ThemeButtonType)byte.Parse(element.Value);
                }
                // With no stored property, the getter reports Custom.
                return ThemeButtonType.Custom;
            }
            set
            {
                // The same case-sensitive lookup as the getter. If it misses, SetElementProperty
                // searches again case-insensitively and may update an entry whose name differs
                // only in case.
                var element = ThemeElementProperties.Where(e => e.ThemeElementType == (byte)ThemeElementType.DefaultQuestionText && e.Name.Equals("QuestionClearButtonType")).FirstOrDefault();
                if (element == null)
                {
                    // A new property is created only here, because the getter falls back to Custom
                    // without storing anything.
                    SetElementProperty(ThemeElementType.DefaultQuestionText, "QuestionClearButtonType", ((byte)value).ToString());
                }
                else
                {
                    element.Value = ((byte)value).ToString();
                }
            }
        }

        /// <summary>
        /// Overwrites this theme's settings with those of another theme and merges its element
        /// properties and texts in. Name, Id, Version, CreatedBy, CreationDate, the category and
        /// the questionnaire stay unchanged. Element properties and texts that exist only on this
        /// theme are kept, not removed.
        /// </summary>
        public void CopyFromTheme(ITheme theme, IEnumerable<IQuestionnaireLanguage> questionnaireLanguages, String defaultQuestionnaireLanguage)
        {
            PageHeaderVisible = theme.PageHeaderVisible;
            PageFooterVisible = theme.PageFooterVisible;
            PageTitleVisible = theme.PageTitleVisible;
            ProgressBarVisible = theme.ProgressBarVisible;
            ProgressBarLocationType = theme.ProgressBarLocationType;
            ProgressBarShowPercentage = theme.ProgressBarShowPercentage;
            ProgressBarShowLabel = theme.ProgressBarShowLabel;
            LanguageSelector = theme.LanguageSelector;
            LanguageSelectorLocation = theme.LanguageSelectorLocation;
            LanguageSelectorLocationType = theme.LanguageSelectorLocationType;
            LanguageSelectorShowLabel = theme.LanguageSelectorShowLabel;
            LanguageSelectorType = theme.LanguageSelectorType;
            LanguageSelectorVisible = theme.LanguageSelectorVisible;
            QuestionNameVisible = theme.QuestionNameVisible;
            QuestionLabelVisible = theme.QuestionLabelVisible;
            TooltipsVisible = theme.TooltipsVisible;
            BackButtonVisible = theme.BackButtonVisible;
            BackButtonDisplayPositionType = theme.BackButtonDisplayPositionType;
            BackButtonType = theme.BackButtonType;
            NextButtonVisible = theme.NextButtonVisible;
            NextButtonDisplayPositionType = theme.NextButtonDisplayPositionType;
            NextButtonType = theme.NextButtonType;
            QuitButtonVisible = theme.QuitButtonVisible;
            QuitButtonDisplayPositionType = theme.QuitButtonDisplayPositionType;
            QuitButtonType = theme.QuitButtonType;
            RadioButtonType = theme.RadioButtonType;
            CheckBoxButtonType = theme.CheckBoxButtonType;
            SurveyShortcutVisible = theme.SurveyShortcutVisible;
            SurveyShortcutLocationType = theme.SurveyShortcutLocationType;
            QuestionBgSameAsBlock = theme.QuestionBgSameAsBlock;
            QuestionBlockBgSameAsPage = theme.QuestionBlockBgSameAsPage;
            HEAD = theme.HEAD;
            CustomCSS = theme.CustomCSS;
            CustomJavascript = theme.CustomJavascript;
            // The source must also implement IVersionable; otherwise these casts throw
            // InvalidCastException.
            LastModifiedBy = ((IVersionable)theme).LastModifiedBy;
            LastModificationDate = ((IVersionable)theme).LastModificationDate;
            MobileUseStandardButtons = theme.MobileUseStandardButtons;
            CenterQuestions = theme.CenterQuestions;
            ClearButtonVisible = theme.ClearButtonVisible;
            ClearButtonDisplayPositionType = theme.ClearButtonDisplayPositionType;
            ClearButtonType = theme.ClearButtonType;
            EnableBacklink = theme.EnableBacklink;
            TerminateButtonVisible = theme.TerminateButtonVisible;
            TerminateButtonDisplayPositionType = theme.TerminateButtonDisplayPositionType;
            TerminateButtonType = theme.TerminateButtonType;
            CustomInput = theme.CustomInput;
            UsePageHeaderMobile = theme.UsePageHeaderMobile;
            UsePageFooterMobile = theme.UsePageFooterMobile;
            PrintResponsesButtonVisible = theme.PrintResponsesButtonVisible;
            PrintResponsesButtonLocationType = theme.PrintResponsesButtonLocationType;
            SettingsJSON = theme.SettingsJSON;

            // Matching properties are updated and missing ones are added; none are deleted.
            foreach (var themeElementProperty in theme.ThemeElementProperties)
            {
                SetElementProperty((ThemeElementType)themeElementProperty.ThemeElementType, themeElementProperty.Name, themeElementProperty.Value);
            }

            // Picks the language whose texts serve as the fallback. When the source has no texts,
            // or has some in the questionnaire's default language, the default language is used;
            // otherwise the language of the source's first text is used. For example, with source
            // texts only in "de" and a default of "en", the fallback is "de".
            var defaultThemeLanguage = theme.ThemeTexts.Count() == 0 || theme.ThemeTexts.Any(x => x.Language == defaultQuestionnaireLanguage) ? defaultQuestionnaireLanguage : theme.ThemeTexts.FirstOrDefault().Language;

            // A null language list means only "en" is processed. An empty list processes nothing,
            // so no texts are copied.
            foreach (var currentLanguage in questionnaireLanguages == null ? new List<String> { "en" } : questionnaireLanguages.Select(x => x.Language) )
            {
                // A language the source has texts for takes them directly; any other language gets
                // the fallback language's texts, stored under the current language. With fallback
                // "de" and languages "en" and "fr", both receive copies of the "de" texts.
                var themeText = theme.ThemeTexts.Any(x => x.Language == currentLanguage) ? theme.ThemeTexts.Where(x => x.Language == currentLanguage) : theme.ThemeTexts.Where(x => x.Language == defaultThemeLanguage);
                ApplyThemeTextToTheme(theme, themeText, currentLanguage);
            }
        }

        /// <summary>
        /// Upserts each given text under the target language, keyed by default text id. The theme
        /// parameter is not read.
        /// </summary>
        public void ApplyThemeTextToTheme(ITheme theme, IEnumerable<IThemeText> themeText, string language)
        {
            foreach (var currentThemeText in themeText)
            {
                // The lookup uses the target language, not the source text's language, so fallback
                // texts land under the language being filled.
                var existingThemeText = GetThemeText(currentThemeText.ThemeDefaultTextId, language);
                if (existingThemeText != null)
                {
                    existingThemeText.Text = currentThemeText.Text;
                }
                else
                {
                    ThemeTexts.Add(new ThemeText()
                    {
                        ThemeDefaultTextId = currentThemeText.ThemeDefaultTextId,
                        ThemeDefaultText = (ThemeDefaultText)currentThemeText.ThemeDefaultText,
                        ThemeId = Id,
                        Text = currentThemeText.Text,
                        Language = language
                    });
                }
            }
        }

        /// <summary>
        /// These auto-properties have no DataMember attribute, so data-contract serialization
        /// leaves them out.
        /// </summary>
        public bool IsModule { get; set; }

        public ThemeButtonType NavigationBarTopType { get; set; }
        public ThemeButtonType NavigationBarBottomType { get; set; }
        public bool NavigationBarTopVisible { get; set; }
        public bool NavigationBarBottomVisible { get; set; }
        /// <summary>
        /// CustomInput is transferred by CopyFromTheme and ToLibraryTheme, but not by CreateCopy.
        /// </summary>
        public bool CustomInput { get; set; }

        /// <summary>
        /// Empty extension point. A subclass can override it to add its own originals and copies to
        /// the deep-copy mapping after the standard children are mapped.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

        /// <summary>
        /// True only when the loaded category's name matches the literal "Default Themes", compared
        /// case-insensitively under the current culture. A theme with only a ThemeCategoryId and no
        /// loaded category reports false.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return ThemeCategory != null && ThemeCategory.Name.Equals("Default Themes", StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}
