using System.ComponentModel.DataAnnotations;
using A4Survey.ValidationAttributes;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Sort settings for imported sample, passed on unchanged as ImportationSortSampleDTO.
    /// </summary>
    public class ImportationSortSampleModel
    {
        public ImportationSortSampleModel()
        {
            Sort = SortSampleTypeEnum.RandomShuffle;
            SelectedQuestions = "";
        }

        public int ProjectId { get; set; }

        public SortSampleTypeEnum Sort { get; set; }

        /// <summary>
        /// Questions must be given when sorting by a field (ascending or descending); an empty string
        /// fails in those cases.
        /// </summary>
        [RequiredWhen("Sort", SortSampleTypeEnum.Ascending, SortSampleTypeEnum.Descending)]
        public string SelectedQuestions { get; set; }

        public ImportationSortSampleDTO Convert()
        {
            return new ImportationSortSampleDTO
            {
                ProjectId = this.ProjectId,
                Sort = this.Sort,
                SelectedQuestions = this.SelectedQuestions,
            };
        }
    }
}
