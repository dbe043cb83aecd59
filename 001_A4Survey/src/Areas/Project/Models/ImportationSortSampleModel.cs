/*
 * Carries the sample sort choice for a project and passes it unchanged to an
 * ImportationSortSampleDTO.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;

namespace A4Survey.Areas.Project.Models
{
    public class ImportationSortSampleModel
    {
        public ImportationSortSampleModel()
        {
            Sort = SortSampleTypeEnum.None;
            SelectedQuestions = "";
        }

        public int ProjectId { get; set; }

        public SortSampleTypeEnum Sort { get; set; }

        /// <summary>
        /// With the default Sort None and an empty string, no questions are needed. ByCompleteness
        /// or OrderByQuota make them required.
        /// </summary>
        [RequiredWhen("Sort", SortSampleTypeEnum.ByCompleteness, SortSampleTypeEnum.OrderByQuota)]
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
