/*
 * Settings for a job linking a panel sample to a destination survey: the ids involved, which data
 * transfers to run, PIN generation options and a schedule.
 */
using Evsano.API.Enums.Panel;
using Evsano.API.Panel.Enums;

namespace Evsano.API.Panel
{
    public class LinkSampleToSurveyTaskConfig
    {
        public int ClientId { get; set; }
        public int PanelId { get; set; }
        public int UserId { get; set; }
        public int SampleId { get; set; }

        public int DestinationSurveyId { get; set; }
        public int SourceSurveyId { get; set; }

        public bool DoPanelistDataTransfer { get; set; }
        public bool DoSurveyDataCopy { get; set; }

        public bool AutoGeneratePIN { get; set; }

        public string PINAttributeSource { get; set; }

        public Evsano.API.Schedule.ScheduleDefinition Schedule { get; set; }
    }
}
