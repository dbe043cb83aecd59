using System;
using Evsano.API.DTO;

namespace Evsano.API.Responses
{
    /// <summary>
    /// A DTO that wraps audio recordings promised by offline interviewers
    /// </summary>
    public class OfflineAudioRecordingDTO
    {
        /// <summary>
        /// Audio collection identifier
        /// </summary>
        public int FileId { get; set; }

        /// <summary>
        /// Promised audio respondent identifier
        /// </summary>
        [DataTableSearchable]
        public int RespondentId { get; set; }

        /// <summary>
        /// Variable identifier where the audio was promised
        /// </summary>
        [DataTableSearchable]
        public string VariableName { get; set; }

        /// <summary>
        /// Offline user identifier
        /// </summary>
        [DataTableSearchable]
        public int InterviewerId { get; set; }

        /// <summary>
        /// Offline username promised of the audio
        /// </summary>
        [DataTableSearchable]
        public string InterviewerUserName { get; set; }

        /// <summary>
        /// File Size in bytes
        /// </summary>
        public double FileSize { get; set; }

        /// <summary>
        /// Audio lenght in milliseconds
        /// </summary>
        public int AudioLength { get; set; }

        /// <summary>
        /// DateTime when the recording wasw collected
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// The audio lenght formatted as hh:mm:ss
        /// </summary>
        public string AudioLengthFormatted
        {
            get
            {
                // Starts from DateTime.MinValue (midnight) so the added seconds read directly as a
                // clock time.
                var dateOnly = new DateTime();
                // Milliseconds are truncated to whole seconds, and zero or negative lengths show
                // as 00:00:00; for example 125999 ms gives 125 s, shown as 00:02:05.
                var addSeconds = AudioLength > 0 ? AudioLength / 1000 : 0;
                dateOnly = dateOnly.AddSeconds(addSeconds);
                // HH wraps at 24 hours, so a recording of 25 hours displays as 01:00:00.
                return dateOnly.ToString("HH:mm:ss");
            }
        }

        /// <summary>
        /// The file size formatted as kb
        /// </summary>
        public double FileSizeKB
        {
            get
            {
                // Binary kilobytes: 2048 bytes gives 2.0.
                return FileSize / 1024;
            }
        }
    }

}
