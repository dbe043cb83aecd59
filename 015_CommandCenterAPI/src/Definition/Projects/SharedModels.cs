/*
 * Defines the data contracts shared by project definitions: theme appearance lists, a base Module,
 * and the CAPI, CATI, CAWI and A4S property sets it carries beside its ProntoModule. Module turns
 * two display strings into enum values through its setters: DisplayModuleType feeds SetType, which
 * fills Type, and DeploymentType feeds SetProntoType, which fills ProntoModuleType. Assigning
 * either enum directly after the display string overrides the parsed value. GetSampleGroup reads
 * the Pronto submodules and needs ProntoProperties to be set first.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class Appearance
    {
        /// <summary>
        /// Starts both lists empty so callers can add items without a null check.
        /// DataContractSerializer does not run this constructor when deserializing, so a list
        /// missing from the data comes back null.
        /// </summary>
        public Appearance()
        {

            Definitions = new List<ThemeProperty>();
            CSS = new List<ThemeProperty>();
        }

        [DataMember]
        public List<ThemeProperty> Definitions { get; set; }

        [DataMember]
        public List<ThemeProperty> CSS { get; set; }

    }

    [DataContract]
    public class ThemeProperty
    {
        /// <summary>
        /// Parent defaults to null when only element, property and value are given. There is no
        /// parameterless constructor, which DataContractSerializer does not need.
        /// </summary>
        public ThemeProperty(string element, string property, string value, string parent = null)
        {

            Element = element;
            Property = property;
            Value = value;
            Parent = parent;
        }

        [DataMember]
        public string Element { get; set; }

        [DataMember]
        public string Property { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Parent { get; set; }

    }


    /// <summary>
    /// Base module for a project
    /// </summary>
    [DataContract]
    public class Module
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int ParentId { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }

        [DataMember]
        public string ParentName { get; set; }

        [DataMember]
        public int Status { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string TelephonyServer { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string OriginatingPhoneNumber { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string SampleGroup { get; set; }

        [DataMember]
        public ModuleType Type { get; set; }

        /// <summary>
        /// Raw text last passed to DisplayModuleType, before SetType trims it. It is not a
        /// DataMember and is not serialized, so only Type survives a round trip.
        /// </summary>
        string displayModuleType = String.Empty;
        public string DisplayModuleType { get => displayModuleType; set => SetType(value); }

        [DataMember]
        public ProntoModuleType ProntoModuleType { get; set; }

        /// <summary>
        /// Raw text last passed to DeploymentType, kept with its spaces. Like displayModuleType it
        /// is not serialized, while ProntoModuleType is.
        /// </summary>
        string deploymentType = String.Empty;

        public string DeploymentType { get => deploymentType; set => SetProntoType(value); }

        [DataMember]
        public int QuestionnaireId { get; set; }

        [DataMember]
        public string QuestionnaireName { get; set; }

        [DataMember]
        public int ProjectQuestionnaireId { get; set; }

        [DataMember]
        public string ProjectQuestionnaireName { get; set; }

        [DataMember]
        public CAPIModule CAPIProperties { get; set; }

        [DataMember]
        public CATIModule CATIProperties { get; set; }

        [DataMember]
        public CAWIModule CAWIProperties { get; set; }

        [DataMember]
        public A4SModule A4SProperties { get; set; }

        [DataMember]
        public ProntoModule ProntoProperties { get; set; }

        [DataMember]
        public string SurveyURL { get; set; }

        [DataMember]
        public string TestSurveyURL { get; set; }

        /// <summary>
        /// Keeps the raw text, strips every space and parses the rest as a case-sensitive
        /// ProntoModuleType name. For example, "List Cleaning" becomes "ListCleaning" and sets that
        /// member if the enum has it. Enum.TryParse also accepts numeric text, so "7" sets value 7
        /// whether or not it is defined. A null argument throws NullReferenceException at Replace,
        /// after deploymentType has already become null.
        /// </summary>
        public void SetProntoType(string type)
        {
            deploymentType = type;
            type = type.Replace(" ", "");
            ProntoModuleType enumValue = ProntoModuleType.Unknown;
            if (Enum.TryParse<ProntoModuleType>(type, out enumValue))
            {
                ProntoModuleType = enumValue;
                return;
            }
            // Set explicitly because a failed TryParse leaves enumValue at the enum's default,
            // which need not be Unknown.
            ProntoModuleType = ProntoModuleType.Unknown;
        }
        /// <summary>
        /// Keeps the raw text and parses only the part before the first space, case-sensitively.
        /// For example, "Pronto Hybrid" becomes "Pronto" and sets ModuleType.Pronto, while text
        /// with no space is parsed whole. A null argument throws NullReferenceException at IndexOf.
        /// </summary>
        public void SetType(string type)
        {
            displayModuleType = type;
            if (type.IndexOf(' ') > -1)
            {
                type = type.Substring(0, type.IndexOf(' '));
            }
            ModuleType enumValue = ModuleType.Unknown;
            if (Enum.TryParse<ModuleType>(type, out enumValue))
            {
                Type = enumValue;
                return;
            }
            // The fallback is Pronto, not Unknown, so empty text or a first word naming no
            // ModuleType member marks the module as Pronto.
            Type = ModuleType.Pronto;
        }

        /// <summary>
        /// Walks six Pronto submodules in a fixed order: hybrid, list cleaning, Ivrmm outbound,
        /// non-predictive, predictive, manual. It takes InterviewerGroup from the first one that is
        /// non-null, even when that value is 0. For example, hybrid null and list cleaning with
        /// group 12 give "12"; hybrid with 0 and predictive with 5 give "", since hybrid wins.
        /// ProntoProperties must be set, or the first check throws NullReferenceException.
        /// </summary>
        public string GetSampleGroup()
        {
            int sampleGroup = 0;
            if (ProntoProperties.ProntoHybridModule != null)
            {
                sampleGroup = ProntoProperties.ProntoHybridModule.InterviewerGroup;
            }
            else if (ProntoProperties.ProntoListCleaningModule != null)
            {
                sampleGroup = ProntoProperties.ProntoListCleaningModule.InterviewerGroup;
            }
            else if (ProntoProperties.ProntoIvrmmOutboundModule != null)
            {
                sampleGroup = ProntoProperties.ProntoIvrmmOutboundModule.InterviewerGroup;
            }
            else if (ProntoProperties.ProntoNonPredictiveModule != null)
            {
                sampleGroup = ProntoProperties.ProntoNonPredictiveModule.InterviewerGroup;
            }
            else if (ProntoProperties.ProntoPredictiveModule != null)
            {
                sampleGroup = ProntoProperties.ProntoPredictiveModule.InterviewerGroup;
            }
            else if (ProntoProperties.ProntoManualModule != null)
            {
                sampleGroup = ProntoProperties.ProntoManualModule.InterviewerGroup;
            }


            // 0 stands for no group, whether the chosen submodule held 0 or none was set, and maps
            // to an empty string.
            if (sampleGroup != 0)
            {
                return sampleGroup.ToString();
            }
            return "";
        }
    }

    /// <summary>
    /// CAPI settings carried in Module.CAPIProperties; UsersOrGroups has no initializer, so it is
    /// null until assigned or deserialized.
    /// </summary>
    [DataContract]
    public class CAPIModule
    {
        [DataMember]
        public bool UseCatiScreenModel { get; set; }

        [DataMember]
        public bool AllowTestQuestionnaire { get; set; }

        [DataMember]
        public bool AllowSampleCreation { get; set; }

        [DataMember]
        public int DispatchedCases { get; set; }
        [DataMember]
        public int AppearanceVersion { get; set; }

        [DataMember]
        public IEnumerable<int> UsersOrGroups { get; set; }
    }

    /// <summary>
    /// CATI settings carried in Module.CATIProperties; WebStoreId and AssociateAcdProjectId each
    /// come with a name that this class does not keep in step.
    /// </summary>
    [DataContract]
    public class CATIModule
    {
        [DataMember]
        public int WebStoreId { get; set; }
        [DataMember]
        public string WebStoreName { get; set; }

        [DataMember]
        public CaseRetrievalOption CaseRetrieval { get; set; }

        [DataMember]
        public SampleMode InterviewSampleMode { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public bool DataEntryMode { get; set; }

        [DataMember]
        public bool UseCATILayout { get; set; }
        [DataMember]
        public int AssociateAcdProjectId { get; set; }
        [DataMember]
        public string AssociateAcdProjectName { get; set; }
        [DataMember]
        public int AppearanceVersion { get; set; }

        [DataMember]
        public bool SoftPrompting { get; set; }

        [DataMember]
        public bool AutomaticNewCaseDelivery { get; set; }

        [DataMember]
        public string[] SearchQuestions { get; set; }

        [DataMember]
        public IEnumerable<int> UsersOrGroups { get; set; }

        /// <summary>
        /// MinContextPoolSize and MaxContextPoolSize are independent ints; this class neither
        /// compares them nor bounds either one.
        /// </summary>
        [DataMember]
        public int MinContextPoolSize {get; set; }

        [DataMember]
        public int MaxContextPoolSize { get; set; }
    }

    /// <summary>
    /// CAWI settings carried in Module.CAWIProperties. It shares the web store,
    /// InterviewSampleMode, Language, AppearanceVersion and SoftPrompting members with CATIModule
    /// but has no UsersOrGroups.
    /// </summary>
    [DataContract]
    public class CAWIModule
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public int WebStoreId { get; set; }
        [DataMember]
        public string WebStoreName { get; set; }

        [DataMember]
        public SampleMode InterviewSampleMode { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string StartPageURL { get; set; }

        [DataMember]
        public string ExitURL { get; set; }

        /// <summary>
        /// InheritExitURL is a separate flag beside ExitURL; this class neither clears nor fills
        /// ExitURL from it.
        /// </summary>
        [DataMember]
        public bool InheritExitURL { get; set; }

        [DataMember]
        public int AppearanceVersion { get; set; }

        [DataMember]
        public bool SoftPrompting { get; set; }

    }

    /// <summary>
    /// A4S settings carried in Module.A4SProperties, covering the survey id, name and status plus
    /// quota and case synchronization flags and results.
    /// </summary>
    [DataContract]
    public class A4SModule
    {

        [DataMember]
        public int SurveyId { get; set; }

        [DataMember]
        public string SurveyName { get; set; }

        [DataMember]
        public Evsano.API.Enums.SurveyStatus SurveyStatus { get; set; }

        [DataMember]
        public bool SynchronizeQuotas { get; set; }

        [DataMember]
        public int QuotasSynchronizationTaskId { get; set; }

        [DataMember]
        public bool RemoveCompletedCases { get; set; }

        [DataMember]
        public string QuestionnaireExtractResult { get; set; }

        [DataMember]
        public string QuestionnaireImportResult { get; set; }

        /// <summary>
        /// Nullable, so it is null when never set or absent from the data, which is distinct from
        /// any real time.
        /// </summary>
        [DataMember]
        public DateTime? LastSynchronization { get; set; }

        [DataMember]
        public int InterviewerProjectId { get; set; }

        [DataMember]
        public bool SyncCaseIds { get; set; }

        /// <summary>
        /// Held as a raw string; this class neither parses nor checks it.
        /// </summary>
        [DataMember]
        public string SyncHistoryJSON { get; set; }

        [DataMember]
        public bool PendingChanges { get; set; }
    }

}
