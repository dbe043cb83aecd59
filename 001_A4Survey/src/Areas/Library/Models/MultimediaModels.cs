using System.Collections.Generic;
using Evsano.API.Library;
using Evsano.API.Multimedia;

namespace A4Survey.Areas.Library.Models
{
    /// <summary>
    /// The multimedia gallery page (written from its controller and view): the web path of the client's media and
    /// whether the user may change the gallery.
    /// </summary>
    public class MultimediaModel
    {
        public string WebPath { get; set; }
        public bool CanModify { get; set; }
    }

    /// <summary>
    /// The categories editor of a library (written from the multimedia gallery and survey templates controllers):
    /// the controller whose category actions the editor posts to.
    /// </summary>
    public class CategoriesEditorModel
    {
        public string ControllerName { get; set; }
    }

    /// <summary>
    /// The editor that moves library items to a category (written from its controllers): the categories to pick
    /// from and the current category, if the item has one.
    /// </summary>
    public class ItemsCategoryEditorModel
    {
        public ItemsCategoryEditorModel(IEnumerable<CategoryDTO> categories, string categoryName = null, int categoryId = 0)
        {
            Categories = categories;
            CategoryName = categoryName;
            CategoryId = categoryId;
        }

        public IEnumerable<CategoryDTO> Categories { get; set; }
        public string CategoryName { get; set; }
        public int CategoryId { get; set; }
    }

    /// <summary>
    /// The multimedia item editor (written from the gallery controller and the ItemEditor view): the file edited
    /// (id 0 for a new one), the categories, the media web path, the upload limit of the site (KB), whether the
    /// dialog stays open for the next item, and the message of the last save.
    /// </summary>
    public class ItemEditorModel
    {
        public ItemEditorModel(IEnumerable<CategoryDTO> categories, MultimediaFileDTO file, string webPath, bool addNew, int maxRequestLength)
        {
            Categories = categories;
            File = file;
            WebPath = webPath;
            AddNew = addNew;
            MaxRequestLength = maxRequestLength;
        }

        public IEnumerable<CategoryDTO> Categories { get; set; }
        public MultimediaFileDTO File { get; set; }
        public string WebPath { get; set; }
        public bool AddNew { get; set; }
        public int MaxRequestLength { get; set; }
        public string confirmationMessage { get; set; }
    }
}
