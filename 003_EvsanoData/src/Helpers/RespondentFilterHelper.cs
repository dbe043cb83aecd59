/*
 * Each filter criterion that is set becomes one span, and the spans are joined with ", " inside a
 * "filter-summary" div. Only the values are HTML-encoded; the resource labels go into the markup
 * as they are. Enum values show their EnumHelper label, or their enum name when that label is
 * null. A null filter with no count gives an empty div.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Responses;

namespace Evsano.Data.Helpers
{
	/// <summary>
	/// Renders the HTML summary of a respondent filter that the distributions, exports and e-mail
	/// tasks show beside their recipients, in the form of the case filter summary: one
	/// "label: value" item per criterion set, preceded by the respondent count when it is given.
	/// </summary>
	public static class RespondentFilterHelper
	{
		/// <summary>
		/// Slot 0 takes the label as is. Slot 1 takes a value that the caller has already passed
		/// through Encode.
		/// </summary>
		private const string Format = "<span class=\"filter-item\"><span>{0}</span>: <span class=\"filter-value\">{1}</span></span>";

		public static string GetRespondentFilterSummary(RespondentFilterDTO filter, int? respondentCount = null)
		{
			IList<string> itemFilters = new List<string>();

			if (filter != null)
			{
				if (filter.DispositionResults != null && filter.DispositionResults.Any())
				{
					itemFilters.Add(string.Format(Format, global::Resources.Labels.DispositionCode, Encode(string.Join(", ", filter.DispositionResults.Select(code => EnumHelper.GetEnumLabel(code) ?? code.ToString())))));
				}
				// The All value of each status enum means no restriction, so that criterion is
				// left out.
				if (filter.State != CaseStatusType.All)
				{
					itemFilters.Add(string.Format(Format, global::Resources.Labels.CaseStatus, Encode(EnumHelper.GetEnumLabel(filter.State) ?? filter.State.ToString())));
				}
				if (filter.EmailStatus != EmailStatus.All)
				{
					itemFilters.Add(string.Format(Format, global::Resources.Labels.EmailStatus, Encode(EnumHelper.GetEnumLabel(filter.EmailStatus) ?? filter.EmailStatus.ToString())));
				}
				if (filter.SMSStatus != SMSStatus.All)
				{
					itemFilters.Add(string.Format(Format, global::Resources.Labels.Status, Encode(EnumHelper.GetEnumLabel(filter.SMSStatus) ?? filter.SMSStatus.ToString())));
				}
				if (filter.Languages != null && filter.Languages.Any())
				{
					itemFilters.Add(string.Format(Format, global::Resources.Labels.Language, Encode(string.Join(", ", filter.Languages))));
				}
				if (filter.Devices != null && filter.Devices.Any())
				{
					itemFilters.Add(string.Format(Format, global::Resources.Labels.Device, Encode(string.Join(", ", filter.Devices.Select(device => EnumHelper.GetEnumLabel(device) ?? device.ToString())))));
				}
				if (filter.Samples != null && filter.Samples.Any())
				{
					itemFilters.Add(string.Format(Format, global::Resources.Labels.Sample, Encode(string.Join(", ", filter.Samples))));
				}
				if (!string.IsNullOrWhiteSpace(filter.Expression))
				{
					itemFilters.Add(string.Format(Format, global::Resources.Labels.Expression, Encode(filter.Expression)));
				}
				// Only the bounds that are set are shown, so an open range reads just "From x" or
				// "To y". Dates use the "g" (short date and time) pattern of the current culture.
				if (filter.LastActivity != null && (filter.LastActivity.Begin.HasValue || filter.LastActivity.End.HasValue))
				{
					var range = new List<string>();
					if (filter.LastActivity.Begin.HasValue)
					{
						range.Add(string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", global::Resources.Labels.From, Encode(filter.LastActivity.Begin.Value.ToString("g"))));
					}
					if (filter.LastActivity.End.HasValue)
					{
						range.Add(string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", global::Resources.Labels.To, Encode(filter.LastActivity.End.Value.ToString("g"))));
					}
					// The range parts are already encoded markup with their own value spans, so
					// they go in through this format and not through Format, which would wrap them
					// in a second value span.
					itemFilters.Add(string.Format("<span class=\"filter-item\"><span>{0}</span>: {1}</span>", global::Resources.Labels.LastActivity, string.Join(" ", range)));
				}
			}

			var summary = string.Join(", ", itemFilters);
			if (respondentCount != null)
			{
				// With a count of 12 and two items this gives "12 Cases (item1, item2)", using the
				// Cases label. With no items it gives "12 Cases ()".
				summary = string.Format("{0} {1} ({2})", respondentCount, global::Resources.Labels.Cases, summary);
			}

			return "<div class=\"filter-summary\">" + summary + "</div>";
		}

		/// <summary>
		/// HtmlEncode turns characters such as &lt;, &gt; and &amp; into entities, so a filter
		/// expression shows as text and not as markup.
		/// </summary>
		private static string Encode(string value)
		{
			return HttpUtility.HtmlEncode(value);
		}
	}
}
