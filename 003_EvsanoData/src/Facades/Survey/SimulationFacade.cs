/*
 * Manages survey simulation configurations: creating, reading, updating and deleting them, editing
 * per-choice probability settings, and clearing the respondents a simulation generated. Most
 * operations query and save through the injected unit of work, and creation and deletion also
 * append change-log entries through the context. Creating a simulation and updating its options
 * both check the simulation license counter before anything is changed. Probability editing reads
 * choices from the questionnaire data model, fills any gaps with an even split that sums to 100,
 * and writes the edits back one variable and choice at a time. Clearing respondents skips the unit
 * of work and runs raw SQL against the project database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.API.Exceptions.SurveySimulator;
using Evsano.API.SAT;
using Evsano.API.SurveySimulator.DTO;
using Evsano.API.Utilities;
using Evsano.Data.DataGrid;
using Evsano.Data.Facades;
using Evsano.Model;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using Torrira.Diagnostic;
using Torrira.SAT.DAL.Entities;
using IUnitOfWork = Evsano.Model.Client.IUnitOfWork;
using Evsano.API.Enums;

namespace Evsano.Data.Facades.Survey
{
    public class SimulationFacade : DataContextFacade
    {
        // Key to SurveySettings to retrieve the default number of case.
        public const string SIMULATION_DEFAULT_NUMBEROFCASE_SETTING_KEY = "Simulation_MaxNumberOfGeneratedCase";

        /// <summary>
        /// Set once in the constructor; every query and SaveChanges call in this class goes through
        /// this unit of work.
        /// </summary>
        private IUnitOfWork UnitOfWork { get; set; }

        public SimulationFacade(DataContext context, IUnitOfWork unitOfWork)
            : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        public SimulationConfiguration CreateSimulation(int surveyId, int userId, string name, int numberOfCaseToGenerate, bool useNoDispositionSample, bool disableBackwardBranching)
        {
            // The request passes only if the counter is unlimited or its maximum is at least the
            // requested case count; with a maximum of 500, a request for 600 throws before
            // anything is saved.
            var licenseCounterValue = Context.License.GetMaxValue(LicenseCounterType.SimulationSurvey);
            if (!(licenseCounterValue.IsUnlimited || licenseCounterValue.Value >= numberOfCaseToGenerate))
                throw new OutOfLicenseException(LicenseCounterType.SimulationSurvey, licenseCounterValue.Value, 0);

            // The survey is looked up by id; if no survey matches, Survey is left null.
            var simulationConfig = new SimulationConfiguration
            {
                Name = name,
                NumberOfCaseToGenerate = numberOfCaseToGenerate,
                UseNoDispositionSample = useNoDispositionSample,
                DisableBackwardBranching = disableBackwardBranching,
                Survey = UnitOfWork.Surveys.SingleOrDefault(o => o.Id == surveyId)
            };

            UnitOfWork.SimulationConfigurations.Add(simulationConfig);
            // Changes are saved before the change-log call so that the Id stored by the database
            // is available to the log entry.
            UnitOfWork.SaveChanges();

            Context.ChangeLog.AppendChangeLog(surveyId, userId, ChangeLogEventType.Create, ChangeLogObjectType.Simulation, simulationConfig.Id, simulationConfig.Name, simulationConfig.Id.ToString());

            return simulationConfig;
        }

        /// <summary>
        /// Both ids must match, so asking for a simulation from another survey returns null.
        /// </summary>
        public SimulationConfiguration Get(int simulationId, int surveyId)
        {
            return UnitOfWork.SimulationConfigurations.Where(simulation => simulation.Id == simulationId && simulation.SurveyId == surveyId)
                .FirstOrDefault();
        }

        public IEnumerable<SimulationConfiguration> GetConfigurations(int surveyId)
        {
            return UnitOfWork.SimulationConfigurations.Where(configuration => configuration.SurveyId == surveyId).ToArray();
        }

        /// <summary>
        /// Builds one row per simulation of the survey, then pages and sorts the rows through
        /// DataTableHelper with "Id" as the sort key.
        /// </summary>
        public DataTableResultDTO GetSimulations(DataTableParamsDTO tableParams, int surveyId)
        {
            var data = from configuration in UnitOfWork.SimulationConfigurations
                       where configuration.SurveyId == surveyId
                       select new SimulationDTO
                       {
                           Id = configuration.Id,
                           Name = configuration.Name,
                           GeneratedRespondentCount = configuration.GeneratedRespondentCount,
                           LastExecutionDateTime = configuration.LastExecutionDateTime,
                           State = (SimulationExecutionState)configuration.State,
                           LastExecutionMessage = (int)(SimulationExecutionState)configuration.State == (int)SimulationExecutionState.Error ?  configuration.LastExecutionMessage : null 
                       };

            return DataTableHelper.GetDataTableResult(tableParams, data, false, "Id");
        }

        /// <summary>
        /// Lists the questionnaire's variables with a Selected flag that is true when the
        /// simulation has at least one probability setting for that variable. Normal variables are
        /// always included, while category-calculation variables appear only for checkbox or
        /// single-choice questions. The returned sequence is deferred and runs when the caller
        /// enumerates it.
        /// </summary>
        public IEnumerable<SimulationVariableDTO> GetSimulationVariables(int simulationId, int questionnaireId)
        {
            var questionnaireDataModel = EFDataManager.Current.GetQuestionnaireDataModel(ClientId, 0);
            var variables = questionnaireDataModel.Variables.GetQueryable();
            var questions = questionnaireDataModel.BlockItems.OfType<Question>().AsQueryable();

            // Get all variables from the questionnaire...
            var data = variables.Join(questions, v => v.QuestionId, q => q.Id, (v, q) => new
            {
                v,
                q
            })
                .Where(h => h.q.Block != null && h.q.Block.QuestionnaireId == questionnaireId && (h.v.VariableType == (byte)VariableType.Normal || (h.v.VariableType == (byte)VariableType.CategoryCalculation &&
                (h.v.Question.Type.Id == (int)Evsano.Model.SAT.Enums.QuestionTypes.CheckBox || h.v.Question.Type.Id == (int)Evsano.Model.SAT.Enums.QuestionTypes.SingleChoice))))
                .Select(h => h.v).ToList();

            // Make distinct call here because Oracle keeps duplicates rows in the database.
            var existingProbabilityVariables = UnitOfWork.ProbabilitySettings
                .Select(o => new
                {
                    SimulationConfigurationId = o.SimulationConfigurationId,
                    VariableId = o.VariableId
                })
                    .Where(o => o.SimulationConfigurationId == simulationId)
                    .Distinct();

            // ...then left join each probability records that belong to the simulation into the final list.
            return from variable in data
                   join subProbVariable in existingProbabilityVariables on variable.Id equals subProbVariable.VariableId into gpv
                   from subProbVariable in gpv.DefaultIfEmpty()
                   select new
                   {
                       // Probability settings are stored per choice, so the distinct (simulation,
                       // variable) pairs keep a variable with several choice records from
                       // producing several rows.
                       variable,
                       subProbVariable
                   }
                      into a
                      select new SimulationVariableDTO
                      {
                          // The left join leaves subProbVariable null when the variable has no
                          // settings, which turns into Selected = false.
                          Id = a.variable.Id,
                          Name = a.variable.Name,
                          Selected = (a.subProbVariable != null) ? true : false
                      };
        }


        /// <summary>
        /// Returns a DTO with an empty probability list when the variable is not found, the
        /// simulation does not belong to the survey, or the variable has no choices. Otherwise the
        /// list has one entry per choice, in choice-list order.
        /// </summary>
        public SimulationVariableProbabilityDTO GetVariableProbabilityData(int surveyId, int simulationConfigurationId, int variableId, string language)
        {
            var variableProbabilityData = new SimulationVariableProbabilityDTO();
            variableProbabilityData.ProbabilitiesData = new List<SimulationProbabilityDTO>();

            var questionnaireDataModel = EFDataManager.Current.GetQuestionnaireDataModel(ClientId, 0);
            var variable = questionnaireDataModel.Variables.FindById(variableId);

            if (variable != null)
            {
                variableProbabilityData.VariableId = variable.Id;
                variableProbabilityData.VariableName = variable.Name;
                variableProbabilityData.QuestionName = variable.Question.Name;
                // HTML is stripped from the question text in the requested language, and missing
                // text becomes an empty string.
                variableProbabilityData.QuestionText = Torrira.Util.StringHelper.StripHtmlTags(variable.Question.GetText(language) ?? string.Empty);

                // Text is cut to 255 characters and "(...)" is appended, so the stored text is at
                // most 260 characters long.
                if (variableProbabilityData.QuestionText.Length > 255)
                {
                    variableProbabilityData.QuestionText = variableProbabilityData.QuestionText.Substring(0, 255) + "(...)";
                }

                var simulationConfiguration = UnitOfWork.SimulationConfigurations.FirstOrDefault(o => o.Id == simulationConfigurationId && o.SurveyId == surveyId);

                if (simulationConfiguration != null && variable.ChoiceList != null && variable.ChoiceList.Choices.Count() > 0)
                {
                    // Stays true only while every choice has a stored record; it becomes false as
                    // soon as one choice lacks a record, and that triggers the redistribution
                    // below.
                    var createMissingProbabilityRecord = true;
                    var existingProbabilities = UnitOfWork.ProbabilitySettings
                        .Where(probability => probability.SimulationConfigurationId == simulationConfigurationId && probability.VariableId == variableId).ToList();

                    foreach (var choice in variable.ChoiceList.Choices)
                    {
                        var probability = new SimulationProbabilityDTO
                        {
                            VariableId = variableId,
                            ChoiceId = choice.Id,
                            ChoiceText = choice.GetText(language) ?? choice.Value,
                        };

                        // Retrieve existing probability record for the current choice
                        var existingProbabilityId = existingProbabilities.FirstOrDefault(o => o.ChoiceId == choice.Id);
                        if (existingProbabilityId != null)
                        {
                            // A choice with a stored record shows its saved percentage unchanged.
                            probability.Probability = existingProbabilityId.Percentage;
                        }
                        else
                        {
                            // Mark the flag the createMissingProbabilityRecord as false if no probability exist for the current choice.
                            probability.Probability = -1;
                            createMissingProbabilityRecord = false;
                        }

                        variableProbabilityData.ProbabilitiesData.Add(probability);
                    }

                    if (createMissingProbabilityRecord == false)
                    {
                        // Entries still at -1 are filled in place, so the list returned to the
                        // caller already contains the computed values.
                        CalculateMissingProbabilities(variableProbabilityData.ProbabilitiesData);
                    }
                }
            }

            return variableProbabilityData;
        }

        /// <summary>
        /// Distribute probabilities amongst the missing probabilities and make sure the total is 100% since most methods assume total to be 100.00 %
        /// </summary>
        private void CalculateMissingProbabilities(List<SimulationProbabilityDTO> probabilitiesData)
        {
            // The filter is deferred, but its Count() is taken before the loop assigns values, so
            // the divisor is the number of entries still marked -1. The caller only calls this
            // when at least one entry is missing, so the divisor is never zero.
            var missingProbabilities = probabilitiesData.Where(o => o.Probability == -1);
            var existingProbabilityTotal = probabilitiesData.Where(o => o.Probability > -1).Sum(o => o.Probability);
            double missingProbability = 0;

            // If the existing values already reach or exceed 100, each missing entry gets 0. For
            // example, existing values 50 and 20 with three missing entries give (100 - 70) / 3 =
            // 10 each.
            if (existingProbabilityTotal < 100)
                missingProbability = Math.Round(((100 - existingProbabilityTotal) / missingProbabilities.Count()), 2);

            foreach (var probability in missingProbabilities)
                probability.Probability = missingProbability;

            // Final check to make sure ability totalize 100
            existingProbabilityTotal = probabilitiesData.Sum(p => p.Probability);
            // Rounding can leave the total short: three missing entries out of 0 get 33.33 each,
            // for a total of 99.99, so the last entry in the list gets the remaining 0.01. That
            // last entry may be one with a stored value.
            if (existingProbabilityTotal < 100)
                probabilitiesData.Last().Probability += (100 - existingProbabilityTotal);
        }

        /// <summary>
        /// Upserts one percentage per variable and choice from the nested dictionary (variable id →
        /// choice id → percentage). Settings not present in the dictionary are left as they are.
        /// Everything is saved in one SaveChanges call, and the simulation must exist in the given
        /// survey.
        /// </summary>
        public void UpdateSimulationProbabilities(int surveyId, int simulationId, Dictionary<int, Dictionary<int, double>> probabilities)
        {
            // ProbabilitySettings is loaded eagerly so the per-choice lookups below search the
            // loaded collection.
            var simulationConfig = UnitOfWork.SimulationConfigurations
               .Include("ProbabilitySettings")
               .Where(simulation => simulation.Id == simulationId && simulation.SurveyId == surveyId)
               .FirstOrDefault();

            // Update existing probability one by one
            foreach (var variableId in probabilities.Keys)
            {
                foreach (var choiceId in probabilities[variableId].Keys)
                {
                    var probability = simulationConfig.ProbabilitySettings.FirstOrDefault(o => o.VariableId == variableId && o.ChoiceId == choiceId);
                    if (probability != null)
                    {
                        probability.Percentage = probabilities[variableId][choiceId];
                    }
                    else
                    {
                        // New settings are added to the simulation's collection with its Id, so
                        // they are saved with the rest.
                        simulationConfig.ProbabilitySettings.Add(new ProbabilitySetting
                        {
                            SimulationConfigurationId = simulationConfig.Id,
                            VariableId = variableId,
                            ChoiceId = choiceId,
                            Percentage = probabilities[variableId][choiceId],
                        });
                    }
                }
            }

            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// The simulation must exist in the survey. Its name is read from the removed entity after
        /// saving, for the change-log entry.
        /// </summary>
        public void DeleteSimulation(int surveyId, int userId, int simulationId)
        {
            var simulationConfig = UnitOfWork.SimulationConfigurations.FirstOrDefault(o => o.Id == simulationId && o.SurveyId == surveyId);
            UnitOfWork.SimulationConfigurations.Remove(simulationConfig);
            UnitOfWork.SaveChanges();

            Context.ChangeLog.AppendChangeLog(surveyId, userId, ChangeLogEventType.Delete, ChangeLogObjectType.Simulation, simulationId, simulationConfig.Name);
        }

        public void DeleteSimulations(int surveyId, int userId, int[] simulationIds)
        {
            // Each removal and its change-log entry happen per id inside the loop, while the
            // removals themselves are committed together by the single SaveChanges after it.
            foreach (int simulationId in simulationIds)
            {
                var simulationConfig = UnitOfWork.SimulationConfigurations.FirstOrDefault(o => o.Id == simulationId && o.SurveyId == surveyId);
                UnitOfWork.SimulationConfigurations.Remove(simulationConfig);

                Context.ChangeLog.AppendChangeLog(surveyId, userId, ChangeLogEventType.Delete, ChangeLogObjectType.Simulation, simulationId, simulationConfig.Name);
            }

            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// This method will clear all respondents generated by a simulation.
        /// </summary>
        public int ClearSimulationRespondent(int surveyId, int userId, int simulationId)
        {
            var impactedRows = 0;

            try
            {
                // The connection targets the project database for this client and survey. The
                // batch deletes the simulation's respondents and resets its generated count to 0
                // in the same command.
                using (SqlConnection conn = DataContext.Config.GetProjectDatabaseConnection(ClientId, surveyId))
                using (SqlCommand cmd = new SqlCommand(@"DELETE FROM [Respondent] WHERE SimulationId = @simulationId; UPDATE [dbo].[SimulationConfigurations] SET [GeneratedRespondentCount] = 0 WHERE [Id] = @simulationId ", conn))
                {
                    cmd.Parameters.AddWithValue("@simulationId", simulationId);
                    conn.Open();
                    // ExecuteNonQuery returns the total rows affected by both statements, so 40
                    // deleted respondents plus the updated configuration row return 41.
                    impactedRows = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so no change-log entry is written when the SQL
                // fails.
                Logger.Warning(ex.ToString());
                throw;
            }

            // This lookup matches on the simulation id only, not the survey id.
            var simulationConfig = UnitOfWork.SimulationConfigurations.FirstOrDefault(o => o.Id == simulationId);
            Context.ChangeLog.AppendChangeLog(surveyId, userId, ChangeLogEventType.ClearRecord, ChangeLogObjectType.Simulation, simulationId, simulationConfig.Name);
            return impactedRows;
        }

        public void UpdateSimulationOptions(int simulationId, int surveyId, string name, int numberOfCaseToGenerate, bool useNoDispositionSample, bool disableBackwardBranching)
        {
            var licenseCounterValue = Context.License.GetMaxValue(LicenseCounterType.SimulationSurvey);
            // This is the same license rule as in CreateSimulation: the update is rejected only
            // when the counter is limited and its maximum is below the requested case count.
            if (!licenseCounterValue.IsUnlimited && licenseCounterValue.Value < numberOfCaseToGenerate)
                throw new OutOfLicenseException(LicenseCounterType.SimulationSurvey, licenseCounterValue.Value, 0);

            // Get returns null when the simulation is not in the survey, so the simulation must
            // exist before its options are set. No change-log entry is written for this update.
            var simulationConfig = Get(simulationId, surveyId);
            simulationConfig.Name = name;
            simulationConfig.NumberOfCaseToGenerate = numberOfCaseToGenerate;
            simulationConfig.UseNoDispositionSample = useNoDispositionSample;
            simulationConfig.DisableBackwardBranching = disableBackwardBranching;
            UnitOfWork.SaveChanges();
        }
    }
}
