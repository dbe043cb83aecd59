using System;
using Evsano.API.Security;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Newtonsoft.Json;
using Resources;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Represen a log item
    /// </summary>
    public class ResponseLogDTO : IObfuscatable
    {
        /// <summary>
        /// Variable name value position 0
        /// </summary>
        public string Variable { get; set; }

        /// <summary>
        /// Variable type
        /// </summary>
        public VariableDataType VariableDataType { get; set; }

        /// <summary>
        /// Returns true if the variable is a file uploaded by the respondent in the survey
        /// </summary>
        public bool IsFileUpload { get { return VariableDataType == VariableDataType.File; } }

        /// <summary>
        /// Variable row value
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// Variable mention value
        /// </summary>
        public int Mention { get; set; }

        /// <summary>
        /// Variable value
        /// </summary>
        public string Content { get; set; }

        string answer = null;

        /// <summary>
        /// Extracts the file name for uploaded files
        /// </summary>
        public string Answer
        {
            get
            {
                // Computed once; later changes to Content or VariableDataType are not picked up,
                // and masking replaces Content but not an already cached answer.
                if (answer == null)
                {
                    // A file upload with null Content leaves answer null, so Answer returns null
                    // and is recomputed on each read.
                    if (IsFileUpload && Content != null)
                    {
                        // Unlike ResponseDTO this is not guarded, so malformed file JSON throws
                        // out of the getter; after masking, the placeholder text is parsed as JSON
                        // here.
                        var info = JsonConvert.DeserializeObject<FileUploadInfo>(Content);
                        if (info != null)
                        {
                            answer = info.FileName;
                        }
                    }
                    else
                    {
                        answer = Content;
                    }
                }

                return answer;
            }
        }

        /// <summary>
        /// Variable open end
        /// </summary>
        public string OpenEnd { get; set; }

        /// <summary>
        /// Variable creation source (despondent, callbackrespondent, agent, survey1,survye2, enum)
        /// </summary>
        public byte Source { get; set; }

        /// <summary>
        /// Variable creation source enumeration
        /// </summary>
        public ResponseSourceType SourceEnum
        {
            // Any byte is cast, including values with no ResponseSourceType member.
            get { return (ResponseSourceType)Source; }
        }

        /// <summary>
        /// Variable previous value
        /// </summary>
        public string PreviousContent { get; set; }

        string previousAnswer = null;

        /// <summary>
        /// Extracts the file name for uploaded files
        /// </summary>
        public string PreviousAnswer
        {
            get
            {
                // Same caching and parsing rules as Answer, applied to PreviousContent.
                if (previousAnswer == null)
                {
                    if (IsFileUpload && PreviousContent != null)
                    {
                        // Unguarded parse: malformed previous file JSON throws from the getter.
                        var info = JsonConvert.DeserializeObject<FileUploadInfo>(PreviousContent);
                        if (info != null)
                        {
                            previousAnswer = info.FileName;
                        }
                    }
                    else
                    {
                        previousAnswer = PreviousContent;
                    }
                }

                return previousAnswer;
            }
        }

        /// <summary>
        /// Variable previous openend
        /// </summary>
        public string PreviousOpenEnd { get; set; }

        /// <summary>
        /// Variable user gicing the variable value
        /// </summary>
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Variable when the variable value has been updated
        /// </summary>
        public DateTime Modified { get; set; }

        /// <summary>
        /// <see cref="IObfuscatable.ReplacePersonalDataWithPlaceholder"/>
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            IsPersonalInformationObfuscated = true;
            // Masks the raw values; Answer and PreviousAnswer already cached before this call
            // still return the unmasked text.
            Content = Labels.SecurePlaceholder;
            OpenEnd = Labels.SecurePlaceholder;
            PreviousContent = Labels.SecurePlaceholder;
            PreviousOpenEnd = Labels.SecurePlaceholder;
        }

        /// <summary>
        /// <see cref="IObfuscatable.IsPersonalInformationObfuscated"/>
        /// </summary>
        public bool IsPersonalInformationObfuscated { get; private set; }
    }

}
