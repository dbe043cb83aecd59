/*
 * Data contract for a module's interviewer-side settings: base identity, hold sound files,
 * advanced dialing switches, and keyed lists for transfer groups, IVR entries and advanced line
 * assignments. The constants are format strings whose {0} takes an index to build those keys, and
 * the constructor creates every collection empty so a new instance can be filled without null
 * checks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoModuleInterviewersDTO
    {
        /// <summary>
        /// Each key takes one index; for example string.Format(TransferPhoneKey, 3) gives
        /// "AdvanceTransferPhoneNo[3]".
        /// </summary>
        public const string TransferPhoneKey = "AdvanceTransferPhoneNo[{0}]";
        public const string TransferLineKey = "AdvanceTransferLine[{0}]";
        public const string TransferGroupInuseKey = "InUse[{0}]";
        public const string TransferGroupKey = "LineGroupNo[{0}]";

        public const string AdvanvedIvrKey = "AdvanceIVRList[{0}]";

        public ProntoModuleInterviewersDTO()
        {
            TransferGroup = new SortedList<string, string>();
            TransferInUse = new SortedList<string, string>();
            IVRList = new SortedList<string, string>();
            AdvancedLinesAssignment = new List<AdvancedLinesAssignment>();
        }

        #region Base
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

        #endregion

        #region Advanced Module

        [DataMember]
        public bool Advanced { get; set; }

        [DataMember]
        public string OnHoldSoundFile { get; set; }

        [DataMember]
        public string OnHoldSoundFileFormat { get; set; }
        #endregion

        #region Advanced
        [DataMember]
        public bool UnrestrainedUserDialing { get; set; }

        [DataMember]
        public bool Conference { get; set; }

        [DataMember]
        public bool SentDtmf { get; set; }

        [DataMember]
        public bool Transfer { get; set; }
        #endregion


        #region lines

        /// <summary>
        /// SortedList orders string keys with the default string comparer, not numerically, so
        /// "LineGroupNo[10]" sorts before "LineGroupNo[2]"; it also throws on Add with a key
        /// already present.
        /// </summary>
        [DataMember]
        public SortedList<string, string> TransferGroup { get; set; }

        [DataMember]
        public SortedList<string, string> TransferInUse { get; set; }
        #endregion

        #region IVR
        [DataMember]
        public SortedList<string, string> IVRList { get; set; }

        [DataMember]
        public IList<AdvancedLinesAssignment> AdvancedLinesAssignment { get; set; }

        #endregion

        [DataMember]
        public int? ProntoNo { get; set; }
    }

    /// <summary>
    /// Plain class without data contract attributes; Index and LineIndex are two separate integers,
    /// and nothing here ties one to the other.
    /// </summary>
    public class AdvancedLinesAssignment
    {
        public int Index { get; set; }
        public int LineIndex { get; set; }
        public string AdvancedTransferLine { get; set; }
        public string AdvancedPhonNumber { get; set; }
    }
}
