using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using A4Survey.Areas.Project.Models;
using A4Survey.Areas.TaskSchedule.Models;
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.TaskSchedule.DTO;
using System.Web.Mvc;
using Xunit;

namespace Portal.Tests
{
    // The Project (command center), task schedule and reporting areas: what runs without SQL Server.
    public class ProjectAreaTests
    {
        static readonly TimeZoneInfo UserZone = TimeZoneInfo.CreateCustomTimeZone("Portal+2", TimeSpan.FromHours(2), "Portal+2", "Portal+2");

        static TaskScheduleModel Schedule(RecurrenceTypeEnum recurrence)
        {
            return new TaskScheduleModel
            {
                ProjectName = "P", TaskName = "Export", ScheduleName = "Nightly", RecurrenceType = recurrence,
                StartDateTime = new DateTime(2026, 3, 1, 22, 0, 0)
            };
        }

        static List<string> Refused(object model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results.SelectMany(r => r.MemberNames).ToList();
        }

        // Job 50: a schedule form is checked as MVC checks it (attributes, then the model's own rules).
        [Fact]
        public void TaskScheduleRecurrencesNeedTheirDaysMonthsAndAnEnabledEndDate()
        {
            Assert.Empty(Refused(Schedule(RecurrenceTypeEnum.RecurByDay)));

            Assert.Equal(new[] { "RecurDays" }, Refused(Schedule(RecurrenceTypeEnum.RecurByWeek)));
            var weekly = Schedule(RecurrenceTypeEnum.RecurByWeek);
            weekly.RecurDays[0].Selected = true;
            Assert.Empty(Refused(weekly));

            var monthly = Schedule(RecurrenceTypeEnum.RecurByMonth);
            monthly.DisableEndDateTime = false;
            Assert.Equal(new[] { "RecurMonths", "RecurMonthDays", "EndDateTime" }, Refused(monthly));

            var outOfRange = Schedule(RecurrenceTypeEnum.RecurByDay);
            outOfRange.RecurDaysInterval = 366;
            Assert.Equal(new[] { "RecurDaysInterval" }, Refused(outOfRange));
        }

        // A stored schedule is shown in the user's time zone with its days checked and summed up,
        // and saved back in UTC with the same day tokens.
        [Fact]
        public void StoredWeeklyScheduleRoundTripsThroughTheUserTimeZone()
        {
            var stored = new TaskScheduleDTO
            {
                ScheduleId = Guid.NewGuid(), ScheduleName = "Nightly", RecurrenceType = RecurrenceTypeEnum.RecurByWeek,
                StartDateTime = new DateTime(2026, 3, 1, 20, 0, 0, DateTimeKind.Utc), SelectedRecurDays = "Monday,Friday"
            };

            var model = new TaskScheduleModel(stored, UserZone);

            Assert.Equal(new DateTime(2026, 3, 1, 22, 0, 0), model.StartDateTime);
            Assert.Equal(new[] { "Monday", "Friday" }, model.RecurDays.Where(d => d.Selected).Select(d => d.Id));
            Assert.Equal(Resources.Types.MondayAbbr + ", " + Resources.Types.FridayAbbr, model.Recurrence);
            Assert.True(model.DisableEndDateTime);

            model.StartDateTime = DateTime.SpecifyKind(model.StartDateTime.Value, DateTimeKind.Unspecified);
            TaskScheduleDTO saved = model.Convert(UserZone);
            Assert.Equal(stored.ScheduleId, saved.ScheduleId);
            Assert.Equal(new DateTime(2026, 3, 1, 20, 0, 0), saved.StartDateTime);
            Assert.Equal("Monday,Friday", saved.SelectedRecurDays);
            Assert.Equal("", saved.SelectedRecurMonths);
            Assert.Null(saved.EndDateTime);
        }

        // The schedule editor refuses an end earlier than the start and shows the form again, before
        // anything is saved; a disabled end date is dropped first.
        [Fact]
        public void ScheduleEditorRefusesAnEndBeforeTheStartWithoutSaving()
        {
            var controller = new A4Survey.Controllers.Project.TaskSchedules.TaskSchedulesController();
            var schedule = Schedule(RecurrenceTypeEnum.RecurByDay);
            schedule.DisableEndDateTime = false;
            schedule.EndDateTime = schedule.StartDateTime.Value.AddDays(-1);

            var result = Assert.IsType<ViewResult>(controller.EditTaskSchedule(schedule));

            Assert.Same(schedule, result.Model);
            Assert.Equal(Resources.ErrorMessages.EndDateSmallerThanStartDate, controller.ModelState["EndDateTime"].Errors.Single().ErrorMessage);

            var open = Schedule(RecurrenceTypeEnum.RecurByDay);
            open.EndDateTime = open.StartDateTime.Value.AddDays(-1);
            var second = new A4Survey.Controllers.Project.TaskSchedules.TaskSchedulesController();
            second.ModelState.AddModelError("ScheduleName", "taken");
            second.EditTaskSchedule(open);
            Assert.Null(open.EndDateTime);
            Assert.False(second.ModelState.ContainsKey("EndDateTime"));
        }

        [Fact]
        public void MonthlyRecurrenceSummaryListsDaysThenTheLastDayThenMonths()
        {
            var monthly = Schedule(RecurrenceTypeEnum.RecurByMonth);
            monthly.SelectedRecurMonthDays = "1,15,32";
            monthly.SelectedRecurMonths = "January,July";

            Assert.Equal(string.Format("1, 15 {0} {1} - {2}, {3}", Resources.Labels.And.ToLower(), Resources.Labels.RecurTheLastDayOfTheMonth,
                Resources.Types.JanuaryAbbr, Resources.Types.JulyAbbr), A4Survey.TaskScheduleHelper.GetRecurrenceFormat(monthly));
            Assert.Equal("-", A4Survey.TaskScheduleHelper.GetRecurrenceFormat(Schedule(RecurrenceTypeEnum.OneTime)));
        }

        // Job 37: each Pronto module page saves the module with this version's module and Pronto types.
        [Fact]
        public void ProntoModulesAreSavedWithThisVersionsModuleTypes()
        {
            var acd = new ACDViewModel();
            acd.SetTypes(true);
            Assert.True(acd.IsManual);
            Assert.Equal(ModuleType.AcdManual, acd.Type);
            acd.SetTypes(false);
            Assert.Equal(ModuleType.ACD, acd.Convert().ProntoProperties.Type);
            Assert.Equal(ProntoModuleType.ACD, acd.ProntoModuleType);

            var inbound = new InboundViewModel();
            inbound.SetTypes(true);
            Assert.Equal(ModuleType.Manual, inbound.Type);
            Assert.Equal(ProntoModuleType.IVRMMInbound, inbound.ProntoModuleType);

            // The advanced dialing settings carry the module's identity; a manual dialer changes
            // nothing but IsManual on an outbound module.
            var outbound = new OutboundViewModel { Id = 4, Name = "Out" };
            outbound.SetTypes(true);
            var advanced = outbound.GetAvancedPropertiesDTO();
            Assert.Equal(ModuleType.Pronto, advanced.Type);
            Assert.Equal(ProntoModuleType.IVRMMOutbound, advanced.ProntoModuleType);
            Assert.Equal(4, advanced.Id);
            Assert.True(outbound.IsManual);

            var manual = new ManualViewModel();
            manual.SetTypes(true);
            Assert.Equal(ModuleType.Manual, manual.Type);
            manual.SetTypes(false);
            Assert.Equal(ModuleType.Pronto, manual.Type);
            Assert.Equal(ProntoModuleType.Manual, manual.ProntoModuleType);
        }
    }
}
