/*
 * Replaces a project's case access restrictions with a copy of another project's. Both restriction
 * tables are loaded and the target's rows are cleared. Each source row whose Criterion parses
 * without error against the target project is copied, stamped with the current user and the UTC
 * time. The whole set is then saved through ProjectUpdater.
 */
using Evsano.Framework.Security;
using DirectoryServer;
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Web;
using System.Web.Http;
using CommandCenter.API;
using Torrira.Common.Sql;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    public class CaseRestrictionsCopyController : BaseApiController
    {
        private const string caseRestrictionTableName = "CaseAccessRestriction";

        [HttpResponseContentType(typeof(CaseRestriction))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_ACCESSTO_CASE_RESTRICTION_DEFINITION")]
        public HttpResponseMessage Put(int projectId, int sourceProjectId)
        {
            var ds = new DataSet();
            var sourceDs = new DataSet();

            var cRestrictionDef = new CaseRestrictionDefinition();
            cRestrictionDef.FillRestrictionDefinition((uint) projectId, ds, caseRestrictionTableName);
            cRestrictionDef.FillRestrictionDefinition((uint)sourceProjectId, sourceDs, caseRestrictionTableName);

            // Rows are cleared before copying, so a source with no valid rows leaves the target
            // with no restrictions after the update.
            Tools.DeleteAllRows(ds.Tables[caseRestrictionTableName]);
            // The parser is built for the target project, so each criterion is checked against the
            // target, not the source, and rows that fail are skipped.
            var parser = new TorriraEquationParserWithDataSource(projectId);
            foreach (DataRow sourceRow in sourceDs.Tables[caseRestrictionTableName].Rows)
            {
                parser.ParseEquation(sourceRow["Criterion"].ToString());
                if (parser.HasError)
                    continue;
                var newRow = ds.Tables[caseRestrictionTableName].NewRow();
                // Assigning the whole ItemArray copies every column of the source row; only the
                // modifier and modified columns are then overwritten.
                newRow.ItemArray = sourceRow.ItemArray;
                newRow["modifiedBy"] = CurrentIdentity.DSUserId;
                newRow["modified"] = System.DateTime.UtcNow;
                ds.Tables[caseRestrictionTableName].Rows.Add(newRow);
            }

            ProjectUpdater.UpdateCaseRestrictionDefinition(CurrentIdentity.DSUserId, projectId, ds);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
