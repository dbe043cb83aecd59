/*
 * Carries the theme, questions and language to the template viewer as given, without processing
 * them.
 */
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Dynamic;
namespace A4Survey.Models
{
    public class TemplateViewerModel
    {
        public TemplateViewerModel(IEnumerable<IQuestion> questions, ITheme theme, string language)
        {
            Theme = theme;
            Questions = questions;
            Language = language;
        }
        public ITheme Theme { get; set; }
        public IEnumerable<IQuestion> Questions { get; set; }
        public string Language { get; set; }
    }
}
