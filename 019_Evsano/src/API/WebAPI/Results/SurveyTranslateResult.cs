/*
 * Data contract for a survey translation import, holding one SurveyTranslateLanguageResult for
 * each imported language.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Results
{
    [DataContract]
    public class SurveyTranslateResult
    {
        [DataMember]
        [Description("Imported languages")]
        public IList<SurveyTranslateLanguageResult> ImportedLanguages { get; set; }
    }

    /// <summary>
    /// Pairs a language string with the number of items imported for that language.
    /// </summary>
    public class SurveyTranslateLanguageResult
    {
        [DataMember]
        [Description("Importation count")]
        public int Count { get; set; }

        [DataMember]
        [Description("Importation language")]
        public string Language { get; set; }
    }
}
