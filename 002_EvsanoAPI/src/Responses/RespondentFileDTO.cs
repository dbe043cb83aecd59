using Evsano.API.DTO;
using Evsano.API.SurveyEngine;
using Newtonsoft.Json;
using System;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Wraps the information about a file uploaded by the respondent in a Survey
    /// </summary>
    public class RespondentFileDTO
    {
        private string content;
        private FileUploadInfo fileInfo;

        /// <summary>
        /// Respondent identifier
        /// </summary>
        public int RespondentId { get; set; }

        /// <summary>
        /// Variable Position identifier
        /// </summary>
        public long Position { get; set; }

        /// <summary>
        /// Block name where the file was submited
        /// </summary>
        [DataTableSearchable]
        public string Block { get; set; }

        /// <summary>
        /// Identifier for the question where the file was submitted
        /// </summary>
        [DataTableSearchable]
        public int QuestionId { get; set; }

        /// <summary>
        /// Question name where the file was submitted
        /// </summary>
        public string Question { get; set; }

        /// <summary>
        /// Variable identifier where the file was submitted
        /// </summary>
        [DataTableSearchable]
        public int VariableId { get; set; }

        /// <summary>
        /// Variable name
        /// </summary>
        public string Variable { get; set; }

        /// <summary>
        /// Variable row value for questions answered in matrix style
        /// </summary>
        public int Matrix { get; set; }

        /// <summary>
        /// Serialized JSON string that stores file information
        /// </summary>
        [DataTableSearchable]
        public string Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
                if (!string.IsNullOrEmpty(this.content))
                {
                    try
                    {
                        // A successful parse replaces fileInfo; setting null or empty Content
                        // leaves the previous fileInfo in place.
                        fileInfo = JsonConvert.DeserializeObject<FileUploadInfo>(this.content);
                    }
                    catch (Exception)
                    {
                        // The new object is discarded, so on malformed JSON fileInfo keeps its
                        // previous value, which may be null.
                        new FileUploadInfo();
                    }
                }
            }
        }

        /// <summary>
        /// File name submiffed
        /// </summary>
        public string FileName
        {
            get
            {
                // No parsed info (never set, empty, or malformed first value) gives an empty name
                // rather than null.
                if (fileInfo == null)
                {
                    return string.Empty;
                }
                else
                {
                    return fileInfo.FileName;
                }
            }
        }

        /// <summary>
        /// File size in kb
        /// </summary>
        public float FileSize
        {
            get
            {
                if (fileInfo == null)
                {
                    return 0f;
                }
                else
                {
                    // Size comes from the parsed info in KB; with no info the size reads 0.
                    return fileInfo.SizeKB;
                }
            }
        }

    }
}
