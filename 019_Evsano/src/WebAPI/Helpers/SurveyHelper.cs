/*
 * Publishes a survey's questionnaire and then brings dependent data up to date. That covers the
 * reporting-table response variables, sentiment analysis, and a pending task that converts the
 * questionnaire model for the reporting database. DeploySurvey drives the sequence and calls
 * UpdateReportingDatabase last, passing the version returned by publishing.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Data;
using System;
using Torrira.SAT.BLL;
using Torrira.Util;
using Torrira.Business.DataProcessing.Reporting;

namespace Evsano.WebAPI.Helpers;

public static class SurveyHelper
{
    public static int DeploySurvey(int clientId, int userId, int surveyId)
    {
        // -1 marks "not published"; follow-up work runs only when the published version differs
        // from it, and the version is returned either way. An exception from PublishQuestionnaire
        // propagates after the context is disposed.
        int version = -1;
        
        using (IQuestionnaireManagementContext qContext = ContextProvider.GetQuestionnaireManagementContext(clientId))
        {
            version = qContext.PublishQuestionnaire(surveyId, userId).Version;
        }
        if (version != -1)
        {
            //Update the Reporting tables variables
            DataContext.Get(clientId).Respondent[surveyId].UpdateResponsesVariables(version, true);
            DataContext.Current.AdvancedAnalytics.RunSentimentAnalysis(surveyId, userId);

            UpdateReportingDatabase(clientId, userId, surveyId, version);
        }
        return version;
    }
    private static void UpdateReportingDatabase(int clientId, int userId, int surveyId, int questionnaireVersion)
    {
        var config = new QuestionnaireModelReportingTransformationConfig(surveyId, questionnaireVersion, userId);
        var taskName = $"Updating reporting database for user {userId}";
        var taskDescription = $"Updating reporting database for project Id {surveyId}, User {userId}";
        // Looks up existing conversion tasks for this survey, application and user. With none, a
        // new pending task is created; otherwise the first one is reset to pending with the new
        // configuration, so repeated deploys reuse one task.
        var tasks = DataContext.Current.Task.GetTasksForApplication(surveyId, TaskApplication.ReportingQuestionnaireConvertion.ToString(), userId);
        if (tasks.Rows.Count == 0)
        {
            DataContext.Get(clientId).Task.CreateTask(
                    userId, surveyId, taskName, taskDescription,
                    ScheduleType.NotScheduled, DateTime.UtcNow, TaskStatus.Pending, Serializer.Serialize(config), config.GetType().ToString(),
                     TaskApplication.ReportingQuestionnaireConvertion, null, "SATModelConvertion");
        }
        else
        {
            var taskId = int.Parse(tasks.Rows[0]["Id"].ToString());
            DataContext.Get(clientId).Task.UpdateTask(
                       userId, surveyId, taskId, taskName, taskDescription,
                       ScheduleType.NotScheduled, DateTime.UtcNow, TaskStatus.Pending, Serializer.Serialize(config),
                       config.GetType().ToString(), TaskApplication.ReportingQuestionnaireConvertion);
        }
    }
}
