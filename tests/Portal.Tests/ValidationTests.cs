/*
 * Runs the portal's validation attributes, its security filter provider and a client's password
 * policy without a web server. A test form carries one attribute per property, and IsValid passes
 * a single value through DataAnnotations with the form as the context object, so attributes that
 * depend on another member read that member from the form, not from the value. The filter test
 * builds a request whose method and Ajax header are chosen per call, and asks the provider which
 * filters a dummy action would get. Each test sets up the session or the adapter registration
 * before the checks that depend on it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using A4Survey.ValidationAttributes;
using Xunit;

namespace Portal.Tests
{
    // The validation the portal's forms rest on, with the adapters that DataAnnotationsConfig registers.
    public class ValidationTests
    {
        public enum Mode { Manual, Scheduled }

        public class Form
        {
            [Required]
            public string Name { get; set; }
            public Mode Mode { get; set; }
            /// <summary>
            /// Takes effect only while the form's Mode is Scheduled; in every other mode a null
            /// Schedule passes.
            /// </summary>
            [RequiredWhen("Mode", "Scheduled")]
            public string Schedule { get; set; }
            [AlphaNumericNameValidator]
            public string Variable { get; set; }
            [DirectoryServerName]
            public string Module { get; set; }
            [RequiredNotEmpty]
            public string Label { get; set; }
            /// <summary>
            /// Requires at least two array elements, but only while Mode is Scheduled; "[{}]"
            /// passes under Manual.
            /// </summary>
            [MinimumJsonArrayLength(2, typeof(object), "Mode", "Scheduled")]
            public string Items { get; set; }
        }

        static bool IsValid(Form form, string member, object value)
        {
            // The value is checked as given, not read from the form, so one form serves several
            // values; MemberName selects which property's attributes run.
            return Validator.TryValidateProperty(value, new ValidationContext(form) { MemberName = member }, new List<ValidationResult>());
        }

        [Fact]
        public void RequiredWhenAndJsonLengthApplyOnlyWhenTheDependentValueMatches()
        {
            var form = new Form { Mode = Mode.Manual };
            // Mode is Manual, so the Schedule rule and the array length rule are both skipped.
            Assert.True(IsValid(form, "Schedule", null));
            Assert.True(IsValid(form, "Items", "[{}]"));
            form.Mode = Mode.Scheduled;
            Assert.False(IsValid(form, "Schedule", null));
            Assert.True(IsValid(form, "Schedule", "daily"));
            Assert.True(IsValid(form, "Items", "[{},{}]"));
        }

        [Fact]
        public void NamesWithSpacesReservedOrForbiddenCharactersAreRejected()
        {
            var form = new Form();
            Assert.True(IsValid(form, "Variable", "Q_1"));
            // A space makes a variable name invalid, while an underscore is allowed.
            Assert.False(IsValid(form, "Variable", "Q 1"));
            Assert.True(IsValid(form, "Module", "Cati"));
            // "sysadmins" is a reserved name; "a;b" is refused for its semicolon.
            Assert.False(IsValid(form, "Module", "sysadmins"));
            Assert.False(IsValid(form, "Module", "a;b"));
        }

        [Fact]
        public void RequiredNotEmptyLetsWhitespaceThrough()
        {
            // Only the empty string fails; a single space counts as a value for this attribute.
            Assert.True(IsValid(new Form(), "Label", " "));
            Assert.False(IsValid(new Form(), "Label", ""));
        }

        [Fact]
        public void RegisteredRequiredAdapterGivesTheResourceMessageAndRefusesWhitespace()
        {
            // As the start calls it (internal to the portal).
            typeof(A4Survey.DataAnnotationsConfig).GetMethod("Initialize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            // Two spaces: the registered Required adapter refuses them and gives exactly one
            // message, the resource text.
            var form = new Form { Name = "  " };
            var metadata = ModelMetadataProviders.Current.GetMetadataForProperty(() => form.Name, typeof(Form), "Name");
            var messages = ModelValidatorProviders.Providers.GetValidators(metadata, new ControllerContext()).SelectMany(v => v.Validate(form)).Select(r => r.Message).ToList();
            Assert.Equal(new[] { Resources.ErrorMessages.RequiredField }, messages);
        }

        class Posting : A4Survey.Controllers.Controller
        {
            /// <summary>
            /// Gives the descriptor an action to find; it is never run.
            /// </summary>
            public ActionResult Save() => null;
        }

        class Post : HttpRequestBase
        {
            readonly string method;
            readonly bool ajax;
            public Post(string method, bool ajax) { this.method = method; this.ajax = ajax; }
            public override string HttpMethod => method;
            /// <summary>
            /// MVC's IsAjaxRequest reads this header through the indexer.
            /// </summary>
            public override string this[string key] => key == "X-Requested-With" && ajax ? "XMLHttpRequest" : null;
            /// <summary>
            /// An empty collection, so a header lookup finds nothing instead of reaching
            /// HttpRequestBase members that are not overridden and throw.
            /// </summary>
            public override NameValueCollection Headers => new NameValueCollection();
        }

        class Web : HttpContextBase
        {
            readonly HttpRequestBase request;
            public Web(HttpRequestBase request) { this.request = request; }
            public override HttpRequestBase Request => request;
        }

        static Type[] Filters(FilterProviderCollection providers, string method, bool ajax)
        {
            var controller = new Posting();
            controller.ControllerContext = new ControllerContext(new Web(new Post(method, ajax)), new RouteData(), controller);
            var descriptor = new ReflectedControllerDescriptor(typeof(Posting)).FindAction(controller.ControllerContext, "Save");
            // Types come back in the order the providers give them; the tests compare that order.
            return providers.GetFilters(controller.ControllerContext, descriptor).Select(f => f.Instance.GetType()).ToArray();
        }

        // The start's security filter provider: a signed-in user's Ajax POST gets the JSON anti-forgery and XSS checks,
        // a form POST the form token check, a GET or a session with no signed-in user none. (The XSS check itself calls
        // RequestValidator.InvokeIsValidRequestString, which Mono's System.Web lacks.)
        [Fact]
        public void SignedInPostsGetTheForgeryAndPostedJsonChecks()
        {
            var session = PortalTestContext.NewSession();
            var providers = new FilterProviderCollection();
            // Only the provider collection is kept; the global filters go to a collection that is
            // thrown away.
            A4Survey.FilterConfig.RegisterGlobalFilters(new GlobalFilterCollection(), providers);

            // The new session has no client or user yet, so even an Ajax POST gets no checks.
            Assert.Empty(Filters(providers, "POST", true));
            session.ClientId = 3;
            session.User.Id = 12;
            // The JSON anti-forgery check comes before the XSS check.
            Assert.Equal(new[] { typeof(A4Survey.Filters.ValidateJsonAntiForgeryTokenAttribute), typeof(A4Survey.ValidateJsonXssAttribute) }, Filters(providers, "POST", true));
            Assert.Equal(new[] { typeof(ValidateAntiForgeryTokenAttribute) }, Filters(providers, "POST", false));
            // A GET gets no forgery or XSS checks, even from a signed-in user and even as Ajax.
            Assert.Empty(Filters(providers, "GET", true));
        }

        /// <summary>
        /// An instance to call the facade's password checks on; it adds nothing.
        /// </summary>
        class Policy : Evsano.Data.Facades.SystemFacade { }

        // The client's password policy as the reset, profile and user forms check a new password: each format rule it
        // breaks gives its message; one of the user's last passwords, or a change before the minimum age, is refused.
        [Fact]
        public void NewPasswordsAreCheckedAgainstEachRuleOfTheClientsPolicy()
        {
            // Minimum length 8, digits and letters, upper and lower case, only the newest password
            // counts for history, and at least one day between changes.
            var client = new Evsano.Model.EvsanoDatabase.Client { PasswordMinimumLength = 8, PasswordMustContainDigitsNLetters = true, PasswordMustContainUpperNLowerCase = true, EnforcePasswordHistory = 1, MinimumPasswordAge = 1 };
            var user = new Evsano.Model.EvsanoDatabase.UserLogin { UserName = "aruiz" };
            // Both history entries share this salt, and their hashes are made from it with the
            // same hashing call.
            var salt = new byte[] { 7, 1, 9 };
            user.PasswordHistories.Add(new Evsano.Model.EvsanoDatabase.PasswordHistory { Salt = salt, Password = Evsano.Framework.Security.SecureHashing.HashPasswordWithSalt("Summer2025", salt), CreationDate = DateTime.UtcNow.AddDays(-3) });
            user.PasswordHistories.Add(new Evsano.Model.EvsanoDatabase.PasswordHistory { Salt = salt, Password = Evsano.Framework.Security.SecureHashing.HashPasswordWithSalt("Winter2024", salt), CreationDate = DateTime.UtcNow.AddDays(-90) });
            var policy = new Policy();

            // "Autumn2026" has ten characters, digits, letters and both cases, is not the newest
            // password, and the newest is three days old, which passes the one-day minimum age.
            Assert.Empty(policy.GetAllPasswordPoliciesValidationErrors(client, user, "Autumn2026"));
            // "short" breaks three format rules (five characters, no digit, no upper case), and
            // the messages come in this order.
            Assert.Equal(new[] { Resources.ErrorMessages.PasswordMinimumLength, Resources.ErrorMessages.PasswordDigitsAndLetters, Resources.ErrorMessages.PasswordUpperAndLowerCase }, policy.GetAllPasswordPoliciesValidationErrors(client, user, "short"));
            // This is the newest password, so it is refused as used recently.
            Assert.Equal(new[] { Resources.ErrorMessages.PasswordUsedRecently }, policy.GetAllPasswordPoliciesValidationErrors(client, user, "Summer2025"));
            // Only the last EnforcePasswordHistory passwords count; the newest is three days old.
            Assert.Empty(policy.GetAllPasswordPoliciesValidationErrors(client, user, "Winter2024"));
            // With a five-day minimum, the three-day-old newest password makes any change too
            // early.
            client.MinimumPasswordAge = 5;
            Assert.Equal(new[] { Resources.ErrorMessages.PasswordChangedTooRecently }, policy.GetAllPasswordPoliciesValidationErrors(client, user, "Autumn2026"));
        }
    }
}
