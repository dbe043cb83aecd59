/*
 * Writes any object to the HTTP response as JSON through Json.NET rather than the MVC serializer.
 * The only hook for extra converters is the virtual GetConverters.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace Torrira.WebScheduler.App_Start.Results {
    public class JsonNetActionResult : ActionResult {
        public object Data { get; private set; }

        public JsonNetActionResult(object _data) {
            this.Data = _data;
        }

        /// <summary>
        /// The base version returns an empty list, so a subclass overrides it to add converters
        /// such as date handling based on the request context.
        /// </summary>
        protected virtual IList<JsonConverter> GetConverters(ControllerContext _context) =>
            new List<JsonConverter>();

        public override void ExecuteResult(ControllerContext _context) {
            _context.HttpContext.Response.ContentType = "application/json";
            _context.HttpContext.Response.Write(JsonConvert.SerializeObject(Data, new JsonSerializerSettings {
                Converters = GetConverters(_context)
            }));
        }

        private CultureInfo GetCultureInfo(string _language) {
            try {
                // Builds the culture name by repeating the code, so "fr" becomes "fr-fr". Any
                // exception, such as an unknown name, falls back to en-us.
                return CultureInfo.CreateSpecificCulture($"{_language}-{_language}");
            } catch { return CultureInfo.CreateSpecificCulture("en-us"); }
        }
    }
}
