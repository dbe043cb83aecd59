/*
 * Serves the per-project settings pages of the command center: field options, case restrictions,
 * CATI, CAPI, CAWI, Pronto, Manual, callbacks and quotas. Most settings areas use a pair of
 * actions. The GET loads a DTO from MultiModeContext.Current.ProjectSettings[projectId], wraps it
 * in a view model and adds project flags and permission results. The POST copies the posted model
 * into a new DTO, saves it, then redirects to the GET on success or re-renders the form with the
 * error. Copy helpers read settings from a source project but render them for the target project
 * as a partial view inside JSON. Case restrictions also have grid, delete, copy and CSV export
 * actions, and the export returns the name of a temp file that GetCaseRestrictionsFile takes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Evsano.Data;
using A4Survey.Results;
using A4Survey.Areas.Project.Models;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using A4Survey.Filters;
using A4Survey.Helpers;
using Evsano.API.MultiMode;
using Evsano.API.Projects.DTO;
using System.Web;
using Evsano.API.Projects;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using System.IO;
using Resources;
using Aspose.Cells;

namespace A4Survey.Controllers.Project.Settings
{
    /// <summary>
    /// Both class-level filters apply to every action below, on top of any per-action
    /// ProjectAuthorizationFilter.
    /// </summary>
    [Authorize]
    [CommandCenterFilter]
    public class SettingsController : Controller
    {
        /// <summary>
        /// Field options form. The projectId defaults to 0 when absent from the request, and the
        /// value is still passed to GetProject and the settings indexer as is.
        /// </summary>
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_FIELD_OPT)]
        public ActionResult Index(int projectId = 0)
        {
            var project = MultiModeContext.Current.Project.GetProject(projectId);
            // The model is seeded from the stored field options. The project's default
            // questionnaire and its CATI/CAPI flags, plus whether the current user may read PII,
            // are layered on top for the view.
            var model = new FieldOptionsModel(MultiModeContext.Current.ProjectSettings[projectId].GetFieldOptions())
            {
                ProjectId = projectId,
                QuestionnaireId = project.DefaultQuestionnaireId,
                EnableCAPI = project.EnableCAPI,
                EnableCATI = project.EnableCATI,
                CanReadPII = MultiModeContext.Current.Security.CanReadPII()
            };

            return View(model);
        }

        /// <summary>
        /// Save handler for the field options form, following the redirect-on-success pattern used
        /// by every settings POST in this controller.
        /// </summary>
        [HttpPost]
        public ActionResult Index(FieldOptionsModel model)
        {
            // When validation fails, nothing is saved and the posted model is shown again with its
            // validation messages.
            if (ModelState.IsValid)
            {
                try
                {
                    // The two question lists arrive as comma-separated strings and are split into
                    // arrays. An empty or null string becomes null rather than an array holding
                    // one empty string, which is what "".Split(',') would give. IsNullOrEmpty is
                    // used here, so a string of only spaces still splits into one blank entry.
                    var fieldOptions = new FieldOptionsDTO
                    {
                        AutomaticCleaning = model.AutomaticCleaning,
                        LowerCaseInOpenEnds = model.LowerCaseInOpenEnds,
                        TraceCaseDistributionDetails = model.TraceCaseDistributionDetails,
                        CallNoteAlias = model.CallNoteAlias,
                        TrackResponseModifications = model.TrackResponseModifications,
                        TrackResponseModificationsQuestions = string.IsNullOrEmpty(model.TrackResponseModificationsQuestions) ? null : model.TrackResponseModificationsQuestions.Split(','),
                        IncludeInCallHistory = string.IsNullOrEmpty(model.IncludeInCallHistory) ? null : model.IncludeInCallHistory.Split(','),
                        AllowNoAnswer = model.AllowNoAnswer,
                        ReviewOpenEnds = model.ReviewOpenEnds,
                        Review = model.Review,
                        AutoSubmit = model.AutoSubmit,
                        BackwardJumpsAllowed = model.BackwardJumpsAllowed,
                        DisplayAlias = model.DisplayAlias,
                        AutoCheckOpenEnds = model.AutoCheckOpenEnds,
                        ForwardJumpsAllowed = model.ForwardJumpsAllowed,
                        DisableNextNavigationOnBrowse = model.DisableNextNavigationOnBrowse,
                        OpenEndsVoiceRecording = model.OpenEndsVoiceRecording,
                        StatusBarMessage = model.StatusBarMessage,
                        DoNotCallList = model.DoNotCallList,
                        DoNotCallListExpiration = model.DoNotCallListExpiration,
                        LeewayPeriod = model.LeewayPeriod,
                        ReassignCodes = string.IsNullOrWhiteSpace(model.ReassignCodes) ? null : model.ReassignCodes.Replace(",", ";"),
                        VoiceRecordingDirectory = model.VoiceRecordingDirectory,
                        PIIVariables = model.PIIVariables
                    };

                    // The settings accessor is keyed by the posted ProjectId, so that hidden field
                    // decides which project is updated.
                    MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateFieldOptions(fieldOptions);
                    return RedirectToAction("Index");
                }
                catch (Exception ex)
                {
                    // Any exception from building or saving is shown as a form-level error, since
                    // the empty key attaches it to the model rather than to a field.
                    ModelState.AddModelError("", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Copies field options from another project into the current one. It only renders them and
        /// does not save. The result is the _FieldOptions partial rendered to a string and returned
        /// in JSON, for the client to place in the form.
        /// </summary>
        [HttpPost]
        public JsonNetActionResult GetFieldOptions(int projectId, int sourceProjectId)
        {
            var project = MultiModeContext.Current.Project.GetProject(projectId);
            // Builds the list of question variable names in the target project's default
            // questionnaire, leaving out system variables but including open-end questions. Copied
            // question lists are filtered against it.
            var questionVariablesQuery = MultiModeContext.Current.Questionnaire.GetVariableNames(project.DefaultQuestionnaireId,
                includeSystemVariables: false, openEndQuestionType: OpenEndQuestionIncludeType.Yes,
                questionSelectorType: QuestionSelectorType.All);
            var questionVariables = questionVariablesQuery.Select(v => v.Name);

            // The options themselves come from the source project, while everything else in the
            // model comes from the target project.
            var fieldOptions = MultiModeContext.Current.ProjectSettings[sourceProjectId].GetFieldOptions();
            // Counts taken before filtering, ignoring blank entries. The null-conditional leaves
            // the count null when the source list is null.
            int? trackModificationsQuestionsCount = fieldOptions.TrackResponseModificationsQuestions?.Where(x => !string.IsNullOrWhiteSpace(x)).Count();
            int? includeCallHistoryQuestionsCount = fieldOptions.IncludeInCallHistory?.Where(x => !string.IsNullOrWhiteSpace(x)).Count();

            // Intersect keeps only names that also exist in the target questionnaire, and it also
            // drops duplicates. Source ["Q1","Q2","Q9"] against target variables Q1 and Q2 gives
            // ["Q1","Q2"].
            fieldOptions.TrackResponseModificationsQuestions = fieldOptions.TrackResponseModificationsQuestions.Intersect(questionVariables);
            fieldOptions.IncludeInCallHistory = fieldOptions.IncludeInCallHistory.Intersect(questionVariables);

            var model = new FieldOptionsModel(fieldOptions)
            {
                ProjectId = projectId,
                QuestionnaireId = project.DefaultQuestionnaireId,
                EnableCAPI = project.EnableCAPI,
                EnableCATI = project.EnableCATI,
                CanReadPII = MultiModeContext.Current.Security.CanReadPII()
            };

            // If filtering shrank either list, the view is told that not every question was
            // copied. In the example above, 3 > 2 sets the flag to false. A null count makes the
            // lifted comparison false. A duplicated name also lowers the filtered count, so it
            // sets the flag too.
            if (trackModificationsQuestionsCount > fieldOptions.TrackResponseModificationsQuestions.Count() || includeCallHistoryQuestionsCount > fieldOptions.IncludeInCallHistory.Count())
            {
                model.CopiedAllQuestions = false;
            }

            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_FieldOptions", model), true);
        }

        /// <summary>
        /// Shell page for the case restriction list. The rows are loaded separately through
        /// GetCaseRestrictions.
        /// </summary>
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_CASE_RESTRICTION_DEFINITION)]
        public ActionResult CaseRestrictions(int projectId)
        {
            return View();
        }

        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_CASE_RESTRICTION_DEFINITION)]
        public ViewResult EditCaseRestriction(int projectId, int id = 0)
        {
            CaseRestrictionModel model;

            // An id of 0 means a new restriction, which starts out enabled. Any other id loads the
            // stored restriction for this project.
            if (id == 0)
            {
                model = new CaseRestrictionModel()
                {
                    Enabled = true
                };
            }
            else
            {
                model = new CaseRestrictionModel(MultiModeContext.Current.ProjectSettings[projectId].GetCaseRestriction(id));
            }

            model.ProjectId = projectId;

            return View(model);
        }

        /// <summary>
        /// Creates or updates a case restriction from the dialog form. The re-rendered view is
        /// returned even on success, together with CloseDialogFilter.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_CASE_RESTRICTION_DEFINITION)]
        public ActionResult EditCaseRestriction(CaseRestrictionModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var caseRestriction = new CaseRestrictionDTO
                    {
                        UserId = model.UserId,
                        Criterion = model.Criterion,
                        Comment = model.Comment,
                        Enabled = model.Enabled
                    };

                    // After a create, the returned id is written back into the model. A second
                    // submit of the same re-rendered form then updates that record instead of
                    // creating another.
                    if (model.Id == 0)
                    {
                        model.Id = MultiModeContext.Current.ProjectSettings[model.ProjectId].CreateCaseRestriction(caseRestriction);
                    }
                    else
                    {
                        MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateCaseRestriction(model.Id, caseRestriction);
                    }
                }
                catch (ApplicationException)
                {
                    ModelState.AddModelError("Criterion", Resources.ErrorMessages.CurrentInvalidCriterion);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Returns a file from the project export area under the download name
        /// CaseRestrictions.csv. The name must be a bare file name.
        /// </summary>
        public void GetCaseRestrictionsFile(int projectId, string fileName)
        {
            // The name is rejected when it is empty, contains characters not valid in a file name,
            // contains any directory part (GetFileName would then differ from it), or is made only
            // of dots. For example, "..." trims to an empty string and is refused.
            if (string.IsNullOrEmpty(fileName) || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || fileName != Path.GetFileName(fileName) || fileName.Trim('.').Length == 0)
            {
                throw new HttpException(400, "Invalid file name.");
            }

            ExportHelper.GetProjectExcelFile(fileName, Response, "CaseRestrictions.csv", projectId);
        }

        /// <summary>
        /// Writes all of the project's case restrictions to a new CSV file in the temp folder and
        /// returns only the generated file name.
        /// </summary>
        [HttpPost]
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_CASE_RESTRICTION_DEFINITION)]
        public JsonNetActionResult ExportCaseRestrictions(int projectId)
        {
            // The temp folder comes from application configuration, with a fixed fallback path
            // when the key is missing.
            var tempPath = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
            // A fresh GUID per export keeps concurrent exports from writing to the same file. A
            // name like "<guid>.csv" also passes the checks in GetCaseRestrictionsFile.
            var fileName = System.Guid.NewGuid() + ".csv";

            // The writer overwrites rather than appends and writes UTF-8. The using block flushes
            // and closes the file before its name is returned.
            using (TextWriter writer = new StreamWriter($@"{tempPath}\{fileName}", false, Encoding.UTF8))
            {
                var records = MultiModeContext.Current.ProjectSettings[projectId].GetCaseRestrictions();
                CsvHelper.GenerateCSV(records, writer);
            }

            return new JsonNetActionResult(fileName, true);
        }

        /// <summary>
        /// CATI settings page. It is only shown when CATI is enabled on the project; otherwise the
        /// user is sent to the home page.
        /// </summary>
        public ActionResult CATI(int projectId)
        {
            var project = MultiModeContext.Current.Project.GetProject(projectId);

            if (!project.EnableCATI)
                return RedirectToAction("Index", "Home");

            // Whether the monitoring goals part of the form may be shown is decided by the
            // project-level monitoring goals permission.
            var model = new CATISettingsModel(MultiModeContext.Current.ProjectSettings[projectId].GetCATISettings())
            {
                ProjectId = projectId,
                QuestionnaireId = project.DefaultQuestionnaireId,
                CanViewMonitoringGoals = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_MON_GOALS),
                PageModuleEnabled = ModuleEnabled.CATI
            };

            return View(model);
        }
        [HttpPost]
        public ActionResult CATI(CATISettingsModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // The flat posted model is regrouped into the nested DTO shape, with the
                    // monitoring values going into their own sub-object.
                    var catiSettings = new CATISettingsDTO()
                    {
                        IdleTimeout = model.IdleTimeOut,
                        SimultaneousConnections = model.SimultaneousConnections,
                        CallDelay = model.CallDelay,
                        MonitoringGoals = new MonitoringGoalsDTO
                        {
                            InterviewsToMonitor = model.InterviewsToMonitor,
                            MonitoringType = model.MonitoringType,
                            QuestionsToCompleteInterview = model.QuestionsToCompleteInterview,
                            MinSessionDuration = model.MinSessionDuration,
                            MaxInterviewsPerDay = model.MaxInterviewsPerDay,
                            QuestionsThatCount = string.IsNullOrWhiteSpace(model.QuestionsThatCount) ? null : model.QuestionsThatCount.Split(',')
                        }
                    };

                    MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateCATISettings(catiSettings);
                    return RedirectToAction("CATI");
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
            }

            // These two values are not taken from the post. They are set again before
            // re-rendering, so the permission check stays server-side and the view still knows its
            // module.
            model.CanViewMonitoringGoals = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.Project, ObjectPermission.USM_CC_USE_MON_GOALS);
            model.PageModuleEnabled = ModuleEnabled.CATI;
            return View(model);
        }

        /// <summary>
        /// CAPI settings page. It is redirected home when CAPI is disabled on the project.
        /// </summary>
        public ActionResult CAPI(int projectId)
        {
            MultiModeContext.System.GetSystemSettings();
            var project = MultiModeContext.Current.Project.GetProject(projectId);
            if (!project.EnableCAPI)
            {
                return RedirectToAction("Index", "Home");
            }
            // Three separate project permissions control the messaging contacts, per-interviewer
            // quotas and appointment column parts of the view.
            var model = new CAPISettingsModel(MultiModeContext.Current.ProjectSettings[projectId].GetCAPISettings())
            {
                ProjectId = projectId,
                QuestionnaireId = project.DefaultQuestionnaireId,
                PageModuleEnabled = ModuleEnabled.CAPI,
                CanChangeContacts = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CAPI_MESSAGES),
                CanViewInterviewerQuotas = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_QUOTAS_PER_AGENT),
                CanModifyAppntColumns = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CAPI_APPOINTMT_COLUMNS)
            };
            

            return View(model);
        }
        [HttpPost]
        public ActionResult CAPI(CAPISettingsModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var capiSettings = new CAPISettingsDTO()
                    {
                        MessagingContactsIds = string.IsNullOrWhiteSpace(model.MessagingContactsIds) ? null : model.MessagingContactsIds.Split(',').Select(s => int.Parse(s)).ToArray(),
                        InterviewerAppointmentColumns = model.InterviewerAppointmentColumns,
                        QuotasEnforcementRule = model.QuotasEnforcementRule
                    };

                    MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateCAPISettings(capiSettings);
                    return RedirectToAction("CAPI");
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
            }

            // Before re-rendering a failed save, the contacts and appointment column permissions
            // are recomputed from the server rather than taken from the post.
            model.CanChangeContacts = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CAPI_MESSAGES);
            model.CanModifyAppntColumns = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CAPI_APPOINTMT_COLUMNS);
            return View(model);
        }

        /// <summary>
        /// CAWI settings page. It is redirected home when CAWI is disabled on the project.
        /// </summary>
        public ActionResult CAWI(int projectId)
        {
            var project = MultiModeContext.Current.Project.GetProject(projectId);

            if (!project.EnableCAWI)
                return RedirectToAction("Index", "Home");

            var model = new CAWISettingsModel(MultiModeContext.Current.ProjectSettings[projectId].GetCAWISettings())
            {
                ProjectId = projectId,
                PageModuleEnabled = ModuleEnabled.CAWI,
            };

            return View(model);
        }
        [HttpPost]
        public ActionResult CAWI(CAWISettingsModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // Window and cookie fields from the flat form are grouped into the Browser and
                    // Cookies sub-objects of the DTO.
                    var cawiSettings = new CAWISettingsDTO()
                    {
                        IdleTimeout = model.IdleTimeOut,
                        SimultaneousConnections = model.SimultaneousConnections,
                        LaunchInAnotherWindow = model.LaunchInAnotherWindow,
                        Browser = new BrowserSettingsDTO
                        {
                            ShowToolBar = model.ShowToolBar,
                            ShowDirectoryBar = model.ShowDirectoryBar,
                            ShowMenuBar = model.ShowMenuBar,
                            ShowStatusBar = model.ShowStatusBar,
                            Resizeable = model.Resizeable,
                            FullScreen = model.FullScreen,
                            Width = model.Width,
                            Height = model.Height,
                            Left = model.Left,
                            Top = model.Top,
                        },
                        Cookies = new CookiesSettingsDTO
                        {
                            AllowSaveAndContinue = model.AllowSaveAndContinue,
                            ImportationEnabled = model.CookieImportationEnabled,
                            CheckupEnabled = model.CookieCheckupEnabled,
                            Expiration = model.CookieExpiration,
                            CheckupName = model.CheckupCookieName,
                            ImportationName = model.ImportationCookieName,
                            ImportationDomain = model.ImportationCookieDomain
                        }
                    };

                    MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateCAWISettings(cawiSettings);

                    return RedirectToAction("CAWI");
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// The Pronto page is reachable when either Pronto or Manual is enabled. It redirects home
        /// only when both are off.
        /// </summary>
        public ActionResult Pronto(int projectId)
        {
            var project = MultiModeContext.Current.Project.GetProject(projectId);

            if (!project.EnablePronto && !project.EnableManual)
                return RedirectToAction("Index", "Home");

            var model = new ProntoSettingsModel(MultiModeContext.Current.ProjectSettings[projectId].GetProntoSettings())
            {
                ProjectId = projectId,
                PageModuleEnabled = ModuleEnabled.Pronto
            };

            return View(model);
        }
        [HttpPost]
        public ActionResult Pronto(ProntoSettingsModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // Only these four Pronto values are sent, and the DTO carries nothing else
                    // from the form.
                    var prontoSettings = new ProntoSettingsDTO()
                    {
                        OriginatingCallerIdAlias = model.OriginatingCallerIdAlias,
                        NoDropOnPriority9 = model.NoDropOnPriority9,
                        ReadAhead = model.ReadAhead,
                        Threshold = model.Threshold
                    };

                    MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateProntoSettings(prontoSettings);

                    return RedirectToAction("Pronto");
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Manual settings page. It is redirected home when Manual is disabled on the project.
        /// </summary>
        public ActionResult Manual(int projectId)
        {
            var project = MultiModeContext.Current.Project.GetProject(projectId);

            if (!project.EnableManual)
                return RedirectToAction("Index", "Home");

            var manualSettings = MultiModeContext.Current.ProjectSettings[projectId].GetManualSettings();
            // Unlike the other pages, the model is built field by field, and the alias is the only
            // stored value carried over.
            var model = new ManualSettingsModel()
            {
                ProjectId = projectId,
                PageModuleEnabled = ModuleEnabled.Manual,
                OriginatingCallerIdAlias = manualSettings.OriginatingCallerIdAlias
            };

            return View(model);
        }
        [HttpPost]
        public ActionResult Manual(ManualSettingsModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var manualSettings = new ManualSettingsDTO()
                    {
                        OriginatingCallerIdAlias = model.OriginatingCallerIdAlias
                    };

                    MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateManualSettings(manualSettings);

                    return RedirectToAction("Manual");
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Callback settings page. It also asks the project's callback service whether any shifts
        /// are defined and checks five separate callback permissions that control which parts of
        /// the view appear.
        /// </summary>
        public ActionResult CallBacks(int projectId)
        {
            var callBackSettings = MultiModeContext.Current.ProjectSettings[projectId].GetCallBackSettings();
            var hasShifts = MultiModeContext.Current.CallBack[projectId].HasShifts();
            var model = new CallBackSettingsModel(callBackSettings)
            {
                ProjectId = projectId,
                HasShifts = hasShifts,
                CanViewRules = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES),
                CanViewExtendedRules = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES_EX),
                CanViewShifts = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SHIFTS),
                CanViewTimeSlots = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SLOTS),
                CanViewCalendar = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_CALENDAR)
            };

            return View(model);
        }
        [HttpPost]
        public ActionResult CallBacks(CallBackSettingsModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // The callback DTO carries the counter, fresh-sample priority, phone cycling,
                    // calendar, time-slot and time zone settings from the form.
                    var callBackSettings = new CallBackSettingsDTO()
                    {
                        CounterMaximum = model.CounterMaximum,
                        PriorityForFreshSample = model.PriorityForFreshSample,
                        CyclePhoneNumbers = model.CyclePhoneNumbers,
                        CircularCycle = model.CircularCycle,
                        Calendar = model.Calendar,
                        OnTimeSlotsCounterFull = model.OnTimeSlotsCounterFull,
                        TimeZone = model.TimeZone
                    };

                    MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateCallBackSettings(callBackSettings);
                    return RedirectToAction("CallBacks");
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
            }

            // On a failed save, the five callback permission flags are recomputed from the server
            // before the form is shown again.
            model.CanViewRules = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES);
            model.CanViewExtendedRules = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES_EX);
            model.CanViewTimeSlots = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SLOTS);
            model.CanViewShifts = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SHIFTS);
            model.CanViewCalendar = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_CALENDAR);

            return View(model);
        }
        /// <summary>
        /// Copies callback settings from a source project for display only and saves nothing.
        /// Settings come from sourceProjectId, while ProjectId and the permission flags come from
        /// the target projectId. The _CallBacks partial is returned as a string inside JSON.
        /// </summary>
        public JsonNetActionResult GetCallBacks(int projectId, int sourceProjectId)
        {
            var callBackSettings = MultiModeContext.Current.ProjectSettings[sourceProjectId].GetCallBackSettings();
            var model = new CallBackSettingsModel(callBackSettings)
            {
                ProjectId = projectId,
                CanViewRules = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES),
                CanViewExtendedRules = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_RULES_EX),
                CanViewTimeSlots = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SLOTS),
                CanViewShifts = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_SHIFTS),
                CanViewCalendar = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.USM_CC_USE_CB_CALENDAR)
            };


            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_CallBacks", model), true);
        }

        /// <summary>
        /// Quota settings page, gated by the quota definition permission.
        /// </summary>
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_USE_QUOTA_DEF)]
        public ActionResult Quota(int projectId)
        {
            // The sample assignment mode may be changed only with the Settings_Modules permission
            // and when no CATI or Manual module is active. The && stops at the first false term,
            // so module counts are only queried for users who hold the permission. With one active
            // CATI module the flag is false.
            var model = new QuotaSettingsModel(MultiModeContext.Current.ProjectSettings[projectId].GetQuotaSettings())
            {
                CanChangeSampleAssignmentMode = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.Project, ObjectPermission.Settings_Modules)
                    && MultiModeContext.Current.Module[projectId].GetActiveModulesCount(ModuleType.CATI) == 0
                    && MultiModeContext.Current.Module[projectId].GetActiveModulesCount(ModuleType.Manual) == 0
            };

            return View(model);
        }

        [HttpPost]
        public ActionResult Quota(QuotaSettingsModel model)
        {
            // Convert on the model builds the DTO that is saved. Unlike the other POSTs, the same
            // model is rendered back instead of redirecting.
            var stratumSettingsDto = model.Convert();

            MultiModeContext.Current.ProjectSettings[model.ProjectId].UpdateQuotaSettings(stratumSettingsDto);

            return View(model);
        }

        /// <summary>
        /// Data source for the case restriction grid. The table parameters are passed through to
        /// the settings service, and the result is wrapped for the grid.
        /// </summary>
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_CASE_RESTRICTION_DEFINITION)]
        public JsonNetGridActionResult GetCaseRestrictions(int projectId, DataTableParamsDTO tableParams)
        {
            var caseRestrictions = MultiModeContext.Current.ProjectSettings[projectId].GetCaseRestrictions(tableParams);

            return new JsonNetGridActionResult(caseRestrictions, true, "g");
        }

        /// <summary>
        /// Deletes the given restrictions one call at a time. If one call throws, the restrictions
        /// already deleted stay deleted.
        /// </summary>
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_CASE_RESTRICTION_DEFINITION)]
        public JsonNetActionResult DeleteCaseRestrictions(int projectId, IEnumerable<int> ids)
        {
            foreach (var id in ids)
            {
                MultiModeContext.Current.ProjectSettings[projectId].DeleteCaseRestriction(id);
            }

            return new JsonNetSuccessActionResult("");
        }

        /// <summary>
        /// Copies the source project's case restrictions into this project and returns an empty
        /// success result.
        /// </summary>
        [ProjectAuthorizationFilter(ObjectPermission.USM_CC_CASE_RESTRICTION_DEFINITION)]
        public JsonNetActionResult CopyCaseRestrictions(int projectId, int sourceProjectId)
        {
            MultiModeContext.Current.ProjectSettings[projectId].CopyCaseRestrictionsFrom(sourceProjectId);
            return new JsonNetSuccessActionResult("");
        }

        /// <summary>
        /// Interviewer list for autocomplete fields. System administrators and system users are
        /// removed before the list is returned as JSON.
        /// </summary>
        public JsonNetActionResult GetInterviewersForAutocomplete(int projectId)
        {
            IEnumerable<UserDTO> projectInterviewers = MultiModeContext.Current.Project.GetInterviewers(projectId, true);
            projectInterviewers = projectInterviewers.Where(x => !x.IsSystemAdministrator && !x.IsSystemUser);

            return new JsonNetActionResult(projectInterviewers, true);
        }
    }
}
