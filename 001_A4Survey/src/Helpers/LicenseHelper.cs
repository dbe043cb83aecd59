/*
 * Renders the license administration tables as raw HTML strings for views and picks the expiry
 * warning text. LicenseCounters groups usage counters by category, hides categories whose client
 * feature toggles are off, and emits a boxed table for each category with rows built by
 * LicenseCounterRow. LicenseFeatures and LicenseDetails build similar tables for feature flags and
 * for a license's counters and features. Toggles and license state are read from
 * DataContext.Current on every call, so the output depends on the client in the current context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Evsano.API;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Data.Licensing;
using Evsano.Model.ClientDatabase;
using Resources;

namespace A4Survey.Helpers
{
	public static class LicenseHelper
	{
		public static MvcHtmlString LicenseCounters(this HtmlHelper helper, IEnumerable<LicenseCounter> licenseCounters, bool limits)
		{
			// Users counters are never shown. limits selects which counters are rendered: those
			// with IsGroupedWithLimits equal to it. Groups come out ordered by category.
			var groupedCounters = licenseCounters.Where(c => c.CounterType != LicenseCounterType.Users && c.IsGroupedWithLimits == limits).OrderBy(c => c.CounterCategory).GroupBy(c => c.CounterCategory).Select(g => new { g.Key, Counters = g });

			StringBuilder countersHTML = new StringBuilder();

			foreach (var group in groupedCounters)
			{
				// ExportReport depends on DisplayDataToggle and QualityManagement depends on
				// ExpertTorriraEnabled. A missing setting counts as off.
				if (group.Key == LicenseCounterCategoryType.ExportReport)
				{
					if (!DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.DisplayDataToggle.ToString(), false))
						continue;
				}

				if (group.Key == LicenseCounterCategoryType.QualityManagement)
				{
					if (!DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.ExpertTorriraEnabled.ToString(), false))
						continue;
				}

				// Reporting shows only when both the ExpertTorriraEnabled and DirectTorriraEnabled
				// toggles are on.
				if (group.Key == LicenseCounterCategoryType.Reporting)
				{
					if (!DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.ExpertTorriraEnabled.ToString(), false))
						continue;
					if (!DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.DirectTorriraEnabled.ToString(), false))
						continue;
				}

				if (group.Key != LicenseCounterCategoryType.Reporting || group.Key != LicenseCounterCategoryType.Panels)
				{
					// category start
					countersHTML.AppendLine("<div class=\"counter-group\">");
					countersHTML.AppendLine("<table class=\"data-table boxed\">");
					countersHTML.AppendFormat("<caption>{0}</caption>", EnumHelper.GetEnumLabel(group.Key));
					countersHTML.AppendLine("<tbody>");

				}

				if (group.Key == LicenseCounterCategoryType.Panels)
				{
					if (!DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.ExpertTorriraEnabled.ToString(), false))
						continue;
					if (!DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnablePanelManagement.ToString(), false))
						continue;
				}

				foreach (LicenseCounter counter in group.Counters)
					countersHTML.Append(LicenseCounterRow(counter));

				// With both DirectTorriraEnabled and EnablePanelManagement on, the QualityManagement
				// table is left open and the next group's markup follows inside it.
				if (group.Key == LicenseCounterCategoryType.QualityManagement)
				{
					if (DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.DirectTorriraEnabled.ToString(), false))
						if (DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnablePanelManagement.ToString(), false))
							continue;
				}

				countersHTML.AppendLine("</tbody>");
				countersHTML.AppendLine("</table>");
				countersHTML.AppendLine("</div>");
			}
			return new MvcHtmlString(countersHTML.ToString());
		}
		/// <summary>
		/// Builds one table row for a counter. A limit counter gets a title cell spanning two
		/// columns and only its maximum. A usage counter gets a title, a bar as wide as
		/// RemainingPercentage, and its used/max text.
		/// </summary>
		private static string LicenseCounterRow(LicenseCounter licenseCounter)
		{
			StringBuilder countersHTML = new StringBuilder();

			var isLimit = licenseCounter?.IsLimit ?? true;
			var percentage = isLimit ? 0 : licenseCounter.RemainingPercentage;
			var type = EnumHelper.GetEnumLabel(licenseCounter.CounterType);
			var max = Labels.NotAvailable;
			// The max text stays NotAvailable when there is no maximum, or when the maximum is 0
			// and not unlimited. Otherwise it is Unlimited or the number with group separators,
			// and usage counters put the used value in front: 1200 used of 5000 shows "1,200 /
			// 5,000" under an en-US culture.
			if (licenseCounter?.MaxValue != null)
			{
				if (licenseCounter.MaxValue.Value > 0 || licenseCounter.MaxValue.IsUnlimited)
				{
					if (licenseCounter.MaxValue.IsUnlimited)
						max = Labels.Unlimited;
					else
						max = licenseCounter.MaxValue.Value.ToString("N0");

					if (!licenseCounter.IsLimit)
						max = string.Format("{0:N0} / {1}", licenseCounter.UsedValue, max);
				}
			}


			// counter start
			countersHTML.AppendLine("<tr>");
			countersHTML.AppendFormat("<td class=\"title\" colspan=\"{0}\">{1}</td>", isLimit ? 2 : 1, type);

			// counter chart
			var cssClass = percentage > 70 ? "green" : percentage > 45 ? "yellow" : percentage > 20 ? "orange" : "red";

			if (!isLimit)
				countersHTML.AppendFormat("<td class=\"chart\"><div class=\"{0}\"><div style=\"width: {1}%;\"></div></div></td>", cssClass, percentage);

			string countDisplay;
			// counter values
			if (cssClass == "red" && max != Labels.Unlimited && !isLimit)
				countDisplay = string.Format("<div class=\"{0}\">{1}<span class=\"fa fa-warning\" style=\"margin-left: 5px;\"></span></div>", cssClass, max);
			else
				countDisplay = max;

			countersHTML.AppendFormat("<td class=\"counters\">{0}</td>", countDisplay);

			// counter end
			countersHTML.AppendLine("</tr>");

			return countersHTML.ToString();
		}

		/// <summary>
		/// Emits one row per feature in the given order, with a check icon when the feature is
		/// enabled and an empty cell otherwise.
		/// </summary>
		public static MvcHtmlString LicenseFeatures(this HtmlHelper helper, IEnumerable<LicenseFeature> licenseFeatures)
		{
			StringBuilder countersHTML = new StringBuilder();

			// category start
			countersHTML.AppendLine("<div class=\"counter-group\">");
			countersHTML.AppendLine("<table class=\"data-table boxed\">");
			countersHTML.AppendFormat("<caption>{0}</caption>", Titles.FeatureAccess);
			countersHTML.AppendLine("<tbody>");

			foreach (LicenseFeature feature in licenseFeatures)
			{
				// counter start
				countersHTML.AppendLine("<tr>");
				countersHTML.AppendFormat("<td class=\"title\">{0}</td>", EnumHelper.GetEnumLabel(feature.FeatureType));
				countersHTML.AppendFormat("<td class=\"counters\">{0}</td>", (feature.IsEnabled) ? helper.RenderIcon("check", string.Empty, Labels.Yes, IconStyle.None).ToHtmlString() : "");
				countersHTML.AppendLine("</tr>");
			}

			countersHTML.AppendLine("</tbody>");
			countersHTML.AppendLine("</table>");
			countersHTML.AppendLine("</div>");

			return new MvcHtmlString(countersHTML.ToString());
		}

		/// <summary>
		/// Lists a license's counter maximums and features in two captioned tables. In SaaS mode
		/// the values come from the counter and feature objects themselves, and otherwise from
		/// their CounterData and FeatureData. Each table is emitted only when its collection has
		/// items. The Users filter is applied after that test, so a license with only Users
		/// counters gets a counters table with no rows.
		/// </summary>
		public static MvcHtmlString LicenseDetails(this HtmlHelper helper, License license)
		{
			StringBuilder countersHTML = new StringBuilder();

			var isSaaS = Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.IsSaaS;

			if (license.Counters.Count() > 0)
			{
				countersHTML.AppendLine("<table class=\"data-table boxed\">");
				countersHTML.AppendFormat("<caption>{0}</caption>", "Counters");
				countersHTML.AppendLine("<tbody>");

				foreach (Counter counter in license.Counters.Where(c => c.CounterTypeEnum != LicenseCounterType.Users))
				{
					var isUnlimited = isSaaS ? counter.IsUnlimited : counter.CounterData.Unlimited;
					// A non-SaaS counter with no stored maximum falls back to the type's default
					// value.
					var maxValue = isSaaS ? counter.MaxValue : counter.CounterData.MaxValue.GetValueOrDefault();
					var maxLabel = isUnlimited ? Labels.Unlimited : maxValue.Value.ToString("N0");

					countersHTML.AppendLine("<tr>");
					countersHTML.AppendFormat("<td class=\"title\">{0}</td>", EnumHelper.GetEnumLabel(counter.CounterTypeEnum));
					countersHTML.AppendFormat("<td class=\"counters\">{0}</td>", maxLabel);
					countersHTML.AppendLine("</tr>");
				}
				countersHTML.AppendLine("</tbody>");
				countersHTML.AppendLine("</table>");
			}

			if (license.Features.Count() > 0)
			{
				countersHTML.AppendLine("<table class=\"data-table boxed\">");
				countersHTML.AppendFormat("<caption>{0}</caption>", "Features");
				countersHTML.AppendLine("<tbody>");

				foreach (Feature feature in license.Features)
				{
					var isEnabled = isSaaS ? feature.IsEnabled : feature.FeatureData.Enabled;

					countersHTML.AppendLine("<tr>");
					countersHTML.AppendFormat("<td class=\"title\">{0}</td>", EnumHelper.GetEnumLabel(feature.FeatureTypeEnum));
					countersHTML.AppendFormat("<td class=\"counters\">{0}</td>", (isEnabled) ? helper.RenderIcon("check", string.Empty, Labels.Yes, IconStyle.None).ToHtmlString() : "");
					countersHTML.AppendLine("</tr>");
				}
				countersHTML.AppendLine("</tbody>");
				countersHTML.AppendLine("</table>");
			}

			return new MvcHtmlString(countersHTML.ToString());
		}

		/// <summary>
		/// All five checks run against the current license before any result is tested. The first
		/// true one picks the message, in this order: whole license, total surveys, completed
		/// surveys/responses/content distribution messages, file storage, email invitations.
		/// Returns null when nothing is expiring.
		/// </summary>
		public static string GetExpiringLicenseMessage()
		{
			var expiringLicenseExists = DataContext.Current.License.HasExpiringLicense();
			var maxSurveysExpiring = DataContext.Current.License.CheckExpiring(LicenseCounterType.TotalSurveys);
			var completedSurveysExpiring = DataContext.Current.License.CheckExpiring(LicenseCounterType.CompletedSurveys) || DataContext.Current.License.CheckExpiring(LicenseCounterType.Responses) || DataContext.Current.License.CheckExpiring(LicenseCounterType.ContentDistributionMessagesCount);
			var diskStorageExpiring = DataContext.Current.License.CheckExpiring(LicenseCounterType.FileStorageSpace);
			var maxEmailInvitationsExpiring = DataContext.Current.License.CheckExpiring(LicenseCounterType.EmailInvitations);

			if (expiringLicenseExists)
				return InlineTexts.LicenseExpirationMessage;
			if (maxSurveysExpiring)
				return InlineTexts.MaxSurveysExpirationMessage;
			if (completedSurveysExpiring)
				return InlineTexts.CompletedSurveysExpirationMessage;
			if (diskStorageExpiring)
				return InlineTexts.DiskStorageExpirationMessage;
			if (maxEmailInvitationsExpiring)
				return InlineTexts.EmailInvitationsExpirationMessage;
			return null;
		}
	}
}
