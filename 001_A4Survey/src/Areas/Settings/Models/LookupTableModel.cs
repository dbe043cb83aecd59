/*
 * Form models for the lookup table screens: renaming, copying and importing a table. Name and
 * TableName use the shared RequiredField resource message. The copy and import models also carry
 * result fields, a done flag and an item count, which are filled after the action runs.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Resources;
using System.Web;

namespace A4Survey.Areas.Settings.Models
{
    public class LookupTableModel
    {
        public int Id { get; set; }
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Name { get; set; }
    }

    public class CopyLookupTableModel
    {
        public int Id { get; set; }
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Name { get; set; }
        public string SourceName { get; set; }
        public bool IsCopied { get; set; }
        public int CopiedItemsCount { get; set; }
    }

    public class ImportLookupTableModel
    {
        /// <summary>
        /// The form version shows the name field. Both constructors default the separator to a
        /// comma.
        /// </summary>
        public ImportLookupTableModel()
        {
            Separator = ',';
            ShowNameField = true;
        }
        /// <summary>
        /// Leaves ShowNameField false and fills TableName and TableInUse from the arguments.
        /// </summary>
        public ImportLookupTableModel(string name, bool inUse)
        {
            TableName = name;
            TableInUse = inUse;
            Separator = ',';
        }


        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string TableName { get; set; }
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public HttpPostedFileBase File { get; set; }
        /// <summary>
        /// A single char, so only one-character separators can be expressed.
        /// </summary>
        public char Separator { get; set; }
        public bool ShowNameField { get; set; }
        public bool TableInUse { get; set; }
        public bool IsImported { get; set; }
        public int ImportedItemsCount { get; set; }
        public IEnumerable<string> ImportMessages { get; set; }
    }
}
