using System.Collections.Generic;
using System.ComponentModel;
using Evsano.API.Security;
using Resources;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    /// <summary>
    /// Answer of one respondent to one variable, held as matrices of mentions.
    /// </summary>
    public class Answer : IObfuscatable
    {
        /// <summary>
        /// Unique name of the variable
        /// </summary>
        [Description("Unique name of the variable")]
        private string variableName = string.Empty;

        /// <summary>
        /// Id of the variable
        /// </summary>
        [Description("Id of the variable")]
        public int VariableId { get; set; }

        /// <summary>
        /// Unique name of the variable
        /// </summary>
        public string VariableName
        {
            // A new Answer starts from the field initializer, not null, until the setter runs.
            get
            {
                return this.variableName;
            }

            set
            {
                // Names are stored upper-cased, so "q1a" is read back as "Q1A"; null is kept as
                // null.
                this.variableName = value != null ? value.ToUpper() : value;
            }
        }

        /// <summary>
        /// Matrices of the answer
        /// </summary>
        [Description("Matrices of the answer")]
        public IEnumerable<Matrix> Matrices { get; set; }

        /// <summary>
        /// Replace the answer value with a placeholder & format to remove any personal data
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            // The flag is set before the loop. If Matrices or any Mentions is null, a
            // NullReferenceException is thrown with the flag already true and some mentions
            // already replaced.
            this.IsPersonalInformationObfuscated = true;
            foreach (var matrix in this.Matrices)
            {
                foreach (var mention in matrix.Mentions)
                {
                    // Both Value and OpenEnd are overwritten in place, so any other holder of
                    // these Mention objects sees the placeholder too. Index and IsImported are
                    // kept.
                    mention.Value = Labels.SecurePlaceholder;
                    mention.OpenEnd = Labels.SecurePlaceholder;
                }
            }
        }
        /// <summary>
        /// The private setter means code outside Answer cannot set this flag. Nothing in Answer
        /// sets it back to false.
        /// </summary>
        [Description("Answer is flagged as PII and obfuscated")]
        public bool IsPersonalInformationObfuscated { get; private set; }

        // Nested entities

        public class Matrix
        {
            /// <summary>
            /// Matrix index
            /// </summary>
            [Description("Matrix index")]
            public int Index { get; set; }
            
            /// <summary>
            /// Mentions of the answer matrix
            /// </summary>
            [Description("Mentions of the answer matrix")]
            public IEnumerable<Mention> Mentions { get; set; }

            /// <summary>
            /// Value and OpenEnd are the two fields the placeholder replaces.
            /// </summary>
            public class Mention
            {
                /// <summary>
                /// Mention index
                /// </summary>
                [Description("Mention index")]
                public int Index { get; set; }
             
                /// <summary>
                /// Asnwer value
                /// </summary>
                [Description("Asnwer value")]
                public string Value { get; set; }

                /// <summary>
                /// Answer open-end value
                /// </summary>
                [Description("Answer open-end value")]
                public string OpenEnd { get; set; }

                /// <summary>
                /// Answer value is imported
                /// </summary>
                [Description("Answer value is imported")]
                public bool IsImported { get; set; }
            }
        }
    }
}
