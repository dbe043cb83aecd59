/*
 * Checks the portal's form models on their own: how they convert to and from the API's transfer
 * objects, and which members data-annotation validation flags. Validation runs through the
 * Validate helper with every property attribute checked. Most tests assert on the single member
 * name each failure reports, which pins each rule to the field the form marks. An uploaded-file
 * fake supplies only a name and a content type. The callback settings model is created without
 * running its constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using A4Survey.Areas.Messaging.Models;
using A4Survey.Models;
using A4Survey.Areas.Settings.Models;
using A4Survey.Areas.Survey.Models;
using Evsano.API.Enums;
using A4Survey.Areas.Panel.ViewModels;
using Evsano.API.Message.DTO;
using Xunit;

namespace Portal.Tests
{
    // The form models that the portal's jobs post through.
    public class ModelTests
    {
        [Fact]
        public void MessageToInterviewersCarriesItsRecipientsFieldAndShowsTimesInTheUsersZone()
        {
            // RecipientsJson is a comma list; the non-numeric entry "x" is expected to be dropped,
            // leaving ids 3 and 7.
            var model = new MessagingModel { RecipientsJson = "3,x,7", RecipientsNames = "a, b" };
            MessagingDTO dto = model.Convert();
            Assert.Equal(new[] { 3, 7 }, dto.Recipients);
            // An unset subject and id are expected to convert to an empty string and an empty
            // Guid, not to null.
            Assert.Equal("", dto.Subject);
            Assert.Equal(Guid.Empty, dto.Id);

            dto.MessageDate = new DateTime(2024, 1, 1, 12, 0, 0);
            // Going back the other way, the noon time is shown in a UTC+9 zone, so hour 12 becomes
            // 21. The recipients are rejoined without the dropped entry.
            var shown = new MessagingModel(dto, TimeZoneInfo.FindSystemTimeZoneById("Asia/Tokyo"));
            Assert.Equal(21, shown.MessageDate.Value.Hour);
            Assert.Equal("3,7", shown.RecipientsJson);
        }

        /// <summary>
        /// Overrides only the two members the import file check reads; every other member keeps the
        /// base class's throwing default.
        /// </summary>
        class Upload : HttpPostedFileBase
        {
            readonly string name, type;
            public Upload(string name, string type) { this.name = name; this.type = type; }
            public override string FileName => name;
            public override string ContentType => type;
        }

        [Fact]
        public void ImportFilesAreCheckedByTypeThenByExtension()
        {
            // The content type alone is enough: a file with no extension passes when its type is
            // text/csv.
            Assert.Empty(Validate(new ImportFileModel("csv") { File = new Upload("list", "text/csv") }));
            // Without a matching type the extension decides, and it is compared regardless of
            // case.
            Assert.Empty(Validate(new ImportFileModel("csv") { File = new Upload("list.CSV", "application/octet-stream") }));
            // A wrong type together with a wrong extension gives exactly one error, tied to the
            // File member.
            var wrong = Validate(new ImportFileModel("csv") { File = new Upload("list.txt", "text/plain") }).Single();
            Assert.Equal(Resources.ErrorMessages.WrongFileExtension, wrong.ErrorMessage);
            Assert.Equal("File", wrong.MemberNames.Single());
            // A model with no file at all also fails, on the File member.
            Assert.Equal("File", Validate(new ImportFileModel("csv")).Single().MemberNames.Single());
        }
    
        /// <summary>
        /// True as the last argument validates every property attribute, not only Required. The
        /// boolean result is ignored because the callers read the collected results.
        /// </summary>
        static List<ValidationResult> Validate(object model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results;
        }

        [Fact]
        public void NewUserGroupsMayNotTakeReservedOrInvalidDirectoryNamesButExistingOnesKeepTheirs()
        {
            Assert.Empty(Validate(new UserGroupModel { Name = "Supervisors" }));
            // A reserved name is refused on Name, and "a;b" is refused by some rule as well. A
            // group that already has an Id keeps even "sysadmin".
            Assert.Equal("Name", Validate(new UserGroupModel { Name = "sysadmin" }).Single().MemberNames.Single());
            Assert.Single(Validate(new UserGroupModel { Name = "a;b" }));
            Assert.Empty(Validate(new UserGroupModel { Id = 4, Name = "sysadmin" }));
        }

        [Fact]
        public void OfflineSurveysShowAtMostFiveRespondentColumnsNotCountingDeletedOnes()
        {
            Func<ObjectState, RespondentColumnModel> column = state => new RespondentColumnModel { Title = "t", Variable = "v", VariableLabel = "l", ObjectState = state };
            // Five existing columns plus one deleted column pass, since deleted columns do not
            // count toward the limit of five.
            var model = new SettingsOfflineModel { RespondentColumns = Enumerable.Range(0, 5).Select(i => column(ObjectState.Existing)).Concat(new[] { column(ObjectState.Deleted) }).ToList() };
            Assert.Empty(Validate(model));
            // A sixth live column, here a new one, fails on RespondentColumns.
            model.RespondentColumns = model.RespondentColumns.Concat(new[] { column(ObjectState.New) }).ToList();
            Assert.Equal("RespondentColumns", Validate(model).Single().MemberNames.Single());
        }
    
        [Fact]
        public void LinkingASampleToASurveyNeedsAPinSourceUnlessPinsAreGenerated()
        {
            // The model is expected to generate PINs by default, so no PIN source is needed until
            // that flag is turned off.
            var model = new LinkToSurveyViewModel { DestinationSurveyName = "Wave 2" };
            Assert.Empty(Validate(model));
            model.AutoGeneratePIN = false;
            Assert.Equal("PinSourceName", Validate(model).Single().MemberNames.Single());
            model.PinSourceName = "CustomerId";
            Assert.Empty(Validate(model));
        }
    
        [Fact]
        public void SynchronizingChosenQuestionsOfAModuleNeedsTheQuestionIds()
        {
            // AppendNew needs no question ids. UpdateSelected does, and any non-empty list such as
            // "4,7" satisfies it.
            var model = new A4Survey.Areas.Project.Models.SynchronizeQuestionnaireAdvancedModel { Mode = Evsano.API.Projects.SynchronizationMode.AppendNew };
            Assert.Empty(Validate(model));
            model.Mode = Evsano.API.Projects.SynchronizationMode.UpdateSelected;
            Assert.Equal("QuestionIds", Validate(model).Single().MemberNames.Single());
            model.QuestionIds = "4,7";
            Assert.Empty(Validate(model));
        }
    
        [Fact]
        public void PanelistFilterEditorMergesTheOlderExcludeInSampleFlagIntoTheExclusionsOnce()
        {
            var definition = new Evsano.API.Panel.PanelistFilterDefinition { Basic = new Evsano.API.Panel.PanelistFilterDefinition.BasicFilter { ExcludePanelistsInSample = true } };
            // With only the older flag set, the editor lists that one exclusion as its int value.
            Assert.Equal(new[] { (int)Evsano.API.Enums.Panel.ExclusionParameter.ExcludePanelistsInSample }, new A4Survey.Areas.Panel.Models.BasicFilterModel(definition, false).ExclusionParameters);

            definition.Basic.ExclusionParameters = new List<Evsano.API.Enums.Panel.ExclusionParameter> { Evsano.API.Enums.Panel.ExclusionParameter.ExcludePanelistsInSample, Evsano.API.Enums.Panel.ExclusionParameter.IncludeOnlyConfirmed };
            // With the flag also in the list, it appears once, not twice. The expected 0 and 4 are
            // the int values of the two listed members.
            Assert.Equal(new[] { 0, 4 }, new A4Survey.Areas.Panel.Models.BasicFilterModel(definition, false).ExclusionParameters);
        }
    
        [Fact]
        public void SurveyEndSettingsNeedTheMessageOrUrlThatTheChosenActionUses()
        {
            var model = new SettingsTerminationModel { TerminationAction = Evsano.API.Settings.TerminationActions.RedirectToUrl, QuotaMetOrClosedAction = Evsano.API.Settings.QuotaMetOrCloseActions.DisplayMessageAndExit };
            // Each chosen action that needs text reports its own member, in this order: the
            // redirect address for termination, then the message for quota met or closed.
            Assert.Equal(new[] { "TerminationActionRedirectURL", "QuotaMetOrClosedMessage" }, Validate(model).Select(x => x.MemberNames.Single()));
            model.TerminationActionRedirectURL = "https://127.0.0.1/thanks";
            model.QuotaMetOrClosedMessage = "Closed";
            Assert.Empty(Validate(model));
        }
    
        [Fact]
        public void PanelEditorUnpacksTheStoredDuplicateAndRequiredFieldFlagsAndPacksThemBack()
        {
            var panel = new Evsano.API.Panel.PanelPropertiesDTO
            {
                ImportDuplicateOptions = Evsano.API.Panel.ImportDuplicateOptions.Email | Evsano.API.Panel.ImportDuplicateOptions.FirstLetterOfFirstLastName,
                ImportAutoResolveOptions = Evsano.API.Panel.ImportAutoResolveOptions.WhenFirstLastNameAndEmailIdentical,
                RequiredFields = (int)(Evsano.API.Panel.PanelRequiredFields.Email | Evsano.API.Panel.PanelRequiredFields.Language),
            };
            var model = new EditPanelViewModel(panel);
            // The stored flag sets are unpacked into one boolean per flag; flags that were not set
            // stay false.
            Assert.True(model.AutoResolveDuplicate && model.DuplicateEmail && model.DuplicateFirstLetterOfFirstLastName && model.RF_Language);
            Assert.False(model.DuplicateFirstLastName || model.RF_FirstName);
            // Packing back must give the same flag values that were stored.
            Assert.Equal(panel.ImportDuplicateOptions, model.GetImportDuplicateOptions());
            Assert.Equal(panel.RequiredFields, model.RequiredFields);
        }

        [Fact]
        public void CallbackSettingsNeedTheShiftTimeZoneOnlyWhenShiftsAreOn()
        {
            // Its constructors list the Command Center's time zones, which need the server; the
            // validation does not.
            var model = (A4Survey.Areas.Project.Models.CallBackSettingsModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(A4Survey.Areas.Project.Models.CallBackSettingsModel));
            // Priority 9 passes and 10 fails below, so 9 is the top of the allowed range.
            model.PriorityForFreshSample = 9;
            Assert.True(Validator.TryValidateObject(model, new ValidationContext(model), null, true));
            model.HasShifts = true;
            // Turning shifts on makes the time zone required; any value, here "5", satisfies it.
            Assert.False(Validator.TryValidateObject(model, new ValidationContext(model), null, true));
            model.TimeZone = "5";
            Assert.True(Validator.TryValidateObject(model, new ValidationContext(model), null, true));
            model.PriorityForFreshSample = 10;
            Assert.False(Validator.TryValidateObject(model, new ValidationContext(model), null, true));
        }
    }
}
