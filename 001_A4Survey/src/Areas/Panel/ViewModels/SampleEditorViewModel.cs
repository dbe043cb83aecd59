/*
 * Edits a sample's name, optional maximum size, dynamic flag and filter definition. Name is
 * required.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class SampleEditorViewModel
    {
        public int SampleId { get; set; }

        [Required]
        public string SampleName { get; set; }

        /// <summary>
        /// Null means no maximum size was given.
        /// </summary>
        public int? MaxSize { get; set; }

        public bool Dynamic { get; set; }

        public string FilterDefinition { get; set; }

        public SampleEditorViewModel()
        {
        }
    }
}
