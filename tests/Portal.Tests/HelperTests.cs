/*
 * Renders the portal's HTML helpers through an HtmlHelper built over a real HttpContext and an
 * empty view, then cuts each input tag out of the returned markup to check its attributes. The
 * survey facade gets its unit of work and repositories from two RealProxy classes, so its reads
 * run by LINQ to Objects over lists fixed when the test builds them. The theme tests build Theme
 * entities in memory and read them back through LookAndFeelHelpers and the ThemeConverter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using A4Survey.Helpers;
using Evsano.API.Enums;
using Xunit;

namespace Portal.Tests
{
    // The portal's view helpers as the pages call them: sections of enum lists, inputs that a read-only page
    // disables, a theme's texts in the look and feel editor, and the start and stop stamps the survey header
    // shows (the facade read over the client unit of work; the header itself reads the survey from SQL Server).
    public class HelperTests
    {
        /// <summary>
        /// One enum for radio buttons, an enum sequence for check boxes and a string for the text
        /// box; Behaviors left null means no member is held.
        /// </summary>
        public class ImportModel
        {
            public DuplicateCodeBehavior Behavior { get; set; }
            public IEnumerable<DuplicateCodeBehavior> Behaviors { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// ViewContext requires a view, but the helpers return their markup as strings, so Render
        /// is never needed.
        /// </summary>
        class NoView : IView
        {
            public void Render(ViewContext viewContext, TextWriter writer) { }
        }

        /// <summary>
        /// Given the same dictionary as the view context, so the helper and the view context see
        /// one model.
        /// </summary>
        class Container : IViewDataContainer
        {
            public ViewDataDictionary ViewData { get; set; }
        }

        class PageController : Controller { }

        /// <summary>
        /// The response writes into the StringWriter the view context also gets, and the request is
        /// for the site root with no query, so helpers find real request and response objects.
        /// </summary>
        static HtmlHelper<T> Html<T>(T model)
        {
            var writer = new StringWriter();
            var http = new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(writer)));
            var context = new ControllerContext(http, new RouteData(), new PageController());
            var viewData = new ViewDataDictionary<T>(model);
            // Client validation and unobtrusive scripts on, as the portal's Web.config sets them.
            var viewContext = new ViewContext(context, new NoView(), viewData, new TempDataDictionary(), writer) { ClientValidationEnabled = true, UnobtrusiveJavaScriptEnabled = true };
            return new HtmlHelper<T>(viewContext, new Container { ViewData = viewData });
        }

        /// <summary>
        /// Splitting on "&lt;input" and skipping the first piece drops everything before the first
        /// input; each piece is cut at its first '&gt;'. For "&lt;div&gt;&lt;input a /&gt;&lt;input
        /// b /&gt;" the pieces are "&lt;div&gt;", " a /&gt;" and " b /&gt;", giving " a /" and " b
        /// /".
        /// </summary>
        static IEnumerable<string> Inputs(string html)
        {
            return html.Split(new[] { "<input" }, StringSplitOptions.None).Skip(1).Select(part => part.Substring(0, part.IndexOf('>')));
        }

        [Fact]
        public void EnumRadioSectionChecksTheModelsMemberAmongAllMembers()
        {
            // Abort is the model's value, so of the two inputs asserted below only the one with
            // value 1 may be checked.
            string html = Html(new ImportModel { Behavior = DuplicateCodeBehavior.Abort }).SectionEnumRadioButtonListFor(m => m.Behavior, "Duplicates").ToHtmlString();

            Assert.StartsWith("<div class=\"section v-behaviorSection", html);
            Assert.Contains("<div id=\"Behavior\" class=\"radio-list \">", html);
            var inputs = Inputs(html).ToList();
            Assert.Equal(2, inputs.Count);
            // Numeric values, as the model binder and the page scripts read them; the model's member checked.
            Assert.Contains("value=\"0\"", inputs[0]);
            Assert.DoesNotContain("checked", inputs[0]);
            Assert.Contains("value=\"1\"", inputs[1]);
            Assert.Contains("checked=\"checked\"", inputs[1]);
            Assert.Contains("name=\"Behavior\"", inputs[1]);
            Assert.Contains(Resources.TypeTranslator.TranslateEnum(DuplicateCodeBehavior.Abort), html);
        }

        [Fact]
        public void EnumCheckBoxSectionChecksEachMemberTheModelHolds()
        {
            // A null Behaviors gives two unchecked boxes; listing both members checks every box.
            var none = Inputs(Html(new ImportModel()).SectionEnumCheckBoxListFor(m => m.Behaviors).ToHtmlString()).ToList();
            var both = Inputs(Html(new ImportModel { Behaviors = new[] { DuplicateCodeBehavior.Ignore, DuplicateCodeBehavior.Abort } }).SectionEnumCheckBoxListFor(m => m.Behaviors).ToHtmlString()).ToList();

            Assert.Equal(2, none.Count);
            Assert.All(none, input => Assert.DoesNotContain("checked", input));
            Assert.All(both, input => Assert.Contains("checked=\"checked\"", input));
            Assert.All(both, input => Assert.Contains("type=\"checkbox\"", input));
        }

        [Fact]
        public void DisableableInputIsDisabledOnlyWhenAsked()
        {
            var html = Html(new ImportModel { Name = "Wave 1" });

            // Only the flag differs between the two calls, so any difference in output comes from
            // it; the class is expected with a trailing space, exactly as asserted.
            string disabled = html.TextBoxDisableableFor(m => m.Name, true, new { @class = "wide" }).ToHtmlString();
            string enabled = html.TextBoxDisableableFor(m => m.Name, false, new { @class = "wide" }).ToHtmlString();

            Assert.Contains("disabled=\"disabled\"", disabled);
            Assert.DoesNotContain("disabled", enabled);
            Assert.Contains("value=\"Wave 1\"", enabled);
            Assert.Contains("class=\"wide \"", enabled);
        }

        [Fact]
        public void ThemeTextIsTheThemesInTheLanguageElseTheDefaultText()
        {
            var theme = new Torrira.SAT.DAL.Entities.Theme();
            var nextCaption = new Torrira.SAT.DAL.Entities.ThemeDefaultText { Id = 5, Item = (byte)ThemeDefaultTextItem.NextButton };
            // The text is stored for French only, so the English lookups below find no theme text.
            theme.SetThemeText(nextCaption, "fr", "Suivant");

            Assert.Equal("Suivant", LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.NextButton, "fr"));
            // No text in that language: the Themes resource's default, unless resource texts are not wanted.
            Assert.Equal(Resources.Themes.NextButtonText, LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.NextButton, "en"));
            // With the last argument false a missing text gives an empty string instead of the
            // resource default.
            Assert.Equal(string.Empty, LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.NextButton, "en", false));
        }

        // The client unit of work with surveys and users in memory (the portal reads them through Entity Framework).
        class UnitOfWork : RealProxy
        {
            /// <summary>
            /// Keyed by accessor name: reading Surveys on the proxied IUnitOfWork reaches Invoke as
            /// a call to get_Surveys.
            /// </summary>
            readonly Dictionary<string, object> repositories = new Dictionary<string, object>();

            public UnitOfWork() : base(typeof(Evsano.Model.Client.IUnitOfWork)) { }

            public UnitOfWork With<T>(string name, params T[] rows)
            {
                // A second With for the same name replaces the first; returning this lets the
                // calls chain.
                repositories["get_" + name] = new Repository<T>(rows).GetTransparentProxy();
                return this;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Returns the registered repository with no out arguments; a member never
                // registered throws KeyNotFoundException from the lookup.
                return new ReturnMessage(repositories[call.MethodName], null, 0, call.LogicalCallContext, call);
            }
        }

        class Repository<T> : RealProxy
        {
            readonly IQueryable<T> rows;

            /// <summary>
            /// ToList copies the rows once, so later queries run over a fixed in-memory list.
            /// </summary>
            public Repository(IEnumerable<T> rows) : base(typeof(Evsano.Model.IRepository<T>)) { this.rows = rows.ToList().AsQueryable(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // A method declared on an interface that IQueryable<T> implements, such as
                // GetEnumerator, runs on the rows; any other repository method gets the whole
                // queryable back whatever its arguments.
                object result = call.MethodBase.DeclaringType.IsAssignableFrom(typeof(IQueryable<T>)) ? call.MethodBase.Invoke(rows, call.Args) : rows;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        class ClientContext : Evsano.Data.DataContext
        {
            public ClientContext() : base(3) { }
        }

        [Fact]
        public void SurveyHeaderStampsAreTheLastStopAndStartWithTheirUsers()
        {
            // The stamps differ and each has its own user, so mixing stop and start up would fail
            // the asserts.
            var stoppedOn = new DateTime(2026, 3, 2, 14, 30, 0, DateTimeKind.Utc);
            var startedOn = new DateTime(2026, 3, 1, 9, 0, 0, DateTimeKind.Utc);
            var units = new UnitOfWork()
                .With("Surveys", new Evsano.Model.ClientDatabase.Survey { Id = 7, Name = "Wave 1", LastStoppedDate = stoppedOn, LastStoppedBy = 12, LastStartedDate = startedOn, LastStartedBy = 13 },
                                 new Evsano.Model.ClientDatabase.Survey { Id = 8, Name = "Never started" })
                .With("Users", new Evsano.Model.ClientDatabase.User { Id = 12, FirstName = "Ana", LastName = "Ruiz", UserName = "aruiz" },
                               new Evsano.Model.ClientDatabase.User { Id = 13, FirstName = "Li", LastName = "Wei", UserName = "lwei" });
            var facade = new Evsano.Data.Facades.Survey.SurveyFacade(new ClientContext(), (Evsano.Model.Client.IUnitOfWork)units.GetTransparentProxy());

            var stop = facade.GetSurveyLastStopDate(7, "Wave 1");
            var start = facade.GetSurveyLastStartDate(7, "Wave 1");

            Assert.Equal(stoppedOn, stop.SurveyLastStopDate);
            Assert.Equal("Ana Ruiz", stop.SurveyLastStopUser);
            Assert.Equal("aruiz", stop.SurveyLastStopUserName);
            // Survey 7 has a start date, yet the stop lookup leaves it empty: each call fills only
            // its own stamp.
            Assert.Null(stop.SurveyLastStartDate);
            Assert.Equal(startedOn, start.SurveyLastStartDate);
            Assert.Equal("Li Wei", start.SurveyLastStartUser);
            Assert.Equal("lwei", start.SurveyLastStartUserName);
            // A survey never stopped has no stamp and no user; a missing survey gives nothing.
            var never = facade.GetSurveyLastStopDate(8, "Never started");
            Assert.Null(never.SurveyLastStopDate);
            Assert.Null(never.SurveyLastStopUser);
            // No row has id 9, so the lookup returns null rather than an empty result.
            Assert.Null(facade.GetSurveyLastStartDate(9, "Gone"));
        }

        // Job 37: a module's theme goes back to the Command Center as an appearance whose elements carry the names the
        // Command Center's appearance converter reads: the progress bar's settings and question range, and the navigation
        // buttons' CSS under each bar's container. (The other way, ConvertToTheme, calls AntiXssEncoder, which Mono's
        // System.Web lacks.)
        [Fact]
        public void ModuleThemeGoesBackToTheCommandCenterUnderItsElementNames()
        {
            PortalTestContext.NewSession();
            // A visible bottom progress bar and one back-button colour give the converter both
            // settings and CSS to emit.
            var theme = new Torrira.SAT.DAL.Entities.Theme { ProgressBarVisible = true, ProgressBarLocation = ThemeElementDisplayPosition.Bottom };
            theme.ThemeElementProperties.Add(new Torrira.SAT.DAL.Entities.ThemeElementProperty { ThemeElementType = (byte)ThemeElementType.BackButton, Name = "background-color", Value = "#336699" });
            var values = new Dictionary<string, object> { { "START_QUESTION", "Q1" } };
            var converter = new A4Survey.App_Start.Converters.ThemeConverter();

            var appearance = converter.ConvertToAppearance(theme, "en");
            // The dictionary overload takes values, CSS per element and other settings; only
            // START_QUESTION is set.
            var range = converter.ConvertToAppearance(values, new Dictionary<string, IDictionary<string, string>>(), new Dictionary<string, object>());

            Assert.Contains(appearance.Definitions, d => d.Element == "ProgressBar" && d.Property == "VISIBLE" && d.Value == "True");
            Assert.Contains(appearance.Definitions, d => d.Element == "ProgressBar" && d.Property == "LOCATION" && d.Value == "Bottom");
            // The back button's colour is expected once under each navigation bar container;
            // sorting the names makes the check ignore emission order.
            Assert.Equal(new[] { "NavigationBarBottomContainer", "NavigationBarTopContainer" }, appearance.CSS.Where(c => c.Property == "background-color").Select(c => c.Element).OrderBy(e => e));
            // Single also shows the empty CSS and settings dictionaries add no definitions.
            var start = Assert.Single(range.Definitions);
            Assert.Equal("ProgressBar", start.Element);
            Assert.Equal("Q1", start.Value);
        }
    }
}
