/*
 * Decides how a survey session ends for a given disposition code, producing either a redirect URL
 * or a message with a title. The constructor fills per-disposition action and redirect URL tables
 * from the survey options and from the settings object's quota values. GetTermination first looks
 * for a survey provider recorded in the current respondent's answer. Failing that, it uses the
 * tables, the Default action and, for screen-outs, device-specific handling, then applies recall
 * handling and message lookup. Several paths read RespondentContext.Current, so they need an
 * active respondent session.
 */
using System;
using System.Collections.Generic;
using Evsano.API;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Evsano.API.Enums;
using Evsano.API.Client.DTO;
using Evsano.API.Entities;

namespace Torrira.SurveyEngine.BLL.DataCollectionProjectFacade
{
    public class TerminationFacade : ITerminationFacade
    {
        #region Constructor

        private IProject project;
        private ISurveySettingsAndOptions settings;
        /// <summary>
        /// Always holds exactly four entries: ScreenedOut, Interrupted, OutOfQuota and Completed.
        /// An entry whose value is None makes GetTermination use Default instead.
        /// </summary>
        private Dictionary<DispositionCode, TerminationActions> actions;
        /// <summary>
        /// Holds a URL only for dispositions whose action is RedirectToUrl. A missing key sends
        /// GetRedirectUrl to the settings' TerminationUrl.
        /// </summary>
        private Dictionary<DispositionCode, string> redirectUrls;
        private string surveyProviderVariableName;
        /// <summary>
        /// Looked up lazily from surveyProviderVariableName and cached after the first non-null
        /// result.
        /// </summary>
        private IVariable surveyProviderVariable;

        #endregion

        #region ITerminationFacade Members

        /// <summary>
        /// Starts as the settings' TerminationAction. It replaces a disposition action of None, and
        /// it is publicly settable after construction.
        /// </summary>
        public TerminationActions Default { get; set; }

        public TerminationFacade(IProject project, ISurveySettingsAndOptions settings, ISurveyOptions surveyOptions, IProjectInfoSource projectDataSource)
        {
            this.project = project;
            this.settings = settings;
            Initialize(surveyOptions, projectDataSource);
        }

        private void Initialize(ISurveyOptions surveyOptions, IProjectInfoSource projectDataSource)
        {
            // Relies on the settings field, so the constructor must assign it before calling
            // Initialize.
            Default = settings.TerminationAction;
            surveyProviderVariableName = surveyOptions.SurveyProviderVariableName;
            InitializeActions(surveyOptions);
            InitializeRedirectUrls(surveyOptions);
        }

        private void InitializeActions(ISurveyOptions surveyOptions)
        {
            actions = new Dictionary<DispositionCode, TerminationActions>();
            actions.Add(DispositionCode.ScreenedOut, surveyOptions.ScreenedOutTerminationAction);
            actions.Add(DispositionCode.Interrupted, surveyOptions.InterruptedTerminationAction);
            // Unlike the other three entries, the out-of-quota action comes from the settings'
            // quota action, converted to a TerminationActions value.
            actions.Add(DispositionCode.OutOfQuota, this.ConvertOutOfQuotaTermination(settings.QuotaMetOrCloseAction));
            actions.Add(DispositionCode.Completed, surveyOptions.CompletedTerminationAction);
        }

        private void InitializeRedirectUrls(ISurveyOptions surveyOptions)
        {
            redirectUrls = new Dictionary<DispositionCode, string>();
            if (surveyOptions.ScreenedOutTerminationAction == TerminationActions.RedirectToUrl)
                redirectUrls.Add(DispositionCode.ScreenedOut, surveyOptions.ScreenedOutRedirectUrl);
            if (surveyOptions.InterruptedTerminationAction == TerminationActions.RedirectToUrl)
                redirectUrls.Add(DispositionCode.Interrupted, surveyOptions.InterruptedRedirectUrl);
            // Keyed to the quota action, so the out-of-quota URL is the settings' quota redirect
            // URL rather than an option value.
            if (settings.QuotaMetOrCloseAction == QuotaMetOrCloseActions.RedirectToUrl)
                redirectUrls.Add(DispositionCode.OutOfQuota, settings.QuotaMetOrCloseRedirectUrl);
            if (surveyOptions.CompletedTerminationAction == TerminationActions.RedirectToUrl)
                redirectUrls.Add(DispositionCode.Completed, surveyOptions.CompletedRedirectUrl);
        }

        /// <summary>
        /// Example: an Interrupted action of None with Default set to DisplayMessage gives the
        /// generic TerminationMessage and SurveyTerminationMessageHeader. If Default is
        /// RedirectToUrl instead, there is no Interrupted URL entry, so the settings'
        /// TerminationUrl is used.
        /// </summary>
        public Termination GetTermination(DispositionCode code, string language)
        {
            Termination termination = GetProviderTermination(code, language);
            if (termination == null)
            {
                bool isDefaultAction = false;
                termination = new Termination();
                termination.Action = GetTerminationAction(code);
                if (termination.Action == TerminationActions.None)
                {
                    termination.Action = Default;
                    isDefaultAction = true;
                }
                if (termination.Action == TerminationActions.RedirectToUrl)
                    termination.Value = GetRedirectUrl(code);
                else
                {
                    termination.MessageCode = isDefaultAction ? MessageCodeType.TerminationMessage : GetMessageCodeType(code);
                    termination.TitleCode = isDefaultAction ? MessageCodeType.SurveyTerminationMessageHeader : GetTitleCodeType(code);
                }
                // Device handling applies only to screen-outs built on this fallback path, and it
                // can override the action chosen above.
                if (code == DispositionCode.ScreenedOut)
                    termination = GetDeviceTerminationAction(termination);
            }
            // Evaluating recalls
            RecallEvaluator recallEvaluator = new RecallEvaluator();
            // Provider terminations are always redirects, so they take the wipe branch. The
            // message branch requires both MessageCode and TitleCode to have values.
            if (termination.Action == TerminationActions.RedirectToUrl)
                termination.Value = recallEvaluator.TransformRecalls(termination.Value, RecallMode.Wipe);
            else
            {
                termination.Value = recallEvaluator.TransformRecalls(project.Messages.GetMessage(language, termination.MessageCode.Value), RecallMode.Evaluate);
                termination.Title = recallEvaluator.TransformRecalls(project.Messages.GetMessage(language, termination.TitleCode.Value), RecallMode.Evaluate);
            }
            return termination;
        }

        /// <summary>
        /// A null lookup result is not cached, so the lookup repeats on the next call.
        /// </summary>
        private IVariable GetSurveyProviderVariable()
        {
            if (surveyProviderVariable == null && !string.IsNullOrEmpty(surveyProviderVariableName))
                surveyProviderVariable = project.GetQuestionnaireDataProvider().GetVariable(surveyProviderVariableName);
            return surveyProviderVariable;
        }

        /// <summary>
        /// Requires both a configured variable name and a client that has survey providers.
        /// </summary>
        private bool UseSurveyProvider
        {
            get
            {
                return !string.IsNullOrEmpty(surveyProviderVariableName) && project.Client.HasSurveyProviders();
            }
        }

        private Termination GetProviderTermination(DispositionCode code, string language)
        {
            if (UseSurveyProvider)
            {
                // Reads the current respondent's answer to the provider variable. The block matrix
                // comes from the block of that variable's question, which must have a BlockId.
                Answer answer = project.Respondents.DataManager.GetAnswer(RespondentContext.Current.Session.RespondentId, GetSurveyProviderVariable(), RespondentContext.Current.Session.GetBlockMatrix(GetSurveyProviderVariable().Question.BlockId.Value));
                if (answer != null && !answer.IsEmpty)
                {
                    // The first mention that matches a provider decides the result. Interrupted
                    // has no case here, so an Interrupted code checks every mention and then
                    // returns null, which falls back to the tables.
                    foreach (Mention mention in answer.Mentions.Values)
                    {
                        SurveyProviderDTO surveyProvider = project.Client.GetSurveyProvider(mention.Value);
                        if (surveyProvider != null)
                        {
                            switch (code)
                            {
                                case DispositionCode.Completed:
                                    return new Termination() { Action = TerminationActions.RedirectToUrl, Value = surveyProvider.CompletedURL };
                                case DispositionCode.OutOfQuota:
                                    return new Termination() { Action = TerminationActions.RedirectToUrl, Value = surveyProvider.OutOfQuotaURL };
                                case DispositionCode.ScreenedOut:
                                    return new Termination() { Action = TerminationActions.RedirectToUrl, Value = surveyProvider.ScreenedOutURL };
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Codes outside the four table keys get the settings' TerminationAction. A stored None is
        /// returned as is.
        /// </summary>
        public TerminationActions GetTerminationAction(Evsano.API.Enums.DispositionCode code)
        {
            TerminationActions result;
            if (!actions.TryGetValue(code, out result))
                result = settings.TerminationAction;
            return result;
        }

        /// <summary>
        /// Any quota action other than these two maps to None, which GetTermination then replaces
        /// with Default.
        /// </summary>
        private TerminationActions ConvertOutOfQuotaTermination(QuotaMetOrCloseActions quotaMetOrCloseAction)
        {
            switch (quotaMetOrCloseAction)
            {
                case QuotaMetOrCloseActions.DisplayMessageAndExit:
                    return TerminationActions.DisplayMessage;
                case QuotaMetOrCloseActions.RedirectToUrl:
                    return TerminationActions.RedirectToUrl;
                default:
                    return TerminationActions.None;
            }
        }

        /// <summary>
        /// Unlike GetTermination, this skips survey providers, Default and device handling, and
        /// always uses the disposition-specific message code.
        /// </summary>
        public string GetTerminationValue(TerminationActions action, DispositionCode code, string language)
        {
            RecallEvaluator recallEvaluator = new RecallEvaluator();
            if (action == TerminationActions.RedirectToUrl)
                return recallEvaluator.TransformRecalls(GetRedirectUrl(code), RecallMode.Wipe);
            else
                return recallEvaluator.TransformRecalls(project.Messages.GetMessage(language, GetMessageCodeType(code)), RecallMode.Evaluate);
        }

        /// <summary>
        /// Falls back to TerminationUrl both when the key is missing and when the stored URL is
        /// null.
        /// </summary>
        private string GetRedirectUrl(DispositionCode code)
        {
            string redirectUrl = null;
            redirectUrls.TryGetValue(code, out redirectUrl);
            return redirectUrl ?? settings.TerminationUrl;
        }

        /// <summary>
        /// Codes not listed here get the generic termination message, the same one used when
        /// Default replaces a None action.
        /// </summary>
        public MessageCodeType GetMessageCodeType(Evsano.API.Enums.DispositionCode code)
        {
            switch (code)
            {
                case DispositionCode.Interrupted:
                    return MessageCodeType.InterruptedTerminationMessage;
                case DispositionCode.OutOfQuota:
                    return MessageCodeType.QuotaMetClosedMessage;
                case DispositionCode.Completed:
                    return MessageCodeType.CompletedTerminationMessage;
                case DispositionCode.ScreenedOut:
                    return MessageCodeType.ScreenedOutTerminationMessage;
                default:
                    return MessageCodeType.TerminationMessage;
            }
        }

        /// <summary>
        /// Follows the same mapping as GetMessageCodeType, but for title headers.
        /// </summary>
        public MessageCodeType GetTitleCodeType(Evsano.API.Enums.DispositionCode code)
        {
            switch (code)
            {
                case DispositionCode.Interrupted:
                    return MessageCodeType.InterruptedMessageHeader;
                case DispositionCode.OutOfQuota:
                    return MessageCodeType.QuotaMetClosedMessageHeader;
                case DispositionCode.Completed:
                    return MessageCodeType.CompletedMessageHeader;
                case DispositionCode.ScreenedOut:
                    return MessageCodeType.ScreenedOutMessageHeader;
                default:
                    return MessageCodeType.SurveyTerminationMessageHeader;
            }
        }

        /// <summary>
        /// The given object is changed and returned. The first device type that matches and has
        /// handling other than None wins. Desktop devices use the unsupported-device settings. The
        /// title code is left as it was.
        /// </summary>
        private Termination GetDeviceTerminationAction(Termination defaultTermination)
        {
            Termination termination = defaultTermination;
            Device device = RespondentContext.Current.Session.Device;
            if (device.Type == DeviceType.Unknown && settings.UnknownDeviceHandling != TerminationActions.None)
            {
                termination.Action = settings.UnknownDeviceHandling;
                if (termination.Action == TerminationActions.RedirectToUrl)
                    termination.Value = settings.UnknownDeviceRedirectURL;
                else
                    termination.MessageCode = MessageCodeType.UnknownDeviceMessage;
            }
            else if (device.Type == DeviceType.Desktop && settings.UnsupportedDeviceHandling != TerminationActions.None)
            {
                termination.Action = settings.UnsupportedDeviceHandling;
                if (termination.Action == TerminationActions.RedirectToUrl)
                    termination.Value = settings.UnsupportedDeviceRedirectURL;
                else
                    termination.MessageCode = MessageCodeType.UnsupportedDeviceMessage;
            }
            else if (device.Type == DeviceType.Tablet && settings.TabletDeviceHandling != TerminationActions.None)
            {
                termination.Action = settings.TabletDeviceHandling;
                if (termination.Action == TerminationActions.RedirectToUrl)
                    termination.Value = settings.TabletDeviceRedirectURL;
                else
                    termination.MessageCode = MessageCodeType.TabletDeviceMessage;
            }
            else if (device.Type == DeviceType.Smartphone && settings.MobileDeviceHandling != TerminationActions.None)
            {
                termination.Action = settings.MobileDeviceHandling;
                if (termination.Action == TerminationActions.RedirectToUrl)
                    termination.Value = settings.MobileDeviceRedirectURL;
                else
                    termination.MessageCode = MessageCodeType.MobileDeviceMessage;
            }
            return termination;
        }

        /// <summary>
        /// Only a question whose type name equals "Timer" exactly produces a result. For a Timer,
        /// the disposition comes from its setting even when the action is None, and in that case
        /// the returned termination is null. A missing or non-Timer question yields null for both.
        /// Value holds the translated message or URL with no recall handling.
        /// </summary>
        public Termination GetTerminationByQuestion(int questionId, string language, out DispositionCode? dispositionCode)
        {
            Termination termination = null;
            DispositionCode? result = null;
            IQuestion question = project.GetQuestionnaireDataProvider().GetQuestion(questionId);
            if (question != null && question.Type.Name.Equals("Timer"))
            {
                TerminationActions terminationAction = question.GetSetting<TerminationActions>("TerminateSurveyAction");
                if (terminationAction != TerminationActions.None)
                {
                    termination = new Termination();
                    termination.Action = terminationAction;
                    termination.Value = terminationAction == TerminationActions.DisplayMessage ? question.GetTranslatableSetting<string>(language, "TerminateSurveyActionMessage")
                        : question.GetTranslatableSetting<string>(language, "TerminateSurveyActionURL");
                    termination.MessageCode = MessageCodeType.TerminationByTimerQuestion;
                }
                result = question.GetSetting<DispositionCode>("TerminateSurveyActionDisposition");
            }
            dispositionCode = result;
            return termination;
        }

        #endregion
    }
}
