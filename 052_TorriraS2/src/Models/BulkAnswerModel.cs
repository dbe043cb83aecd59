/*
 * Request body for submitting several answers at once, together with a disposition code, a
 * language and a flag for ending the survey session.
 */
using System.Collections.Generic;
using Evsano.API.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.S2.Models
{
    public class BulkAnswerModel
    {
        /// <summary>
        /// The disposition code is read and written as its enum member name instead of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DispositionCode DispositionCode { get; set; }
        public string Language { get; set; }
        public bool EndSurveySession { get; set; }
        public IList<AnswerModel> Answers { get; set; }
    }
}
