/*
 * Reads and saves a project's callback time slots along with each slot's counters. GET fills the
 * time-slot table with the caller's time zone and converts it using the project id before paging,
 * sorting and searching. POST merges the submitted slots into the stored table and saves them
 * through ProjectUpdater. It then replaces each submitted slot's counter rows with the submitted
 * ones and finally notifies project settings. Slots are saved before any counters are written.
 */
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.CallBack;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using CommandCenter.Data;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Converters.CallBack;

namespace CommandCenter.WebAPI.Controllers.CallBack
{

    public class CallBackTimeSlotsController : BaseApiController
    {
        /// <summary>
        /// The table name is used for the time-slot fill and set again before the save.
        /// </summary>
        private const string TableName = "TimeSlot";
        /// <summary>
        /// Name of the table that holds one slot's counters during the fill and the update.
        /// </summary>
        private const string CounterTableName = "TimeSlotCounter";

        [HttpResponseContentType(typeof(IEnumerable<TimeSlot>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            CallBackTimeSlot callbackTimeslot = new CallBackTimeSlot();
            DataSet dstCallBackTimeslot = new DataSet();
            callbackTimeslot.Fill((uint)projectId, dstCallBackTimeslot, TableName, CurrentIdentity.TimeZone);
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(TimeSlotConverter.Convert(dstCallBackTimeslot, projectId), CurrentIdentity.Language, offset, limit, sort, search));
        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, [FromBody] IEnumerable<TimeSlot> timeslots)
        {
            CallBackTimeSlot callbackTimeSlot = new CallBackTimeSlot();
            DataSet dstCallBackTimeSlot = new DataSet();
            //fill the dataset
            callbackTimeSlot.Fill((uint)projectId, dstCallBackTimeSlot, TableName, CurrentIdentity.TimeZone);
            //merge the timeslots into the dataset
            TimeSlotConverter.Merge(timeslots, dstCallBackTimeSlot);
            // The merged table is renamed to TableName before it is handed to ProjectUpdater.
            dstCallBackTimeSlot.Tables[0].TableName = TableName;
            //save the dataset
            ProjectUpdater.UpdateCallBackTimeSlots(CurrentIdentity.DSUserId, projectId, dstCallBackTimeSlot, CurrentIdentity.TimeZone);

            // Save the timeslot counter
            foreach (TimeSlot timeslot in timeslots)
            {
                // For each submitted slot, the stored counters are loaded by slot Id and then
                // cleared, so only the submitted counters are saved. A slot with an empty counter
                // list is updated with an empty table.
                TimeSlotCounters timeSlotCounter = new TimeSlotCounters();
                DataSet dstTimeSlotCounter = new DataSet();

                //fill the dataset
                timeSlotCounter.Fill((uint)projectId, dstTimeSlotCounter, CounterTableName, timeslot.Id);

                //clear the dataset
                dstTimeSlotCounter.Tables[0].Clear();

                //get the new dataset from timeslot counter
                foreach (TimeSlotCounter rule in timeslot.TimeSlotCounters)
                {
                    // Each counter's Number is set to its slot's Id whatever the client sent. Slot
                    // 3 with two counters saves both with Number 3.
                    rule.Number = timeslot.Id;
                    dstTimeSlotCounter.Tables[0].ImportRow(TimeSlotCounterConverter.Convert(rule));
                }

                //save the dataset
                timeSlotCounter.Update((uint)projectId, dstTimeSlotCounter, CounterTableName, timeslot.Id);
            }

            // Project settings are notified once, after all slots and counters are saved.
            APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }

    }
}
