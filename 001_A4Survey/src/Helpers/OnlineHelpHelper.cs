using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Evsano.API.Enums;
using A4Survey.StateManagement;
using Evsano.Framework;
using Resources;

namespace A4Survey.Helpers
{
	/// <summary>
	/// Static HtmlHelper extensions that build help URLs: a section base URL from
	/// ViewHelpers.GetTorriraHelpBaseUrl followed by an optional "#topic" anchor, with the topic
	/// taken from the caller or from the current route.
	/// </summary>
	public static class OnlineHelpHelper
	{
		/// <summary>
		/// Maps an area to the controllers that count as command-center pages when the session has
		/// command center active. Keys and values are lowercase and matched with case-sensitive
		/// Equals, so callers must lowercase the area and controller first, as GetRequestHelpLink
		/// does.
		/// </summary>
		private static readonly Dictionary<string, List<string>> commandCenterRoute = new Dictionary<string, List<string>>
		{
			{"settings", new List<string>{"users", "reporting"} },
			{"messaging", new List<string>{"offline", "capi"} }
		};
		/// <summary>
		/// Help topic for each logic action type. Types not listed here fall back to the general
		/// advanced-logic topic in GetLogicActionOnlineHelpLink.
		/// </summary>
		private static readonly Dictionary<QuestionActionType, string> logicActionMappings = new Dictionary<QuestionActionType, string>
		{
			{QuestionActionType.ComputeVariable,Resources.ContextualHelp.Questionnaire_Advanced_Logic_ComputeVariable},
			{QuestionActionType.Selection,Resources.ContextualHelp.Questionnaire_Advanced_Logic_Selection},
			{QuestionActionType.SendEmail,Resources.ContextualHelp.Questionnaire_Advanced_Logic_SendEmail},
			{QuestionActionType.SetVariableValue, Resources.ContextualHelp.Questionnaire_Advanced_Logic_SetVariableValue},
			{QuestionActionType.SetLoopRow,Resources.ContextualHelp.Questionnaire_Advanced_Logic_SetLoopRow},
			{QuestionActionType.SetPanelistData,Resources.ContextualHelp.Questionnaire_Advanced_Logic_SetPanelistData},
			{QuestionActionType.CreatePanelist,Resources.ContextualHelp.Questionnaire_Advanced_Logic_CreatePanelList},
			{QuestionActionType.PanelistReward,Resources.ContextualHelp.Questionnaire_Advanced_Logic_PanelistReward},
			{QuestionActionType.ResumeLastSession,Resources.ContextualHelp.Questionnaire_Advanced_Logic_ResumeLastSession},
			{QuestionActionType.ExecuteSQL,Resources.ContextualHelp.Questionnaire_Advanced_Logic_ExecuteSQL},
			{QuestionActionType.MobileAudioRecording,Resources.ContextualHelp.Questionnaire_Advanced_Logic_MobileAudioRecording},
			{QuestionActionType.ExecUrl,Resources.ContextualHelp.Questionnaire_Advanced_Logic_ExecURL},
			{QuestionActionType.ParseTextVariable,Resources.ContextualHelp.Questionnaire_Advanced_Logic_ParseTextVariable}
		};
		/// <summary>
		/// Help topics for the page actions that GetPageActionHelpLink resolves by enum name.
		/// </summary>
		private static readonly Dictionary<HelpLinkAction, string> helpLinkActions = new Dictionary<HelpLinkAction, string>
		{
			{HelpLinkAction.Survey_AdvancedAnalytics_TextAndSentimentAnalysis, Resources.ContextualHelp.Survey_AdvancedAnalytics_TextAndSentimentAnalysis},
			{HelpLinkAction.Survey_Questionnaire_GetTextHighlightStopwords, Resources.ContextualHelp.Survey_Questionnaire_GetTextHighlightStopwords},
			{HelpLinkAction.Survey_ImageHeatMap_ImageHeatMapResults, Resources.ContextualHelp.Survey_ImageHeatMap_ImageHeatMapResults},
			{HelpLinkAction.Survey_NpsAnalytics_NpsAnalyticsResults, Resources.ContextualHelp.Survey_NpsAnalytics_NpsAnalyticsResults},
			{HelpLinkAction.Survey_TextHighlighter_TextHighlighterResults, Resources.ContextualHelp.Survey_TextHighlighter_TextHighlighterResults}
		};

		/// <summary>
		/// With no explicit topic, the topic is looked up from the current route. A caller-supplied
		/// topic skips the route lookup and always targets the "torrira-online" section.
		/// </summary>
		private static string GetRequestHelpLink(this HtmlHelper helper, string topic = null)
		{
			var showLoginHelpDesk = false;
			var appName = "torrira-online";
			if (helper != null && string.IsNullOrEmpty(topic))
			{
				var currentArea = (string)helper.ViewContext.RouteData.DataTokens["area"];
				var currentController = helper.ViewContext.RouteData.GetRequiredString("controller");
				var currentAction = helper.ViewContext.RouteData.GetRequiredString("action");

				// The area and controller are lowercased here because HasSettingsCommandCenter
				// compares them case-sensitively against the lowercase route table.
				if (HasSettingsCommandCenter(currentArea.ToLower(), currentController.ToLower()))
				{
					// For command-center pages, the "_CC" suffix makes PageHeaderHelper look up a
					// separate topic key. For example, action "Index" is looked up as "Index_CC".
					// The flag set below also moves the link to the "command-center" section.
					currentAction += "_CC";
					showLoginHelpDesk = true;
				}
				topic = PageHeaderHelper.GetPageHelpLink(currentArea, currentController, currentAction);
				// The help section switches to "command-center" for command-center pages and for
				// the routes listed in IsExpectionRoute. All other pages stay on
				// "torrira-online".
				if (showLoginHelpDesk || IsExpectionRoute(currentArea, currentController, currentAction))
				{
					appName = "command-center";
				}
			}
			// If no topic is found, GetHelperActionId adds nothing, so the link is just the
			// section base URL.
			return ViewHelpers.GetTorriraHelpBaseUrl(appName) + GetHelperActionId(topic);
		}
		public static string GetPopupHelpLink(this HtmlHelper helper, string currentAction, string appName)
		{
			// A null or empty appName falls back to the "command-center" section. This is the
			// reverse of GetRequestHelpLink, which starts from "torrira-online".
			var popupURL = ViewHelpers.GetTorriraHelpBaseUrl(!string.IsNullOrEmpty(appName) ? appName : "command-center");
			var topic = string.Empty;
			if (helper != null && string.IsNullOrEmpty(topic))
			{
				var currentArea = (string)helper.ViewContext.RouteData.DataTokens["area"];
				var currentController = helper.ViewContext.RouteData.GetRequiredString("controller");
				// An explicit currentAction takes priority over the route's action. Unlike
				// GetRequestHelpLink, no "_CC" suffix is added and the section never depends on
				// the route.
				currentAction = currentAction ?? helper.ViewContext.RouteData.GetRequiredString("action");

				topic = PageHeaderHelper.GetPopupHelpLink(currentArea, currentController, currentAction);
			}
			return popupURL + GetHelperActionId(topic);
		}

		private static bool IsExpectionRoute(string currentArea, string currentController, string currentAction)
		{
			// Because && binds tighter than ||, there are four separate matches: any "project"
			// area; "reporting" area with "project" controller; any "multimode" controller; or
			// "diagnostics" controller with "synchronizationlogs" action. For example, area
			// "Reporting" with controller "Project" returns true. Every part is lowercased, so
			// casing does not matter.
			return currentArea.ToLower().Equals("project")
				|| currentArea.ToLower().Equals("reporting") && currentController.ToLower().Equals("project")
				|| currentController.ToLower().Equals("multimode")
				|| currentController.ToLower().Equals("diagnostics") && currentAction.ToLower().Equals("synchronizationlogs");
		}

		private static bool HasSettingsCommandCenter(string currentArea, string currentController)
		{
			// Both parts must hold: the session has the CommandCenterActive flag, and the
			// area/controller pair appears in commandCenterRoute. For example, "settings"/"users"
			// matches. Under "messaging", the extra check means the controller "offline" never
			// matches, so only "capi" can.
			return Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive) &&
				   commandCenterRoute.Any(x => x.Key.Equals(currentArea) && x.Value.Exists(xx => xx.Equals(currentController) && currentController != "offline"));
		}

		public static string GetOnlineHelpLink(this HtmlHelper helper)
		{
			// No topic is passed, so the link always comes from the route lookup in
			// GetRequestHelpLink.
			return GetRequestHelpLink(helper);
		}

		public static string GetEditQuestionOnlineHelpLink(this HtmlHelper helper, string questionType)
		{
			var topic = string.Empty;

			// Matching is exact and case-sensitive. An unlisted type leaves topic empty, and
			// GetRequestHelpLink then derives the topic from the current route instead of using a
			// question-type topic.
			switch (questionType)
			{
				case "AutoComplete":
					topic = ContextualHelp.Question_Type_AutoComplete;
					break;
				case "CardSort":
					topic = ContextualHelp.Question_Type_CardSort;
					break;
				case "Carrousel":
					topic = ContextualHelp.Question_Type_Carousel;
					break;
				case "CheckBox":
					topic = ContextualHelp.Question_Type_CheckBox;
					break;
				case "ChoiceGrid":
					topic = ContextualHelp.Question_Type_ChoiceGrid;
					break;
				case "CustomQuestion":
					topic = ContextualHelp.Question_Type_Custom;
					break;
				case "DateTimeAnswer":
					topic = ContextualHelp.Question_Type_Datetime;
					break;
				case "Description":
					topic = ContextualHelp.Question_Type_Description;
					break;
				case "DragDropRanking":
					topic = ContextualHelp.Question_Type_DragdropRanking;
					break;
				case "DrillDown":
					topic = ContextualHelp.Question_Type_Drilldown;
					break;
				case "DropDownList":
					topic = ContextualHelp.Question_Type_Dropdown;
					break;
				case "EmailAddressAnswer":
					topic = ContextualHelp.Question_Type_Email;
					break;
				case "FileUpload":
					topic = ContextualHelp.Question_Type_FileUpload;
					break;
				case "HeatMap":
					topic = ContextualHelp.Question_Type_Heatmap;
					break;
				case "HybridGrid":
					topic = ContextualHelp.Question_Type_HybridGrid;
					break;
				case "ImageAreaEvaluator":
					topic = ContextualHelp.Question_Type_ImageAreaEvaluator;
					break;
				case "ImageAreaSelector":
					topic = ContextualHelp.Question_Type_ImageAreaSelector;
					break;
				case "ImageChoiceGrid":
					topic = ContextualHelp.Question_Type_ImageChoiceGrid;
					break;
				case "ImageSelector":
					topic = ContextualHelp.Question_Type_ImageSelector;
					break;
				case "LookupTable":
					topic = ContextualHelp.Question_Type_LookupTable;
					break;
				case "NetPromoter":
					topic = ContextualHelp.Question_Type_NetPromoter;
					break;
				case "NumericRanking":
					topic = ContextualHelp.Question_Type_NumericRanking;
					break;
				case "NumericAnswer":
					topic = ContextualHelp.Question_Type_Numeric;
					break;
				case "OpenEndAnswer":
					topic = ContextualHelp.Question_Type_OpenEnd;
					break;
				case "RadioButton":
					topic = ContextualHelp.Question_Type_RadioButton;
					break;
				case "RespondentEmail":
					topic = ContextualHelp.Question_Type_RespondentEmail;
					break;
				case "RespondentLanguage":
					topic = ContextualHelp.Question_Type_RespondentLanguage;
					break;
				case "RespondentMetaData":
					topic = ContextualHelp.Question_Type_RespondentMetadata;
					break;
				case "RespondentPhone":
					topic = ContextualHelp.Question_Type_RespondentPhone;
					break;
				case "RespondentTimeZone":
					topic = ContextualHelp.Question_Type_RespondentTimezone;
					break;
				case "TextAnswer":
					topic = ContextualHelp.Question_Type_Text;
					break;
				case "Timer":
					topic = ContextualHelp.Question_Type_Timer;
					break;
				case "RunningTotal":
					topic = ContextualHelp.Question_Type_TotalGrid;
					break;
				case "TextHighlighter":
					topic = ContextualHelp.Question_Type_TextHighlighter;
					break;
				case "Slider":
					topic = ContextualHelp.Question_Type_Slider;
					break;
				case "StarRatingGrid":
					topic = ContextualHelp.Question_Type_StarRatingGrid;
					break;
				case "Signature":
					topic = ContextualHelp.Question_Type_Signature;
					break;
				case "SecuredTemporaryVariable":
					topic = ContextualHelp.Question_Type_Secured_Temporary_Variable;
					break;
			}
			// A caller-supplied topic here keeps the link in the "torrira-online" section, even on
			// command-center pages.
			return GetRequestHelpLink(helper, topic);
		}

		public static string GetLogicOnlineHelpLink(this HtmlHelper helper,  bool add, bool advance, bool skip, bool branchRule = false)
		{
			var topic = string.Empty;
			// The checks run in order. skip wins over branchRule, and branchRule wins over
			// advance. When none of the three is set, the result is the branch-rules topic. For
			// example, skip=false, branchRule=false, advance=true gives the advanced-logic topic.
			if (skip)
			{
				topic += ContextualHelp.Survey_Questionnaire_Skip_Logic;
			}
			else
			if (branchRule)
			{
				topic += ContextualHelp.Survey_Questionnaire_Branch_Rules;
			}
			else
			{
				topic += advance ? ContextualHelp.Survey_Questionnaire_Advanced_Logic : ContextualHelp.Survey_Questionnaire_Branch_Rules;
			}
			return GetRequestHelpLink(helper, topic);
		}

		public static string GetLogicActionOnlineHelpLink(this HtmlHelper helper, QuestionActionType actionType)
		{
			// Action types missing from logicActionMappings get the general advanced-logic topic
			// rather than an empty one, so the link keeps an anchor.
			var topic = logicActionMappings.TryGetValue(actionType, out var mappedTopic) ? mappedTopic : ContextualHelp.Survey_Questionnaire_Advanced_Logic;
			return GetRequestHelpLink(helper, topic);
		}
		
		/// <summary>
		/// This method needs no HtmlHelper or route data and always targets the "torrira-online"
		/// section.
		/// </summary>
		public static string GetPageActionHelpLink( string helpLinkActionName)
		{
			// Convert the string back to the enum value and get the help link
			Enum.TryParse(helpLinkActionName, out HelpLinkAction helpLinkAction);
			// If the name does not parse, helpLinkAction keeps the enum's default value. If that
			// value has no entry, mappedTopic is null, and the result is the base URL with no
			// anchor.
			helpLinkActions.TryGetValue(helpLinkAction, out var mappedTopic);
			return ViewHelpers.GetTorriraHelpBaseUrl("torrira-online") + GetHelperActionId(mappedTopic);
		}

		private static string GetHelperActionId(string cshid)
		{
			// A null, empty or whitespace id gives an empty string, so callers can append the
			// result unconditionally. For example, "abc" becomes "#abc".
			return string.IsNullOrWhiteSpace(cshid) ? string.Empty : $"#{cshid}";
		}
	}
}
