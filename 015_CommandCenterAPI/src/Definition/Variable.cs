

/*
 * Describes one questionnaire variable as a data contract. It covers naming and labels, matrix
 * position, answer-count limits, numeric and code-width settings, system and personal-information
 * flags, and an input mask with bounds. It also holds a list of Choice entries, each with a code,
 * a label, and delete and open-end flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Variable
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Alias { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string ShortLabel { get; set; }
        [DataMember]
        public string LongLabel { get; set; }
        [DataMember]
        public bool MultipleMention { get; set; }
        [DataMember]
        public int MatrixNo { get; set; }
        [DataMember]
        public int MatrixLength { get; set; }
        [DataMember]
        public int MinAnswer { get; set; }
        [DataMember]
        public int MaxAnswer { get; set; }
        [DataMember]
        public bool IsNumeric { get; set; }
        [DataMember]
        public int CodeWidth { get; set; }
        /// <summary>
        /// ChoiceCount is stored, not computed from Choices, so the two agree only if whoever fills
        /// them keeps them in step.
        /// </summary>
        [DataMember]
        public int ChoiceCount { get; set; }
        [DataMember]
        public IEnumerable<Choice> Choices { get; set; }
        [DataMember]
        public bool IsSystem { get; set; }
        [DataMember]
        public bool IsPersonalInformation { get; set; }
        [DataMember]
        public string Mask { get; set; }
        /// <summary>
        /// The mask bounds are strings, not numbers, even when IsNumeric is set.
        /// </summary>
        [DataMember]
        public string MaskLowerBound { get; set; }
        [DataMember]
        public string MaskUpperBound { get; set; }
    }
    [DataContract]
    public class Choice
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public bool CanDelete { get; set; }
        [DataMember]
        public bool HasOpenEnd { get; set; }
    }

}
