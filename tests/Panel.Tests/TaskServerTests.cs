/*
 * Checks that TaskFactory maps each TaskApplication value to its task class and each
 * SystemTaskType to its cancellable task. For stored tasks, a default instance of the
 * configuration type is serialized into the task's XML configuration, and its full type name is
 * recorded beside it. The task is built with a TaskObserver tied to the stored task's id. Each row
 * then checks only the exact class of the object returned.
 */
using System;
using Evsano.API.DTO.Client;
using Evsano.API.DTO.Licenses;
using Evsano.API.DTO.LookupTable;
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.API.Survey;
using Evsano.API.SurveySimulator.DTO;
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.Reporting;
using Torrira.Task.Business;
using Torrira.Util;
using Xunit;

namespace Panel.Tests
{
    /// <summary>
    /// The task server (997) asks TaskFactory (996) for the task of each stored task: its application name
    /// picks the class, its XML configuration gives the settings.
    /// </summary>
    public class TaskServerTests
    {
        /// <summary>
        /// Name and ApplicationName both get the enum's text, and the value 3 goes both to the
        /// TaskObserver and to the last argument of CreateTask.
        /// </summary>
        private static ITask CreateFromStoredTask(TaskApplication application, object configuration)
        {
            var stored = new Evsano.Model.ClientDatabase.Task
            {
                Id = 41,
                ProjectId = 7,
                Name = application.ToString(),
                ApplicationName = application.ToString(),
                XMLConfiguration = Serializer.Serialize(configuration),
                ConfigurationType = configuration.GetType().FullName,
                ScheduleTypeEnum = ScheduleType.ExecuteNow
            };
            // The application value is passed alongside the stored task, and that value picks the
            // class each row expects.
            return TaskFactory.CreateTask(stored, application, new TaskObserver(3, stored.Id), 3);
        }

        /// <summary>
        /// Each row gives the application, the configuration type whose default instance is stored,
        /// and the class the factory must return. ValidatePanelistImportation and
        /// CommitPanelistImportation share PanelistImportationDTO, so the configuration alone
        /// cannot pick the task; the application value does.
        /// </summary>
        [Theory]
        [InlineData(TaskApplication.QuotasCalculation, typeof(QuotasCalculationConfigDTO), typeof(Torrira.Task.Business.Quotas.QuotasCalculation))]
        [InlineData(TaskApplication.CopyProject, typeof(CopyProjectTaskConfig), typeof(Torrira.Task.Business.Projects.CopyProject))]
        [InlineData(TaskApplication.ReportingQuestionnaireConvertion, typeof(QuestionnaireModelReportingTransformationConfig), typeof(Torrira.Task.Business.Reporting.QuestionnaireModelReportingTransformation))]
        [InlineData(TaskApplication.MarketSightExportation, typeof(DTSBaseExportTaskConfiguration), typeof(Torrira.Task.Business.DTS.MarketSightExportTask))]
        [InlineData(TaskApplication.ValidatePanelistImportation, typeof(PanelistImportationDTO), typeof(Torrira.Task.Business.Panel.ImportPanelistsValidation))]
        [InlineData(TaskApplication.CommitPanelistImportation, typeof(PanelistImportationDTO), typeof(Torrira.Task.Business.Panel.ImportPanelistsCommit))]
        [InlineData(TaskApplication.PanelistExportation, typeof(PanelistExportationDTO), typeof(Torrira.Task.Business.Panel.ExportPanelist))]
        [InlineData(TaskApplication.PanelSampleUpdate, typeof(PanelSampleUpdateDTO), typeof(Torrira.Task.Business.Panel.PanelSampleUpdate))]
        [InlineData(TaskApplication.LinkSampleToSurvey, typeof(LinkSampleToSurveyTaskConfig), typeof(Torrira.Task.Business.Panel.LinkSampleToSurvey))]
        [InlineData(TaskApplication.PanelDataSynchronization, typeof(PanelDataSyncronizationDTO), typeof(Torrira.Task.Business.Panel.PanelDataSynchronization))]
        [InlineData(TaskApplication.SendConfirmationLink, typeof(PanelistSendConfirmationLinkDTO), typeof(Torrira.Task.Business.Panel.SendConfirmationLink))]
        [InlineData(TaskApplication.Simulation, typeof(SimulationTaskDTO), typeof(Torrira.Task.Business.Simulation))]
        [InlineData(TaskApplication.DeleteUsers, typeof(DeleteUsersConfigDTO), typeof(Torrira.Task.Business.Client.DeleteUsersTask))]
        [InlineData(TaskApplication.RenameUsers, typeof(RenameUsersConfigDTO), typeof(Torrira.Task.Business.Client.RenameUsersTask))]
        [InlineData(TaskApplication.DecrementLicense, typeof(LicenseTaskDTO), typeof(Torrira.Task.Business.License.DecrementLicense))]
        [InlineData(TaskApplication.LookupTableNamesMerge, typeof(LookupTableNamesMergeDTO), typeof(Torrira.Task.Business.LookupTable.MergeLookupTableNames))]
        public void Each_stored_task_becomes_the_task_of_its_application(TaskApplication application, Type configurationType, Type expected)
        {
            // Activator.CreateInstance needs a public parameterless constructor on each
            // configuration type; default values are enough because only the class of the result
            // is checked.
            ITask task = CreateFromStoredTask(application, Activator.CreateInstance(configurationType));

            // Assert.IsType needs the exact class, so a subclass of the expected type would fail
            // the row.
            Assert.IsType(expected, task);
        }

        [Theory]
        [InlineData(SystemTaskType.ProcessPanelistChanges, typeof(ProcessPanelistChanges))]
        [InlineData(SystemTaskType.ResetDeviceUsersAssociations, typeof(ResetDeviceUsersAssociations))]
        [InlineData(SystemTaskType.UpdatePanelistSurveys, typeof(UpdatePanelistSurveys))]
        [InlineData(SystemTaskType.EmptyRecycleBinSurveys, typeof(EmptyRecycleBinSurveys))]
        [InlineData(SystemTaskType.SynchronizeMarketSightDataset, typeof(SynchronizeMarketSightDatasets))]
        public void Each_system_task_type_becomes_its_cancellable_task(SystemTaskType type, Type expected)
        {
            // Only Id is set on the SystemTask, so the type argument alone decides which class
            // comes back.
            ICancellableTask task = TaskFactory.CreateSystemTask(new Evsano.Model.EvsanoDatabase.SystemTask { Id = 2 }, type);

            Assert.IsType(expected, task);
        }
    }
}
