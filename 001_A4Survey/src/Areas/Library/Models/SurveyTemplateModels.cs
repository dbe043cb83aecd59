using System.Collections.Generic;
using Evsano.API.Library;

namespace A4Survey.Areas.Library.Models
{
    /// <summary>
    /// The survey template library page (written from its controller): whether the user may change templates.
    /// </summary>
    public class SurveyTemplateModel
    {
        public bool CanModify { get; set; }
    }

    /// <summary>
    /// The properties editor of a survey template (written from the library controller): the template, its name and
    /// category, and the categories to pick from.
    /// </summary>
    public class PropertiesEditorModel
    {
        public PropertiesEditorModel(int themeId, string name, int categoryId, string categoryName, IEnumerable<CategoryDTO> categories)
        {
            ThemeId = themeId;
            Name = name;
            CategoryId = categoryId;
            CategoryName = categoryName;
            Categories = categories;
        }

        public int ThemeId { get; set; }
        public string Name { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public IEnumerable<CategoryDTO> Categories { get; set; }
    }
}
