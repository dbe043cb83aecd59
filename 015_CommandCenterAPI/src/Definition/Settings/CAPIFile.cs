using CommandCenter.API.Attributes;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    /// <summary>
    /// Contains CAPI files data.
    /// </summary>
    [DataContract]
    public class CAPIFile
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the interviewer name.
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Interviewer { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// Gets or sets the file size.
        /// </summary>
        [DataMember]
        public int Size { get; set; }

        /// <summary>
        /// Gets the formatted Size.
        /// </summary>
        [DataMember]
        public string FormattedSize
        {
            get
            {
                // Size is an int, so at most about 2 GB. The test is strictly greater, so exactly
                // 1073741824 bytes falls through and shows as "1024.00 Mb".
                if (Size > 1073741824) //? ...it's GBs
                {
                    // Dividing by 1024d forces floating-point maths, so 1610612736 shows as "1.50
                    // Gb" instead of truncating to 1.
                    return $"{(Size / 1024d / 1024 / 1024):0.00} Gb";
                }
                else if (Size > 1048576) //?... it's MBs
                {
                    // Exactly 1048576 bytes is not greater, so it shows as "1024 Kb" rather than
                    // "1.00 Mb".
                    return $"{(Size / 1024d / 1024):0.00} Mb";
                }
                else if (Size >= 1024) //? ...it'KB
                {
                    // The "0" format rounds, so 1536 bytes shows as "2 Kb" and 1023.5-KB values
                    // can read "1024 Kb".
                    return $"{(Size / 1024d):0} Kb";
                }

                // Anything under 1024 bytes, including zero or a negative value, shows as "1 Kb".
                return $"1 Kb";
            }
        }

        /// <summary>
        /// Gets or sets the received date.
        /// </summary>
        [DataMember]
        public DateTime ReceivedDate { get; set; }
    }
}
