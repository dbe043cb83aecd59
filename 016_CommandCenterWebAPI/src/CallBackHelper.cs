/*
 * Resolves the display text for callback rule fields and checks callback rules before they are
 * saved. Interviewer and result code values are matched against DataTable rows by ordinal string
 * comparison. An empty interviewer value and the All and SameRules markers are handled before any
 * lookup. The validation methods compare one rule with the rule collection, and the settings
 * method fills a DataSet through the data layer and converts it.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommandCenter.API.Definition.CallBack;
using Rule = CommandCenter.API.Definition.CallBack.Rule;
using CommandCenter.API.Definition.Settings;
using Torrira.Data;
using Torrira.Service;

namespace CommandCenter.WebAPI
{
	public static class CallBackHelper
	{
		/// <summary>
		/// Marker stored in place of an interviewer ID; the comparison is ordinal, so only this
		/// exact text matches.
		/// </summary>
		public const string All = "***";
		public const string SameRules = "---";

		public static string GetSelectedInterviewerName(DataTable agents, int projectId, string interviewerId,
			string language = null)
		{
			var resourceManager = InternationalService.Instance.RessourceManagerInstance;
			if (string.IsNullOrEmpty(interviewerId))
				return language == null ? "" : resourceManager.GetResource("CallBackRules_SameInterviewer", language);
			if (string.CompareOrdinal(interviewerId, CallBackHelper.All) == 0)
				return language == null ? CallBackHelper.All : resourceManager.GetResource("CallBackRules_ALL", language);
			if (string.CompareOrdinal(interviewerId, CallBackHelper.SameRules) == 0)
				return language == null
					? CallBackHelper.SameRules
					: resourceManager.GetResource("CallBackRules_SameRules", language);
			// A value that is not an integer is returned as stored, without a lookup. A numeric ID
			// is matched as text against the ID column, so "12" with a row whose ID is "12" and
			// Name is "N" gives "12 N".
			if (!int.TryParse(interviewerId, out _))
				return interviewerId;
			var foundInterviewer = agents.AsEnumerable().FirstOrDefault(r =>
				string.CompareOrdinal(r.SafeRead<string>("ID"), interviewerId) == 0);
			return foundInterviewer != null
				? $"{foundInterviewer.SafeRead<string>("ID")} {foundInterviewer.SafeRead<string>("Name")}"
				: "";
		}

		public static string GetSelectedResultCode(DataTable resultCodes, int projectId, string resultCode)
		{
			var selectedText = string.Empty;
			if (!string.IsNullOrEmpty(resultCode) && resultCodes != null)
			{
				var foundResultCode =
					resultCodes.AsEnumerable().FirstOrDefault(r =>
						string.CompareOrdinal(r.SafeRead<string>("code"), resultCode) == 0);
				if (foundResultCode != null)
					selectedText = foundResultCode["CODETEXT"].ToString();
			}

			return selectedText;
		}

		public static IEnumerable<string> GetMandatoryResultCodes(int projectId)
		{
			var _dtCodeInterup = QuestionnaireManager.GetProjectInterruptionCodes(projectId);
			// This is an iterator: the query runs when enumeration starts, and Clear runs only
			// after the caller has read every row.
			foreach (DataRow interrupCode in _dtCodeInterup.Rows) yield return interrupCode["code"].ToString();

			_dtCodeInterup.Clear();
		}

		public static bool ValidateCallBackRulesDuplicate(Rule ruleToValidate,
			IEnumerable<Rule> rules)
		{
			// Returns true when no other non-deleted rule has the same Result and Count; the Id
			// test keeps the rule from matching itself.
			return rules.Where(s =>
				s.Result == ruleToValidate.Result && s.Count == ruleToValidate.Count && s.Id != ruleToValidate.Id &&
				s.Deleted == false).FirstOrDefault() == null;
		}


		public static bool ValidateCallBackDefautFrequency(Rule ruleToValidate, IEnumerable<Rule> rules)
		{
			if (ruleToValidate.Id != 0)
			{
				var existingRule = rules.FirstOrDefault(rule => rule.Id == ruleToValidate.Id);
				if (existingRule != null)
				{
					if (existingRule.Count == 1 && ruleToValidate.Count != 1)
						return false;
				}
			}
			
			return true;
		}

		public static CallBackRuleSettings GetCallBackRuleSettings(int projectId, int userId)
		{
			var callbackRule = new Torrira.Data.CallBackRule();
			DataSet _ds = new DataSet();
			callbackRule.FillRulesSettings((uint)projectId, userId, _ds, "CallBackRuleSetting");
			return Converters.InstallationConverter.Convert<CallBackRuleSettings>(_ds);
		}
	}
}
