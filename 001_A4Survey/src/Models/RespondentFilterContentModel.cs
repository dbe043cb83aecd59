/*
 * Gathers the data a respondent filter form needs: the filter DTO, available languages, panel
 * samples and survey and channel flags.
 */
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.API.Responses;
using Evsano.API.MultiMode.DTO;
using System.Collections.Generic;

namespace A4Survey.Models
{
	public class RespondentFilterContentModel
	{
		public RespondentFilterContentModel(bool forDistributions)
		{
			this.RespondentFilter = new RespondentFilterDTO();
			if (forDistributions)
			{
				// Distribution filters use the client-level exclusion list. This needs the freshly
				// created DTO to already hold a non-null ExclusionList.
				this.RespondentFilter.ExclusionList.Type = ExclusionListType.Client;
			}
		}

		public int ClientId { get; set; }
		public int SurveyId { get; set; }

		public IEnumerable<LanguageDTO> AvailableLanguages { get; set; }

		public bool DisplayPanelSamples { get; set; }
		public IEnumerable<PanelSampleDTO> AvailableSamples { get; set; }

		public RespondentFilterDTO RespondentFilter { get; set; }

		public bool IsOfflineSurvey { get; set; }
		public bool ExcludeEmptyEmails { get; set; }

		public bool HasSMSFeature { get; set; }
	}
}
