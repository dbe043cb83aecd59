/*
 * Reads and adds callback shifts for a project. GET fills the shift table with the caller's time
 * zone and converts it to Shift objects before paging, sorting and searching. POST loads the
 * existing shifts and gives the new one the next shift number. It appends the shift, saves the
 * table and answers 201 with a Location header built from the CallBackShiftsApi route.
 */
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.CallBack;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Converters.CallBack;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.CallBack
{

    public class CallBackShiftsController : BaseApiController
    {
        /// <summary>
        /// The table name is used for both the fill and the update of the shift dataset.
        /// </summary>
        private const string TableName = "CallBackShift";

        [HttpResponseContentType(typeof(IEnumerable<Shift>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            CallBackShift callbackShift = new CallBackShift();
            DataSet dstCallBackShift = new DataSet();
            // The caller's time zone is passed to Fill, and ShiftConverter turns the filled
            // dataset into the returned shifts.
            callbackShift.Fill((uint)projectId, dstCallBackShift, TableName, CurrentIdentity.TimeZone);
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(ShiftConverter.Convert(dstCallBackShift), CurrentIdentity.Language, offset, limit, sort, search));
        }


        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, [FromBody] CommandCenter.API.Definition.CallBack.Shift shift)
        {
            CallBackShift callbackShift = new CallBackShift();
            DataSet dstCallBackShift = new DataSet();
            //fill the dataset
            callbackShift.Fill((uint)projectId, dstCallBackShift, TableName, CurrentIdentity.DSUserId);
            //get the new dataset from shift
            shift.Id = dstCallBackShift.Tables.Count > 0 && dstCallBackShift.Tables[0].Rows.Count > 0
                ? (int)dstCallBackShift.Tables[0].Compute("Max(ShiShift)", "") + 1
                : shift.Id = 1;
            // RowIndex gets the same next number as Id. With stored shifts numbered up to 5, both
            // become 6. With no table or no rows, both become 1.
            shift.RowIndex = dstCallBackShift.Tables.Count > 0 && dstCallBackShift.Tables[0].Rows.Count > 0
                ? (int)dstCallBackShift.Tables[0].Compute("Max(ShiShift)", "") + 1
                : shift.Id = 1;
            // The new shift is converted to a row and imported into the loaded table, so the
            // update writes the stored shifts and the new one together.
            DataRow datarow = ShiftConverter.Convert(shift);
            dstCallBackShift.Tables[0].ImportRow(datarow);
            dstCallBackShift.Tables[0].TableName = TableName;
            //save the dataset
            callbackShift.Update((uint)projectId, CurrentIdentity.DSUserId, dstCallBackShift, dstCallBackShift.Tables[0].TableName, CurrentIdentity.TimeZone);
            // Project settings are notified after the save and before the response is built.
            APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

            var response = Request.CreateResponse(HttpStatusCode.Created, shift);
            // Url.Link builds the link from the CallBackShiftsApi route using projectId and the
            // new Id. The link is then resolved against the request URI to form the Location
            // header.
            string uri = Url.Link("CallBackShiftsApi", new { projectId, shift.Id });
            response.Headers.Location = new System.Uri(Request.RequestUri, uri);
            return response;
        }

    }
}
