/*
 * A view model for the admin license editor. It holds eleven on/off features, fourteen capped
 * counters, identity fields and four feature-toggle flags. Each constructor fills it from one of
 * two license record kinds or from a named package. Every initializer first resets all features
 * and counters through CreateDefaultCountersAndFeatures, then overwrites the ones whose type
 * matches a source entry. On the way back, ValidateLicense checks the required text fields, and
 * GetEnabledFeatures and GetCounters flatten the model into a list and a dictionary keyed by
 * counter type.
 */
using Evsano.API.Client.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Resources;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Areas.Admin.Models
{
    /// <summary>
    /// Features are LicenseFeatureDTO objects and counters are LicenseCounterDTO objects, each
    /// tagged with its own enum type. The initializers match source entries to properties by that
    /// type.
    /// </summary>
    public class LicenseEditorModel
    {
        /// <summary>
        /// Leaves every property at its default, so all feature and counter properties are null
        /// until model binding or an Init method sets them. GetCounters needs the first ten counter
        /// properties to be non-null.
        /// </summary>
        public LicenseEditorModel()
        {
        }

        /// <summary>
        /// Builds the editor for a record whose ClientLicense member holds the features and
        /// counters. With a null record it builds a new license from the named package instead.
        /// </summary>
        public LicenseEditorModel(Evsano.Model.EvsanoDatabase.License clientLicense, bool isCopy = false, string package = null)
        {
            // This overload always marks the model as a client license, and the ClientDatabase
            // overload always marks it false, whether or not the record is null.
            IsClientLicense = true;

            if (clientLicense != null)
            {
                Id = clientLicense.Id;
                CustomerName = clientLicense.CustomerName;
                // The editor's Token field is filled from the record's RequestToken.
                Token = clientLicense.RequestToken;
                // ToShortDateString formats with the current thread culture, so the text depends
                // on the request's culture and is not a fixed format.
                ExpirationDate = clientLicense.ExpirationDate.ToShortDateString();
                // Passes the nested ClientLicense, so this goes to the overload taking the API
                // license type, not the ClientDatabase one.
                InitLicenseFromClientLicense(clientLicense.ClientLicense);
            }
            else
            {
                // On this path CustomerName, Token and ExpirationDate stay null, and Id is set to
                // 0 by InitLicenseFromPackage. A null or empty package falls back to the standard
                // package.
                InitLicenseFromPackage(package);
            }

            IsCopy = isCopy;
            // An existing license opens read-only unless it is being copied. For example, Id 42
            // and isCopy false gives read-only; Id 42 and isCopy true gives editable; Id 0 is
            // always editable.
            IsReadOnly = Id > 0 && isCopy == false;
            // The deactivate choice always starts unchecked and is only set later, by the user or
            // by binding.
            DeactivateExisting = false;
            // With ClientId 0 all four toggles are false and no setting is read. Otherwise each
            // toggle reads the client setting keyed by the enum member's name, defaulting to false
            // when the setting is absent. The next three lines repeat this for the other toggles.
            EnableTorriraIntelligence = Evsano.Data.DataContext.Current.ClientId == 0 ? false : Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableTorriraIntelligence.ToString(), false);
            EnableAutoTranslate = Evsano.Data.DataContext.Current.ClientId == 0 ? false : Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableAutoTranslate.ToString(), false);
            EnableTextHighlighter = Evsano.Data.DataContext.Current.ClientId == 0 ? false : Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableTextHighlighter.ToString(), false);
            EnableHeatMap = Evsano.Data.DataContext.Current.ClientId == 0 ? false : Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableHeatMap.ToString(), false);

        }

        /// <summary>
        /// Builds a new license purely from a package and lets the caller choose IsClientLicense.
        /// IsCopy, IsReadOnly and DeactivateExisting stay false, and Id becomes 0.
        /// </summary>
        public LicenseEditorModel(string package, bool clientLicense)
        {
            this.IsClientLicense = clientLicense;
            InitLicenseFromPackage(package);
            // Same ClientId 0 short-circuit as the first license constructor: client 0 gets all
            // toggles false without reading settings.
            EnableTorriraIntelligence = Evsano.Data.DataContext.Current.ClientId == 0 ? false : Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableTorriraIntelligence.ToString(), false);
            EnableAutoTranslate = Evsano.Data.DataContext.Current.ClientId == 0 ? false : Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableAutoTranslate.ToString(), false);
            EnableTextHighlighter = Evsano.Data.DataContext.Current.ClientId == 0 ? false : Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableTextHighlighter.ToString(), false); ;
            EnableHeatMap = Evsano.Data.DataContext.Current.ClientId == 0 ? false : Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableHeatMap.ToString(), false);

        }

        /// <summary>
        /// Builds the editor from a ClientDatabase license record, or from the package when the
        /// record is null. This record type supplies no customer name or token, so those stay null.
        /// </summary>
        public LicenseEditorModel(Evsano.Model.ClientDatabase.License clientLicense, bool isCopy = false, string package = null)
        {
            IsClientLicense = false;

            if (clientLicense != null)
            {
                // Id and the date come from the record; features and counters come from the
                // ClientDatabase overload of InitLicenseFromClientLicense.
                Id = clientLicense.Id;
                ExpirationDate = clientLicense.ExpirationDate.ToShortDateString();
                InitLicenseFromClientLicense(clientLicense);
            }
            else
            {
                InitLicenseFromPackage(package);
            }

            IsCopy = isCopy;
            // Same read-only rule as the other record constructor: Id above zero and not a copy.
            IsReadOnly = Id > 0 && isCopy == false;
            DeactivateExisting = false;
            
            // This constructor reads the four toggles from client settings without the ClientId 0
            // check used by the other two constructors. The default is still false when a setting
            // is absent.
            EnableAutoTranslate = Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableAutoTranslate.ToString(), false);
            EnableTorriraIntelligence = Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableTorriraIntelligence.ToString(), false);
            EnableTextHighlighter = Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableTextHighlighter.ToString(), false);
            EnableHeatMap = Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableHeatMap.ToString(), false);
        }

        /// <summary>
        /// Only the two record-based constructors assign this; every other construction path leaves
        /// it false.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// Set by the record constructors from isCopy. When true, the record's values are shown but
        /// the model stays editable.
        /// </summary>
        public bool IsCopy { get; set; }

        /// <summary>
        /// Starts false in the record constructors.
        /// </summary>
        public bool DeactivateExisting { get; set; }
        /// <summary>
        /// The four Enable flags come from client feature-toggle settings, not from the license's
        /// own features or counters.
        /// </summary>
        public bool EnableAutoTranslate { get; set; }
        public bool EnableTorriraIntelligence { get; set; }
        public bool EnableTextHighlighter { get; set; }
        public bool EnableHeatMap { get; set; }

        /// <summary>
        /// Zero marks a license not yet saved; InitLicenseFromPackage always resets it to 0. A
        /// value above zero is an existing record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Only InitLicenseFromPackage assigns this, to the given name or to standard when the name
        /// is null or empty. Record-based construction leaves it null.
        /// </summary>
        public string Package { get; set; }

        public string CustomerName { get; set; }

        public string Token { get; set; }

        /// <summary>
        /// Kept as text for the editor, in the culture-dependent short date format.
        /// </summary>
        public string ExpirationDate { get; set; }

        /// <summary>
        /// True for the first license-record constructor, false for the ClientDatabase one, and
        /// caller-chosen for the package constructor.
        /// </summary>
        public bool IsClientLicense { get; set; }

        /// <summary>
        /// Each counter pairs a nullable MaxValue with an Unlimited flag. GetCounters turns a null
        /// MaxValue into 0.
        /// </summary>
        public LicenseCounterDTO MaxSurveys { get; set; }

        public LicenseCounterDTO MaxActiveSurveys { get; set; }

        public LicenseCounterDTO CompletedSurveys { get; set; }

        public LicenseCounterDTO Responses { get; set; }

        public LicenseCounterDTO ConcurrentRespondents { get; set; }

        public LicenseCounterDTO MaxActiveUsers { get; set; }

        public LicenseCounterDTO LibrarySpace { get; set; }

        public LicenseCounterDTO MonthlyEmails { get; set; }

        public LicenseCounterDTO Panels { get; set; }

        public LicenseCounterDTO MobileOfflineResponses { get; set; }

        /// <summary>
        /// Despite its name, this counter holds the AutoTranslation counter type in every
        /// initializer and in GetCounters.
        /// </summary>
        public LicenseCounterDTO MaxCharacters { get; set; }

        //Torrira-AI
        public LicenseCounterDTO SentimentAnalysisOnSurveyCompletes { get; set; }
        /// <summary>
        /// Mapped to the TextHighlight counter type, like the sentiment counter above it is mapped
        /// to SentimentAnalysis.
        /// </summary>
        public LicenseCounterDTO TextHighlightOnSurveyCompletes { get; set; }
        /// <summary>
        /// Mapped to the ImageHeatMap counter type.
        /// </summary>
        public LicenseCounterDTO ImageHeatMapAnalysis { get; set; }


        /// <summary>
        /// Each feature property holds a LicenseFeatureDTO whose Type matches the FeatureType that
        /// GetEnabledFeatures reports for it.
        /// </summary>
        public LicenseFeatureDTO WebAPI { get; set; }

        public LicenseFeatureDTO Panel { get; set; }

        public LicenseFeatureDTO AdvanceLogic { get; set; }

        public LicenseFeatureDTO Quotas { get; set; }

        public LicenseFeatureDTO DataProcessing { get; set; }

        public LicenseFeatureDTO Reporting { get; set; }

        public LicenseFeatureDTO UserPermissions { get; set; }

        public LicenseFeatureDTO LookupTable { get; set; }

        public LicenseFeatureDTO FileUpload { get; set; }

        public LicenseFeatureDTO Offline { get; set; }

        /// <summary>
        /// The last feature property. GetEnabledFeatures reports these eleven properties in
        /// declaration order.
        /// </summary>
        public LicenseFeatureDTO SMS { get; set; }

        /// <summary>
        /// Adds an error for an empty CustomerName and for an empty Token, keyed by property name
        /// so MVC shows each message beside its field. It returns nothing, so the caller must check
        /// ModelState afterwards. Counters and features are not checked here.
        /// </summary>
        public void ValidateLicense(ModelStateDictionary modelState)
        {
            if (string.IsNullOrEmpty(CustomerName))
            {
                // The message comes from a resource format string with the localized field label
                // filled in.
                modelState.AddModelError("CustomerName", string.Format(ErrorMessages.FieldIsRequired, Labels.CompanyName));
            }

            if (string.IsNullOrEmpty(Token))
            {
                modelState.AddModelError("Token", string.Format(ErrorMessages.FieldIsRequired, Labels.RequestToken));
            }
        }

        /// <summary>
        /// Rebuilds all features and counters from a licensing package's rows and marks the model
        /// as new.
        /// </summary>
        public void InitLicenseFromPackage(string package)
        {
            // Resetting Id makes the model count as unsaved, which also keeps IsReadOnly false in
            // the constructors that compute it afterwards.
            Id = 0;
            //when no package is given, the standard package supplies the default license details
            Package = string.IsNullOrEmpty(package) ? "standard" : package;

            // Package rows come from the admin data context. A row carries a FeatureType, a
            // CounterType or both, with a numeric Value.
            IEnumerable<LicensePackageDTO> records = Evsano.Data.DataContext.Admin.GetLicensingPackage(Package);

            // Defaults are laid down first so that any feature or counter the package omits is
            // still a non-null object of the right type.
            CreateDefaultCountersAndFeatures();

            // Only rows with a FeatureType are read here; counter rows are handled in the next
            // loop. Unknown feature types match no case and keep their default. Later duplicate
            // rows replace earlier ones.
            foreach (LicensePackageDTO f in records.Where(x => x.FeatureType != null))
            {
                switch (f.FeatureType)
                {
                    case FeatureType.WebApi:
                        // Only a Value of exactly 1 enables a feature. Any other value, such as 0
                        // or 2, leaves it disabled. Every case below uses the same rule.
                        this.WebAPI = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.WebApi };
                        break;
                    case FeatureType.Panel:
                        this.Panel = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.Panel };
                        break;
                    case FeatureType.AdvancedLogic:
                        this.AdvanceLogic = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.AdvancedLogic };
                        break;
                    case FeatureType.Quotas:
                        this.Quotas = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.Quotas };
                        break;
                    case FeatureType.AdvancedDataProcessing:
                        this.DataProcessing = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.AdvancedDataProcessing };
                        break;
                    case FeatureType.AdvancedReporting:
                        this.Reporting = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.AdvancedReporting };
                        break;
                    case FeatureType.ManageUserPermissions:
                        this.UserPermissions = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.ManageUserPermissions };
                        break;
                    case FeatureType.LookupTables:
                        this.LookupTable = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.LookupTables };
                        break;
                    case FeatureType.FileUploadQuestion:
                        this.FileUpload = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.FileUploadQuestion };
                        break;
                    case FeatureType.Offline:
                        this.Offline = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.Offline };
                        break;
                    case FeatureType.SMS:
                        this.SMS = new LicenseFeatureDTO() { Enabled = f.Value == 1, Type = FeatureType.SMS };
                        break;
                }
            }

            // Counter rows treat any negative Value as unlimited while still storing it as
            // MaxValue. For example, -1 gives MaxValue -1 with Unlimited true, 500 gives a cap of
            // 500, and 0 gives a cap of 0 that is not unlimited.
            foreach (LicensePackageDTO c in records.Where(x => x.CounterType != null))
            {
                switch (c.CounterType)
                {
                    case LicenseCounterType.TotalSurveys:
                        this.MaxSurveys = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.TotalSurveys };
                        break;
                    case LicenseCounterType.ActiveSurveys:
                        this.MaxActiveSurveys = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.ActiveSurveys };
                        break;
                    case LicenseCounterType.CompletedSurveys:
                        this.CompletedSurveys = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.CompletedSurveys };
                        break;
                    case LicenseCounterType.Responses:
                        this.Responses = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.Responses };
                        break;
                    case LicenseCounterType.ConcurrentRespondents:
                        this.ConcurrentRespondents = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.ConcurrentRespondents };
                        break;
                    case LicenseCounterType.Users:
                        this.MaxActiveUsers = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.Users };
                        break;
                    case LicenseCounterType.FileStorageSpace:
                        this.LibrarySpace = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.FileStorageSpace };
                        break;
                    case LicenseCounterType.EmailInvitations:
                        this.MonthlyEmails = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.EmailInvitations };
                        break;
                    case LicenseCounterType.Panels:
                        this.Panels = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.Panels };
                        break;
                    case LicenseCounterType.MobileOfflineResponses:
                        this.MobileOfflineResponses = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.MobileOfflineResponses };
                        break;
                    case LicenseCounterType.AutoTranslation:
                        // The package's AutoTranslation counter lands in MaxCharacters.
                        this.MaxCharacters = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.AutoTranslation };
                        break;
                    case LicenseCounterType.SentimentAnalysis:
                        this.SentimentAnalysisOnSurveyCompletes = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.SentimentAnalysis };
                        break;
                    case LicenseCounterType.TextHighlight:
                        this.TextHighlightOnSurveyCompletes = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.TextHighlight };
                        break;
                    case LicenseCounterType.ImageHeatMap:
                        this.ImageHeatMapAnalysis = new LicenseCounterDTO() { MaxValue = c.Value, Unlimited = c.Value < 0, Type = LicenseCounterType.ImageHeatMap };
                        break;
                }
            }
        }

        /// <summary>
        /// Copies features and counters from the API license object after laying down defaults.
        /// Unlike the package path, Unlimited is taken from the source flag instead of being
        /// derived from the sign of the value.
        /// </summary>
        public void InitLicenseFromClientLicense(Evsano.API.Client.ClientLicense cl)
        {
            CreateDefaultCountersAndFeatures();

            // Each case builds a new LicenseFeatureDTO, so later edits to the model's features do
            // not change the objects in cl.Features. Types with no case keep their default.
            foreach (var f in cl.Features)
            {
                switch (f.Type)
                {
                    case FeatureType.WebApi:
                        this.WebAPI = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.Panel:
                        this.Panel = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.AdvancedLogic:
                        this.AdvanceLogic = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.Quotas:
                        this.Quotas = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.AdvancedDataProcessing:
                        this.DataProcessing = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.AdvancedReporting:
                        this.Reporting = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.ManageUserPermissions:
                        this.UserPermissions = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.LookupTables:
                        this.LookupTable = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.FileUploadQuestion:
                        this.FileUpload = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.Offline:
                        this.Offline = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                    case FeatureType.SMS:
                        this.SMS = new LicenseFeatureDTO() { Enabled = f.Enabled, Type = f.Type };
                        break;
                }
            }

            // Counters are copied the same way. A duplicate type in cl.Counters overwrites the
            // earlier one, and an unmatched type is ignored.
            foreach (var c in cl.Counters)
            {
                switch (c.Type)
                {
                    case LicenseCounterType.TotalSurveys:
                        this.MaxSurveys = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.ActiveSurveys:
                        this.MaxActiveSurveys = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.CompletedSurveys:
                        this.CompletedSurveys = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.Responses:
                        this.Responses = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.ConcurrentRespondents:
                        this.ConcurrentRespondents = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.Users:
                        this.MaxActiveUsers = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.FileStorageSpace:
                        this.LibrarySpace = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.EmailInvitations:
                        this.MonthlyEmails = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.Panels:
                        this.Panels = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.MobileOfflineResponses:
                        this.MobileOfflineResponses = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.AutoTranslation:
                        this.MaxCharacters = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.SentimentAnalysis:
                        this.SentimentAnalysisOnSurveyCompletes = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.TextHighlight:
                        this.TextHighlightOnSurveyCompletes = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                    case LicenseCounterType.ImageHeatMap:
                        this.ImageHeatMapAnalysis = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.Unlimited, Type = c.Type };
                        break;
                }
            }
        }

        /// <summary>
        /// Same mapping as the API overload, but reads the ClientDatabase record's FeatureTypeEnum
        /// and IsEnabled, and its CounterTypeEnum and IsUnlimited.
        /// </summary>
        public void InitLicenseFromClientLicense(Evsano.Model.ClientDatabase.License cl)
        {
            CreateDefaultCountersAndFeatures();

            // New LicenseFeatureDTO instances are built from each database feature row, so the
            // model never holds the row objects themselves.
            foreach (var f in cl.Features)
            {
                switch (f.FeatureTypeEnum)
                {
                    case FeatureType.WebApi:
                        this.WebAPI = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.Panel:
                        this.Panel = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.AdvancedLogic:
                        this.AdvanceLogic = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.Quotas:
                        this.Quotas = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.AdvancedDataProcessing:
                        this.DataProcessing = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.AdvancedReporting:
                        this.Reporting = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.ManageUserPermissions:
                        this.UserPermissions = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.LookupTables:
                        this.LookupTable = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.FileUploadQuestion:
                        this.FileUpload = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.Offline:
                        this.Offline = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                    case FeatureType.SMS:
                        this.SMS = new LicenseFeatureDTO() { Enabled = f.IsEnabled, Type = f.FeatureTypeEnum };
                        break;
                }
            }

            // Counter rows map by CounterTypeEnum. MaxValue and IsUnlimited are copied as stored,
            // with no sign-based derivation.
            foreach (var c in cl.Counters)
            {
                switch (c.CounterTypeEnum)
                {
                    case LicenseCounterType.TotalSurveys:
                        this.MaxSurveys = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.ActiveSurveys:
                        this.MaxActiveSurveys = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.CompletedSurveys:
                        this.CompletedSurveys = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.Responses:
                        this.Responses = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.ConcurrentRespondents:
                        this.ConcurrentRespondents = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.Users:
                        this.MaxActiveUsers = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.FileStorageSpace:
                        this.LibrarySpace = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.EmailInvitations:
                        this.MonthlyEmails = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.Panels:
                        this.Panels = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.MobileOfflineResponses:
                        this.MobileOfflineResponses = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.AutoTranslation:
                        this.MaxCharacters = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.SentimentAnalysis:
                        this.SentimentAnalysisOnSurveyCompletes = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.TextHighlight:
                        this.TextHighlightOnSurveyCompletes = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                    case LicenseCounterType.ImageHeatMap:
                        this.ImageHeatMapAnalysis = new LicenseCounterDTO() { MaxValue = c.MaxValue, Unlimited = c.IsUnlimited, Type = c.CounterTypeEnum };
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces all eleven features and fourteen counters with fresh objects built by the DTO
        /// constructors that take a type. Every Init method calls this first, so properties the
        /// source doesn't mention never keep values from an earlier load.
        /// </summary>
        private void CreateDefaultCountersAndFeatures()
        {
            this.WebAPI = new LicenseFeatureDTO(FeatureType.WebApi);
            this.Panel = new LicenseFeatureDTO(FeatureType.Panel);
            this.AdvanceLogic = new LicenseFeatureDTO(FeatureType.AdvancedLogic);
            this.Quotas = new LicenseFeatureDTO(FeatureType.Quotas);
            this.DataProcessing = new LicenseFeatureDTO(FeatureType.AdvancedDataProcessing);
            this.Reporting = new LicenseFeatureDTO(FeatureType.AdvancedReporting);
            this.UserPermissions = new LicenseFeatureDTO(FeatureType.ManageUserPermissions);
            this.LookupTable = new LicenseFeatureDTO(FeatureType.LookupTables);
            this.FileUpload = new LicenseFeatureDTO(FeatureType.FileUploadQuestion);
            this.Offline = new LicenseFeatureDTO(FeatureType.Offline);
            this.SMS = new LicenseFeatureDTO(FeatureType.SMS);
            this.MaxSurveys = new LicenseCounterDTO(LicenseCounterType.TotalSurveys);
            this.MaxActiveSurveys = new LicenseCounterDTO(LicenseCounterType.ActiveSurveys);
            this.CompletedSurveys = new LicenseCounterDTO(LicenseCounterType.CompletedSurveys);
            this.Responses = new LicenseCounterDTO(LicenseCounterType.Responses);
            this.ConcurrentRespondents = new LicenseCounterDTO(LicenseCounterType.ConcurrentRespondents);
            this.MaxActiveUsers = new LicenseCounterDTO(LicenseCounterType.Users);
            this.LibrarySpace = new LicenseCounterDTO(LicenseCounterType.FileStorageSpace);
            this.MonthlyEmails = new LicenseCounterDTO(LicenseCounterType.EmailInvitations);
            this.Panels = new LicenseCounterDTO(LicenseCounterType.Panels);
            this.MobileOfflineResponses = new LicenseCounterDTO(LicenseCounterType.MobileOfflineResponses);
            // The AutoTranslation counter type is stored under MaxCharacters here too, matching
            // the initializers.
            this.MaxCharacters = new LicenseCounterDTO(LicenseCounterType.AutoTranslation);
            //Torrira-AI
            this.SentimentAnalysisOnSurveyCompletes = new LicenseCounterDTO(LicenseCounterType.SentimentAnalysis);
            this.TextHighlightOnSurveyCompletes = new LicenseCounterDTO(LicenseCounterType.TextHighlight);
            this.ImageHeatMapAnalysis = new LicenseCounterDTO(LicenseCounterType.ImageHeatMap);
        }

        /// <summary>
        /// Returns the types of enabled features in a fixed order, from WebApi through SMS. A null
        /// property is skipped rather than throwing, so this is safe to call on a
        /// default-constructed model. An empty list means nothing is enabled.
        /// </summary>
        public IList<FeatureType> GetEnabledFeatures()
        {
            IList<FeatureType> features = new List<FeatureType>();

            if (WebAPI != null && WebAPI.Enabled)
            {
                features.Add(FeatureType.WebApi);
            }
            // Panel is qualified with this because the class also has a Panels counter and there
            // is a FeatureType.Panel enum member.
            if (this.Panel != null && this.Panel.Enabled)
            {
                features.Add(FeatureType.Panel);
            }
            if (AdvanceLogic != null && AdvanceLogic.Enabled)
            {
                features.Add(FeatureType.AdvancedLogic);
            }
            if (Quotas != null && Quotas.Enabled)
            {
                features.Add(FeatureType.Quotas);
            }
            if (DataProcessing != null && DataProcessing.Enabled)
            {
                features.Add(FeatureType.AdvancedDataProcessing);
            }
            if (this.Reporting != null && this.Reporting.Enabled)
            {
                features.Add(FeatureType.AdvancedReporting);
            }
            if (UserPermissions != null && UserPermissions.Enabled)
            {
                features.Add(FeatureType.ManageUserPermissions);
            }
            if (LookupTable != null && LookupTable.Enabled)
            {
                features.Add(FeatureType.LookupTables);
            }
            if (FileUpload != null && FileUpload.Enabled)
            {
                features.Add(FeatureType.FileUploadQuestion);
            }
            if (Offline != null && Offline.Enabled)
            {
                features.Add(FeatureType.Offline);
            }
            if (SMS != null && SMS.Enabled)
            {
                features.Add(FeatureType.SMS);
            }

            return features;
        }

        /// <summary>
        /// Builds one CounterValue per counter type, fourteen distinct keys in all, so Add never
        /// meets a duplicate. A null MaxValue becomes 0 while the Unlimited flag is kept. For
        /// example, MaxValue null with Unlimited true gives (0, true).
        /// </summary>
        public Dictionary<LicenseCounterType, Evsano.Data.Licensing.CounterValue> GetCounters()
        {
            var counters = new Dictionary<LicenseCounterType, Evsano.Data.Licensing.CounterValue>();
            // The first ten counters are dereferenced directly, so each must be non-null before
            // this is called. After any Init method they are.
            counters.Add(LicenseCounterType.TotalSurveys, new Evsano.Data.Licensing.CounterValue(MaxSurveys.MaxValue.GetValueOrDefault(), MaxSurveys.Unlimited));
            counters.Add(LicenseCounterType.ActiveSurveys, new Evsano.Data.Licensing.CounterValue(MaxActiveSurveys.MaxValue.GetValueOrDefault(), MaxActiveSurveys.Unlimited));
            counters.Add(LicenseCounterType.CompletedSurveys, new Evsano.Data.Licensing.CounterValue(CompletedSurveys.MaxValue.GetValueOrDefault(), CompletedSurveys.Unlimited));
            counters.Add(LicenseCounterType.Responses, new Evsano.Data.Licensing.CounterValue(Responses.MaxValue.GetValueOrDefault(), Responses.Unlimited));
            counters.Add(LicenseCounterType.ConcurrentRespondents, new Evsano.Data.Licensing.CounterValue(ConcurrentRespondents.MaxValue.GetValueOrDefault(), ConcurrentRespondents.Unlimited));
            counters.Add(LicenseCounterType.Users, new Evsano.Data.Licensing.CounterValue(MaxActiveUsers.MaxValue.GetValueOrDefault(), MaxActiveUsers.Unlimited));
            counters.Add(LicenseCounterType.FileStorageSpace, new Evsano.Data.Licensing.CounterValue(LibrarySpace.MaxValue.GetValueOrDefault(), LibrarySpace.Unlimited));
            counters.Add(LicenseCounterType.EmailInvitations, new Evsano.Data.Licensing.CounterValue(MonthlyEmails.MaxValue.GetValueOrDefault(), MonthlyEmails.Unlimited));
            counters.Add(LicenseCounterType.Panels, new Evsano.Data.Licensing.CounterValue(Panels.MaxValue.GetValueOrDefault(), Panels.Unlimited));
            counters.Add(LicenseCounterType.MobileOfflineResponses, new Evsano.Data.Licensing.CounterValue(MobileOfflineResponses.MaxValue.GetValueOrDefault(), MobileOfflineResponses.Unlimited));
            // The last four counters are null-tolerant. If the property is null, the
            // null-conditional chain yields null and ?? supplies 0 and false. So a missing counter
            // becomes (0, false), and a counter with a null MaxValue becomes (0, its Unlimited).
            counters.Add(LicenseCounterType.AutoTranslation, new Evsano.Data.Licensing.CounterValue(MaxCharacters?.MaxValue.GetValueOrDefault() ?? 0, MaxCharacters?.Unlimited ?? false));
            counters.Add(LicenseCounterType.SentimentAnalysis, new Evsano.Data.Licensing.CounterValue(SentimentAnalysisOnSurveyCompletes?.MaxValue.GetValueOrDefault() ?? 0, SentimentAnalysisOnSurveyCompletes?.Unlimited ?? false));
            counters.Add(LicenseCounterType.TextHighlight, new Evsano.Data.Licensing.CounterValue(TextHighlightOnSurveyCompletes?.MaxValue.GetValueOrDefault() ?? 0, TextHighlightOnSurveyCompletes?.Unlimited ?? false));
            counters.Add(LicenseCounterType.ImageHeatMap, new Evsano.Data.Licensing.CounterValue(ImageHeatMapAnalysis?.MaxValue.GetValueOrDefault() ?? 0, ImageHeatMapAnalysis?.Unlimited ?? false));
            return counters;
        }
    }
}
