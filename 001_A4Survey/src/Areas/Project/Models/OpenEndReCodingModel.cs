/*
 * Form data for recoding open-ended answers. It holds find and replace codes and texts, an extra
 * code, the kind of recode, and where to search. The action applies either to selected respondent
 * mentions or to cases matched by a filter.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class OpenEndReCodingModel
    {
        /// <summary>
        /// FindCode is required only when a code is found and replaced.
        /// </summary>
        [RequiredWhen("RecodeType", RecodeType.FindAndReplace)]
        public string FindCode { get; set; }

        /// <summary>
        /// Required whatever RecodeType is chosen, unlike FindCode.
        /// </summary>
        [Required]
        public string ReplaceCode { get; set; }

        public string FindText { get; set; }

        public string ReplaceText { get; set; }

        public string AddCode { get; set; }


        public RecodeType RecodeType { get; set; }

        public SearchInType SearchInType { get; set; }

        public bool ApplyToSelection { get; set; }

        public int ProjectId { get; set; }

        public string QuestionName { get; set; }

        public List<RespondentCaseDTO> RespondentAndMentions { get; set; }

        public CaseFilterModel CaseFilter { get; set; }
    }
}
