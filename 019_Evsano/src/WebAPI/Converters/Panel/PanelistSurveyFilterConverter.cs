/*
 * Copies a web API panelist survey filter onto the panel layer's filter DTO, field for field.
 */
using Evsano.API.Panel;

namespace Evsano.WebAPI.Converters.Panel
{
	public class PanelistSurveyFilterConverter
	{
		public static PanelistSurveyFilterDTO Convert(API.WebAPI.Definition.Panel.Panel.PanelistSurveyFilter filter)
		{
			// A null filter yields null, not an empty DTO.
			if (filter == null)
			{
				return null;
			}

			return new PanelistSurveyFilterDTO
			{
				Active = filter.Active,
				Dispositions = filter.Dispositions,
				MatchAllProperties = filter.MatchAllProperties,
				MaxAccessDate = filter.MaxAccessDate,
				MinAccessDate = filter.MinAccessDate,
				Properties = filter.Properties,
				RespondentIsActive = filter.RespondentIsActive
			};
		}
	}
}
