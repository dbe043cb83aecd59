/*
 * Flat subset of Choice's fields, with a single Text string in place of its translation
 * dictionary.
 */
namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class ChoiceBasicInfo
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string ParentValue { get; set; }

        public string Text { get; set; }

        public int Position { get; set; }
    }
}
