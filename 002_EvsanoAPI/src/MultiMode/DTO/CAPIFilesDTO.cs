/*
 * Data contracts for file exchange: transfer settings, individual file records, interviewer
 * assignments for a file, and a request that pairs one file with several interviewers. Each class
 * carries data only. It is marked with DataContract, so DataContractSerializer writes only the
 * DataMember properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.MultiMode.DTO
{
    /// <summary>
    /// Holds one flag and three string lists. They are null until assigned, so readers should
    /// expect null as well as empty.
    /// </summary>
    [DataContract()]
    public class CAPIFilesSettingsDTO
    {
        [DataMember]
        public bool DeleteAfterSynch { get; set; }
        [DataMember]
        public List<string> RetrieveFile { get; set; }
        [DataMember]
        public List<string> BeforeSynch { get; set; }
        [DataMember]
        public List<string> AfterSynch { get; set; }
    }

    /// <summary>
    /// Both Size and FormattedSize travel as given. Nothing here derives one from the other, so a
    /// producer that changes Size must also update FormattedSize.
    /// </summary>
    [DataContract()]
    public class CAPIFileDTO
    {
        #region Properties
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public String Interviewer { get; set; }

        [DataMember]
        public String FileName { get; set; }

        [DataMember]
        public String FilePath { get; set; }

        [DataMember]
        public String Content { get; set; }

        [DataMember]
        public Int32 Size { get; set; }

        [DataMember]
        public String FormattedSize { get; set; }

        [DataMember]
        public DateTime ReceivedDate { get; set; }

        [DataMember]
        public Int32 Type { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// DateSent is a string rather than a DateTime, so its format is whatever the producer writes.
    /// </summary>
    [DataContract()]
    public class CAPIFileInterviewerDTO
    {
        #region Properties
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public Int32 InterviewerId { get; set; }

        [DataMember]
        public String DateSent { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Links one Id to a set of interviewer ids. The set is a lazy IEnumerable, so it may be
    /// enumerated more than once, and it may be null.
    /// </summary>
    [DataContract]
    public class CAPIFileInterviewersDTO
    {
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public IEnumerable<Int32> InterviewerIds { get; set; }
    }
}
