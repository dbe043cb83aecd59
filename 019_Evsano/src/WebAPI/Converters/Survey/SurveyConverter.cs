/*
 * Copies survey custom properties between the survey DTO and the API definition, mapping only Name
 * and Value. Both conversions are lazy, so the new objects are created only when the result is
 * enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Evsano.API.Survey;
using Evsano.API.WebAPI.Definition.Survey;

namespace Evsano.WebAPI.Converters.Survey;

public class SurveyConverter
{
    public static IEnumerable<SurveyCustomProperty> ConvertToCustomPropertiesDefinitions(IEnumerable<SurveyPropertyDTO> surveyCustomProperties)
    {
        // Map SurveyPropertyDTO to SurveyCustomProperty and return
        return surveyCustomProperties.Select(property => new SurveyCustomProperty()
        {
            Name = property.Name,
            Value = property.Value
        });
    }

    public static IEnumerable<SurveyPropertyDTO> ConvertToCustomPropertiesDefinitionDTOs(SurveyCustomProperty[] surveyCustomProperty)
    {
        return surveyCustomProperty.Select(property => new SurveyPropertyDTO()
        {
            Name = property.Name,
            Value = property.Value
        });
    }
}
