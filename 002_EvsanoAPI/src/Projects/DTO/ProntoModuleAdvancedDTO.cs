/*
 * Flat data contract for a module's dialing settings: call disposition and progress analysis
 * switches, IVR script names for answered, machine-answered and dropped calls, pacing values, ring
 * and drop limits, and the case provider and number it uses.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoModuleAdvancedDTO
    {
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
        public bool UseAutomaticCallDisposition { get; set; }

        [DataMember]
        public bool CallProgressAnalysis { get; set; }

        [DataMember]
        public string TransferOnAnsIVRScriptName { get; set; }

        [DataMember]
        public string TransferOnAnsMachineIVRScriptName { get; set; }

        /// <summary>
        /// Cadence and DesiredDropRate are doubles, so fractional values are kept; no range or unit
        /// is enforced in this class.
        /// </summary>
        [DataMember]
        public double Cadence { get; set; }

        [DataMember]
        public double DesiredDropRate { get; set; }

        [DataMember]
        public int NbRingBeforeNoAnswer { get; set; }

        [DataMember]
        public bool TalkToAnsweringMachine { get; set; }


        [DataMember]
        public int MaxTimeBeforeDrop { get; set; }

        [DataMember]
        public string TransferOnDropIVRScriptName { get; set; }

        [DataMember]
        public int CaseProviderId { get; set; }

        /// <summary>
        /// ProntoNo is a non-nullable int here, unlike the nullable ProntoNo on ProntoModuleDTO.
        /// </summary>
        [DataMember]
        public int ProntoNo { get; set; }
    }
}
