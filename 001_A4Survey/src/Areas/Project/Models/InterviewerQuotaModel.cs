/*
 * Moves one interviewer's quota on a stratum between InterviewerQuotaDTO and the view. The DTO
 * constructor copies the fields in, and Convert builds a new DTO from the model's fields.
 */
using Evsano.API.Enums;
using Evsano.API.Projects.DTO;
using Evsano.Resources;
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class InterviewerQuotaModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int QuotaId { get; set; }

        public int Stratum { get; set; }

        public QuotaStatus Status { get; set; }
        public string Criterion { get; set; }
        public int ProjectQuota { get; set; }
        public int ProjectFrequency { get; set; }
        public int ProjectTodo { get; set; }

        /// <summary>
        /// Required on a non-nullable int uses the RequiredField resource message when the posted
        /// value is missing.
        /// </summary>
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public int InterviewersQuota { get; set; }

        public int InterviewersFrequency { get; set; }
        public string Label { get; set; }
        public int ProjectId { get; set; }

        public InterviewerQuotaModel()
        {
        }

        public InterviewerQuotaModel(InterviewerQuotaDTO interviewerQuotaDTO)
        {
            Id = interviewerQuotaDTO.Id;
            Name = interviewerQuotaDTO.Name;
            QuotaId = interviewerQuotaDTO.QuotaId;
            Stratum = interviewerQuotaDTO.Stratum;
            // The DTO status is cast to byte before the enum cast, so only its low eight bits pick
            // the QuotaStatus: 257 gives the same value as 1.
            Status = (QuotaStatus)((byte)interviewerQuotaDTO.Status);
            Criterion = interviewerQuotaDTO.Criterion;
            ProjectQuota = interviewerQuotaDTO.ProjectFrequency;
            ProjectFrequency = interviewerQuotaDTO.ProjectFrequency;
            ProjectTodo = interviewerQuotaDTO.ProjectTodo;
            InterviewersQuota = interviewerQuotaDTO.InterviewerQuota;
            InterviewersFrequency = interviewerQuotaDTO.InterviewerFrequency;
            Label = interviewerQuotaDTO.Label;
        }

        /// <summary>
        /// Builds a new DTO each call, so changes to the result do not touch this model.
        /// </summary>
        public InterviewerQuotaDTO Convert()
        {
            var interviewerQuotaDTO = new InterviewerQuotaDTO();

            interviewerQuotaDTO.Id = Id;
            interviewerQuotaDTO.Name = Name;
            interviewerQuotaDTO.QuotaId = QuotaId;
            interviewerQuotaDTO.Stratum = Stratum;
            // The enum goes back to the DTO as its plain int value.
            interviewerQuotaDTO.Status = (int)Status;
            interviewerQuotaDTO.Criterion = Criterion;
            interviewerQuotaDTO.ProjectQuota = ProjectFrequency;
            interviewerQuotaDTO.ProjectFrequency = ProjectFrequency;
            interviewerQuotaDTO.ProjectTodo = ProjectTodo;
            interviewerQuotaDTO.InterviewerQuota = InterviewersQuota;
            interviewerQuotaDTO.InterviewerFrequency = InterviewersFrequency;

            return interviewerQuotaDTO;
        }
    }
}
