/*
 * View of one survey as seen by one panelist. It combines survey identity, version and texts with
 * the panelist's points, last disposition, access times and respondent activity. CustomProperties
 * carries the survey's extra properties.
 */
using Evsano.API.Enums;
using Evsano.API.Survey;
using System;
using System.Collections.Generic;

namespace Evsano.API.Panel
{
    public class PanelistSurveyDTO
    {

        public int PanelistId { get; set; }
        public int SurveyId { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Boolean Active { get; set; }
        public int Points { get; set; }
        public DispositionCode? LastDispositionCode { get; set; }
        public DateTime? LastAccess { get; set; }
        public DateTime? LastModification { get; set; }
        public Boolean RespondentIsActive { get; set; }

        public IEnumerable<SurveyPropertyDTO> CustomProperties { get; set; }

    }
}
