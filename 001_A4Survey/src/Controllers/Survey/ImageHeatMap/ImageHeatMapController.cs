/*
 * Builds and serves image heat maps for survey image questions. Each response's "x,y" click value
 * is cut to whole-number pixel coordinates, the question's image is downloaded and saved as a
 * temporary JPEG, and an external Python script is run on a JSON file of the points. The script's
 * PNG output is re-encoded as Base64 JPEG and stored with the dashboard status through the heat
 * map facade. The grid, results and dashboard actions read that stored status and image back, and
 * the update actions check, copy and deduct licenses for new responses. All stored times are UTC
 * and are converted to the session time zone for display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using A4Survey.Areas.Survey.Analyze.Models;
using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Models;
using A4Survey.Results;
using Evsano.API.Analyze;
using Evsano.API.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.ImageHeatMap;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.DataGrid;
using Evsano.Data.Reports;
using Evsano.Framework.Configuration;
using Newtonsoft.Json;
using Torrira.Diagnostic;

namespace A4Survey.Controllers.Survey.ImageHeatMap
{
    /// <summary>
    /// Every action passes these filters, so the whole controller needs the view-dashboard
    /// permission; the create and modify permissions are only passed to the view through the model.
    /// </summary>
    [EvsanoSurveyFilter]
    [SurveyVersionFilter]
    [FeatureToggleFilter(FeatureToggleKey.Advanced_Analytics)]
    [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ViewImageHeatMapDashboard)]
    public class ImageHeatMapController : Controller
    {
        #region Overview

        /// <summary>
        /// Has no page of its own and redirects to the results page for the same survey.
        /// </summary>
        public ActionResult Index(int surveyId)
        {
            return RedirectToAction("ImageHeatMapResults", new { surveyId = surveyId });
        }

        /// <summary>
        /// Marks the dashboard InProgress before generating, so the status exists even if
        /// generation throws. GenerateHeatMap runs synchronously and returns an already finished
        /// Task, so by the time ModifiedOn is read, Completed or Failed has been written. Download
        /// or image-decoding errors are not caught there and propagate from this action. The
        /// returned DashboardStatus is always the literal InProgress.
        /// </summary>
        public JsonNetGridActionResult CreateHeatMapImage(int surveyId, int questionId, string questionName, int variableId , string language)
        {
            var responses = DataContext.Current.ImageHeatMapFacade.GetHeatMapResponses(surveyId, questionName);
            var imageUrl = DataContext.Current.Question.GetQuestion(questionId).GetTranslatableSetting<string>(language, "ImageUrl");

            DataContext.Current.ImageHeatMapFacade.CreateOrUpdateDashboardStatus(surveyId, variableId,questionId, true, DashboardStatus.InProgress.ToString(), false, "", "");
            GenerateHeatMap(imageUrl, responses, surveyId, variableId,questionId, "CreateDashboard");

            // ModifiedOn is stored as UTC and is shown in the session time zone as month/day/year
            // on a 12-hour clock with AM/PM, the format this controller uses everywhere.
            var modifiedOn = TimeZoneInfo.ConvertTimeFromUtc(DataContext.Current.ImageHeatMapFacade.GetImageHeatMapDashboardStatus(surveyId, variableId).ModifiedOn, Session.TimeZone).ToString("MM/dd/yyyy hh:mm:ss tt");

            return new JsonNetGridActionResult(new { Status = true, ModifiedOn = modifiedOn, DashboardStatus = DashboardStatus.InProgress.ToString() });
        }

        [UpdateLastSurveyFilter]
        public ActionResult ImageHeatMapResults(int surveyId)
        {
            var model = GetImageHeatMapModel(surveyId);

            // SurveyIsActivated is true for every status except Archived, so an access log entry
            // is written for any survey that is not archived.
            if (model.SurveyIsActivated)
            {
                Logger.CreateAccessLog(new SurveyDataAccessLog(
                    Areas.Survey.Models.SurveyDataLog.ViewSurveyResult, Session, surveyId, ""));
            }

            return View(model);
        }

        /// <summary>
        /// Looks up the dashboard status for each question, keyed by the SourceKey of its first
        /// variable. A question with no variables uses key 0.
        /// </summary>
        public JsonNetGridActionResult GetQuestionsForImageHeatMap(int surveyId, DataTableParamsDTO tableParams , string language = "en")
        {
            // Whether PII may be read is decided per user and passed to the facade, which shapes
            // the returned questions.
            var questions = DataContext.Current.ImageHeatMapFacade.GetQuestionForImageHeatMap(surveyId, language, DataContext.Current.Security.CanReadPII(Session.User.Id));
            foreach (var question in questions)
            {
                // Only the first variable is used; any others on the question are ignored for the
                // status lookup.
                var questionVariable = question.Variables.GetEnumerator();
                var sourceKey = questionVariable.MoveNext() ? questionVariable.Current.SourceKey : 0;
                var DashboardStatus = DataContext.Current.ImageHeatMapFacade.GetImageHeatMapDashboardStatus(surveyId, sourceKey);
                question.HasDashboard = DashboardStatus.Status;
                question.DashboardStatus = DashboardStatus.DashboardStatus;
                question.DashboardLastUpdateDateTime = TimeZoneInfo.ConvertTimeFromUtc(DashboardStatus.ModifiedOn,Session.TimeZone).ToString("MM/dd/yyyy hh:mm:ss tt");
            }
             
            // The flag and tableParams go to DataTableHelper, which builds the grid result from
            // the filled-in question list.
            var data = DataTableHelper.GetDataTableResult(tableParams, questions, false);

            return new JsonNetGridActionResult(data);
        }

        /// <summary>
        /// Language comes from the user's saved advanced-analytics report settings, deserialized
        /// from JSON. GetOrCreateReportConfiguration supplies a configuration when the user has
        /// none yet.
        /// </summary>
        private ImageHeatMapModel GetImageHeatMapModel(int surveyId)
        {
            var survey = DataContext.Current.Survey.GetSurvey(surveyId);
            var reportConfig = DataContext.Current.Analyze.Configurations.GetOrCreateReportConfiguration(Session.User.Id, surveyId,ReportConfigurationType.AdvancedAnalytics);
            var result = JsonConvert.DeserializeObject<ResultsOptions>(reportConfig.Settings);
            return new ImageHeatMapModel
            {
                SurveyId = surveyId,
                SurveyIsActivated = survey.EvaluatedStatusEnum != SurveyStatus.Archived,
                CanCreateDashboard = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.CreateImageHeatMapDashboard, Session.User.Id),
                CanViewDashboard = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.ViewImageHeatMapDashboard, Session.User.Id),
                CanModifyStatus = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyImageHeatMapDashboard, Session.User.Id),
                ImageHeatMapDashboardQuestionConfig = DataContext.Current.ImageHeatMapFacade.GetImageHeatMapDashboardConfiguration(Session.User.Id, surveyId),
                Language = result.Language
            };
        }

        /// <summary>
        /// Checks the survey's replication status to determine if the survey can be opened for editing.
        /// </summary>
        /// <param name="surveyId"></param>
        /// <returns></returns>
        public ActionResult VerifySurveyStatus(int surveyId)
        {
            // Only SurveyActive and SurveyInactive let the survey open; any other replication
            // status ends with the warning view.
            var status = DataContext.Current.Analyze.GetClientReplicationStatus(surveyId);

            if (status == ReplicationStatus.SurveyActive ||
                status == ReplicationStatus.SurveyInactive)
            {
                // Return empty message if survey is good to proceed
                return Content(string.Empty);
            }

            // For a ClientInactive status replication is not restarted, but the warning is still
            // shown. Every other blocking status first asks the system context to reactivate
            // replication.
            if (status != ReplicationStatus.ClientInactive)
            {
                DataContext.System.ReActivateReplicationOnSurvey(Session.ClientId, surveyId);
            }

            // Show the appropriate warning and prevent opening the survey; model contains the status
            var model = new StatusWarningModel
            {
                SurveyId = surveyId,
                ReplicationStatus = status
            };
            return PartialView("~/Areas/Survey/Views/Shared/Controls/_SurveyStatusWarning.cshtml", model);
        }

        /// <summary>
        /// When updateConfig is true, the user's dashboard configuration is set visible for this
        /// variable before the data is gathered. The raw responses, the translated image URL and
        /// the stored Base64 heat map are returned together, with ResponseCount taken from the
        /// response list.
        /// </summary>
        public JsonNetGridActionResult GetDataForImageHeatMapDashboardWidgets(int surveyId, int questionId, string questionName, int variableId, string language, bool updateConfig = false)
        {
            if (updateConfig)
            {
                DataContext.Current.ImageHeatMapFacade.UpdateImageHeatMapDashboardConfiguration(Session.User.Id, surveyId, isVisible: true, variableId);
            }
            var imageHeatmapDashboard = new ImageHeatmapDashboardDTO();
            var heatmapResponseItems = DataContext.Current.ImageHeatMapFacade.GetHeatMapResponses(surveyId, questionName);
            imageHeatmapDashboard.HeatmapResponseItemList = heatmapResponseItems;
            var imageUrl = DataContext.Current.Question.GetQuestion(questionId).GetTranslatableSetting<string>(language, "ImageUrl");
            imageHeatmapDashboard.ImageURL = imageUrl;
            // Reads the stored image only; it does not generate one, so the result reflects the
            // last CreateHeatMapImage or RunOnDemandUpdate.
            var generatedHeatmap = DataContext.Current.ImageHeatMapFacade.GetHeatMapImageWithStatus(surveyId, variableId);
            imageHeatmapDashboard.HeatMapBase64Data = generatedHeatmap.HeatMapResult;
            var modifiedOn = TimeZoneInfo.ConvertTimeFromUtc(generatedHeatmap.ModifiedOn, Session.TimeZone).ToString("MM/dd/yyyy hh:mm:ss tt");
            return new JsonNetGridActionResult(new { ResponseCount = imageHeatmapDashboard.HeatmapResponseItemList.Count, HeatMapResult = imageHeatmapDashboard, ModifiedOn = modifiedOn });
        }
        #endregion

        #region Image Heat Map

        /// <summary>
        /// Passes the facade's per-survey dashboard status counts straight to the client.
        /// </summary>
        public JsonNetGridActionResult GetQuestionsStatus(int surveyId)
        {
            var dashboardStatusCount = DataContext.Current.ImageHeatMapFacade.GetQuestionsStatus(surveyId);
            return new JsonNetGridActionResult(dashboardStatusCount);
        }
        /// <summary>
        /// This method will Generate Heatmap using Python
        /// </summary>
        /// <param name="imageUrl"></param>
        /// <param name="responses"></param>
        /// <param name="surveyId"></param>
        /// <param name="variableId"></param>
        /// <param name="questionId"></param>
        /// <param name="actionType"></param>
        /// <returns></returns>
        private Task<string> GenerateHeatMap(string imageUrl, List<HeatmapResponseItem> responses, int surveyId, int variableId, int questionId, string actionType)
        {
            // Both arrays are sized to the response count, so x[i] and y[i] form the i-th point.
            var x = new int[responses.Count];
            var y = new int[responses.Count];

            var i = 0;
            foreach (var response in responses)
            {
                var points = new string[0];
                // Each value must hold at least one comma, and the text before any dot must parse
                // as an integer, or this throws uncaught. For example, "123.7,45.2" gives x=123
                // and y=45: the fraction is dropped, not rounded.
                points = response.Value.Split(',');
                var xPoints = points[0].Split('.');
                var yPoints = points[1].Split('.');

                x[i] = Convert.ToInt32(xPoints[0]);
                y[i] = Convert.ToInt32(yPoints[0]);
                i++;
            }

            var siteUrl = SitesInfo.Current.A4SurveyUrl;
            Logger.Info(siteUrl);
            var tempPath = ConfigManager.ApplicationConfig.GetString("Temp_Path", @"C:\Temp\");
            var pythonScriptPath = ConfigManager.ApplicationConfig.GetString("ImageHeatMap_Python_Script", @"C:\Torrira\Heatmap.py");
            var pythonExePath = ConfigManager.ApplicationConfig.GetString("Python_Exe_Path", @"C:\Program Files\Python311\python.exe");
            // The configured site address has "/A4S/" removed before the relative image URL is
            // appended.
            var url = siteUrl.Replace("/A4S/", "");
            url = url + imageUrl;
            var imageFileName = Path.GetFileNameWithoutExtension(imageUrl);
            string imageName;
            using (var webClient = new System.Net.WebClient())
            {
                using (var stream = webClient.OpenRead(url))
                {
                    var bitmap = new Bitmap(stream);

                    // The name joins the image's base file name, survey id, user id and current
                    // Unix milliseconds. An image "map.png" in survey 12 for user 7 gives
                    // "map_12_7_<milliseconds>", which keeps concurrent runs from sharing temp
                    // files.
                    imageName = $"{imageFileName}_{surveyId}_{ DataContext.Current.UserId}_{DateTimeOffset.Now.ToUnixTimeMilliseconds()}";

                    // save the image
                    var filePath = tempPath + imageName + ".jpg";
                    try
                    {
                        // Saves a copy of the downloaded bitmap; the extension picks no format, so
                        // the bytes written may not be JPEG. A failed save is only logged and the
                        // Python step still runs.
                        using (var bmp = new Bitmap(bitmap))
                        {
                            bmp.Save(filePath);
                        }
                        bitmap.Dispose();

                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    // execute the python file
                    try
                    {
                        // Any exception here, including the one ExecutePython throws on empty
                        // script output, is recorded as Failed with the exception message as the
                        // last argument.
                        var createdHeatmapFileName = ExecutePython(x, y, filePath, imageName, tempPath, pythonScriptPath, pythonExePath);
                        if (!string.IsNullOrEmpty(createdHeatmapFileName))
                        {
                            // The same variable now holds the generated image, so the finally
                            // block disposes whichever bitmap was last assigned.
                            bitmap = new Bitmap($"{tempPath}{createdHeatmapFileName}");
                            var ms = new MemoryStream();
                            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                            var imageBase64Data = Convert.ToBase64String(ms.ToArray());
                            // Both action types record Completed with the Base64 image and the
                            // true flag, so actionType does not change what is stored.
                            if (actionType == "CreateDashboard")
                            {
                                DataContext.Current.ImageHeatMapFacade.CreateOrUpdateDashboardStatus(surveyId, variableId,questionId, true, DashboardStatus.Completed.ToString(), true, imageBase64Data, DashboardStatus.Completed.ToString());
                            }
                            else
                            {
                                DataContext.Current.ImageHeatMapFacade.CreateOrUpdateDashboardStatus(surveyId, variableId,questionId, true, DashboardStatus.Completed.ToString(), true, imageBase64Data, DashboardStatus.Completed.ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        DataContext.Current.ImageHeatMapFacade.CreateOrUpdateDashboardStatus(surveyId, variableId,questionId, true, DashboardStatus.Failed.ToString(), false, "", ex.Message);
                    }
                    finally
                    {
                        try
                        {
                            // The original bitmap may already have been disposed after saving; any
                            // error from disposing again is swallowed.
                            bitmap.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            //delete the Temp files after they are usefull
            try
            {
                // All three temp names use imageName: the input image, the points JSON and the
                // script's output PNG. File.Delete does not throw for a missing file, so this also
                // runs cleanly when a step did not produce its file.
                System.IO.File.Delete(tempPath + imageName + ".jpg");
                System.IO.File.Delete(tempPath + imageName + ".json");
                System.IO.File.Delete(tempPath + imageName + "_output.png");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // All work is done before this line; the Task is already finished when returned.
            return Task.FromResult("Task Done");
        }

        /// <summary>
        /// This method will Execute the Generate Heat Map Python script
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="filePath"></param>
        /// <param name="imageName"></param>
        /// <param name="tempPath"></param>
        /// <param name="pythonScriptPath"></param>
        /// <param name="pythonExePath"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private string ExecutePython(int[] x, int[] y, string filePath, string imageName, string tempPath, string pythonScriptPath, string pythonExePath)
        {
            // Writes the points and paths to "<imageName>.json" in tempPath and passes the script
            // path and that JSON path as two quoted arguments. The script is expected to write
            // "<imageName>_output.png" into tempPath.
            var start = new System.Diagnostics.ProcessStartInfo
            {
                FileName = pythonExePath
            };
            var heatMapJson = new HeatMapJson();
            heatMapJson.X = x;
            heatMapJson.Y = y;
            heatMapJson.FilePath = filePath;
            heatMapJson.TempPath = tempPath;
            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json = js.Serialize(heatMapJson);
            var jsonFilePath = tempPath + imageName + ".json";
            // Overwrites any file of the same name; the timestamp in imageName makes such a
            // collision unlikely.
            System.IO.File.WriteAllText(jsonFilePath, json);

            start.Arguments = "\"" + pythonScriptPath + "\" \"" + jsonFilePath + "\"";
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            var outputFileName = "";
            using (var process = System.Diagnostics.Process.Start(start))
            {
                using (var reader = process.StandardError)
                {
                    // Anything on standard error is logged, but it alone does not mark the run as
                    // failed.
                    string error = reader.ReadToEnd();
                    if (!string.IsNullOrEmpty(error))
                    {
                        Logger.Error(new Exception("Error while running the python"), error);
                    }
                }
                using (var reader = process.StandardOutput)
                {
                    var result = reader.ReadToEnd();
                    // Success is judged only by whether standard output is non-empty; its content
                    // is not read. The returned name is always built from imageName.
                    if (!string.IsNullOrEmpty(result))
                    {
                        outputFileName = imageName + "_output.png";
                    }
                    else
                    {
                        // Empty standard output is treated as failure. GenerateHeatMap catches
                        // this and records a Failed status.
                        throw new Exception("Error while running the python script");
                    }
                }
                return outputFileName;
            }
        }

        /// <summary>
        /// This will only be responsible for getting the counts of new reponses
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="questionName"></param>
        /// <returns></returns>
        public JsonNetActionResult CheckForLicensesAndResponses(int surveyId, string questionName)
        {
            // hasNewResponses is true when either the update count or the new-response count is
            // above zero. The license check is for the new-response count only.
            var countImageHeatMapResponse = DataContext.Current.ImageHeatMapFacade.GetCountForNewResponses(surveyId, questionName);
            var hasLicenseCount = DataContext.Current.ImageHeatMapFacade.HasRemainingLicenseCountForImageHeatMap(countImageHeatMapResponse.NewResponsesCount);
            return new JsonNetActionResult(new { hasNewResponses = ((countImageHeatMapResponse.NewUpdatesCount > 0 || countImageHeatMapResponse.NewResponsesCount > 0) ? true : false), hasLicenseCount = hasLicenseCount }, true);
        }

        /// <summary>
        /// This will only be responsible for checking wether there are any updates
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="questionName"></param>
        /// <returns></returns>
        public JsonNetActionResult CheckForNewUpdatesOrResponses(int surveyId, string questionName)
        {
            // Same counts as the license check, but without asking about licenses; it only reports
            // whether anything changed.
            var countImageHeatMapResponse = DataContext.Current.ImageHeatMapFacade.GetCountForNewResponses(surveyId, questionName);
            return new JsonNetActionResult(new { hasNewUpdates = ((countImageHeatMapResponse.NewUpdatesCount > 0 || countImageHeatMapResponse.NewResponsesCount > 0) ? true : false) }, true);
        }

        /// <summary>
        /// Based on this method's response we will refersh the dashboard on frontend
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="variableId"></param>
        /// <param name="questionId"></param>
        /// <param name="questionName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public JsonNetActionResult RunOnDemandUpdate(int surveyId, int variableId, int questionId, string questionName, string language)
        {
            var countImageHeatMapResponse = DataContext.Current.ImageHeatMapFacade.GetCountForNewResponses(surveyId, questionName);
            // Licenses are checked only when there are new responses; updates to existing
            // responses alone skip the check.
            if (countImageHeatMapResponse.NewResponsesCount > 0)
            {
                var hasLicenseCount = DataContext.Current.ImageHeatMapFacade.HasRemainingLicenseCountForImageHeatMap(countImageHeatMapResponse.NewResponsesCount);
                if (!hasLicenseCount)
                {
                    return new JsonNetActionResult(new { hasLicenseCount = hasLicenseCount }, true);
                }
            }
            var responses = DataContext.Current.ImageHeatMapFacade.GetHeatMapResponses(surveyId, questionName);
            var imageUrl = DataContext.Current.Question.GetQuestion(questionId).GetTranslatableSetting<string>(language, "ImageUrl");
            // Regenerates from every response, not only the new ones, since GetHeatMapResponses
            // returns the full set.
            GenerateHeatMap(imageUrl, responses, surveyId, variableId, questionId, "UpdateDashboard");
            // Sets Completed with an empty image string and a false flag after GenerateHeatMap has
            // stored its result.
            DataContext.Current.ImageHeatMapFacade.CreateOrUpdateDashboardStatus(surveyId, variableId, questionId, true, DashboardStatus.Completed.ToString(), false, "", "");
            // The follow-up step repeats the license check before it deducts anything.
            return PerformLicensesDeductionAndAssociatedActivities(surveyId, questionId, variableId, questionName);
        }

        /// <summary>
        /// This method will perform all the activities to do after the Updated Heatmap is generated, such as copy the references, deduct the licenses and fetch the updated Heatmap in the dashboard config
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="questionId"></param>
        /// <param name="variableId"></param>
        /// <param name="questionName"></param>
        /// <returns></returns>
        public JsonNetActionResult PerformLicensesDeductionAndAssociatedActivities(int surveyId, int questionId, int variableId, string questionName)
        {
            // Counts are read again here because this action can also be called on its own, not
            // only from RunOnDemandUpdate.
            var countImageHeatMapResponse = DataContext.Current.ImageHeatMapFacade.GetCountForNewResponses(surveyId, questionName);
            if (countImageHeatMapResponse.NewResponsesCount > 0)
            {
                var hasLicenseCount = DataContext.Current.ImageHeatMapFacade.HasRemainingLicenseCountForImageHeatMap(countImageHeatMapResponse.NewResponsesCount);
                if (!hasLicenseCount)
                {
                    return new JsonNetActionResult(new { hasLicenseCount = hasLicenseCount }, true);
                }
            }
            // References are copied before licenses are deducted. The new-response count was read
            // above, so the deduction uses the count from before the copy.
            DataContext.Current.ImageHeatMapFacade.CopyNewResponsesReferencesIntoReferenceTable(surveyId, questionName);
            if (countImageHeatMapResponse.NewResponsesCount > 0)
            {
                // Deducts exactly one license per new response; for example, 5 new responses
                // deduct 5. Nothing is deducted when there are none.
                DataContext.Current.ImageHeatMapFacade.DecrementLicensesForImageHeatMap(countImageHeatMapResponse.NewResponsesCount);
             }
            DataContext.Current.ImageHeatMapFacade.CreateOrUpdateDashboardStatus(surveyId, variableId,questionId, true, "Completed", false, "", "");
            var generatedHeatmap = DataContext.Current.ImageHeatMapFacade.GetHeatMapImageWithStatus(surveyId, variableId);
            // hasLicenseCount is true whenever this point is reached, and modifiedOn is taken from
            // the status just written.
            return new JsonNetActionResult(new { hasLicenseCount = true, modifiedOn = TimeZoneInfo.ConvertTimeFromUtc(generatedHeatmap.ModifiedOn, Session.TimeZone).ToString("MM/dd/yyyy hh:mm:ss tt") }, true);
        }
        #endregion
    }
}
