/*
 * Groups questions of a questionnaire into a block with an id, name, settings, randomizations and
 * a theme, plus skip and display logic strings; it shares IElementWithSettings and ISkippable with
 * Axis and Choice.
 */
using System.Collections.Generic;
using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition.Questionnaire;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Block : IElementWithSettings, ISkippable
    {
        public int Id { get; set; }
        
        public string Name { get; set; }

        public IDictionary<string, object> Settings { get; set; }

        public IEnumerable<Question> Questions { get; set; }

        public IEnumerable<Randomization> Randomizations { get; set; }

        public Theme Theme { get; set; }

        public string SkipLogic { get; set; }

        public string DisplayLogic { get; set; }
    }
}
