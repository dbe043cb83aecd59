/*
 * Defines flat project transfer objects at three levels of detail. ProjectDTO is the full record,
 * with folder, questionnaire, SQL server and database references, plus one enable flag per
 * channel. ProjectWorkflowDTO carries the sample assignment mode and a system flag.
 * ProjectListItemDTO carries only id, name and folder. The only behaviour is
 * ProjectDTO.StatusEnum.
 */
using Evsano.API.Enums;
using Evsano.API.MultiMode;

namespace Evsano.API.Projects.DTO
{
    public class ProjectDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FullPath { get; set; }
        public string Description { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Typed directly as the enum, unlike Status, so an unset value is the enum's zero value.
        /// </summary>
        public SampleAssignmentModeType SampleAssignmentMode { get; set; }
        /// <summary>
        /// Unvalidated cast recomputed from Status on each read, the same pattern as ModuleDTO.
        /// </summary>
        public SurveyStatus StatusEnum { get { return (SurveyStatus)Status; } }
        public int FolderId { get; set; }
        public string FolderName { get; set; }
        public int DefaultQuestionnaireId { get; set; }
        public string DefaultQuestionnaireName { get; set; }
        public int SqlServerId { get; set; }
        public string SqlServerName { get; set; }
        public int DatabaseId { get; set; }
        public bool EnableCATI { get; set; }
        public bool EnableCAPI { get; set; }
        public bool EnableCAWI { get; set; }
        public bool EnableA4S { get; set; }
        public bool A4SModuleActive { get; set; }
        public bool EnablePronto { get; set; }
        public bool EnableManual { get; set; }
        public int WebSurveyId { get; set; }
        public bool QuotaRecalculationRequired { get; set; }
        public bool IsInterviewerActive { get; set; }
        /// <summary>
        /// A plain settable count, not derived from the enable flags above.
        /// </summary>
        public int ModulesCount { get; set; }
        public string MarketSightDatasetId { get; set; }
        public bool PublishInMarketSight { get; set; }
    }

    public class ProjectWorkflowDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int FolderId { get; set; }
        public string FolderName { get; set; }
        public SampleAssignmentModeType SampleAssignmentMode { get; set; }
        public bool IsSystemModule { get; set; }
    }

    public class ProjectListItemDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FolderName { get; set; }
    }

}
