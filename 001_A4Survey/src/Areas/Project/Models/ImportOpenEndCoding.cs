/*
 * The file import form for open-end coding, with the target question name added.
 */
using A4Survey.Models;
using Evsano.Data;
using Evsano.Data.Exceptions;

namespace A4Survey.Areas.Project.Models
{
    public class ImportOpenEndCoding : ImportFileModel
    {
        public string QuestionName { get; set; }
    }
}
