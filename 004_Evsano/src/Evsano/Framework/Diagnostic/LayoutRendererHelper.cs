/*
 * Defines NLog layout renderers, registered under the names in their LayoutRenderer attributes.
 * They write the current user and client ids from ApplicationStateProvider.ContextInfo, the survey
 * and panel ids from the session, and the numeric log level. Each renderer appends a single int to
 * the builder, taken from LayoutRendererHelper or from the event itself.
 */
using System.Web;
using NLog.LayoutRenderers;

namespace Evsano.Framework.Diagnostic
{
	public static class LayoutRendererHelper
	{
		public static int GetContextItemValue(ContextKey key)
		{
			// Keys other than ClientId and UserId, such as SurveyId, give 0 here.
			int value = 0;

			if (key == ContextKey.ClientId)
			{
				value = ApplicationStateProvider.ContextInfo.ClientId; 
			}
			else if (key == ContextKey.UserId)
			{
				value = ApplicationStateProvider.ContextInfo.UserId;
			}

			return value;
		}

		public static int GetSessionItemValue(ContextKey key)
		{
			// The enum member name is the session key, so ContextKey.PanelId reads the "PanelId"
			// entry as an int.
			return ApplicationStateProvider.Session.GetValue<int>(key.ToString());
		}
	}

	[LayoutRenderer("contextUserId")]
	public class ContextUserIdLayoutRenderer : LayoutRenderer
	{
		protected override void Append(System.Text.StringBuilder builder, NLog.LogEventInfo logEvent)
		{
			builder.Append(LayoutRendererHelper.GetContextItemValue(ContextKey.UserId));
		}
	}

	[LayoutRenderer("contextClientId")]
	public class ContextClientIdLayoutRenderer : LayoutRenderer
	{
		protected override void Append(System.Text.StringBuilder builder, NLog.LogEventInfo logEvent)
		{
			builder.Append(LayoutRendererHelper.GetContextItemValue(ContextKey.ClientId));
		}
	}

	[LayoutRenderer("contextSurveyId")]
	public class ContextSurveyIdLayoutRenderer : LayoutRenderer
	{
		protected override void Append(System.Text.StringBuilder builder, NLog.LogEventInfo logEvent)
		{
			builder.Append(LayoutRendererHelper.GetSessionItemValue(ContextKey.SurveyId));
		}
	}

	[LayoutRenderer("contextPanelId")]
	public class ContextPanelIdLayoutRenderer : LayoutRenderer
	{
		protected override void Append(System.Text.StringBuilder builder, NLog.LogEventInfo logEvent)
		{
			builder.Append(LayoutRendererHelper.GetSessionItemValue(ContextKey.PanelId));
		}
	}

	[LayoutRenderer("levelValue")]
	public class LevelValueLayoutRenderer : LayoutRenderer
	{
		protected override void Append(System.Text.StringBuilder builder, NLog.LogEventInfo logEvent)
		{
			// NLog ordinals rise with severity, from 0 for Trace to 5 for Fatal.
			builder.Append(logEvent.Level.Ordinal);
		}
	}
}
