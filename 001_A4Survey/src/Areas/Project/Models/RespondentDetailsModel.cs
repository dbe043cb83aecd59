/*
 * Gathers what the respondent details page needs: the project, the respondent, the dialing mode,
 * the strata as select items, and whether the respondent can be edited. The full constructor
 * derives the select items and the lock state from the respondent.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class RespondentDetailsModel
    {
        public ProjectDTO Project { get; set; }

        public RespondentDTO Respondent { get; set; }

        public DialingModeEnum DialingMode { get; set; }

        public IEnumerable<SelectListItem> Stratas { get; set; }

        public bool Locked { get; set; }

        public bool CanModify { get; set; }

        /// <summary>
        /// Reads from Respondent, so it works only once Respondent is set; the default constructor
        /// leaves Respondent null.
        /// </summary>
        public bool IsPersonalInformationObfuscated { get { return Respondent.IsPersonalInformationObfuscated; } }

        public RespondentDetailsModel()
        {
        }

        public RespondentDetailsModel(IEnumerable<StratasDTO> stratas, ProjectDTO project, RespondentDTO respondent, bool canModify)
        {
            Project = project;
            Respondent = respondent;
            DialingMode = respondent.DialingMode;
            // Each stratum shows as "stratum - label (increment)", for example "3 - Male (1)",
            // with its QuotaStatus as the value. Select is deferred, so the items are rebuilt each
            // time Stratas is enumerated.
            Stratas = stratas.Select(s => new SelectListItem() { Text = string.Format("{0} - {1} ({2})", s.QuotaStratum, s.QuotaLabel, s.IncrementValue), Value = s.QuotaStatus.ToString() });
            // A respondent is locked when online, or when its location equals "capiclient" in any
            // letter case. Location must not be null here.
            Locked = respondent.Online || respondent.Location.ToLower().Equals("capiclient");
            CanModify = canModify;
        }
    }
}
