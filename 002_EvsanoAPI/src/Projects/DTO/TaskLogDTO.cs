/*
 * Data contract for one task log row, holding the raw task type and status and exposing them as an
 * enum and a translated label.
 */
using System;
using System.Runtime.Serialization;
using System.Web;
using Evsano.API.DTO;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class TaskLogDTO
    {
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Title is the only member here marked DataTableSearchable.
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Title { get; set; }

        [DataMember]
        public string ProjectName { get; set; }
        
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string Progress { get; set; }
     
        [DataMember]
        public DateTime? TerminatedOn { get; set; }

        [DataMember]
        public String Result { get; set; }

        [DataMember]
        public int TaskType { get; set; }

        /// <summary>
        /// Plain cast of TaskType; an int with no matching TaskLogTypesEnum member still passes
        /// through as that number.
        /// </summary>
        [DataMember]
        public TaskLogTypesEnum Type => (TaskLogTypesEnum)TaskType;

        [DataMember]
        public TaskStatusEnum Status { get; set; }

        [DataMember]
        public string StatusLabel => Evsano.Resources.TypeTranslator.Translate(Status);
    }
}
