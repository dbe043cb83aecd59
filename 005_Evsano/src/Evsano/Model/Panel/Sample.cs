/*
 * A named panelist sample within a panel, optionally tied to a survey, a panelist filter and a
 * linked task. It carries a maximum size, a current size, a status and a Dynamic flag.
 */
using System;
using System.Collections.Generic;

namespace Evsano.Model.Panel
{
    using API.Panel;

    public class Sample
    {
        /// <summary>
        /// Starts with an empty panelist set so members can be added before the sample is saved.
        /// </summary>
        public Sample()
        {
            Panelists = new HashSet<Panelist>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int MaxSize { get; set; }
        public int? SurveyId { get; set; }
        public DateTime ModifiedOn { get; set; }
        public int ModifiedBy { get; set; }
        public int PanelId { get; set; }
        public string SurveyName { get; set; }
        public int? PanelistFilterId { get; set; }
        public SampleStatus Status { get; set; }
        public int Size { get; set; }
        public int? LinkedTaskId { get; set; }
        public bool Dynamic { get; set; }

        public virtual ICollection<Panelist> Panelists { get; set; }
        public virtual Panel Panel { get; set; }
        public virtual PanelistFilter PanelistFilter { get; set; }
    }
}
