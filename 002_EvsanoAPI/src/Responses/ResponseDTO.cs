using Newtonsoft.Json;
using Resources;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.API.Security;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Represent a survey response value
    /// </summary>
    public class ResponseDTO : IObfuscatable
    {
        /// <summary>
        /// Variable posdition
        /// </summary>
        public long Position { get; set; }

        /// <summary>
        /// Variable block
        /// </summary>
        [DataTableSearchable]
        public string Block { get; set; }

        /// <summary>
        /// Variable question
        /// </summary>
        [DataTableSearchable]
        public string Question { get; set; }

        /// <summary>
        /// Variable question text
        /// </summary>
        [DataTableSearchable]
        public string QuestionText { get; set; }

        /// <summary>
        /// Variable name
        /// </summary>
        public string Variable { get; set; }

        /// <summary>
        /// Variable data type
        /// </summary>
        public VariableDataType VariableDataType { get; set; }

        /// <summary>
        /// Variable matrix row
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// Variable value
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Cached answer; once set it is returned without re-reading Content, which lets masking
        /// override it.
        /// </summary>
        string answer = null;

        /// <summary>
        /// Variable value real answer
        /// </summary>
        public string Answer
        {
            get
            {
                // Blank Content skips conversion and falls through to returning Content as is.
                if (!string.IsNullOrWhiteSpace(Content))
                {

                    switch (VariableDataType)
                    {
                        case VariableDataType.File:
                            try
                            {
                                // Malformed JSON is swallowed and the answer falls back to Content
                                // below.
                                FileUploadInfo fileInfo = JsonConvert.DeserializeObject<FileUploadInfo>(Content);
                                if (fileInfo != null)
                                {
                                    answer = fileInfo.FileName;
                                }
                            }
                            catch
                            {
                            }
                            break;
                        case VariableDataType.Base64:
                            // Binary data is never shown; only a localized marker in parentheses.
                            answer = "(" + Resources.Labels.BinaryData + ")";
                            break;
                    }
                }

                // Reached for other data types and failed file parsing. After the first read the
                // field is no longer null, so later Content changes for these types are not
                // reflected.
                if (answer == null)
                {
                    answer = Content;
                }

                return answer;
            }
        }

        /// <summary>
        /// Variable open end value
        /// </summary>
        public string OpenEnd { get; set; }

        /// <summary>
        /// <see cref="IObfuscatable.ReplacePersonalDataWithPlaceholder"/>
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            IsPersonalInformationObfuscated = true;
            // Sets the cached field rather than Content, so Answer shows the placeholder while
            // Content keeps the original value.
            this.answer = Resources.Labels.SecurePlaceholder;
            OpenEnd = Resources.Labels.SecurePlaceholder;
        }

        /// <summary>
        /// <see cref="IObfuscatable.IsPersonalInformationObfuscated"/>
        /// </summary>
        public bool IsPersonalInformationObfuscated { get; private set; }

        /// <summary>
        /// States if the edit answer link should be enabled from the survey data information feature
        /// </summary>
        public bool IsEditButtonEnabled { get; set; }
    }

}
