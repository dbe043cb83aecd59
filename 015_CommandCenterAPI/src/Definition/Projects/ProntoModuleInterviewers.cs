/*
 * Describes a module's interviewer-side telephony options as a data contract: sound files,
 * dialing, conference, DTMF and transfer flags, keyed transfer and IVR lists, and advanced line
 * assignments. The five key constants are format patterns in which {0} takes an index.
 */
using CommandCenter.API.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoModuleInterviewers
    {
        /// <summary>
        /// Passed to string.Format with index 3, TransferPhoneKey gives AdvanceTransferPhoneNo[3];
        /// the other four patterns work the same way.
        /// </summary>
        public const string TransferPhoneKey = "AdvanceTransferPhoneNo[{0}]";
        public const string TransferLineKey = "AdvanceTransferLine[{0}]";
        public const string TransferGroupInuseKey = "InUse[{0}]";
        public const string TransferGroupKey = "LineGroupNo[{0}]";
        public const string AdvanvedIvrKey = "AdvanceIVRList[{0}]";

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public ModuleType Type { get; set; }

        [DataMember]
        public ProntoModuleType ProntoModuleType { get; set; }

        [DataMember]
        public string ProjectSoundFileFormat { get; set; }

        [DataMember]
        public bool Advanced { get; set; }

        [DataMember]
        public string OnHoldSoundFile { get; set; }

        [DataMember]
        public string OnHoldSoundFileFormat { get; set; }

        [DataMember]
        public bool UnrestrainedUserDialing { get; set; }

        [DataMember]
        public bool Conference { get; set; }

        [DataMember]
        public bool SentDtmf { get; set; }

        [DataMember]
        public bool Transfer { get; set; }

        /// <summary>
        /// SortedList orders its entries by key as strings, so if keys follow these patterns, index
        /// 10 sorts before index 2, and adding a key that is already present throws.
        /// </summary>
        [DataMember]
        public SortedList<string, string> TransferGroup { get; set; }

        [DataMember]
        public SortedList<string, string> TransferInUse { get; set; }

        [DataMember]
        public SortedList<string, string> IVRList { get; set; }

        [DataMember]
        public IEnumerable<AdvancedLinesAssignment> AdvancedLinesAssignment { get; set; }

        [DataMember]
        public int ProntoNo { get; set; }
    }

    /// <summary>
    /// A plain class with no DataContract or DataMember, pairing an index and a line index with a
    /// transfer line and a phone number.
    /// </summary>
    public class AdvancedLinesAssignment
    {
        public int Index { get; set; }
        public int LineIndex { get; set; }
        public string AdvancedTransferLine { get; set; }
        public string AdvancedPhonNumber { get; set; }
    }
}
