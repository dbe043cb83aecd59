/*
 * Form data for one quota stratum: the criterion, objective or percentage, status, position and
 * label. It also holds audit fields, the title of the add-strata dialog, and the interviewer, role
 * and module the page works with.
 */
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class StratumModel
    {
        public int ProjectId { get; set; }
        public bool InPercent { get; set; }
        public int Id { get; set; }
        public int Position { get; set; }
        public string Label { get; set; }

        /// <summary>
        /// A stratum cannot be saved without a criterion expression.
        /// </summary>
        [Required]
        public string Criterion { get; set; }
        public QuotaStatus Status { get; set; }

        /// <summary>
        /// Objective is a non-nullable int, so Required fails only when the posted value is
        /// missing.
        /// </summary>
        [Required]
        public int Objective { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
        public string AddStrataTitle { get; set; }
        public int InterviewerId { get; set; }
        public ModuleEnabled PageModuleEnabled { get; set; }
        public int RoleId { get; set; }

        public double Percentage { get; set; }
    }
}
