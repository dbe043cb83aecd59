/*
 * Links a running survey to a panel store through an IPanelManager, a PanelDataCache built over
 * that same manager, and the ambient RespondentContext session. When auto-sync is on, the
 * constructor works out which public panelist properties also exist as questionnaire variables.
 * That list decides whether a synced answer is written back as a built-in property or as a panel
 * attribute, and which property values are loaded as answers. Attribute lookups go through the
 * cache keyed by the session's panel id, so that id must be set before the sync methods run.
 * Creating a panelist stores its attributes and a version, can email an activation code, and then
 * rebinds the session respondent to the new panelist.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Data.Panel;
using Evsano.Model.Panel;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business.Panel;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Panel;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.DAL.Panel;
using PanelistEmailDTO = Evsano.API.Panel.PanelistEmailDTO;
using PanelDataCache = Torrira.SurveyEngine.DAL.Panel.PanelDataCache;
using Evsano.API.Exceptions;

namespace Torrira.SurveyEngine.BLL.DataCollectionProjectFacade
{
    /// <summary>
    /// Wraps all the panel related operations. Emulates some what a project 
    /// while wrapping the interfaces and exposing least required functions.
    /// </summary>
    public class PanelFacade
    {
        /// <summary>
        /// Supplies the questionnaire variables, the settings holding the exclusion filter, the
        /// client id and the respondent linking used throughout.
        /// </summary>
        private IProject project;
        private IPanelManager manager;
        /// <summary>
        /// Gates both sync methods; when false they do nothing and read no other sync state.
        /// </summary>
        private bool autoSynchronizePanelData;
        /// <summary>
        /// Built over the same manager, so attribute definitions fetched through it come from the
        /// same store the writes go to.
        /// </summary>
        private PanelDataCache panelDataCache;
        /// <summary>
        /// Left null unless auto-sync is on, which is safe only because every reader checks
        /// autoSynchronizePanelData first.
        /// </summary>
        private string[] panelistPropertyVariables;

        public PanelFacade(IProject project, IPanelManager panelManager, bool autoSyncPanelData)
        {
            this.project = project;
            this.manager = panelManager;
            this.autoSynchronizePanelData = autoSyncPanelData;

            this.panelDataCache = new PanelDataCache(panelManager);

            if (autoSynchronizePanelData)
            {
                // Keeps upper-cased property names that the questionnaire also defines; if the
                // public list held "email" and "gender" but only EMAIL were a variable, the array
                // would be ["EMAIL"].
                this.panelistPropertyVariables = PanelistProperties.Public
                    .Select(property => property.ToUpper())
                    .Where(property => project.QuestionnaireFlow.QuestionnaireSequence.VariableExists(property)).ToArray();
            }

        }

        public int GetPanelistPanelId(IPanelist panelist)
        {
            return manager.GetPanelistPanelId(panelist.PanelistId);
        }

        /// <summary>
        /// Gets the panelist's all attribute's values
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Evsano.API.Answer> GetAllPanelistAttributeValues(IRespondent respondent)
        {
            // Returns an empty sequence when sync is off, the respondent is not a panelist, or the
            // exclusion filter matches, evaluated here with no answer so the filter falls back to
            // the first question.
            if (this.autoSynchronizePanelData)
            {
                IPanelist panelist = respondent as IPanelist;
                if (panelist != null && !IsRespondentExcludedByAutoSyncFilter(respondent, null))
                {
                    //fill in all panelist attributes
                    var panelistValues = manager.GetPanelistAttributesValuesAsAnswers(panelist.PanelistId, this.panelDataCache.GetAttributeIds(RespondentContext.Current.Session.PanelId));

                    // Property values are added only when at least one built-in property maps to a
                    // variable, saving a store call otherwise.
                    if (this.panelistPropertyVariables.Length > 0)
                    {
                        panelistValues.AddRange(manager.GetPanelistPropertiesValuesAsAnswer(panelist.PanelistId,
                            this.panelistPropertyVariables));
                    }

                    // Keeps only values whose upper-cased name is a questionnaire variable, so
                    // attributes with no matching variable are dropped; the filter runs lazily
                    // when the caller enumerates.
                    return panelistValues.Where(v => this.project.QuestionnaireFlow.QuestionnaireSequence.VariableExists(v.VariableName.ToUpper()));
                }
            }

            return Enumerable.Empty<Answer>();
        }

        public void UpdatePanelistAttribute(IRespondent respondent, Answer answer)
        {
            if (this.autoSynchronizePanelData)
            {
                IPanelist panelist = respondent as IPanelist;
                if (panelist != null && !IsRespondentExcludedByAutoSyncFilter(respondent, answer))
                {
                    // Only the first mention is written back; an answer with no mention writes an
                    // empty string.
                    string singleValue = answer.GetFirstMention() == null ?
                        String.Empty : answer.GetFirstMention().Value;

                    // The array holds upper-case names and Contains compares exactly, so only an
                    // answer whose variable name matches that case is treated as a built-in
                    // property.
                    if (this.panelistPropertyVariables.Contains(answer.VariableName))
                    {
                        // A version entry is created before the change is written, as in the
                        // attribute branch below.
                        this.manager.CreatePanelistVersion(panelist.PanelistId, PanelistVersionChange.RespondentAttributeUpdated, 999999);
                        //panelist attribute name
                        this.manager.UpdatePanelistProperty(panelist.PanelistId, answer.VariableName, singleValue);
                    }
                    else
                    {
                        IPanelistAttributeDefinitionData attributeDefinition;
                        // Answers with no attribute of that name in the session's panel, or whose
                        // attribute has auto-update turned off, are ignored without error.
                        if (this.panelDataCache.TryGetAttribute(RespondentContext.Current.Session.PanelId,
                                    answer.VariableName, out attributeDefinition) &&
                                    attributeDefinition.EnableAutoUpdate)
                        {
                            this.manager.CreatePanelistVersion(panelist.PanelistId, PanelistVersionChange.RespondentAttributeUpdated, 999999);
                            this.manager.UpdateOrCreatePanelistAttribute(panelist.PanelistId, attributeDefinition.Id, singleValue);
                        }
                    }
                }
            }
        }

        public IPanel GetPanel(int panelId)
        {
            return manager.GetPanel(panelId);
        }

        /// <summary>
        /// Indicates that the panelist has been changed
        /// </summary>
        /// <param name="panelistId"></param>
        public void IncrementPanelistVersion(int panelistId)
        {
            // Adds a version entry only; no panelist data is changed here.
            this.manager.CreatePanelistVersion(panelistId, Evsano.API.Panel.PanelistVersionChange.RespondentAttributeUpdated, 999999);
        }



        /// <summary>
        /// Sends the panelist points
        /// </summary>
        /// <param name="panelist"></param>
        /// <param name="userId"></param>
        /// <param name="points"></param>
        /// <param name="source"></param>
        /// <param name="sourceId"></param>
        /// <param name="operation"></param>
        /// <param name="message"></param>
        public void GivePanelistReward(IPanelist panelist, int userId, int points, PointsSource source,
            int sourceId, PointsOperation operation, string message)
        {
            // ApplicationException from the reward call is swallowed, so a failed reward does not
            // stop the caller; other exception types still propagate.
            try
            {
                DataContext.Current.Panelist.GivePanelistReward(panelist.PanelistId, userId, points, source, sourceId, operation, message);
            }
            catch (System.ApplicationException)
            {
            }
        }

        /// <summary>
        /// Updates the history of a panelist per respondent
        /// </summary>
        /// <param name="respondent"></param>
        public void UpdatePanelistHistory(ISurveyRespondent respondent)
        {
            // Respondents that are not panelists have no history to record and are skipped.
            if (respondent is IPanelist)
            {
                this.manager.UpdatePanelistHistory(project.Client.Id, project.Settings.Id, respondent.Id, (respondent as IPanelist).PanelistId);
            }
        }

        public PanelistAttributeDefinitionData GetPanelAttributeByName(int panelId, string attributeName)
        {
            return this.panelDataCache.GetAttributeByName(panelId, attributeName);
        }

        public bool IsPanelistValidTypedValue(string dataName, string value)
        {
            // Only "language" is checked, matched case-insensitively; every other data name is
            // accepted as valid.
            switch (dataName.ToLowerInvariant())
            {
                case "language":
                    return DataContext.System.IsValidLanguage(value);
            }
            return true;
        }

        public CreatePanelistResult CreatePanelist(int surveyId, int respondentId, int panelId, ImportDuplicateOptions importDuplicateOptions, string userName,
            string password, string firstName, string lastName, string email, string phone, Gender gender, DateTime? dateOfBirth,
            string language, string timeZone, Dictionary<int, string> attributes, bool sendConfirmationEmail)
        {
            try
            {
                // A 10-character code drawn from letters and digits that leave out some easily
                // confused characters.
                var activationCode = Evsano.Utilities.Helper.GenerateRandomKey(10, false, "ABCDEFGHJKMNOPQRSTUVWXYZ23456789abcdefghjkmnopqrstuvwxyz");
                // New panelists start as EmailActivationRequired when a confirmation email will be
                // sent, and as Active otherwise.
                var panelistId = this.manager.CreatePanelist(surveyId, respondentId, panelId, importDuplicateOptions, userName, password, firstName, lastName, email, phone, gender,
                    dateOfBirth, language, timeZone, activationCode, sendConfirmationEmail ? PanelistStatus.EmailActivationRequired : PanelistStatus.Active);
                // A non-positive id skips every follow-up step and ends in
                // CreatePanelistResult.Error.
                if (panelistId > 0)
                {
                    foreach (var attributeId in attributes.Keys)
                    {
                        this.manager.UpdateOrCreatePanelistAttribute(panelistId, attributeId, attributes[attributeId]);
                    }

                    // The Created version is recorded only after all supplied attributes are
                    // stored.
                    this.manager.CreatePanelistVersion(panelistId, PanelistVersionChange.Created, 999999);
                    if (sendConfirmationEmail)
                        this.SendPanelistEmail(panelId, panelistId, userName, email, activationCode);

                    // Links the current respondent to the new panelist before the session is
                    // rewrapped below.
                    this.project.Respondents.LinkToPanelist(panelistId);

                    // Wraps the existing session respondent so later calls that cast it to
                    // IPanelist, such as the sync methods, see the new panelist id.
                    RespondentContext.Current.Session.Respondent =
                       new PanelistRespondentWrapper(RespondentContext.Current.Session.Respondent, panelistId, 0);

                    //also set the panelid in session
                    RespondentContext.Current.Session.PanelId = panelId;
                    Logger.Info($"Action 'Create Panelist' created panelist id {panelistId} in panel {panelId} from survey {surveyId}");
                    return CreatePanelistResult.Success;
                }
            }
            catch (Evsano.API.Exceptions.PanelistDuplicationException)
            {
                // A duplicate rejected by the store is reported separately from other failures.
                return CreatePanelistResult.Duplicate;
            }
            // Reached only when the store returned a non-positive id; exceptions other than the
            // duplicate one propagate.
            return CreatePanelistResult.Error;
        }
        /// <summary>
        /// Updates the panelist's built-in property
        /// </summary>
        /// <param name="panelistId"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public void UpdatePanelistProperty(int panelistId, string propertyName, object value)
        {
            this.manager.UpdatePanelistProperty(panelistId, propertyName, value);
        }

        /// <summary>
        /// Inserts a new panelist attribute or updates an existing one
        /// </summary>
        /// <param name="panelistId"></param>
        /// <param name="attributeDefinitionId"></param>
        /// <param name="value"></param>
        public void UpdatePanelistAttribute(int panelistId, int attributeDefinitionId, string value)
        {
            this.manager.UpdateOrCreatePanelistAttribute(panelistId, attributeDefinitionId, value);
        }

        public IEnumerable<int> GetPanelistRequiredAttributeDefIds(int panelId)
        {
            // Yields just the ids of the panel's required attribute definitions, taken from the
            // cache.
            return this.panelDataCache.GetRequiredAttributes(panelId).Select(attr => attr.Id);
        }

        public IEnumerable<PanelistAttributeDefinitionItemData> GetPanelistAttributeDefinitionItems(int attributeDefinitionId)
        {
            // Served from the cache, not read fresh from the store.
            return this.panelDataCache.GetAttributeDefinitionItems(attributeDefinitionId);
        }

        private void SendPanelistEmail(int panelId, int panelistId, string username, string email, string activationCode,
            int clientId = 0, string language = "")
        {
            // If the manager is null, a new PanelManager built with null and zero arguments takes
            // its place and is kept for later calls.
            if (this.manager == null)
            {
                this.manager = new PanelManager(null, null, 0);
            }

            // An explicit language wins; an empty one falls back to the language of the current
            // session respondent.
            PanelistEmailDTO emailParams = this.manager.GetEmailTemplateInfo(panelId,
                !string.IsNullOrEmpty(language) ? language :
                RespondentContext.Current.Session.Respondent.Language);
            // A client id of 0 means the project's own client.
            emailParams.ClientId = clientId == 0 ? project.Client.Id : clientId;
            emailParams.PanelId = panelId;
            emailParams.PanelistId = panelistId;

            emailParams.UserName = username;
            emailParams.PanelistEmail = email;
            emailParams.ActivationCode = activationCode;

            // The template info and the per-panelist values set above together form the activation
            // email that is sent.
            PanelistActivationEmail panelistActivationEmail = new PanelistActivationEmail(emailParams);
            panelistActivationEmail.Send();
        }

        public int GetPanelistPoints(IPanelist panelist)
        {
            // Points are fetched once and cached on the panelist object, so later calls return
            // that value without asking the store again.
            if (!panelist.Points.HasValue)
            {
                panelist.Points = this.manager.GetPanelistPoints(panelist.PanelistId);
            }

            return panelist.Points.Value;
        }

        public void PanelistConfirmation(int panelId, int panelistId, string username, string email, string activationCode,
            int clientId, string language)
        {
            // Lets callers outside a survey run resend the activation email with an explicit
            // client and language.
            SendPanelistEmail(panelId, panelistId, username, email, activationCode, clientId, language);
        }

        private bool IsRespondentExcludedByAutoSyncFilter(IRespondent respondent, Answer answer)
        {
            // An empty filter means no respondent is ever excluded.
            if (!string.IsNullOrEmpty(project.Settings.AutoSynchronizePanelDataExclusionFilter))
            {
                IQuestion question = null;

                //some data method calls such as bulk answer update may not pass in the answer
                //in that case use first question
                if (answer != null)
                {
                    // With an answer, the filter is evaluated in the context of that answer's
                    // question.
                    question = project.GetQuestionnaireDataProvider().GetVariable(answer.VariableName).Question;
                }
                else
                {
                    string firstVarName = this.project.GetQuestionnaireDataProvider().GetVariableNames().FirstOrDefault();
                    // A questionnaire with no variables has no question to evaluate against, so
                    // the respondent is treated as not excluded.
                    if (string.IsNullOrEmpty(firstVarName))
                    {
                        return false;
                    }

                    question = project.GetQuestionnaireDataProvider().GetVariable(firstVarName).Question;
                }

                // A true result from the filter expression excludes the respondent from syncing.
                return project.LogicProvider.ExecuteAdvanced(project.Settings.AutoSynchronizePanelDataExclusionFilter, question);
            }

            return false;
        }

    }
}
