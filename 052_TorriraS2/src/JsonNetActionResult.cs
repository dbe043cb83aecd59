/*
 * MVC action result that writes Data to the response as JSON through Json.NET. Serialization uses
 * camel-cased property names, leaves dictionary keys unchanged, and adds
 * ObjectPermissionsConverter. GetConverters and GetSerializerSettings are virtual, so a subclass
 * can change the converters or the settings.
 */
using Evsano.Framework.JsonConverters;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Mvc;
using Torrira.Diagnostic;

namespace Torrira.S2
{
    public class JsonNetActionResult : ActionResult
    {
        public object Data { get; private set; }
        public bool ConvertFromUtc { get; private set; }
        public string DateTimeFormat { get; private set; }

        public JsonNetActionResult(object data, bool convertFromUtc = true, string dateTimeFormat = "G")
        {
            Data = data;
            ConvertFromUtc = convertFromUtc;
            DateTimeFormat = dateTimeFormat;
        }

        /// <summary>
        /// Builds a fresh list on each call; an override that adds converters should start from
        /// this base result so ObjectPermissionsConverter stays in place.
        /// </summary>
        protected virtual IList<JsonConverter> GetConverters(ControllerContext context)
        {
            List<JsonConverter> converters = new List<JsonConverter>();
            converters.Add(new ObjectPermissionsConverter());
            return converters;
        }
        protected virtual JsonSerializerSettings GetSerializerSettings(ControllerContext context)
        {
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
            {
                Converters = this.GetConverters(context)
            };
            // jsonSerializerSettings2 and defaultContractResolver2 point at the same objects as
            // their originals, so changes made through them land in the returned settings.
            JsonSerializerSettings jsonSerializerSettings2 = jsonSerializerSettings;
            Newtonsoft.Json.Serialization.DefaultContractResolver defaultContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver();
            Newtonsoft.Json.Serialization.DefaultContractResolver defaultContractResolver2 = defaultContractResolver;
            Newtonsoft.Json.Serialization.CamelCaseNamingStrategy camelCaseNamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy();
            camelCaseNamingStrategy.ProcessDictionaryKeys = false;
            // OverrideSpecifiedNames also camel-cases names set with JsonProperty, so a property
            // named "MyName" becomes "myName"; because ProcessDictionaryKeys is false, a
            // dictionary key "Q1" stays "Q1".
            camelCaseNamingStrategy.OverrideSpecifiedNames = true;
            defaultContractResolver2.NamingStrategy = camelCaseNamingStrategy;
            jsonSerializerSettings2.ContractResolver = defaultContractResolver;
            return jsonSerializerSettings;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            context.HttpContext.Response.ContentType = "application/json";
            // The whole payload is built as one string and then written, with the content type set
            // to application/json just before.
            context.HttpContext.Response.Write(JsonConvert.SerializeObject(Data, GetSerializerSettings(context)));
        }

        /// <summary>
        /// Try to get CultureInfo from string.
        /// </summary>
        CultureInfo GetCultureInfo(string language)
        {
            CultureInfo cultureInfo = CultureInfo.CurrentCulture;

            try
            {
                // The language is doubled into a culture name, so "de" is tried as "de-de"; if
                // creation throws, the en-us culture is used.
                cultureInfo = CultureInfo.CreateSpecificCulture(string.Format("{0}-{0}", language));
            }
            catch
            {
                cultureInfo = CultureInfo.CreateSpecificCulture("en-us");
            }
            return cultureInfo;
        }
    }
}
