/*
 * Groups Condition entries with an operator string and a syntax text for a lookup.
 */
namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class LookupFilter
    {
        public string Operator { get; set; }

        public string Syntax { get; set; }

        public Condition[] Conditions { get; set; }
    }
}
