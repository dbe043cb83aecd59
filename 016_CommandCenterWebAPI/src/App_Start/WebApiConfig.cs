/*
 * Per-controller attributes that change JSON output when placed on a controller class. One
 * replaces the controller's formatter list with a single JSON formatter that leaves out
 * null-valued properties. The other keeps the formatters and only sets the JSON formatter's
 * serializer culture to the invariant culture.
 */
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Converters.Projects;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Globalization;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace CommandCenter.WebAPI.App_Start
{
    public class IgnoreNullsJsonFormatterAttribute : Attribute, IControllerConfiguration
    {
        public void Initialize(HttpControllerSettings controllerSettings, HttpControllerDescriptor controllerDescriptor)
        {
            // Clearing first drops every inherited formatter, so this controller can respond only
            // through the JSON formatter added next.
            controllerSettings.Formatters.Clear();
            controllerSettings.Formatters.Add(new System.Net.Http.Formatting.JsonMediaTypeFormatter
            {
                SerializerSettings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            });
        }
    }

    public class InvariantCultureJsonFormatterAttribute : Attribute, IControllerConfiguration
    {
        public void Initialize(HttpControllerSettings controllerSettings, HttpControllerDescriptor controllerDescriptor)
        {
            // Only the culture changes; the existing JSON formatter and its other serializer
            // settings stay as inherited.
            controllerSettings.Formatters.JsonFormatter.SerializerSettings.Culture = CultureInfo.InvariantCulture;
        }
    }
}
