/*
 * One textual comparison of a named variable with a value, as LookupFilter uses.
 */
namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Condition
    {
        public string VariableName { get; set; }

        public string Operator { get; set; }

        public string Value { get; set; }
    }
}
