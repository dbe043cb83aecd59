/*
 * Turns the rows of an imported questionnaire export into survey option links, skip logic, actions
 * and slider styles, then checks and normalizes the imported actions. The Import methods read
 * fixed DataRow columns: column 1 holds a field id, column 3 a type or name, and column 4 a value.
 * They share cursor fields. ImportLogic and ImportAction open a current skip logic or action, and
 * later ImportLogicCondition and ImportActionProperty rows fill it, so each header row must come
 * before its detail rows; ImportSliderStyle opens currentSliderStyle the same way for
 * ImportSliderStyleProperty. IsQuestionActionValid sends each collected ActionItem to a per-type
 * Validate method, which reports through a ref flag and replaces uppercased names with entity ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.Framework;
using System.Data;
using Evsano.Data;
using System.IO;
using System.Reflection;
using System.Net.Mime;
using System.Web;
using Evsano.API.Enums;
using Evsano.API;
using System.Dynamic;
using Newtonsoft.Json;
using Twilio.Rest.Api.V2010.Account;
using System.Drawing;
using System.Web.UI;
using Evsano.BLL;
using System.Net.Http.Headers;
using Evsano.API.Enums.Actions;
using Evsano.API.SurveyEngine;
using Evsano.Utilities;
using System.Net.Http;
using System.Data.SqlClient;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Points one survey option slot (start, completion, progress bar start or end, resume, or
        /// quit branch target) at the question named in the row. If GetQuestion can't resolve the
        /// name, or the key is not one of the listed cases, the options stay as they were.
        /// </summary>
        private void ImportQuestionnaireSettingQuestion(QuestionnaireServiceKey item, string questionName)
        {
            IQuestion question = GetQuestion(questionName);
            if (question != null)
            {
                switch (item)
                {
                    case QuestionnaireServiceKey.COMPLETION_QUESTION:
                        context.QuestionnaireVersion.SurveyOption.CompletionQuestion = question;
                        break;
                    case QuestionnaireServiceKey.START_QUESTION:
                        context.QuestionnaireVersion.SurveyOption.StartQuestion = question;
                        break;
                    case QuestionnaireServiceKey.PROGRESSBARSTARTQUESTION:
                        context.QuestionnaireVersion.SurveyOption.ProgressionStartQuestion = question;
                        break;
                    case QuestionnaireServiceKey.PROGRESSBARENDQUESTION:
                        context.QuestionnaireVersion.SurveyOption.ProgressionEndQuestion = question;
                        break;
                    case QuestionnaireServiceKey.RESUME_COMPLETED_QUESTION:
                        context.QuestionnaireVersion.SurveyOption.ResumeCompletedQuestion = question;
                        break;
                    case QuestionnaireServiceKey.RESUME_NOT_COMPLETED_QUESTION:
                        context.QuestionnaireVersion.SurveyOption.ResumeNotCompletedQuestion = question;
                        break;
                    case QuestionnaireServiceKey.QUIT_BUTTON_BRANCH_TO_QUESTION:
                        context.QuestionnaireVersion.SurveyOption.QuitButtonBranchToQuestion = question;
                        break;
                    default:
                        break;
                }
            }
        }

        private void ImportLogic(DataRow row, QuestionnaireServiceKey parent)
        {
            // Cleared first so that condition rows after this one never attach to the skip logic
            // of an earlier logic row. When this row creates no skip logic, ImportLogicCondition
            // starts a new one on demand.
            currentSkipLogic = null;
            // Column 3 holds either a syntax type or an And/Or condition type. Column 4 holds the
            // logic text itself.
            string logicDescription = row.ItemArray.ElementAt(3).ToString();
            SkipLogicSyntaxType logicSyntaxType = SkipLogicSyntaxType.Normal;
            ConditionType conditionType = ConditionType.Empty;
            // The short-circuit matters here. When the text parses as a syntax type, conditionType
            // keeps its Empty default. When only the condition parse succeeds (an exported And/Or
            // row), logicSyntaxType has been reset by the failed TryParse to its default, Normal,
            // the builder (descriptive) syntax, so skip logic is created below.
            if (Enum.TryParse(logicDescription, true, out logicSyntaxType) || Enum.TryParse(logicDescription, true, out conditionType))
            {
                string syntax = row.ItemArray.ElementAt(4).ToString();
                // The logic item is recorded for every row whose description parses, whatever its
                // syntax type. Only Normal syntax also builds skip logic to receive the condition
                // rows that follow.
                questionnaireLogicItems.Add(new LogicItem(logicSyntaxType, (byte)conditionType, syntax));
                if (logicSyntaxType == SkipLogicSyntaxType.Normal)
                {
                    // currentParent is assigned only here. A skip logic created lazily by
                    // ImportLogicCondition therefore uses the parent from the last Normal logic
                    // row.
                    currentParent = parent;
                    CreateSkipLogic();
                }
            }
        }

        private void ImportLogicCondition(DataRow row)
        {
            // The field id from column 1 is uppercased, the same casing the Validate methods give
            // names before lookup. The operator comes from column 3 and the compared value from
            // column 4.
            string fieldId = row.ItemArray.ElementAt(1).ToString().ToUpper();
            OperatorType operatorType;
            // A row with an empty field id or an operator that does not parse is skipped silently,
            // leaving the current skip logic unchanged.
            if (!string.IsNullOrEmpty(fieldId) && Enum.TryParse(row.ItemArray.ElementAt(3).ToString(), true, out operatorType))
            {
                if (currentSkipLogic == null)
                {
                    // A condition row with no open skip logic starts one. The Add below depends on
                    // CreateSkipLogic having assigned currentSkipLogic.
                    CreateSkipLogic();
                }
                currentSkipLogic.Conditions.Add(new LogicCondition(fieldId, operatorType, row.ItemArray.ElementAt(4).ToString()));
            }
        }

        private void ImportAction(DataRow row, QuestionnaireServiceKey item)
        {
            // Reset so that a row whose action type fails to parse leaves no action open for the
            // property rows that follow it.
            currentAction = null;
            string questionActionType = row.ItemArray.ElementAt(3).ToString();
            QuestionActionType actionType;
            if (Enum.TryParse(questionActionType, true, out actionType))
            {
                // The action is bound to whichever question is current at this point and keeps the
                // row's key. ImportActionProperty later uses that key to sort properties into sub
                // items.
                currentAction = new ActionItem(actionType, currentQuestion, item);
                questionnaireActionItems.Add(currentAction);
                // Finds the matching properties class by name through reflection. For example, a
                // BranchTo action looks up actionAssemblyNamespace + "BranchToProperties".
                // ImportActionProperty checks that class's fields to decide which names to keep.
                currentActionPropertiesType = actionAssembly.GetType(actionAssemblyNamespace + actionType.ToString() + "Properties");
            }
        }

        private void ImportActionProperty(DataRow _row, QuestionnaireServiceKey item)
        {
            // Column 3 holds the property name and column 4 its value. The row applies to the
            // action opened by the latest ImportAction call.
            string propertyName = _row.ItemArray.ElementAt(3).ToString();
            string propertyValue = _row.ItemArray.ElementAt(4).ToString();


            // "Condition", in any casing, is not stored as a property. A non-empty value becomes
            // the action's execution condition with Normal syntax and condition type 0, and
            // IsQuestionActionValid later parses it.
            if (propertyName.Equals("Condition", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!String.IsNullOrEmpty(propertyValue))
                {
                    currentAction.ExecutionCondition = new LogicItem(SkipLogicSyntaxType.Normal, 0, propertyValue);
                }
            }
            else
            {
                // Non-empty values under a sub item key start a new sub item of the matching kind.
                // An empty value under one of these keys falls through to the general branch
                // below.
                if ((item == QuestionnaireServiceKey.SELECTION || item == QuestionnaireServiceKey.SELECTIONVARIABLE) && !string.IsNullOrEmpty(propertyValue))
                {
                    currentAction.AddSubItem(item == QuestionnaireServiceKey.SELECTION ? ActionItemType.Selection : ActionItemType.Variable, propertyValue);
                }
                else if (item == QuestionnaireServiceKey.EXECUTESQLVARIABLE && !string.IsNullOrEmpty(propertyValue))
                {
                    currentAction.AddSubItem(ActionItemType.ResultMapping, propertyValue);
                }
                else if (item == QuestionnaireServiceKey.PANELDATA && !string.IsNullOrEmpty(propertyValue))
                {
                    currentAction.AddSubItem(ActionItemType.PanelData, propertyValue);
                }
                else
                {
                    // Properties are kept on the action itself when it is a plain Action item.
                    // They are also kept for a few names the listed action types accept even when
                    // the item is not of type Action: AffectedRow for Selection, Panel for
                    // CreatePanelist and SetPanelistData. These names are compared
                    // case-sensitively here.
                    if ((currentAction.ActionItemType == ActionItemType.Action ||
                         (currentAction.ActionType == QuestionActionType.Selection && propertyName.Equals("AffectedRow")) ||
                         (currentAction.ActionType == QuestionActionType.CreatePanelist && propertyName.Equals("Panel")) ||
                         (currentAction.ActionType == QuestionActionType.SetPanelistData && propertyName.Equals("Panel"))
                        ))
                    {
                        // Type.GetField matches only a public field with exactly this name, so a
                        // name spelled as in the properties class is stored unchanged.
                        if (currentActionPropertiesType.GetField(propertyName) != null)
                        {
                            currentAction.Properties.Add(new ActionProperty(propertyName, propertyValue));
                        }
                        else if (((currentAction.ActionType == QuestionActionType.SetLoopRow && propertyName.Equals("Block", StringComparison.OrdinalIgnoreCase))
                               || (currentAction.ActionType == QuestionActionType.SetVariableValue && propertyName.Equals("Variable", StringComparison.OrdinalIgnoreCase))
                               || currentAction.ActionType == QuestionActionType.ExecUrl
                               || (currentAction.ActionType == QuestionActionType.ParseTextVariable && (propertyName.Equals("RequestStatusCodeVariable", StringComparison.OrdinalIgnoreCase) || propertyName.Equals("RequestResponseVariable", StringComparison.OrdinalIgnoreCase) || propertyName.Equals("RequestDurationVariable", StringComparison.OrdinalIgnoreCase) || propertyName.Equals("InputVariable", StringComparison.OrdinalIgnoreCase) || propertyName.Equals("TargetVariable", StringComparison.OrdinalIgnoreCase)))
                               || (currentAction.ActionType == QuestionActionType.CreatePanelist && propertyName.Equals("Panel", StringComparison.OrdinalIgnoreCase))
                               || (currentAction.ActionType == QuestionActionType.SetPanelistData && propertyName.Equals("Panel", StringComparison.OrdinalIgnoreCase))
                               || (currentAction.ActionType == QuestionActionType.CreatePanelist && propertyName.Equals("ActionResultVariable", StringComparison.OrdinalIgnoreCase))
                               ))
                        {
                            // Names that refer to another entity are stored with an "Id" suffix.
                            // For example, Block becomes BlockId and Variable becomes VariableId,
                            // which are the names the Validate methods read. For ExecUrl every
                            // unmatched name gets the suffix. Any other unmatched name is dropped.
                            currentAction.Properties.Add(new ActionProperty(propertyName + "Id", propertyValue));
                        }
                    }
                    else if (currentAction.ActionSubItems.Count() > 0 && item == QuestionnaireServiceKey.PROPERTY)
                    {
                        // A PROPERTY row goes to a sub item only when the action already has sub
                        // items and its ActionItemType is one of the four sub item kinds.
                        // Otherwise the row is ignored.
                        if (currentAction.ActionItemType == ActionItemType.Variable || currentAction.ActionItemType == ActionItemType.Selection || currentAction.ActionItemType == ActionItemType.PanelData || currentAction.ActionItemType == ActionItemType.ResultMapping)
                        {
                            currentAction.AddSubItemProperty(propertyName, propertyValue);
                        }
                    }
                }
            }
        }

        public void ImportSliderStyle(DataRow row, string name)
        {
            // Column 4 carries the style id as it appeared in the export. The code matches this
            // value against StyleId question settings as text.
            var valueKey = row.ItemArray.ElementAt(4).ToString();
            currentSliderStyle = null;

            int styleId = 0;
            bool newStyle = false;
            // A non-numeric id or an empty name leaves currentSliderStyle null, so the later
            // property rows are ignored.
            if (Int32.TryParse(valueKey, out styleId) && !string.IsNullOrEmpty(name))
            {
                currentSliderStyle = context.QuestionTypeStyles.GetById(styleId);
                if (currentSliderStyle == null)
                {
                    // No style has the exported id, so a new Slider style is created under the
                    // row's name. It is persisted at once so that it has an Id to write into the
                    // settings below.
                    IQuestionType questionType = context.QuestionTypes.GetByName("Slider");
                    currentSliderStyle = context.QuestionTypeStyles.CreateQuestionTypeStyle(questionType, name);
                    EnsureEntityPersisted(currentSliderStyle);
                    newStyle = true;
                }
            }

            if (currentSliderStyle != null)
            {
                // Only the first StyleId setting holding the exported value is rewritten. For
                // example, if exported id "12" has no match and the new style gets Id 40, that
                // setting changes from "12" to "40". If a style with Id 12 exists, the value stays
                // "12".
                var setting = questionnaireUseQuestionSettings.FirstOrDefault(x => x.SettingName == "StyleId" && x.SettingValue == valueKey);
                if (setting != null)
                {
                    setting.SettingValue = currentSliderStyle.Id.ToString();
                }
                // An existing style is not reopened for edits. Clearing the cursor makes
                // ImportSliderStyleProperty add properties only to a style created by this import.
                if (!newStyle)
                {
                    currentSliderStyle = null;
                }
            }
        }

        public void ImportSliderStyleProperty(DataRow row, string name)
        {
            var value = row.ItemArray.ElementAt(4).ToString();
            // Property rows are applied only while ImportSliderStyle has a newly created style
            // open, and only when they have a name. The value comes from column 4.
            if (currentSliderStyle != null && !string.IsNullOrEmpty(name))
            {
                currentSliderStyle.AddProperty(name, value);
            }
        }

        private void CopyQuestionnaireDefaultTranslatableTexts()
        {
            var origLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

            // Texts are copied only when the import language differs, ignoring case, from the
            // version's default language. The call passes the import language and then the default
            // language.
            if (!origLanguage.Equals(language, StringComparison.InvariantCultureIgnoreCase))
            {
                context.Questions.CopyQuestionsTexts(questionnaireId, language, origLanguage);
            }
        }

        private bool IsQuestionActionValid(ActionItem actionItem, Lazy<ExpressionParser> parser)
        {
            // Starts as false, so an action type with no case in the switch is reported invalid.
            bool validAction = false;

            switch (actionItem.ActionType)
            {
                case QuestionActionType.BranchTo:
                    ValidateBranchAction(actionItem, ref validAction);
                    break;
                case QuestionActionType.ComputeVariable:
                    // createVariable is false, so this only checks that the name, value and value
                    // type are present; it creates no variable.
                    ValidateComputeVariable(actionItem, ref validAction, false);
                    break;
                case QuestionActionType.ExitSurvey:
                    ValidateExitSurvey(actionItem, ref validAction);
                    break;
                case QuestionActionType.PanelistReward:
                    ValidatePanelistReward(actionItem, ref validAction);
                    break;
                case QuestionActionType.SendEmail:
                    ValidateSendEmail(actionItem, ref validAction);
                    break;
                case QuestionActionType.SetLoopRow:
                    ValidateSetLoopRow(actionItem, ref validAction);
                    break;
                case QuestionActionType.SetVariableValue:
                    ValidateSetVariableValue(actionItem, ref validAction);
                    break;
                case QuestionActionType.Selection:
                    ValidateSelection(actionItem, ref validAction);
                    break;
                case QuestionActionType.SetPanelistData:
                    ValidateSetPanelistData(actionItem, ref validAction);
                    break;
                case QuestionActionType.CreatePanelist:
                    ValidateCreatePanelistData(actionItem, ref validAction);
                    break;
                case QuestionActionType.ExecuteSQL:
                    ValidateExecuteSQL(actionItem, ref validAction);
                    break;
                case QuestionActionType.Pause:
                // These two types need no property checks. Their execution condition is still
                // parsed below.
                case QuestionActionType.DisplayMessage:
                    //Always valid
                    validAction = true;
                    break;
                case QuestionActionType.ExecUrl:
                    ValidateExecUrl(actionItem, ref validAction);
                    break;
                case QuestionActionType.ParseTextVariable:
                    ValidateParseTextVariable(actionItem, ref validAction);
                    break;

            }

            // The execution condition is checked only for actions that passed their type check.
            if (validAction)
            {
                //expression validation
                if (actionItem.ExecutionCondition != null)
                {
                    if (actionItem.ExecutionCondition.LogicSyntaxType == SkipLogicSyntaxType.Normal)
                    {
                        // The parser is Lazy, so the ExpressionParser is built only when the first
                        // Normal-syntax condition needs checking. Conditions of other syntax types
                        // are kept without parsing.
                        var expression = parser.Value.CreateExpression(actionItem.ExecutionCondition.Syntax);
                        if (!expression.IsValid)
                        {
                            // A condition that does not parse is dropped, but the action itself
                            // stays valid and will run without a condition.
                            actionItem.ExecutionCondition = null;
                        }
                    }
                }
            }
            return validAction;
        }


        private void ValidateParseTextVariable(ActionItem actionItem, ref bool validAction)
        {
            // Both variable names are uppercased before lookup. Both must resolve; if either is
            // missing the action is invalid and keeps its names.
            var propertyValue = actionItem.GetPropertyValue(ParseTextVariableProperties.InputVariableId).ToUpper();
            var variableEntity = GetVariable(propertyValue);

            var propertyValue2 = actionItem.GetPropertyValue(ParseTextVariableProperties.TargetVariableId).ToUpper();
            var variableEntity2 = GetVariable(propertyValue2);

            // create the final action item
            if (variableEntity != null && variableEntity2 != null)
            {
                // Names are replaced by database ids only when both lookups succeed.
                actionItem.SetPropertyValue(ParseTextVariableProperties.InputVariableId, variableEntity.Id.ToString());
                actionItem.SetPropertyValue(ParseTextVariableProperties.TargetVariableId, variableEntity2.Id.ToString());
                validAction = true;
            }
        }

        private void ValidateExecUrl(ActionItem actionItem, ref bool validAction)
        {
            // ExecUrl is always valid because its three result variables are optional.
            validAction = true;

            // ExecUrlProperties.RequestStatusCodeVariableId
            string stringValue1 = actionItem.GetPropertyValue(ExecUrlProperties.RequestStatusCodeVariableId).ToUpper();
            var variableEntity1 = GetVariable(stringValue1);

            // ExecUrlProperties.RequestResponseVariableId
            string stringValue2 = actionItem.GetPropertyValue(ExecUrlProperties.RequestResponseVariableId).ToUpper();
            var variableEntity2 = GetVariable(stringValue2);

            // ExecUrlProperties.RequestDurationVariableId
            string stringValue3 = actionItem.GetPropertyValue(ExecUrlProperties.RequestDurationVariableId).ToUpper();
            var variableEntity3 = GetVariable(stringValue3);

            // create the final action item
            if (variableEntity1 != null)
            {
                // Each result variable that resolves is replaced by its id. A name that does not
                // resolve is left as written.
                actionItem.SetPropertyValue(ExecUrlProperties.RequestStatusCodeVariableId, variableEntity1.Id.ToString());
            }
            if (variableEntity2 != null)
            {
                actionItem.SetPropertyValue(ExecUrlProperties.RequestResponseVariableId, variableEntity2.Id.ToString());
            }
            if (variableEntity3 != null)
            {
                actionItem.SetPropertyValue(ExecUrlProperties.RequestDurationVariableId, variableEntity3.Id.ToString());
            }
        }

        private void ValidateBranchAction(ActionItem actionItem, ref bool validAction)
        {
            QuestionActionBranchingType branchType = QuestionActionBranchingType.QuestionPosition;
            int questionPos = 0;
            bool stop = false;
            // A BranchToType that does not parse makes the action invalid. The parse here is
            // case-sensitive.
            bool isDefined = Enum.TryParse(actionItem.GetPropertyValue(BranchToProperties.BranchToType), out branchType);
            bool isQuestionPosition = branchType == QuestionActionBranchingType.QuestionPosition;
            string branchToValue = actionItem.GetPropertyValue(BranchToProperties.BranchTo).ToUpper();
            // Only for a branching type other than QuestionPosition is BranchTo read as a question
            // name, uppercased, and resolved.
            var question = !isQuestionPosition ? GetQuestion(branchToValue) : null;
            string lastPageValue = actionItem.GetPropertyValue(BranchToProperties.Lastpage);

            if (isDefined)
            {
                // A QuestionPosition target must parse as an integer, such as "3", and is left as
                // written. Any other type needs a question that resolved.
                if ((isQuestionPosition && Int32.TryParse(branchToValue, out questionPos)) || question != null)
                {
                    // Lastpage is optional. When present it must parse as "true" or "false".
                    if (string.IsNullOrEmpty(lastPageValue) || Boolean.TryParse(lastPageValue, out stop))
                    {
                        if (question != null)
                        {
                            // A named target is replaced by its question id, so that id is stored
                            // in BranchTo instead of the name.
                            actionItem.SetPropertyValue(BranchToProperties.BranchTo, question.Id.ToString());
                        }

                        validAction = true;
                    }
                }
            }
        }

        /// <summary>
        /// Requires a non-empty variable name, value and value type. Only when createVariable is
        /// true does it also create the variable.
        /// </summary>
        private void ValidateComputeVariable(ActionItem actionItem, ref bool validAction, bool createVariable = false)
        {
            string propertyValue = actionItem.GetPropertyValue(ComputeVariableProperties.VariableName).ToUpper();
            if (!string.IsNullOrEmpty(propertyValue)
                 && !string.IsNullOrEmpty(actionItem.GetPropertyValue(ComputeVariableProperties.Value))
                 && !string.IsNullOrEmpty(actionItem.GetPropertyValue(ComputeVariableProperties.ValueType)))
            {
                if (createVariable)
                {
                    VariableDataType varType = VariableDataType.Text;
                    // The new variable's data type follows the owning question's type name:
                    // NumericAnswer gives Number, ImageSelector gives Image, FileUpload gives
                    // File, and any other type gives Text.
                    if (actionItem.Question.Type.Name == "NumericAnswer")
                    {
                        varType = VariableDataType.Number;
                    }
                    else if (actionItem.Question.Type.Name == "ImageSelector")
                    {
                        varType = VariableDataType.Image;
                    }
                    else if (actionItem.Question.Type.Name == "FileUpload")
                    {
                        varType = VariableDataType.File;
                    }

                    // GetUniqueVariableName may change the requested name. The created variable is
                    // registered through AddVariable so that later lookups by name can find it.
                    currentVariable = context.Variables.CreateVariable(actionItem.Question, VariableType.Normal, GetUniqueVariableName(propertyValue), varType, false);
                    AddVariable(currentVariable.Name, currentVariable);

                    // The action is pointed at the final name only if uniquing changed it.
                    if (propertyValue != currentVariable.Name)
                    {
                        actionItem.SetPropertyValue(ComputeVariableProperties.VariableName, currentVariable.Name);
                    }
                }
                validAction = true;
            }
        }

        private void ValidateExitSurvey(ActionItem actionItem, ref bool validAction)
        {
            DispositionCode dispositionCode = DispositionCode.Completed;
            // The "Interview" prefix is stripped before the case-sensitive parse, so
            // "InterviewCompleted" parses as Completed. The code is then stored as its numeric
            // byte value.
            if (Enum.TryParse(actionItem.GetPropertyValue(ExitSurveyProperties.DispositionCode).Replace("Interview", ""), out dispositionCode))
            {
                actionItem.SetPropertyValue(ExitSurveyProperties.DispositionCode, ((byte)dispositionCode).ToString());
                validAction = true;
            }
        }

        private void ValidatePanelistReward(ActionItem actionItem, ref bool validAction)
        {
            // Only the presence of Points is checked. The value is not checked to be a number.
            string rewardValue = actionItem.GetPropertyValue(PanelistRewardProperties.Points);
            if (!string.IsNullOrEmpty(rewardValue))
            {
                validAction = true;
            }
        }

        private void ValidateSendEmail(ActionItem actionItem, ref bool validAction)
        {
            string to = string.Empty;
            string cc = string.Empty;
            string[] actionTo = actionItem.GetPropertyValue(SendEmailProperties.To) != null ? actionItem.GetPropertyValue(SendEmailProperties.To).Split(';') : null;
            string[] actionCC = actionItem.GetPropertyValue(SendEmailProperties.CC) != null ? actionItem.GetPropertyValue(SendEmailProperties.CC).Split(';') : null;
            string address = actionItem.GetPropertyValue(SendEmailProperties.From);
            string recipientValue = string.Empty;

            // A From address that fails validation is left as it was and does not make the action
            // invalid.
            if (!string.IsNullOrEmpty(address) && Validator.ValidateEmail(address, false))
            {
                actionItem.SetPropertyValue(SendEmailProperties.From, address);
            }

            for (int actionToIndex = 0; actionTo != null && actionToIndex <= actionTo.Length - 1; actionToIndex++)
            {
                recipientValue = actionTo[actionToIndex];
                // Each ';'-separated To entry is kept if it validates as an address or is a
                // bracketed token such as "[NAME]". For example, of three entries where only the
                // middle one fails, the first and third are kept.
                if (Validator.ValidateEmail(recipientValue, false) || (recipientValue.StartsWith("[") && recipientValue.EndsWith("]")))
                {
                    to = to + recipientValue + ";";
                }
            }

            for (int actionCCIndex = 0; actionCC != null && actionCCIndex <= actionCC.Length - 1; actionCCIndex++)
            {
                // CC entries must validate as addresses; bracketed tokens are not accepted here.
                if (Validator.ValidateEmail(actionCC[actionCCIndex], false))
                {
                    cc = cc + actionCC[actionCCIndex] + ";";
                }
            }

            // The action is valid only if at least one To entry survived and a Body is present.
            if (!string.IsNullOrEmpty(to) && !string.IsNullOrEmpty(actionItem.GetPropertyValue(SendEmailProperties.Body)))
            {
                // Each list was built with a trailing ';' after every entry, so the last character
                // is removed. An empty CC list is stored as an empty string.
                actionItem.SetPropertyValue(SendEmailProperties.To, to.Remove(to.Length - 1));
                actionItem.SetPropertyValue(SendEmailProperties.CC, !string.IsNullOrEmpty(cc) ? cc.Remove(cc.Length - 1) : string.Empty);
                validAction = true;
            }
        }

        private void ValidateSetLoopRow(ActionItem actionItem, ref bool validAction)
        {
            string blockProperty = actionItem.GetPropertyValue(SetLoopRowProperties.BlockId).ToUpper();
            var block = GetBlock(blockProperty);
            string valueType = actionItem.GetPropertyValue(SetLoopRowProperties.ValueType);
            // The value is uppercased for the variable check and for the bracketed form. A literal
            // "Value" value is not rewritten and keeps its original casing.
            string value = actionItem.GetPropertyValue(SetLoopRowProperties.Value).ToUpper();

            if (block != null)
            {
                // The value must be non-empty. A ValueType of "Value" accepts any text; a
                // ValueType of Variable requires VariableExists to find the name.
                if ((!string.IsNullOrEmpty(value) &&
                     (
                         valueType == "Value" ||
                         (valueType == QuestionActionValueType.Variable.ToString() && VariableExists(value))
                     )))
                {
                    actionItem.SetPropertyValue(SetLoopRowProperties.BlockId, block.Id.ToString());
                    if (valueType == QuestionActionValueType.Variable.ToString())
                    {
                        // A variable value is stored in brackets. For example, "count" becomes
                        // "[COUNT]".
                        actionItem.SetPropertyValue(SetLoopRowProperties.Value, "[" + value + "]");
                    }
                    validAction = true;
                }
            }
        }

        private void ValidateSetVariableValue(ActionItem actionItem, ref bool validAction)
        {
            string propertyValue = actionItem.GetPropertyValue(SetVariableValueProperties.VariableId).ToUpper();
            var variableEntity = GetVariable(propertyValue);
            QuestionActionValueType valueType = QuestionActionValueType.Variable;
            string actionValueType = actionItem.GetPropertyValue(SetVariableValueProperties.ValueType);
            string actionValue = actionItem.GetPropertyValue(SetVariableValueProperties.Value);

            // The variable must resolve and ValueType must parse case-sensitively. Only Variable
            // and Formula value types with a non-empty value make the action valid.
            if (variableEntity != null && Enum.TryParse(actionValueType, out valueType))
            {
                if ((valueType == QuestionActionValueType.Variable || valueType == QuestionActionValueType.Formula) && !string.IsNullOrEmpty(actionValue))
                {
                    actionItem.SetPropertyValue(SetVariableValueProperties.VariableId, variableEntity.Id.ToString());
                    // The value type name is replaced by its numeric byte value, just as the
                    // variable name is replaced by its id.
                    actionItem.SetPropertyValue(SetVariableValueProperties.ValueType, ((byte)valueType).ToString());
                    validAction = true;
                }
            }

            string actionBlock = actionItem.GetPropertyValue(SetVariableValueProperties.MatrixIndex);
            // This runs whether or not the action is valid. An empty MatrixIndex is given the
            // default "[$ROW]".
            actionItem.SetPropertyValue(SetVariableValueProperties.MatrixIndex, !string.IsNullOrEmpty(actionBlock) ? actionBlock : "[$ROW]");
        }

        private void ValidateSelection(ActionItem actionItem, ref bool validAction)
        {
            if (actionItem.ActionSubItems != null)
            {
                // At least two distinct sub item kinds must be present before a selection
                // definition is built.
                if (actionItem.ActionSubItems.Select(x => x.ItemType).Distinct().Count() > 1)
                {
                    SelectionDefinition selection = new SelectionDefinition();
                    foreach (var subActionItem in actionItem.ActionSubItems)
                    {
                        if (subActionItem.ItemType == ActionItemType.Selection)
                        {
                            selection.Selections = selection.Selections ?? new List<SelectionDefinition.Selection>();
                            selection.Selections.Add(new SelectionDefinition.Selection()
                            {
                                Value = subActionItem.GetPropertyValue("Value"),
                                InclusionFormula = subActionItem.GetPropertyValue("InclusionFormula"),
                                Priority = subActionItem.GetPropertyValue("Priority"),
                                ScoreFormula = subActionItem.GetPropertyValue("ScoreFormula")
                            });
                        }
                        else if (subActionItem.ItemType == ActionItemType.Variable)
                        {
                            selection.Variables = selection.Variables ?? new List<SelectionDefinition.Variable>();
                            // Variable names are uppercased. An empty Mention defaults to
                            // Prefilled; otherwise Convert.ToInt32 must be able to read it as an
                            // integer.
                            selection.Variables.Add(new SelectionDefinition.Variable()
                            {
                                VariableName = subActionItem.GetPropertyValue("VariableName").ToUpper(),
                                Mention = string.IsNullOrEmpty(subActionItem.GetPropertyValue("Mention")) ? (int)MentionType.Prefilled : Convert.ToInt32(subActionItem.GetPropertyValue("Mention"))
                            });
                        }
                    }

                    // Both the selection list and the variable list must have entries before the
                    // action is rewritten.
                    if (selection.Selections.Count() > 0 && selection.Variables.Count() > 0)
                    {
                        //Update action
                        string actionBlock = actionItem.GetPropertyValue(SelectionProperties.AffectedRow);
                        // All existing properties are replaced. Only AffectedRow, which defaults
                        // to "[$ROW]", the serialized definition and the selection count remain.
                        actionItem.Properties.Clear();
                        actionItem.SetPropertyValue(SelectionProperties.AffectedRow, !string.IsNullOrEmpty(actionBlock) ? actionBlock : "[$ROW]");
                        actionItem.SetPropertyValue(SelectionProperties.JSONDefinition, TorriraSerializer.Serialize(selection));
                        // The count is the number of Selection sub items. For example, three
                        // selections and two variables give "3".
                        actionItem.SetPropertyValue(SelectionProperties.SelectionCount, selection.Selections.Count().ToString());
                        validAction = true;
                    }
                }
            }
        }
    }
}
