using System;
using System.Collections.Generic;
using System.Linq;
using A4Survey.Controllers.Survey.Edit;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.StateManagement;
using Torrira.SAT.BLL;
using Torrira.StateManagement;
using Xunit;

namespace Portal.Tests
{
    // The survey's look and feel editor (job 24) on the first commit's in-memory databases: the client's
    // database (EFDataManager's test environment) and the survey design store (Torrira.SAT.DAL's in-memory unit
    // of work, handed out by ContextProvider while set as its test environment).
    public class LookAndFeelTests : IDisposable
    {
        class Client : IContextInfoProvider { public int ClientId => 3; public int UserId => 5; }

        public void Dispose()
        {
            ContextProvider.SetTestEnvironment(null);
            DataContext.System.ClearClientCache(3);
            EFDataManager.Initialize(new InMemoryCacheProvider());
            DataContext.Initialize(null, null, null, null);
            ApplicationCache.Initialize(null);
        }

        // Job 24: a theme change saved by the editor is kept on the survey's theme (the page background's
        // editor opens with the saved colour), the theme is marked customized and the survey stamped as
        // modified by the editing user. (Its survey permission filter asks SQL Server whether the user is an
        // administrator, so the action is called directly.)
        [Fact]
        public void SavedThemeChangeIsWhatTheEditorOpensWith()
        {
            Torrira.Diagnostic.Logger.Initialize(Application.Unknown);
            var session = PortalTestContext.NewSession();
            session.ClientId = 3;
            session.User.Id = 5;
            session.ApplicationMode = ApplicationMode.EvsanoSurvey;
            EFDataManager.InitializeTestEnvironment();
            DataContext.Initialize(new InMemoryCacheProvider(), new Client(), new InMemoryCacheProvider(), "A4Survey");
            ApplicationCache.Initialize(new InMemoryCacheProvider());
            EFDataManager.Current.GetEvsanoModel().Clients.Add(new Evsano.Model.EvsanoDatabase.Client { Id = 3 });
            EFDataManager.Current.GetClientModel(3).Surveys.Add(new Evsano.Model.ClientDatabase.Survey { Id = 7 });
            var design = new Torrira.SAT.DAL.UnitOfWork.InMemoryUnitOfWork();
            var theme = new Torrira.SAT.DAL.Entities.Theme { Id = 40, Name = "Blue" };
            design.Themes.Add(theme);
            design.QuestionnaireVersions.Add(new Torrira.SAT.DAL.Entities.QuestionnaireVersion
            {
                Id = 7, Theme = theme,
                Questionnaire = new Torrira.SAT.DAL.Entities.Questionnaire { Id = 7, Name = "Visit" },
                SurveyOption = new Torrira.SAT.DAL.Entities.SurveyOptions { DefaultLanguage = "en" }
            });
            ContextProvider.SetTestEnvironment(design);

            var saved = new LookAndFeelController().SaveTheme(7, 40,
                new Dictionary<string, object> { { "PageTitleVisible", "False" } },
                new Dictionary<string, IDictionary<string, string>> { { "PageBackground", new Dictionary<string, string> { { "background-color", "#123456" } } } },
                new Dictionary<string, object>(), 0, null, true);

            Assert.Equal("Blue (Custom)", saved.Data);
            var stored = ContextProvider.GetQuestionnaireContext(3, 7, 5).Themes.GetById(40);
            Assert.False(stored.PageTitleVisible);
            Assert.Equal("#123456", new A4Survey.Models.PageBackgroundEditorModel(stored, "en").BackgroundColor);
            Assert.Equal(5, EFDataManager.Current.GetClientModel(3).Surveys.Single(s => s.Id == 7).LastModifiedBy);
        }
    }
}
