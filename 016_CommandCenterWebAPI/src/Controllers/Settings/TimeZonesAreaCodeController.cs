/*
 * Reads, updates and deletes one area code to time zone mapping through the Torrira.Data.TimeZones
 * data layer. The caller's language is passed in lower case to the lookup and the update.
 */
using System;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Filters;

namespace CommandCenter.WebAPI.Controllers.Settings
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class TimeZonesAreaCodeController : BaseApiController
    {
        [HttpResponseContentType(typeof(TimeZoneAreaCode))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int areaCodeId)
        {
            var ds = Torrira.Data.TimeZones.GetTimeZonesAreaCodeById(areaCodeId, CurrentIdentity.Language.ToLower());

            var record = new TimeZoneAreaCode();
            // When nothing is found the action still answers 200 with an empty TimeZoneAreaCode
            // rather than a not-found status. If several rows come back, only the first is read.
            if (ds != null && ds.Tables != null && ds.Tables[0].Rows.Count > 0)
            {
                var dr = ds.Tables[0].Rows[0];

                record.Code = dr.Field<string>("Code");
                // Field<int> throws on a DBNull value, so the id and TimeZone columns must be
                // non-null in the result.
                record.Id = dr.Field<int>("id");
                record.Exchange = dr.Field<string>("Exchange");
                record.TimeZoneId = dr.Field<int>("TimeZone");
                // label holds the time zone's display text, while the TimeZone column holds its
                // numeric id.
                record.TimeZone = dr.Field<string>("label");
            }
            return Request.CreateResponse(HttpStatusCode.OK, record);
        }

        [HttpResponseContentType(typeof(TimeZoneAreaCode))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Put(int areaCodeId, TimeZoneAreaCode areaCode)
        {
            Torrira.Data.TimeZones.UpdateTimeZonesAreaCode(areaCodeId, areaCode.Code, areaCode.Exchange, areaCode.TimeZoneId, CurrentIdentity.Language.ToLower());
            // The key comes from the route argument, and the response echoes the request body
            // unchanged.
            return Request.CreateResponse(HttpStatusCode.OK, areaCode);
        }

        [HttpResponseContentType(typeof(TimeZoneAreaCode))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Delete(int areaCodeId)
        {
            Torrira.Data.TimeZones.DeleteTimeZonesAreaCode(areaCodeId);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
