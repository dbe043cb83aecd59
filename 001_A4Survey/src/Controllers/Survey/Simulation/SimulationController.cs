/*
 * Serves the MVC dialogs and AJAX endpoints for a survey's simulation configurations: creating and
 * editing a configuration and its answer proportions, listing them in a grid, deleting them,
 * clearing generated respondents, and starting and polling a run. Most actions hand off directly
 * to DataContext.Current.Simulation, while RunSimulation works through a questionnaire context
 * opened for the session's client, survey and user. Dialog posts re-render their own view, set
 * ViewBag.CloseDialog on success and leave validation or license errors on the model state
 * otherwise. A run is refused while any simulation task for the survey is running or pending, and
 * clients then poll GetSimulationStatus for the state and respondent count.
 */
using Evsano;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Exceptions.SurveySimulator;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.API.SurveySimulator.DTO;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.ClientDatabase;
using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Torrira.SAT.BLL;

namespace A4Survey.Controllers.Survey.Simulation
{
    /// <summary>
    /// Every action inherits these filters, so each request passes the survey and version filters
    /// and is gated on both the simulation license feature and the simulation feature flag.
    /// </summary>
    [EvsanoSurveyFilter]
    [SurveyVersionFilter]
    [LicenseFeatureFilter(FeatureType.Simulation)]
    [FeatureFilter(Features.Simulation)]
    public class SimulationController : Controller
    {
        [UpdateLastSurveyFilter]
        public ActionResult Index(int surveyId)
        {
            return View();
        }

        public ActionResult Create(int surveyId)
        {
            // The new-configuration dialog reuses the Edit view; the case count starts at the
            // configured Simulation_MaxNumberOfGeneratedCase value, with 100 passed as the
            // default.
            return View(
                "Edit",
                new SimulationModel
                {
                    SurveyId = surveyId,
                    NumberOfCaseToGenerate =
                        ConfigManager.ApplicationConfig.GetInt(
                            "Simulation_MaxNumberOfGeneratedCase", 100)
                });
        }

        [HttpPost]
        public ActionResult Create(SimulationModel model)
        {
            if (ModelState.IsValid)
            {
                // Only the license error is caught; it is attached to the NumberOfCaseToGenerate
                // field so the dialog shows it beside the count, and CloseDialog stays unset.
                try
                {
                    DataContext.Current.Simulation.CreateSimulation(model.SurveyId, Session.User.Id, model.Name, model.NumberOfCaseToGenerate, model.UseNoDispositionSample, model.DisableBackwardBranching);
                    ViewBag.CloseDialog = true;
                }
                catch (OutOfLicenseException ex)
                {
                    ModelState.AddModelError("NumberOfCaseToGenerate", ex.Message);
                }
            }

            // Both outcomes render Edit with the posted model, so invalid input is shown back as
            // entered.
            return View("Edit", model);
        }

        public ActionResult Edit(int surveyId, int id)
        {
            // The configuration is looked up by id within the survey, then its fields are copied
            // into a form model.
            SimulationConfiguration simulation = DataContext.Current.Simulation.Get(id, surveyId);

            return View(new SimulationModel
            {
                SurveyId = surveyId,
                Id = simulation.Id,
                Name = simulation.Name,
                NumberOfCaseToGenerate = simulation.NumberOfCaseToGenerate,
                UseNoDispositionSample = simulation.UseNoDispositionSample,
                DisableBackwardBranching = simulation.DisableBackwardBranching
            });
        }

        [HttpPost]
        public ActionResult Edit(SimulationModel simulation)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // Same license handling as Create, but the existing configuration identified
                    // by Id and SurveyId is updated instead of a new one being created.
                    DataContext.Current.Simulation.UpdateSimulationOptions(simulation.Id, simulation.SurveyId,
                        simulation.Name, simulation.NumberOfCaseToGenerate,
                        simulation.UseNoDispositionSample, simulation.DisableBackwardBranching);
                    ViewBag.CloseDialog = true;
                }
                catch (OutOfLicenseException ex)
                {
                    ModelState.AddModelError("NumberOfCaseToGenerate", ex.Message);
                }
            }

            return View(simulation);
        }

        public ActionResult EditProportions(int surveyId, int id)
        {
            return View(new SimulationProportionModel
            {
                SurveyId = surveyId,
                Id = id,
                Variables = DataContext.Current.Simulation.GetSimulationVariables(id, surveyId)
            });
        }

        [HttpPost]
        public ActionResult EditProportions(SimulationProportionModel proportions)
        {
            // The client sends the edited proportions as JSON with integer keys at both levels,
            // e.g. {"5":{"1":0.3,"2":0.7}} becomes outer key 5 mapping inner keys 1 and 2 to 0.3
            // and 0.7.
            Dictionary<int, Dictionary<int, double>> editedVariables =
                JsonConvert.DeserializeObject<Dictionary<int, Dictionary<int, double>>>(proportions.ProportionsJson);

            DataContext.Current.Simulation.UpdateSimulationProbabilities(proportions.SurveyId, proportions.Id, editedVariables);
            ViewBag.CloseDialog = true;
            // The posted model carries no variable list, so an empty array is set for the view
            // instead of reloading the variables.
            proportions.Variables = new SimulationVariableDTO[0];
            return View(proportions);
        }

        public JsonNetGridActionResult GetSimulations(int surveyId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.Current.Simulation.GetSimulations(tableParams, surveyId), true, "g");
        }

        public JsonNetActionResult RenderProportionsForVariable(int surveyId, int simulationConfigurationId, int variableId)
        {
            var probabilityData = DataContext.Current.Simulation.GetVariableProbabilityData(surveyId, simulationConfigurationId, variableId, Session.Language);
            // The proportion editor partial is rendered server-side and its HTML is returned
            // inside a JSON result; the data is fetched with the session language.
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "EditorTemplates/_ProportionEditor", probabilityData));
        }

        /// <summary>
        /// AJAX counterpart of the Edit post with no model validation and no catch, so an
        /// OutOfLicenseException from the update leaves this method unhandled.
        /// </summary>
        public JsonNetActionResult UpdateSimulationOption(int surveyId, int simulationId, string name, int numberOfCaseToGenerate, bool useNoDispositionSample, bool disableBackwardBranching)
        {
            DataContext.Current.Simulation.UpdateSimulationOptions(simulationId, surveyId, name, numberOfCaseToGenerate, useNoDispositionSample, disableBackwardBranching);
            return new JsonNetActionResult(true);
        }

        public JsonNetActionResult RunSimulation(int surveyId, int simulationId)
        {
            // Checked before any state change so a second run cannot start while one is queued or
            // executing for this survey.
            if (SimulationTaskIsRunningOrPending(surveyId))
            {
                throw new SimulationTaskIsRunningException();
            }

            // The context is disposed when the block ends, including when the no-question
            // exception is thrown.
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
            {
                // A questionnaire with no questions cannot be simulated. The state is set to
                // Failed before throwing so the status poll shows the reason instead of a
                // stale state.
                if (context.Questions.GetQuestionCount() == 0)
                {
                    context.Simulations.UpdateSimulationState(Session.ClientId, simulationId, SimulationExecutionState.Failed,
                        Resources.Labels.QuestionnaireNoQuestionFound);
                    throw new InvalidQuestionnaireException(InvalidQuestionnaireException.InvalidQuestionnaireReason.NoQuestionFound);
                }

                // Marked Running before execution begins, so a status poll during the run reports
                // it as running.
                context.Simulations.UpdateSimulationState(Session.ClientId, simulationId, SimulationExecutionState.Running,
                    Resources.Labels.QuestionnaireNoQuestionFound);
                context.Simulations.ExecuteSimulation(Session.ClientId, Session.User.Id, simulationId);
            }

            return new JsonNetActionResult(true);
        }

        public JsonNetActionResult DeleteSimulation(int surveyId, int simulationId)
        {
            DataContext.Current.Simulation.DeleteSimulation(surveyId, Session.User.Id, simulationId);
            return new JsonNetActionResult(true);
        }

        public JsonNetActionResult DeleteSimulations(int surveyId, int[] simulationIds)
        {
            DataContext.Current.Simulation.DeleteSimulations(surveyId, Session.User.Id, simulationIds);
            return new JsonNetActionResult(true);
        }

        public JsonNetActionResult ClearSimulationRespondent(int surveyId, int simulationId)
        {
            DataContext.Current.Simulation.ClearSimulationRespondent(surveyId, Session.User.Id, simulationId);
            // After the generated respondents are removed, a quota calculation task is queued so
            // quota counts are recomputed without them.
            DataContext.Current.Quota[surveyId].CreateTaskForQuotaCalculation(Session.User.Id,
                new QuotasCalculationConfigDTO(true));
            return new JsonNetActionResult(true);
        }

        public JsonNetActionResult GetSimulationStatus(int surveyId, int simulationId)
        {
            SimulationConfiguration simulation = DataContext.Current.Simulation.Get(simulationId, surveyId);
            // The stored execution time is treated as UTC and converted to the session's time zone
            // before being returned.
            DateTime lastExecutionDateTimeClient = TimeZoneInfo.ConvertTimeFromUtc(simulation.LastExecutionDateTime.Value, Session.TimeZone);
            return new JsonNetActionResult(new
            {
                State = simulation.State,
                GeneratedRespondentCount = simulation.GeneratedRespondentCount,
                LastExecutionDateTime = lastExecutionDateTimeClient
            });
        }

        private bool SimulationTaskIsRunningOrPending(int surveyId)
        {
            // Any Simulation task for the survey counts, not only one for a particular
            // configuration, so one run blocks every other run on that survey.
            return DataContext.Current.Task.GetRunningOrPendingTask(surveyId, TaskApplication.Simulation) != null;
        }
    }
}
