/*
 * Runs the create-panelist action in panel mode. It picks an outcome code and writes that code
 * into a configured respondent variable. It creates a panelist only when the respondent is not one
 * yet and the panel license allows one more member. Before the panel service is called, mapped
 * panelist fields are escaped, then required system fields and panel-required attributes are
 * checked.
 */
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Entities;
using System;
using Evsano.API.Logging;
using System.Linq;
using Evsano.API.SurveyEngine;
using Evsano.API.Panel;
using System.Collections.Generic;
using System.Reflection;
using Evsano.API.Enums.Client;
using System.Web;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
	public class ActionCreatePanelist : QuestionPanelAction
	{
		#region Constre/Dest

		public ActionCreatePanelist(IQuestionAction questionAction) : base(questionAction, typeof(CreatePanelistProperties)) { }

		#endregion Constre/Dest

		#region Methods

		public override QuestionActionType GetActionType()
		{
			return QuestionActionType.CreatePanelist;
		}

		public override void Execute(ActionExecutionSource source)
		{
			// we need to cancel any action if not in panel mode
			if (!(RespondentContext.Current.ProjectMode == ProjectMode.Panel))
				return;

			base.Execute(source);

			CreatePanelistResult result = CreatePanelistResult.Error;

			// The first match wins: an existing panelist link, then the license check for one more
			// member of this panel, then creation.
			if (source.RespondentSession.Respondent is IPanelist)
				result = CreatePanelistResult.RespondentAlreadyLinked;
			else if (!source.Project.LicenseFacade.Check(LicenseCounterType.MaxPanelSize, 1, this.Panel.Id))
				result = CreatePanelistResult.LicenseMaxPanelSize;
			else
				result = CreatePanelist(source);

			SetResultVariable(source, result);
		}

		protected override bool IsPanelistPropery(string attributeName)
		{
			// Spaces are dropped and the match ignores case, so "First Name" is looked up as
			// "FirstName" in both the public and system property lists.
			string attrNameNoSpace = attributeName.Replace(" ", "");
			return PanelistProperties.Public.Contains(attrNameNoSpace, StringComparer.OrdinalIgnoreCase)
				|| PanelistProperties.System.Contains(attrNameNoSpace, StringComparer.OrdinalIgnoreCase);
		}

		#region Panelist Creation

		private CreatePanelistResult CreatePanelist(ActionExecutionSource source)
		{
			ActionPanelistData panelistData = GetPanelistInformationFromMapping(source, null);

			// Each public string property except Password with non-whitespace text is replaced by
			// its JavaScript-escaped form. This happens before validation, so the checks and the
			// panel service both see escaped values.
			foreach (var _prop in panelistData.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.Name != "Password"))
			{
				string value = _prop.GetValue(panelistData) as string;
				if (!string.IsNullOrWhiteSpace(value))
				{
					_prop.SetValue(panelistData, HttpUtility.JavaScriptStringEncode(value));
				}
			}

			if (!ValidatePanelistRequiredAttributes(source, panelistData))
			{
				return CreatePanelistResult.MissingRequiredAttribute;
			}

			bool allowDuplicates;
			// An absent or unparsable setting leaves the flag false, so duplicates are rejected
			// and nothing is marked pre-created.
			bool.TryParse(GetProperty(CreatePanelistProperties.AllowDuplicates), out allowDuplicates);

			bool markAsPreCreated = false;
			bool.TryParse(GetProperty(CreatePanelistProperties.MarkAsPreCreated), out markAsPreCreated);


			return source.Project.Panel.CreatePanelist(source.RespondentSession.SurveyId, source.RespondentSession.RespondentId, this.Panel.Id
				, allowDuplicates ? this.Panel.ImportDuplicateOptions : ImportDuplicateOptions.Reject
				, panelistData.UserName
				, panelistData.Password
                , panelistData.FirstName
				, panelistData.LastName
                , panelistData.Email
				, panelistData.Phone
                , panelistData.Gender
				, panelistData.DateOfBirth
                , panelistData.Language
				, panelistData.TimeZone
                , panelistData.Attributes
				, markAsPreCreated);
		}

		private bool ValidatePanelistRequiredAttributes(ActionExecutionSource source, ActionPanelistData pData)
		{
			Type pDataType = typeof(ActionPanelistData);

			foreach (string reqSystemAttribute in GetRequiredFields(source))
			{
				// Each required field name must match a public instance property of
				// ActionPanelistData, ignoring case. Only a null value fails, so an empty string
				// still passes.
				object value = pDataType.GetProperty(reqSystemAttribute, BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.Public).GetValue(pData);

				if (value == null) return false;
			}

			IEnumerable<int> requiredAttributes = source.Project.Panel.GetPanelistRequiredAttributeDefIds(this.Panel.Id);
			// Every attribute definition the panel marks as required must appear as a key in the
			// mapped attributes. The first missing one fails the check.
			foreach (var requiredAttrDefId in requiredAttributes)
			{
				if (!pData.Attributes.Any(attr => attr.Key == requiredAttrDefId)) { return false; }
			}

			return true;
		}

		#endregion Panelist Creation

		private void SetResultVariable(ActionExecutionSource source, CreatePanelistResult result)
		{
			int resultVarable;
			// Writes only when the property parses to a positive id and the variable exists. The
			// text is the result's integer value, e.g. 3 becomes "3".
			if (int.TryParse(GetProperty(CreatePanelistProperties.ActionResultVariableId), out resultVarable) && resultVarable > 0)
			{
				var variable = source.Project.GetQuestionnaireDataProvider().GetVariable(resultVarable);
				if (variable != null)
				{
					// in this case the answer is the ordinal as well
					UpdateRespondentAnswers(source, variable, (short)1, 1, ((int)result).ToString());
				}
			}
		}

		#endregion Methods
	}
}
