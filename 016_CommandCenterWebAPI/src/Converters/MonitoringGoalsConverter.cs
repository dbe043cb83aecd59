/*
 * Copies a MonitoringCfgInfo into the API MonitoringGoals shape, renaming fields along the way.
 */
using System;
using CommandCenter.API.Definition.Settings;
using CommandCenter.API.Enums;
using Torrira.Common.Data;

namespace CommandCenter.WebAPI.Converters
{
	public class MonitoringGoalsConverter
	{
		public static MonitoringGoals Convert(MonitoringCfgInfo info)
		{
			// MonitoringType is a plain cast of the stored number, so a value the enum does not
			// define still converts without error.
			return new MonitoringGoals()
			{
				MonitoringType = (MonitoringType)info.MonitoringType,
				MaxInterviewsPerDay = info.MaxInterviewsPerDay,
				MinSessionDuration = info.MinSessionDuration,
				QuestionsToCompleteInterview = info.NbrQuestionToCompletInterview,
				InterviewsToMonitor = info.NbrInterviewsToMonitor
			};
		}
	}
}
