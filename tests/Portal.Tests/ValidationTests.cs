using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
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
            [RequiredWhen("Mode", "Scheduled")]
            public string Schedule { get; set; }
            [AlphaNumericNameValidator]
            public string Variable { get; set; }
            [DirectoryServerName]
            public string Module { get; set; }
            [RequiredNotEmpty]
            public string Label { get; set; }
            [MinimumJsonArrayLength(2, typeof(object), "Mode", "Scheduled")]
            public string Items { get; set; }
        }

        static bool IsValid(Form form, string member, object value)
        {
            return Validator.TryValidateProperty(value, new ValidationContext(form) { MemberName = member }, new List<ValidationResult>());
        }

        [Fact]
        public void RequiredWhenAndJsonLengthApplyOnlyWhenTheDependentValueMatches()
        {
            var form = new Form { Mode = Mode.Manual };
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
            Assert.False(IsValid(form, "Variable", "Q 1"));
            Assert.True(IsValid(form, "Module", "Cati"));
            Assert.False(IsValid(form, "Module", "sysadmins"));
            Assert.False(IsValid(form, "Module", "a;b"));
        }

        [Fact]
        public void RequiredNotEmptyLetsWhitespaceThrough()
        {
            Assert.True(IsValid(new Form(), "Label", " "));
            Assert.False(IsValid(new Form(), "Label", ""));
        }

        [Fact]
        public void RegisteredRequiredAdapterGivesTheResourceMessageAndRefusesWhitespace()
        {
            // As the start calls it (internal to the portal).
            typeof(A4Survey.DataAnnotationsConfig).GetMethod("Initialize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            var form = new Form { Name = "  " };
            var metadata = ModelMetadataProviders.Current.GetMetadataForProperty(() => form.Name, typeof(Form), "Name");
            var messages = ModelValidatorProviders.Providers.GetValidators(metadata, new ControllerContext()).SelectMany(v => v.Validate(form)).Select(r => r.Message).ToList();
            Assert.Equal(new[] { Resources.ErrorMessages.RequiredField }, messages);
        }
    }
}
