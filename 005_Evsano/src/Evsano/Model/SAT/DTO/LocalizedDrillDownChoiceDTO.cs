using Evsano.API.Entities;

namespace Evsano.Model.SAT.DTO
{
    /// <summary>
    /// Holds a question and its choice.
    /// </summary>
    public class LocalizedDrillDownChoiceDTO
    {
        /// <summary>
        /// Variable Id
        /// </summary>
        public int VariableId { get; set; }
        /// <summary>
        /// Choice instance.
        /// </summary>
        public IChoice Choice { get; set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LocalizedDrillDownChoiceDTO()
        { }

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="variableId">Variable Id</param>
        /// <param name="choice">Choice instance.</param>
        public LocalizedDrillDownChoiceDTO(int variableId, IChoice choice)
        {
            // The choice reference is kept as passed, not copied, and null is accepted.
            VariableId = variableId;
            Choice = choice;
        }
    }
}
