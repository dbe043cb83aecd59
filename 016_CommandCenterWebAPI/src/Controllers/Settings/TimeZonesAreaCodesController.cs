/*
 * Lists all area code mappings and adds new ones. Get loads every area code and every time zone
 * label for the caller's language and joins them in memory. It then hands the full array, with the
 * paging, sort and search arguments, to DataTableHelper.GetDataTableResult. Post inserts through
 * the data layer and answers 201 Created with a Location header.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Filters;

namespace CommandCenter.WebAPI.Controllers.Settings
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class TimeZonesAreaCodesController : BaseApiController
    {
        [HttpResponseContentType(typeof(TimeZoneAreaCode))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, String sort = null, String search = null)
        {
            // Here the language is passed as is, but it is lower-cased for the label lookup below.
            var dtRecords = Torrira.Data.TimeZones.GetTimeZonesAreaCode(CurrentIdentity.Language).Tables[0];
            var dtTimeZone = Torrira.Data.TimeZones.GetTimeZonesIdAndLabel(0, CurrentIdentity.Language.ToLower()).Tables[0];

            // Left outer join on TimeZone = id. An area code whose time zone has no label row is
            // kept, with TimeZone set to an empty string, instead of being dropped.
            var records = (from dr in dtRecords.AsEnumerable()
                           join drDisp in dtTimeZone.AsEnumerable()
                           on dr.Field<int>("TimeZone") equals drDisp.Field<int>("id") into tzRecords
                           from r in tzRecords.DefaultIfEmpty()
                           select new { dr, r }).Select(a => new TimeZoneAreaCode()
                           {
                               Code = a.dr.Field<string>("Code"),
                               Id = a.dr.Field<int>("id"),
                               Exchange = a.dr.Field<string>("Exchange"),
                               TimeZoneId = a.dr.Field<int>("TimeZone"),
                               TimeZone = a.r != null ? a.r.Field<string>("label") : string.Empty,
                           }).ToArray();

            // Paging, sorting and searching all happen after the full table has been loaded and
            // converted.
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(records, CurrentIdentity.Language, offset, limit, sort, search, null, true));
        }

        [HttpResponseContentType(typeof(TimeZoneAreaCode))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Post([FromBody]TimeZoneAreaCode areaCode)
        {
            Torrira.Data.TimeZones.AddTimeZonesAreaCode(areaCode.Code, areaCode.Exchange, areaCode.TimeZoneId, CurrentIdentity.Language.ToLower());

            var response = Request.CreateResponse(HttpStatusCode.Created, areaCode);
            // The link uses the Id from the request body, because the result of the insert is not
            // read.
            var link = Url.Link("TimeZonesApi", new { id = areaCode.Id });
            response.Headers.Location = new Uri(Request.RequestUri, link);
            return response;
        }
    }
}
