/*
 * A Variable extended with the Choice entries it offers.
 */
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class VariableWithChoice : Variable
    {
        public IEnumerable<Choice> Choices { get; set; }
    }
}
