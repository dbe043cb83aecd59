/*
 * Page state for the open-end coding screen: the project, language options in one string, whether
 * the project has any open-ended question, and one permission flag per action. The action flags
 * cover create, modify, delete, find and replace, import and export.
 */
using A4Survey.Models;
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.Web;
using Evsano.API;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Evsano.Data;
using System.Security.Cryptography;
using Evsano.Resources;
using A4Survey.ValidationAttributes;

namespace A4Survey.Areas.Project.Models
{
    public class OpenEndCodingModel
    {
        public int ProjectId { get; set; }
        public string LanguageOptions { get; set; }
        public bool ContainsOpenEndQuestion { get; set; }
        public bool CanCreate { get; set; }
        public bool CanModify { get; set; }
        public bool CanDelete { get; set; }
        public bool CanFindAndReplace { get; set; }
        public bool CanImport { get; set; }
        public bool CanExport { get; set; }
    }
}
