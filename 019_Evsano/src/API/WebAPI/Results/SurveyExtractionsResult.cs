/*
 * Data contract listing a survey's extractions, each with an id, a name, a TaskStatus and a result
 * file id.
 */
using Evsano.API.Enums;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Results
{
    [DataContract]
    public class SurveyExtractionsResult
    {
        [DataMember]
        [Description("Survey extractions")]
        public IList<ExtractionResult> Extractions { get; set; }
    }
}
