/*
 * Rebuilds a user's simulation answer distribution to match the current questionnaire and reports
 * what changed; it also turns the simulator's status array into a localized status.
 * UpdateSimulationRequest walks the questionnaire variables, keeping the user's Distribution for
 * codes that still exist and setting new codes to 0. It then walks the user's request to list
 * variables and codes the questionnaire no longer has. The rebuilt variables are saved to
 * settings.AnswerDistribution, and the returned text lists added items, then removed items, each
 * under one translated heading. Matching uses IndexOf and Contains, so the equality of the
 * Variable and Code types decides what counts as the same item.
 */
using System;
using System.Linq;
using System.Web;
using CommandCenter.API.Enums;
using DirectoryServer;
using Torrira.Business.InterviewSimulator;
using Torrira.Data;
using Torrira.Resources.ResourceManager;
using Torrira.Service;
using SimulationStatus = CommandCenter.API.Definition.SimulationStatus;

namespace CommandCenter.WebAPI
{
    public static class SimulationHelper
    {
        public static string UpdateSimulationRequest(SimulationRequest.xml.SimulationInfos questionnaireSimulationRequest, VxSimuationSettings settings, SimulationRequest.xml.SimulationInfos simulationRequest, string language)
        {
            // The new request is built from the questionnaire's variables; the user's request is
            // only read.
            var simInfos = new SimulationRequest.xml.SimulationInfos();
            // Each flag makes its heading line appear once, before the first added or removed
            // entry.
            var simulationChangesQuestions = true;
            var simulationChangedQuestions = true;
            var updates = new System.Text.StringBuilder();
            var resourceManager = InternationalService.Instance.RessourceManagerInstance;
            //we loop through the questionnaire simulation request to get teh questionnaire variables and their code list
            foreach (SimulationRequest.xml.Variable tmpVariable in questionnaireSimulationRequest.Variables.VariableCollection)
            {
                //add the varaible to the new simulation request
                var var = new SimulationRequest.xml.Variable(tmpVariable);
                simInfos.Variables.VariableCollection.Add(var);
                //  now we attempt to get the a copy of the variable from the user simulation request XML
                //if the questions was just added -1 is returned
                int userVarIndex = simulationRequest.Variables.VariableCollection.IndexOf(tmpVariable);
                // A questionnaire variable missing from the user's request is listed as added by
                // name; its codes are not reset here.
                if (userVarIndex == -1)
                {
                    if (simulationChangesQuestions)
                    {
                        updates.AppendLine(resourceManager.GetStringTranslated("##SimulationAddedQuestionsChoices##", language));
                        simulationChangesQuestions = false;
                    }
                    updates.AppendLine(tmpVariable.Name);
                }
                else
                {
                    //we have a copy of the model of the questionnaire variable
                    //Now we pull the user code list to sync them
                    var userVarIdx = simInfos.Variables.VariableCollection.IndexOf(tmpVariable);

                    //Get the code list of the variable in the user simulation
                    foreach (SimulationRequest.xml.Code tmpQstCode in simInfos.Variables.VariableCollection[userVarIdx].Codes.CodeCollection)
                    {
                        int userCodeIdx =
                            simulationRequest.Variables.VariableCollection[userVarIndex].Codes.CodeCollection.IndexOf(tmpQstCode);

                        // A code missing from the user's request starts at Distribution 0 and is
                        // listed as "variable - code label". A known code takes the user's
                        // Distribution, so a user value of 25 stays 25.
                        if (userCodeIdx == -1)
                        {
                            tmpQstCode.Distribution = 0;
                            if (simulationChangesQuestions)
                            {
                                updates.AppendLine(resourceManager.GetStringTranslated("##SimulationAddedQuestionsChoices##", language));
                                simulationChangesQuestions = false;
                            }
                            updates.AppendLine(tmpVariable.Name + " - " + tmpQstCode.Name + " " + tmpQstCode.Label);
                        }
                        else
                        {
                            tmpQstCode.Distribution = simulationRequest.Variables.VariableCollection[userVarIndex].Codes.CodeCollection[userCodeIdx].Distribution;
                        }
                    }
                }

            }

            // now we loop thought the user simulation request to find R and/or C which are not in the questionnaire simulation request
            foreach (SimulationRequest.xml.Variable tmpVar in simulationRequest.Variables.VariableCollection)
            {
                var simInfoVarIndex = simInfos.Variables.VariableCollection.IndexOf(tmpVar);

                // For a variable still in the questionnaire, only its removed codes are listed; a
                // variable absent from the rebuilt list is listed by name alone.
                if (simInfoVarIndex != -1)
                {
                    foreach (SimulationRequest.xml.Code tmpCode in tmpVar.Codes.CodeCollection)
                    {
                        if (!simInfos.Variables.VariableCollection[simInfoVarIndex].Codes.CodeCollection.Contains(tmpCode))
                        {
                            if (simulationChangedQuestions)
                            {
                                updates.AppendLine(resourceManager.GetStringTranslated("##SimulationRemovedQuestionsChoices##", language)); simulationChangedQuestions = false;
                            }
                            updates.AppendLine(tmpVar.Name + " - " + tmpCode.Name + " " + tmpCode.Label);
                        }
                    }
                    continue;
                }
                if (simulationChangedQuestions)
                {
                    updates.AppendLine(resourceManager.GetStringTranslated("##SimulationRemovedQuestionsChoices##", language)); simulationChangedQuestions = false;
                }
                updates.AppendLine(tmpVar.Name);
            }
            simulationRequest = simInfos;
            // The rebuilt variables replace the stored distribution and are saved before the
            // summary is returned.
            settings.AnswerDistribution = SimulationInfosHelper.VariablesToXml(simulationRequest.Variables.VariableCollection);
            settings.Save();
            return updates.ToString();
        }

        public static SimulationStatus GetSimulationStatus(int projectId, int userId, bool isAdmin, string language)
        {
            var status = SimulatorManager.GetSimulationStatus(projectId, userId, isAdmin);
            // Only a six-item array is read: item 0 is the status, items 2 and 3 are the completed
            // and simulated counts, and item 5 is the error text; null counts become 0. A null
            // array or any other length reports NotStarted.
            if (status != null && status.Length == 6)
            {
                var resStatus = (CommandCenter.API.Enums.SimulationStatus)status[0];
                return new SimulationStatus
                {
                    Status = resStatus,
                    Message = GetMessage((CommandCenter.API.Enums.SimulationStatus)status[0], Convert.ToString(status[5] ?? ""), Convert.ToInt32(status[2] ?? "0"), Convert.ToInt32(status[3] ?? "0"), language),
                    CanAbort = resStatus == CommandCenter.API.Enums.SimulationStatus.Running || resStatus == CommandCenter.API.Enums.SimulationStatus.Pending,
                };
            }
            return new SimulationStatus { Status = CommandCenter.API.Enums.SimulationStatus.NotStarted };
        }

        private static string GetMessage(
            CommandCenter.API.Enums.SimulationStatus status, string errorMessage,
            int completed, int simulated, string language)
        {
            var resourceManager = InternationalService.Instance.RessourceManagerInstance;
            // Completed and Running messages add both counts, giving "...: 10, ...: 4" for 10
            // completed and 4 simulated records. Failed appends the error text, and a status
            // without a case gives an empty string.
            switch (status)
            {
                case CommandCenter.API.Enums.SimulationStatus.Completed:
                    // Resource keys are wrapped in ## markers; text outside them, such as
                    // ":&nbsp;", is kept as is.
                    return
                        $"{resourceManager.GetStringTranslated("##Global_Status##:&nbsp;##Global_Done##.", language)} {resourceManager.GetStringTranslated(" ##Global_CompletedRecords##", language)}: {completed}, {resourceManager.GetStringTranslated("##Global_SimulatedRecords##", language)}: {simulated}";
                case CommandCenter.API.Enums.SimulationStatus.Failed:
                    return $"{resourceManager.GetStringTranslated("##Global_Status##:&nbsp;##Global_TaskFailed##.", language)} {errorMessage}";
                case CommandCenter.API.Enums.SimulationStatus.Running:
                    return
                        $"{resourceManager.GetStringTranslated("##Global_Status##:&nbsp;##Global_Running##.", language)} {resourceManager.GetStringTranslated(" ##Global_CompletedRecords##", language)}: {completed}, {resourceManager.GetStringTranslated("##Global_SimulatedRecords##", language)}: {simulated}";
                case CommandCenter.API.Enums.SimulationStatus.Aborted:
                    return resourceManager.GetStringTranslated("##Global_Status##:&nbsp;##Global_Aborted##.", language);
                case CommandCenter.API.Enums.SimulationStatus.Pending:
                    return resourceManager.GetStringTranslated("##Global_Status##:&nbsp;##Global_Pending## ...", language);
                default:
                    return string.Empty;
            }
        }
    }
}
