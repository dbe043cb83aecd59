/*
 * Wraps a criterion expression with its project id and a VariablesOnly flag.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Resources;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class CriterionExpressionCCModel
    {
        public int ProjectId { get; set; }

        public CriterionExpressionCCModel()
        {
            // A new model always starts with an empty expression instead of null.
            this.Expression = new CriterionExpressionCC();
        }

        public bool VariablesOnly { get; set; }

        public CriterionExpressionCC Expression { get; set; }
    }

}
