/*
 * Data contract summarizing a survey import, with ints counting the imported blocks, questions,
 * logics and actions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Results
{
    [DataContract]
    public class SurveyImportResult
    {
        [DataMember]
        [Description("Imported Blocks")]
        public int ImportedBlocks { get; set; }

        [DataMember]
        [Description("Imported Questions")]
        public int ImportedQuestions { get; set; }

        [DataMember]
        [Description("Imported Logics")]
        public int ImportedLogics { get; set; }

        [DataMember]
        [Description("Imported Actions")]
        public int ImportedActions { get; set; }

        /// <summary>
        /// Holds strings rather than a count, so callers learn which questions were appended, not
        /// only how many.
        /// </summary>
        [DataMember]
        [Description("Appended Questions")]
        public IList<string> AppendedQuestions { get; set; }
    }
}
