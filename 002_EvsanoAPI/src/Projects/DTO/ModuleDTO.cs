/*
 * Carries one survey module between layers: identity fields, status and type kept as raw integers
 * with enum views cast over them, and one nested settings object per kind (CAPI, CATI, CAWI, A4S,
 * Pronto). The constructor creates those nested objects up front. TypeLabel merges the module type
 * and the Pronto subtype into one display string. The smaller classes below are plain property
 * bags, two of them short id-and-name lists for assigning Pronto and CATI modules.
 */
using System;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.Resources;
using Evsano.API.MultiMode;

namespace Evsano.API.Projects.DTO
{
    public class ModuleDTO
    {
        /// <summary>
        /// Creates every nested settings object so a new DTO can have its fields set without null
        /// checks. The setters can still replace them with null later.
        /// </summary>
        public ModuleDTO()
        {
            CAPIProperties = new CAPIModule();
            CATIProperties = new CATIModule();
            CAWIProperties = new CAWIModule();
            A4SProperties = new A4SModule();
            ProntoProperties = new ProntoModuleDTO();
        }

        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Read-only view recomputed from Status on each read. A cast from int to enum does not
        /// validate, so an undefined code comes back as an unnamed enum value rather than an error.
        /// </summary>
        public SurveyStatus StatusEnum { get { return (SurveyStatus)Status; } }
        public int Type { get; set; }
        public ModuleType TypeEnum { get { return (ModuleType)Type; } }
        public int ProntoModuleType { get; set; }
        /// <summary>
        /// Within this class the bare name ProntoModuleType means the int property, which is why
        /// the cast here and the checks below spell out the enum's full namespace.
        /// </summary>
        public ProntoModuleType ProntoModuleTypeEnum { get { return (ProntoModuleType)ProntoModuleType; } }
        public string TypeLabel
        {
            get
            {
                // ACD is reported under the Pronto label, so it also goes through the subtype
                // handling below.
                var moduleType = TypeEnum;
                if (TypeEnum == ModuleType.ACD)
                    moduleType = ModuleType.Pronto;
                string typeStr = EnumHelper.GetEnumLabel<ModuleType>(moduleType);
                if (moduleType == ModuleType.Pronto || moduleType == ModuleType.Manual)
                {
                    // For the Blend, RemoteAgent and Monitoring subtypes, the subtype label
                    // replaces the module label entirely.
                    if (ProntoModuleTypeEnum == Evsano.API.Projects.ProntoModuleType.Blend 
                        || ProntoModuleTypeEnum == Evsano.API.Projects.ProntoModuleType.RemoteAgent
                        || ProntoModuleTypeEnum == Evsano.API.Projects.ProntoModuleType.Monitoring)
                    {
                        typeStr = string.Format("{0}", EnumHelper.GetEnumLabel<ProntoModuleType>(ProntoModuleTypeEnum));
                    }
                    else
                    {
                        // Any other subtype is appended in parentheses, giving "<module label>
                        // (<subtype label>)". This includes a zero or undefined code.
                        typeStr += string.Format(" ({0})", EnumHelper.GetEnumLabel<ProntoModuleType>(ProntoModuleTypeEnum));
                    }
                }
                return typeStr;
            }
        }

        public int QuestionnaireId { get; set; }
        public string QuestionnaireName { get; set; }
        public int ProjectQuestionnaireId { get; set; }
        public string ProjectQuestionnaireName { get; set; }

        /// <summary>
        /// Only one of these objects is normally relevant, depending on Type, but all of them exist
        /// on every constructed DTO.
        /// </summary>
        public CAPIModule CAPIProperties { get; set; }
        public CATIModule CATIProperties { get; set; }
        public CAWIModule CAWIProperties { get; set; }
        public A4SModule A4SProperties { get; set; }

        public ProntoModuleDTO ProntoProperties { get; set; }

        public string SurveyURL { get; set; }
        /// <summary>
        /// False for null or empty. A whitespace-only URL still counts as present.
        /// </summary>
        public bool HasSurveyURL { get { return !string.IsNullOrEmpty(SurveyURL); } }
        public string TestSurveyURL { get; set; }
        public bool HasTestSurveyURL { get { return !string.IsNullOrEmpty(TestSurveyURL); } }

        public bool CanUseAppearance { get; set; }

        public string TelephonyServer { get; set; }

        public string OriginatingPhoneNumber { get; set; }

        public string SampleGroup { get; set; }
        
        /// <summary>
        /// Not created by the constructor, so it is null until a caller assigns it.
        /// </summary>
        public MultiModeObjectPermissionsDTO Permissions { get; set; }

        public string Message { get; set; }
    }

    public class ProntoModuleAssignmentDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Raw integer with no enum view, unlike ModuleDTO.
        /// </summary>
        public int ProntoModuleType { get; set; }
        public int CatiModuleId { get; set; }
        public int BlendProjectIdAssociated { get; set; }
    }

    public class CatiModuleAssignmentDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class CAPIModule
    {
        public bool UseCatiScreenModel { get; set; }
        public bool AllowTestQuestionnaire { get; set; }
        public bool AllowSampleCreation { get; set; }
        public int DispatchedCases { get; set; }
        public int AppearanceVersion { get; set; }
        /// <summary>
        /// Not initialised, so it is null unless set.
        /// </summary>
        public IEnumerable<int> UsersOrGroups { get; set; }
    }

    public class CATIModule
    {
        public int WebStoreId { get; set; }
        public string WebStoreName { get; set; }
        public CaseRetrievalOption CaseRetrieval { get; set; }
        public SampleMode InterviewSampleMode { get; set; }
        public string Language { get; set; }
        public bool DataEntryMode { get; set; }
        public bool UseCATILayout { get; set; }
        public int AssociateAcdProjectId { get; set; }
        public string AssociateAcdProjectName { get; set; }
        public int AppearanceVersion { get; set; }
        public bool SoftPrompting { get; set; }
        public bool AutomaticNewCaseDelivery { get; set; }
        /// <summary>
        /// Null by default, not an empty array.
        /// </summary>
        public string[] SearchQuestions { get; set; }
        public IEnumerable<int> UsersOrGroups { get; set; }
        /// <summary>
        /// Nothing here checks that the minimum is no greater than the maximum.
        /// </summary>
        public int MinContextPoolSize { get; set; }
        public int MaxContextPoolSize { get; set; }
    }

    public class CAWIModule
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public int WebStoreId { get; set; }
        public string WebStoreName { get; set; }
        public SampleMode InterviewSampleMode { get; set; }
        public string Language { get; set; }
        public string StartPageURL { get; set; }
        public string ExitURL { get; set; }
        public bool InheritExitURL { get; set; }
        public int AppearanceVersion { get; set; }
        public bool SoftPrompting { get; set; }
    }

    public class A4SModule
    {
        public int SurveyId { get; set; }       
        public string SurveyName { get; set; }
        /// <summary>
        /// Inside this class the name refers to this int property rather than the SurveyStatus
        /// enum, and there is no enum view over it.
        /// </summary>
        public int SurveyStatus { get; set; }
        public bool SynchronizeQuotas { get; set; }
        public int QuotasSynchronizationTaskId { get; set; }
        public bool RemoveCompletedCases { get; set; }
        public string QuestionnaireExtractResult { get; set; }
        public string QuestionnaireImportResult { get; set; }
        /// <summary>
        /// Null means no synchronization time has been recorded.
        /// </summary>
        public DateTime? LastSynchronization { get; set; }
        public int InterviewerProjectId { get; set; }
        public bool SyncCaseIds { get; set; }
        /// <summary>
        /// Kept as a raw JSON string. Parsing it is left to whoever reads it.
        /// </summary>
        public string SyncHistoryJSON { get; set; }
        public bool PendingChanges { get; set; }
    }
}
