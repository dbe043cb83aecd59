/*
 * Declares the Response record, a property bag holding respondent, question, matrix, mention and
 * content values alongside project, call and audit fields. Its empty constructor leaves every
 * member at its language default.
 */
using System;

namespace Torrira.DTS.Importation
{
    internal class Response
    {

        public string RpsRespondent { get; set; }
        public string RpsQuestion { get; set; }
        public long RpsMatrix { get; set; }
        public int RpsMention { get; set; }
        public string RpsContent { get; set; }
        public string RpsOpened { get; set; }
        public int RpsType { get; set; }
        public int ProjectId { get; set; }
        /// <summary>
        /// CollectMode is a non-nullable int here, while Respondent and Historic declare it as
        /// int?, so copying from those types needs a value for null.
        /// </summary>
        public int CollectMode { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime Modified { get; set; }
        public string Source { get; set; }
        public int CallId { get; set; }
        public string QuestionOrder { get; set; }
        public string ChoiceOrder { get; set; }

        ///
        /// <summary>
        /// Initializes a new instance of <see cref="Response"/> class.
        /// </summary>
        /// 
        public Response()
        {
        }
    }

}
