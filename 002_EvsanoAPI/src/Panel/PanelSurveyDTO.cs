/*
 * Row shape for a survey in a panel's survey list, with per-survey counts for responses, panelists
 * and samples. Id, Name, the response counts, DispositionCode, the sample fields and Points are
 * tagged DataTableSearchable. ParticipationRate and PanelistResponseRate are carried as
 * already-formatted strings, not numbers.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using System;

namespace Evsano.API.Panel
{
    public class PanelSurveyDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        [DataTableSearchable]
        public int TotalResponses { get; set; }
        [DataTableSearchable]
        public int CompletedRespondent { get; set; }
        [DataTableSearchable]
        public int? DispositionCode { get; set; }
        /// <summary>
        /// Casts the stored nullable int to the DispositionCode enum, falling back to
        /// DispositionCode.Empty when no code is stored. An integer with no matching member still
        /// casts without error.
        /// </summary>
        public Evsano.API.Enums.DispositionCode DispositionCodeValue => DispositionCode.HasValue ? (Evsano.API.Enums.DispositionCode)DispositionCode.Value : Evsano.API.Enums.DispositionCode.Empty;
        public DateTime? LastAccessed { get; set; }
        [DataTableSearchable]
        public int SampleId { get; set; }
        [DataTableSearchable]
        public string SampleName { get; set; }
        [DataTableSearchable]
        public int? Points { get; set; }
        public int LinkedPanelists { get; set; }
        public int PanelistCompleted { get; set; }
        public int PanelistNotCompleted { get; set; }
        public int LinkedSamples { get; set; }
        public int TotalActiveDays { get; set; }
        public int TotalCases { get; set; }
        public int TotalParticipated { get; set; }
        public string ParticipationRate { get; set; }
        public string PanelistResponseRate { get; set; }
    }
}
