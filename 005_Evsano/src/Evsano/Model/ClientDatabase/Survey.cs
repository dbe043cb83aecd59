/*
 * Holds one survey as a data-contract entity and keeps its links to related objects consistent
 * from both sides. Most values are plain properties, but the Id and SurveyFolderId keys are
 * guarded: changing a key drops a linked object whose Id no longer matches it. Assigning a single
 * linked object runs a fixup that detaches the old object's back-link, points the new object at
 * this survey and, for the seed and the folder, copies that object's Id into the key. Each
 * collection is created on first read as a FixupCollection whose CollectionChanged event runs a
 * handler that sets or clears the link on added and removed items. Two helpers treat the stored
 * creation and modification times as UTC and convert them to a given time zone.
 */
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class Survey
    {
        #region Primitive Properties
    
        /// <summary>
        /// The key is serialized through this field, so a data-contract deserializer writes _id
        /// directly and the Id setter's seed check does not run.
        /// </summary>
        [DataMember]
        private int _id;
        public virtual int Id
        {
            get { return _id; }
            // Assigning the current value does nothing. Otherwise any attached SurveySeed whose Id
            // differs is released before the new key is stored: a seed with Id 7 stays attached
            // when Id is set to 7 but is dropped when Id is set to 8.
            set
            {
                if (_id != value)
                {
                    if (SurveySeed != null && SurveySeed.Id != value)
                    {
                        // Setting the property rather than the field runs FixupSurveySeed, which
                        // clears the old seed's Survey only if it still points at this survey.
                        SurveySeed = null;
                    }
                    _id = value;
                }
            }
        }
        /// <summary>
        /// Serialized through the field, so deserialization bypasses the folder check in the setter
        /// below.
        /// </summary>
        [DataMember]
        private int _surveyFolderId;
        public virtual int SurveyFolderId
        {
            get { return _surveyFolderId; }
            // Changing the key to a value that differs from the attached folder's Id first sets
            // SurveyFolder to null, which removes this survey from that folder's Surveys. With
            // folder Id 4 and a new key of 9, the survey leaves folder 4, and SurveyFolder stays
            // null until a folder with Id 9 is assigned.
            set
            {
                if (_surveyFolderId != value)
                {
                    if (SurveyFolder != null && SurveyFolder.Id != value)
                    {
                        SurveyFolder = null;
                    }
                    _surveyFolderId = value;
                }
            }
        }
    
        [DataMember]
        public virtual string Name { get; set; }
    
        [DataMember]
        public virtual string Description { get; set; }
    
        [DataMember]
        public virtual int Status { get; set; }
    
        [DataMember]
        public virtual bool DeployNeeded { get; set; }
    
        [DataMember]
        public virtual bool InputRequired { get; set; }
    
        [DataMember]
        public virtual bool AllowBackwardJumps { get; set; }
    
        [DataMember]
        public virtual Nullable<int> TerminationAction { get; set; }
    
        [DataMember]
        public virtual string TerminationUrl { get; set; }
    
        [DataMember]
        public virtual Nullable<int> QuotaMetOrCloseAction { get; set; }
    
        [DataMember]
        public virtual string QuotaMetOrCloseUrl { get; set; }
    
        [DataMember]
        public virtual Nullable<int> SurveyAccessMode { get; set; }
    
        [DataMember]
        public virtual string SurveyPassword { get; set; }
    
        [DataMember]
        public virtual string SurveyLoginPageUrl { get; set; }
    
        [DataMember]
        public virtual bool PreventSurveyIndexing { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> StartDate { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> EndDate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> SessionTimeout { get; set; }
    
        [DataMember]
        public virtual Nullable<int> MaxActiveSessions { get; set; }
    
        [DataMember]
        public virtual Nullable<int> AllowSaveNContinue { get; set; }
    
        [DataMember]
        public virtual bool AutomaticDataCleaning { get; set; }
    
        [DataMember]
        public virtual bool AllowLowerCaseInOpenEnds { get; set; }
    
        [DataMember]
        public virtual int CreatedBy { get; set; }
    
        /// <summary>
        /// ConvertCreationDate reads this value as UTC.
        /// </summary>
        [DataMember]
        public virtual System.DateTime CreationDate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> LastModifiedBy { get; set; }
    
        /// <summary>
        /// ConvertLastModificationDate reads this as UTC when present.
        /// </summary>
        [DataMember]
        public virtual Nullable<System.DateTime> LastModificationDate { get; set; }
    
        [DataMember]
        public virtual string SchemaName { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> QuotaLastModificationDate { get; set; }
    
        [DataMember]
        public virtual string AutoGeneratePinMask { get; set; }
    
        [DataMember]
        public virtual bool IsCompleted { get; set; }

        [DataMember]
        public virtual Nullable<int> InactiveSurveyAction { get; set; }
    
        [DataMember]
        public virtual string InactiveSurveyUrl { get; set; }

        [DataMember]
        public virtual string CustomSurveyIdentifier { get; set; }

        [DataMember]
        public virtual string CustomDomain { get; set; }
    
        [DataMember]
        public virtual Nullable<int> SurveyReaccessAction { get; set; }
    
        [DataMember]
        public virtual string SurveyReaccessUrl { get; set; }

        [DataMember]
        public virtual Nullable<System.DateTime> LastStartedDate { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> LastStoppedDate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> LastStartedBy { get; set; }
    
        [DataMember]
        public virtual Nullable<int> LastStoppedBy { get; set; }

        [DataMember]
        public virtual bool IsCAPI { get; set; }
    
        [DataMember]
        public virtual bool PublishInMarketSight { get; set; }

        [DataMember]
        public virtual string MarketSightDatasetId { get; set; }
    
        [DataMember]
        public virtual bool UseS2 { get; set; }

        [DataMember]
        public virtual bool EnableLegacyBrowserWarning { get; set; }

        #endregion

        #region Navigation Properties
        /// <summary>
        /// The statistic object is serialized with the survey, unlike the seed and folder objects
        /// below, whose fields carry no DataMember.
        /// </summary>
        [DataMember]
        private ProjectStatistic _projectStatistic;
        public virtual ProjectStatistic ProjectStatistic
        {
            get { return _projectStatistic; }
            set
            {
                // Reassigning the same instance is a no-op, so the fixup runs only when the
                // reference actually changes.
                if (!ReferenceEquals(_projectStatistic, value))
                {
                    var previousValue = _projectStatistic;
                    _projectStatistic = value;
                    // The fixup runs after the field is written because it reads the new object
                    // through the property and needs the old one passed in so it can detach it.
                    FixupProjectStatistic(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Not a DataMember, so a serialized survey carries no seed object; only the Id value
        /// survives the round trip.
        /// </summary>
        private SurveySeed _surveySeed;
        public virtual SurveySeed SurveySeed
        {
            get { return _surveySeed; }
            set
            {
                if (!ReferenceEquals(_surveySeed, value))
                {
                    var previousValue = _surveySeed;
                    _surveySeed = value;
                    // The old seed is handed over so its Survey link can be cleared; the fixup
                    // then aligns Id with the new seed.
                    FixupSurveySeed(previousValue);
                }
            }
        }
        /// <summary>
        /// Not a DataMember; after serialization only SurveyFolderId identifies the folder.
        /// </summary>
        private SurveyFolder _surveyFolder;
        public virtual SurveyFolder SurveyFolder
        {
            get { return _surveyFolder; }
            set
            {
                if (!ReferenceEquals(_surveyFolder, value))
                {
                    var previousValue = _surveyFolder;
                    _surveyFolder = value;
                    // Runs after the field changes so the fixup can move this survey from the old
                    // folder's list to the new one.
                    FixupSurveyFolder(previousValue);
                }
            }
        }
    
        [DataMember]
        private ICollection<UserRecentSurvey> _userRecentSurveys;
        /// <summary>
        /// Never returns null: the first read builds an empty FixupCollection with
        /// FixupUserRecentSurveys attached, so items added through this property are linked back to
        /// the survey at once. The same applies after deserialization leaves the field null.
        /// </summary>
        public virtual ICollection<UserRecentSurvey> UserRecentSurveys
        {
            get
            {
                if (_userRecentSurveys == null)
                {
                    var newCollection = new FixupCollection<UserRecentSurvey>();
                    newCollection.CollectionChanged += FixupUserRecentSurveys;
                    _userRecentSurveys = newCollection;
                }
                return _userRecentSurveys;
            }
            // Moves the change handler from the old collection to the new one. Items already in
            // either collection are not touched: old items keep their Survey link, and new items
            // get none until they are added or removed later.
            set
            {
                if (!ReferenceEquals(_userRecentSurveys, value))
                {
                    var previousValue = _userRecentSurveys as FixupCollection<UserRecentSurvey>;
                    if (previousValue != null)
                    {
                        // Detaching first keeps later edits to the replaced collection from
                        // rewriting links to this survey.
                        previousValue.CollectionChanged -= FixupUserRecentSurveys;
                    }
                    _userRecentSurveys = value;
                    // A collection that is not a FixupCollection is stored without a handler, so
                    // changes made to it leave each item's Survey as it is.
                    var newValue = value as FixupCollection<UserRecentSurvey>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupUserRecentSurveys;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy creation and handler swap as UserRecentSurveys, wired to
        /// FixupFiltersDefinitions.
        /// </summary>
        [DataMember]
        private ICollection<FiltersDefinition> _filtersDefinitions;
        public virtual ICollection<FiltersDefinition> FiltersDefinitions
        {
            get
            {
                if (_filtersDefinitions == null)
                {
                    var newCollection = new FixupCollection<FiltersDefinition>();
                    newCollection.CollectionChanged += FixupFiltersDefinitions;
                    _filtersDefinitions = newCollection;
                }
                return _filtersDefinitions;
            }
            set
            {
                if (!ReferenceEquals(_filtersDefinitions, value))
                {
                    var previousValue = _filtersDefinitions as FixupCollection<FiltersDefinition>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupFiltersDefinitions;
                    }
                    _filtersDefinitions = value;
                    var newValue = value as FixupCollection<FiltersDefinition>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupFiltersDefinitions;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy creation and handler swap as UserRecentSurveys, wired to
        /// FixupSimulationConfigurations.
        /// </summary>
        [DataMember]
        private ICollection<SimulationConfiguration> _simulationConfigurations;
        public virtual ICollection<SimulationConfiguration> SimulationConfigurations
        {
            get
            {
                if (_simulationConfigurations == null)
                {
                    var newCollection = new FixupCollection<SimulationConfiguration>();
                    newCollection.CollectionChanged += FixupSimulationConfigurations;
                    _simulationConfigurations = newCollection;
                }
                return _simulationConfigurations;
            }
            set
            {
                if (!ReferenceEquals(_simulationConfigurations, value))
                {
                    var previousValue = _simulationConfigurations as FixupCollection<SimulationConfiguration>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSimulationConfigurations;
                    }
                    _simulationConfigurations = value;
                    var newValue = value as FixupCollection<SimulationConfiguration>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSimulationConfigurations;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy creation and handler swap as UserRecentSurveys, wired to FixupDistributions.
        /// </summary>
        [DataMember]
        private ICollection<Distribution> _distributions;
        public virtual ICollection<Distribution> Distributions
        {
            get
            {
                if (_distributions == null)
                {
                    var newCollection = new FixupCollection<Distribution>();
                    newCollection.CollectionChanged += FixupDistributions;
                    _distributions = newCollection;
                }
                return _distributions;
            }
            set
            {
                if (!ReferenceEquals(_distributions, value))
                {
                    var previousValue = _distributions as FixupCollection<Distribution>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupDistributions;
                    }
                    _distributions = value;
                    var newValue = value as FixupCollection<Distribution>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupDistributions;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy creation and handler swap as UserRecentSurveys, wired to
        /// FixupLookupTablesReferences.
        /// </summary>
        [DataMember]
        private ICollection<LookupTablesReference> _lookupTablesReferences;
        public virtual ICollection<LookupTablesReference> LookupTablesReferences
        {
            get
            {
                if (_lookupTablesReferences == null)
                {
                    var newCollection = new FixupCollection<LookupTablesReference>();
                    newCollection.CollectionChanged += FixupLookupTablesReferences;
                    _lookupTablesReferences = newCollection;
                }
                return _lookupTablesReferences;
            }
            set
            {
                if (!ReferenceEquals(_lookupTablesReferences, value))
                {
                    var previousValue = _lookupTablesReferences as FixupCollection<LookupTablesReference>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupLookupTablesReferences;
                    }
                    _lookupTablesReferences = value;
                    var newValue = value as FixupCollection<LookupTablesReference>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupLookupTablesReferences;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy creation and handler swap as UserRecentSurveys, wired to
        /// FixupSurveyCustomProperties.
        /// </summary>
        [DataMember]
        private ICollection<SurveyCustomProperty> _surveyCustomProperties;
        public virtual ICollection<SurveyCustomProperty> SurveyCustomProperties
        {
            get
            {
                if (_surveyCustomProperties == null)
                {
                    var newCollection = new FixupCollection<SurveyCustomProperty>();
                    newCollection.CollectionChanged += FixupSurveyCustomProperties;
                    _surveyCustomProperties = newCollection;
                }
                return _surveyCustomProperties;
            }
            set
            {
                if (!ReferenceEquals(_surveyCustomProperties, value))
                {
                    var previousValue = _surveyCustomProperties as FixupCollection<SurveyCustomProperty>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSurveyCustomProperties;
                    }
                    _surveyCustomProperties = value;
                    var newValue = value as FixupCollection<SurveyCustomProperty>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSurveyCustomProperties;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy creation and handler swap as UserRecentSurveys, wired to FixupSurveyContacts.
        /// </summary>
        [DataMember]
        private ICollection<Offline_Contact> _surveyContacts;
        public virtual ICollection<Offline_Contact> SurveyContacts
        {
            get
            {
                if (_surveyContacts == null)
                {
                    var newCollection = new FixupCollection<Offline_Contact>();
                    newCollection.CollectionChanged += FixupSurveyContacts;
                    _surveyContacts = newCollection;
                }
                return _surveyContacts;
            }
            set
            {
                if (!ReferenceEquals(_surveyContacts, value))
                {
                    var previousValue = _surveyContacts as FixupCollection<Offline_Contact>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSurveyContacts;
                    }
                    _surveyContacts = value;
                    var newValue = value as FixupCollection<Offline_Contact>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSurveyContacts;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the other collections, this field has no DataMember, so group membership is not
        /// serialized with the survey.
        /// </summary>
        private ICollection<UserGroup> _userGroup;
        /// <summary>
        /// Same lazy creation and handler swap as the other collections, but the handler
        /// FixupUserGroup maintains a many-to-many link rather than a single back-pointer.
        /// </summary>
        public virtual ICollection<UserGroup> UserGroup
        {
            get
            {
                if (_userGroup == null)
                {
                    var newCollection = new FixupCollection<UserGroup>();
                    newCollection.CollectionChanged += FixupUserGroup;
                    _userGroup = newCollection;
                }
                return _userGroup;
            }
            set
            {
                if (!ReferenceEquals(_userGroup, value))
                {
                    var previousValue = _userGroup as FixupCollection<UserGroup>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupUserGroup;
                    }
                    _userGroup = value;
                    var newValue = value as FixupCollection<UserGroup>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupUserGroup;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy creation and handler swap as UserRecentSurveys, wired to
        /// FixupOffline_LayoutRespondentColumn.
        /// </summary>
        [DataMember]
        private ICollection<Offline_LayoutRespondentColumn> _offline_LayoutRespondentColumn;
        public virtual ICollection<Offline_LayoutRespondentColumn> Offline_LayoutRespondentColumn
        {
            get
            {
                if (_offline_LayoutRespondentColumn == null)
                {
                    var newCollection = new FixupCollection<Offline_LayoutRespondentColumn>();
                    newCollection.CollectionChanged += FixupOffline_LayoutRespondentColumn;
                    _offline_LayoutRespondentColumn = newCollection;
                }
                return _offline_LayoutRespondentColumn;
            }
            set
            {
                if (!ReferenceEquals(_offline_LayoutRespondentColumn, value))
                {
                    var previousValue = _offline_LayoutRespondentColumn as FixupCollection<Offline_LayoutRespondentColumn>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupOffline_LayoutRespondentColumn;
                    }
                    _offline_LayoutRespondentColumn = value;
                    var newValue = value as FixupCollection<Offline_LayoutRespondentColumn>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupOffline_LayoutRespondentColumn;
                    }
                }
            }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Clears the previous statistic's link only if it still points here, so a statistic
        /// already moved to another survey keeps that link. It then points the new statistic at
        /// this survey. No key is copied, unlike the seed and folder fixups.
        /// </summary>
        private void FixupProjectStatistic(ProjectStatistic previousValue)
        {
            if (previousValue != null && ReferenceEquals(previousValue.Survey, this))
            {
                previousValue.Survey = null;
            }
            if (ProjectStatistic != null)
            {
                ProjectStatistic.Survey = this;
            }
        }
    
        /// <summary>
        /// The seed shares this survey's key. After the seed is linked back, Id is overwritten with
        /// the seed's Id; with no seed, Id is left unchanged.
        /// </summary>
        private void FixupSurveySeed(SurveySeed previousValue)
        {
            if (previousValue != null && ReferenceEquals(previousValue.Survey, this))
            {
                previousValue.Survey = null;
            }
            if (SurveySeed != null)
            {
                SurveySeed.Survey = this;
                if (Id != SurveySeed.Id)
                {
                    // Example: Id is 3 and a seed with Id 7 is assigned. The seed's Survey becomes
                    // this survey, then Id is set to 7; the Id setter sees that SurveySeed.Id
                    // equals 7 and keeps the seed.
                    Id = SurveySeed.Id;
                }
            }
        }
        /// <summary>
        /// Keeps the folder's Surveys list and the SurveyFolderId key in step with the folder
        /// reference.
        /// </summary>
        private void FixupSurveyFolder(SurveyFolder previousValue)
        {
            // Removal is conditional so that a survey the old folder no longer lists is left
            // alone.
            if (previousValue != null && previousValue.Surveys.Contains(this))
            {
                previousValue.Surveys.Remove(this);
            }
            if (SurveyFolder != null)
            {
                // The Contains check keeps this survey from appearing twice in the folder's list
                // when it is already there.
                if (!SurveyFolder.Surveys.Contains(this))
                {
                    SurveyFolder.Surveys.Add(this);
                }
                if (SurveyFolderId != SurveyFolder.Id)
                {
                    // This passes the Id setter's check, because the new key equals the attached
                    // folder's Id, so the folder stays attached.
                    SurveyFolderId = SurveyFolder.Id;
                }
            }
        }
    
        /// <summary>
        /// Added items are pointed at this survey, overwriting any earlier Survey value. Removed
        /// items are cleared only if they still point here, so an item that was moved to another
        /// survey in the meantime keeps that link.
        /// </summary>
        private void FixupUserRecentSurveys(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // NewItems and OldItems are null when the change has no added or removed items, so
            // each side is checked on its own.
            if (e.NewItems != null)
            {
                foreach (UserRecentSurvey item in e.NewItems)
                {
                    item.Survey = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (UserRecentSurvey item in e.OldItems)
                {
                    if (ReferenceEquals(item.Survey, this))
                    {
                        item.Survey = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same add and remove handling as FixupUserRecentSurveys, for filter definitions.
        /// </summary>
        private void FixupFiltersDefinitions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (FiltersDefinition item in e.NewItems)
                {
                    item.Survey = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (FiltersDefinition item in e.OldItems)
                {
                    if (ReferenceEquals(item.Survey, this))
                    {
                        item.Survey = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same add and remove handling as FixupUserRecentSurveys, for simulation configurations.
        /// </summary>
        private void FixupSimulationConfigurations(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SimulationConfiguration item in e.NewItems)
                {
                    item.Survey = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (SimulationConfiguration item in e.OldItems)
                {
                    if (ReferenceEquals(item.Survey, this))
                    {
                        item.Survey = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same add and remove handling as FixupUserRecentSurveys, for distributions.
        /// </summary>
        private void FixupDistributions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Distribution item in e.NewItems)
                {
                    item.Survey = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (Distribution item in e.OldItems)
                {
                    if (ReferenceEquals(item.Survey, this))
                    {
                        item.Survey = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same add and remove handling as FixupUserRecentSurveys, for lookup table references.
        /// </summary>
        private void FixupLookupTablesReferences(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (LookupTablesReference item in e.NewItems)
                {
                    item.Survey = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (LookupTablesReference item in e.OldItems)
                {
                    if (ReferenceEquals(item.Survey, this))
                    {
                        item.Survey = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same add and remove handling as FixupUserRecentSurveys, for custom properties.
        /// </summary>
        private void FixupSurveyCustomProperties(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SurveyCustomProperty item in e.NewItems)
                {
                    item.Survey = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (SurveyCustomProperty item in e.OldItems)
                {
                    if (ReferenceEquals(item.Survey, this))
                    {
                        item.Survey = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same add and remove handling as FixupUserRecentSurveys, for contacts.
        /// </summary>
        private void FixupSurveyContacts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Offline_Contact item in e.NewItems)
                {
                    item.Survey = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (Offline_Contact item in e.OldItems)
                {
                    if (ReferenceEquals(item.Survey, this))
                    {
                        item.Survey = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Each group holds its own collection of surveys, so this adds the survey to each added
        /// group's Survey collection and removes it from each removed group's collection.
        /// </summary>
        private void FixupUserGroup(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserGroup item in e.NewItems)
                {
                    // The Contains check stops the survey from being listed twice in a group that
                    // already holds it.
                    if (!item.Survey.Contains(this))
                    {
                        item.Survey.Add(this);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (UserGroup item in e.OldItems)
                {
                    // Groups that never listed this survey are skipped.
                    if (item.Survey.Contains(this))
                    {
                        item.Survey.Remove(this);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same add and remove handling as FixupUserRecentSurveys, for layout respondent columns.
        /// </summary>
        private void FixupOffline_LayoutRespondentColumn(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Offline_LayoutRespondentColumn item in e.NewItems)
                {
                    item.Survey = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (Offline_LayoutRespondentColumn item in e.OldItems)
                {
                    if (ReferenceEquals(item.Survey, this))
                    {
                        item.Survey = null;
                    }
                }
            }
        }
        #endregion


        #region Helpers

        /// <summary>
        /// Treats CreationDate as UTC and shifts it into the given zone, with daylight saving
        /// applied. For example, 10:00 becomes 12:00 in a zone at UTC+02:00 on that date.
        /// ConvertTimeFromUtc throws ArgumentNullException for a null zone and ArgumentException
        /// when the value's Kind is Local.
        /// </summary>
        public DateTime ConvertCreationDate(TimeZoneInfo timeZoneInfo)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(this.CreationDate, timeZoneInfo);
        }

        /// <summary>
        /// A missing modification date is returned as null without using the zone at all. A present
        /// date is converted the same way as in ConvertCreationDate.
        /// </summary>
        public DateTime? ConvertLastModificationDate(TimeZoneInfo timeZoneInfo)
        {
            var dt = this.LastModificationDate;
            if (dt.HasValue)
            {
                dt = this.LastModificationDate;
                return TimeZoneInfo.ConvertTimeFromUtc(dt.Value, timeZoneInfo);
            }
            return dt;
        }

        #endregion
    }
}
