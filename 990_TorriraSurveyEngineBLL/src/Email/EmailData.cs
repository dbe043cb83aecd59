/*
 * Carries the arguments for one survey email job. DataContextEmailService passes each of these
 * properties to the distribute service's CreateSurveyEmail.
 */
using System.Collections.Generic;

namespace Torrira.SurveyEngine.BLL.Email
{
    /// <summary>
    /// Represent data to create a survey email job
    /// </summary>
    public class EmailData
    {
        public int SurveyId { get; set; }
        public string CustomSubject { get; set; }
        public string CustomMessage { get; set; }
        public IEnumerable<string> Recipients { get; set; }
        public string FromEmailAddress { get; set; }
        public IEnumerable<string> ReplyTo { get; set; }
        /// <summary>
        /// Cc is a single string, while Recipients and ReplyTo are sequences of addresses.
        /// </summary>
        public string Cc { get; set; }
        /// <summary>
        /// The answers travel as raw bytes and are handed on as they are.
        /// </summary>
        public byte[] SurveyAnswers { get; set; }
        public string SurveyName { get; set; }
        public int RespondentId { get; set; }
    }
}
