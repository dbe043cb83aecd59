/*
 * Serializes ChartData with the base converters plus lower-case enum names. It also camel-cases
 * property names and omits null and default values.
 */
using Evsano.API.Charting;
using Evsano.API.DTO;
using Evsano.Framework.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI;
using static A4Survey.StateManagement.Context;

namespace A4Survey.Results
{
    //Changes from JsonNetActionResult
    //Name of enum added to the json string
    public class JsonNetChartActionResult : JsonNetActionResult
    {
        public JsonNetChartActionResult(ChartData data) 
            : base(data, convertFromUtc: true, dateTimeFormat: "G", camelCase: false, encodeHTML: false)
        { 
        }
        protected override IList<JsonConverter> GetConverters(ControllerContext context)
        {
            // Base converters come first, so the enum converter follows the date and permission
            // converters.
            var converters = base.GetConverters(context);
            converters.Add(new CustomStringEnumConverter { UseLowerCase = true });
            return converters;
        }
        protected override JsonSerializerSettings GetSerializerSettings(ControllerContext context)
        {
            var settings = base.GetSerializerSettings(context);
            // These are set after the base has built its settings, so they apply whatever the
            // camelCase flag says.
            settings.NullValueHandling = NullValueHandling.Ignore;
            settings.DefaultValueHandling = DefaultValueHandling.Ignore;
            settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
            return settings;
        }
    }
}
