/*
 * Writes an object to the response as JSON using Json.NET. Dates are formatted in the session
 * language's culture and, by default, converted from UTC into the session's time zone. The
 * constructor fixes the options. ExecuteResult asks GetSerializerSettings for settings, and that
 * method in turn calls GetConverters. Derived results override those two virtual methods to add
 * converters or change settings.
 */
using Evsano.API.DTO;
using Evsano.Framework.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Mvc;
using System.Web.UI;
using static A4Survey.StateManagement.Context;

namespace A4Survey.Results
{
    public class JsonNetActionResult : ActionResult
    {
        public object Data { get; private set; }

        public bool ConvertFromUtc { get; private set; }

        public string DateTimeFormat { get; private set; }

        public bool CamelCase { get; private set; }

        /// <summary>
        /// Unlike the other options this one has a public setter. It is read when the settings are
        /// built during execution, so a change made before then takes effect.
        /// </summary>
        public bool EncodeHTML { get; set; }
        /// <summary>
        /// The date format defaults to "G", the general date pattern with long time.
        /// </summary>
        public JsonNetActionResult(object data, bool convertFromUtc = true, string dateTimeFormat = "G", bool camelCase = false, bool encodeHTML = false)
        {
            Data = data;
            ConvertFromUtc = convertFromUtc;
            DateTimeFormat = dateTimeFormat;
            CamelCase = camelCase;
            EncodeHTML = encodeHTML;
        }

        protected virtual IList<JsonConverter> GetConverters(ControllerContext context)
        {
            var result = new List<JsonConverter>();
            // The session comes from the controller's context, so this needs a controller whose
            // context has a session.
            var session = context.Controller.GetContext().Session;
            if (ConvertFromUtc)
            {
                // With conversion on, dates are shifted into the session time zone. Otherwise they
                // are written in the given format with no conversion.
                result.Add(new UserTimeZoneDateTimeConverter { Culture = GetCultureInfo(session.Language), DateTimeFormat = DateTimeFormat, TimeZone = session.TimeZone });
            }
            else
            {
                result.Add(new IsoDateTimeConverter { Culture = GetCultureInfo(session.Language), DateTimeFormat = DateTimeFormat });
            }
            // The permissions converter is always added. The HTML converter comes after it when
            // EncodeHTML is set.
            result.Add(new Evsano.Framework.JsonConverters.ObjectPermissionsConverter());
            if (EncodeHTML)
            {
                result.Add(new EncodeHtmlConverter());
            }
            return result;
        }
        protected virtual JsonSerializerSettings GetSerializerSettings(ControllerContext context)
        {
            var settings = new JsonSerializerSettings() { Converters = GetConverters(context) };

            if (CamelCase)
            {
                // Dictionary keys keep their case, while properties with explicitly specified
                // names are still camel-cased.
                settings.ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new CamelCaseNamingStrategy
                    {
                        ProcessDictionaryKeys = false,
                        OverrideSpecifiedNames = true

                    }
                };

                // Camel-case output also drops null and default-valued members.
                settings.NullValueHandling = NullValueHandling.Ignore;
                settings.DefaultValueHandling = DefaultValueHandling.Ignore;
            }
            if (EncodeHTML)
            {
                settings.StringEscapeHandling = StringEscapeHandling.EscapeHtml;
            }
            return settings;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            context.HttpContext.Response.ContentType = "application/json";
            context.HttpContext.Response.Write(JsonConvert.SerializeObject(Data, GetSerializerSettings(context)));
        }

        private CultureInfo GetCultureInfo(string language)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // The language is doubled into a culture name, so "fr" becomes "fr-fr". If that
                // fails, en-us is used, so the CurrentCulture starting value is always replaced.
                culture = CultureInfo.CreateSpecificCulture(string.Format("{0}-{0}", language));
            }
            catch
            {
                culture = CultureInfo.CreateSpecificCulture("en-us");
            }
            return culture;
        }

    }
}
