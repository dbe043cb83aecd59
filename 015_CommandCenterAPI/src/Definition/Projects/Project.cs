/*
 * Full project record holding identity and description, status and modified time, and the sample
 * assignment mode. It also gives its folder, default questionnaire and database server, each as an
 * id plus a display name. A group of independent channel and module switches follows, along with a
 * quota recalculation flag, an interviewer activity flag, a module count and dataset publishing
 * fields.
 */
using System;
using System.Runtime.Serialization;

using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class Project
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FullPath { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public DateTime ModifiedOn { get; set; }
        [DataMember]
        public SampleAssignmentModeType SampleAssignmentMode { get; set; }

        [DataMember]
        public int FolderId { get; set; }
        [DataMember]
        public string FolderName { get; set; }

        [DataMember]
        public int DefaultQuestionnaireId { get; set; }
        [DataMember]
        public string DefaultQuestionnaireName { get; set; }

        [DataMember]
        public int SqlServerId { get; set; }
        [DataMember]
        public string SqlServerName { get; set; }
        /// <summary>
        /// DatabaseId has no matching name property, unlike SqlServerId paired with SqlServerName.
        /// </summary>
        [DataMember]
        public int DatabaseId {get;set;}

        /// <summary>
        /// EnableCATI, EnableCAPI, EnableCAWI, EnableA4S, EnablePronto and EnableManual are
        /// separate bools, and nothing here stops several of them being true at once.
        /// </summary>
        [DataMember]
        public bool EnableCATI { get; set; }
        [DataMember]
        public bool EnableCAPI { get; set; }
        [DataMember]
        public bool EnableCAWI { get; set; }
        [DataMember]
        public bool EnableA4S { get; set; }
        /// <summary>
        /// A4SModuleActive is independent of EnableA4S, so a project can have one set without the
        /// other.
        /// </summary>
        [DataMember]
        public bool A4SModuleActive { get; set; }

        [DataMember]
        public bool EnablePronto { get; set; }
        [DataMember]
        public int WebSurveyId { get; set; }

        [DataMember]
        public bool EnableManual { get; set; }

        [DataMember]
        public bool QuotaRecalculationRequired { get; set; }
        [DataMember] 
        public bool IsInterviewerActive { get; set; }
        [DataMember]
        public int ModulesCount { get; set; }
        /// <summary>
        /// The dataset id is kept as a string, and the PublishInMarketSight bool is not tied to it
        /// by any code here.
        /// </summary>
        [DataMember]
        public string MarketSightDatasetId { get; set; }
        [DataMember]
        public bool PublishInMarketSight { get; set; }
    }
}
