/*
 * Maps one row of a project's field options to a single choice: what happens when a time-slot
 * counter is full. Get reads the TIMESLOTS_SETTINGS section, finds the row whose identifier
 * matches the do-not-limit-quotas name, and turns its value into Exclude or NeverExclude. Put
 * loads the project's whole field-option table, rewrites that row's value, writes the full set
 * back, and then sends a settings-changed notification.
 */
using CommandCenter.API.Definition.Profiles;
using CommandCenter.API.Definition.Settings;
using CommandCenter.API.Enums;
using Evsano.Framework.Security;
using CommandCenter.CommandCenterDataSetTableAdapters;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    public class CallBackTimeSlotSettingsController : BaseApiController
    {
        [HttpResponseContentType(typeof(CallBackTimeSlotSettings))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId)
        {
            FieldOption view = new FieldOption();
            DataSet dataSet = new DataSet();
            var timeSlotsSettings = new CallBackTimeSlotSettings();

            // This replaces the empty DataSet created above with the one GetSection returns.
            dataSet = view.GetSection(projectId, Torrira.Data.RequiredFieldType.TIMESLOTS_SETTINGS);
            // With no rows at all, the choice defaults to Exclude. With rows but no matching
            // identifier, it keeps whatever value a new CallBackTimeSlotSettings holds.
            if (dataSet.Tables[0].Rows.Count == 0)
                timeSlotsSettings.OnTimeSlotsCounterFull = Enums.TimeSlotCounterFullEnum.Exclude;
            else
                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    // Only the exact string "1" counts as true, and it maps to Exclude. "0", null
                    // or any other text maps to NeverExclude.
                    var insValue = (dr.Field<string>("INSVALUE") == "1");
                    // Only the stored identifier is upper-cased, and == is case-sensitive, so a
                    // match needs the constant itself to be upper case.
                    if (dr["INSIDENT"].ToString().ToUpper() == FieldOption.strDoNotLimitQuotasWhenTimeSlotIsNotClosedINSNAME)
                        timeSlotsSettings.OnTimeSlotsCounterFull = insValue ? Enums.TimeSlotCounterFullEnum.Exclude : Enums.TimeSlotCounterFullEnum.NeverExclude;
                }


            return Request.CreateResponse(HttpStatusCode.OK, timeSlotsSettings);
        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId, [FromBody] CallBackTimeSlotSettings settings)
        {
            var view = new FieldOption();
            var dataSet = new DataSet();

            view.Fill(projectId, CurrentIdentity.DSUserId, dataSet);
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                
                // Only the matching row is changed, Exclude writing "1" and any other choice "0".
                // If no such row exists, Update still runs and the choice is not stored.
                if (dr["INSIDENT"].ToString().ToUpper() == FieldOption.strDoNotLimitQuotasWhenTimeSlotIsNotClosedINSNAME)
                    dr["INSVALUE"] = settings.OnTimeSlotsCounterFull == Enums.TimeSlotCounterFullEnum.Exclude ? "1" : "0";

            }

            view.Update(projectId, CurrentIdentity.DSUserId, dataSet);

            NHSocket.API.APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
