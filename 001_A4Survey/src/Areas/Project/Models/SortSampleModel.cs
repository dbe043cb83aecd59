/*
 * Form data for sorting a project's sample, turned by Convert into a BrowseSortSampleParamsDTO.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;

namespace A4Survey.Areas.Project.Models
{
    public class SortSampleModel
    {
        public int ProjectId { get; set; }

        public BrowseSortEnum BrowseSortEnumValue { get; set; }

        /// <summary>
        /// Variables are mandatory only for ascending or descending sorts; other sort values may
        /// leave it empty.
        /// </summary>
        [RequiredWhen("BrowseSortEnumValue", BrowseSortEnum.Asc, BrowseSortEnum.Desc)]
        public string Variables { get; set; }

        /// <summary>
        /// RandomShuffle is true only for Random; the sort value itself is passed along in every
        /// case.
        /// </summary>
        public BrowseSortSampleParamsDTO Convert()
        {
            return new BrowseSortSampleParamsDTO
            {
                RandomShuffle = BrowseSortEnumValue == BrowseSortEnum.Random,
                Sort = BrowseSortEnumValue,
                Variables = Variables
            };
        }
    }
}
