using Evsano.API.DTO;
using System;

namespace Evsano.API {
    /// <summary>
    /// Object used to request for an answer in a question.
    /// </summary>
    public class AnswerInfo {
        /// <summary>
        /// Identifies an answer by variable name and matrix index.
        /// </summary>
        public string VariableName { get; set; }
        public int Matrix { get; set; }
    }

}
