/*
 * Wraps one lazily created, shared JavaScriptSerializer for general JSON work. It also hand-builds
 * JSON for report and page configurations by splicing stored settings JSON around serialized ids,
 * types and filters. Converters added through RegisterConverters apply to that shared instance and
 * so to every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.Model.ClientDatabase;

namespace Evsano.Data
{
    public class TorriraSerializer
    {
		private static JavaScriptSerializer Serializer => serializer.Value;
		/// <summary>
		/// Lazy&lt;T&gt; defaults to thread-safe creation, so only one serializer is built even
		/// when the first calls arrive concurrently.
		/// </summary>
		private static Lazy<JavaScriptSerializer> serializer = new Lazy<JavaScriptSerializer>(() => new JavaScriptSerializer());	
				

        public static string Serialize<T>(T value)
        {
            return Serializer.Serialize(value);
        }

        public static string Serialize(object value)
        {
            return Serializer.Serialize(value);
        }

        public static T Deserialize<T>(string value)
        {
            // Blank input gives default(T), such as null for reference types or 0 for int, instead
            // of a serializer error.
            if (string.IsNullOrWhiteSpace(value)) return default(T);
            return Serializer.Deserialize<T>(value);
        }

		public static T ConvertToType<T>(object value)
		{
			return Serializer.ConvertToType<T>(value);
		}


        public static void RegisterConverters(IEnumerable<JavaScriptConverter> converters)
        {
            Serializer.RegisterConverters(converters);
        }

        public static string SerializeReportConfiguration(ReportConfiguration configuration)
        {
            string settings = string.Empty;
            if (!string.IsNullOrWhiteSpace(configuration.Settings))
            {
                // Settings is treated as a JSON object whose outer braces are stripped and whose
                // members are appended; {"a":1} becomes ,"a":1.
                settings = "," + configuration.Settings.Substring(1, configuration.Settings.Length - 2);
            }
            return "{ \"Id\":" + configuration.Id.ToString() + ", \"Type\":" + configuration.Type.ToString() + ", \"Filter\":" + SerializeFilter(configuration.ReportConfigurationFilter) + settings + ",\"Sections\":" + SerializeReportSectionConfigurations(configuration.ReportSectionConfigurations) + "}";
        }

        public static string SerializeReportSectionConfigurations(IEnumerable<ReportSectionConfiguration> sectionConfigurations)
        {
            // Builds an object keyed by each section's Key, such as {"k1": {...},"k2": {...}}; an
            // empty sequence yields {}.
            return "{" + string.Join(",", sectionConfigurations.Select(sectionConfig => "\"" + sectionConfig.Key + "\": " + SerializeReportSectionConfiguration(sectionConfig))) + "}";
        }

        public static string SerializeReportSectionConfiguration(ReportSectionConfiguration sectionConfig)
        {
            // Visible is lowercased because bool.ToString gives "True". Substring(1) drops only
            // the opening brace of Settings, so its closing brace ends this object: {"x":2} yields
            // { "Id":1, "Type":2, "Visible":true,"x":2}.
            return "{ \"Id\":" + sectionConfig.Id.ToString() + ", \"Type\":" + sectionConfig.Type.ToString() + ", \"Visible\":" + sectionConfig.Visible.ToString().ToLower() + "," + sectionConfig.Settings.Substring(1);
        }

        public static string SerializeFilter(ReportConfigurationFilter filter)
        {
            // A null filter serializes to null, missing dates become empty strings, and conditions
            // are emitted in Position order.
            return TorriraSerializer.Serialize(filter == null ? null : new
            {
                DateFilterType = filter.DateFilterType,
                StartDate = filter.StartDateFilter.HasValue ? filter.StartDateFilter.Value.ToString("yyyy/MM/dd") : string.Empty,
                EndDate = filter.EndDateFilter.HasValue ? filter.EndDateFilter.Value.ToString("yyyy/MM/dd") : string.Empty,
                InterviewStatus = filter.InterviewStatus,
                ResponseFilterType = filter.ResponseFilterType,
                ResponseFilterSyntax = filter.ResponseFilterSyntax,
                ResponseFilterConditions = filter.ResponseFilterConditions.OrderBy(condition => condition.Position).Select(condition => new { position = condition.Position, variableName = condition.VariableName, _operator = condition.Operator, value = condition.Value })
            });
        }

        public static string SerializeUserPageConfiguration(UserPageConfiguration configuration)
        {
            // As with sections, the settings object's own closing brace closes the result.
            return "{ \"Id\":" + configuration.Id.ToString() + "," + configuration.Settings.Substring(1);
        }
    }
}
