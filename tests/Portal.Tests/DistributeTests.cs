/*
 * Validates the sample import model with data annotations, showing that the matching variable is
 * required for update imports and not for plain inserts.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using A4Survey.Areas.Survey.Distribute.Models;
using Evsano.API.Enums;
using Xunit;

namespace Portal.Tests
{
    // The survey sample import form (Survey/Distribute) and its own rules.
    public class DistributeTests
    {
        [Fact]
        public void SampleImportAsksForTheMatchingVariableOnlyWhenItUpdatesCases()
        {
            var model = new ImportSampleModel();
            var results = new List<ValidationResult>();
            // Insert must pass and both update types must fail while UpdateResponsesBase is unset;
            // only the returned flag is checked, not the collected results.
            foreach (var type in new[] { ImportationType.Insert, ImportationType.Update, ImportationType.InsertOrUpdate })
            {
                model.ImportationType = type;
                var valid = Validator.TryValidateObject(model, new ValidationContext(model), results, true);
                Assert.Equal(type == ImportationType.Insert, valid);
            }
            // The loop leaves the type at InsertOrUpdate, so this shows that naming the matching
            // variable clears the error.
            model.UpdateResponsesBase = "Email";
            Assert.True(Validator.TryValidateObject(model, new ValidationContext(model), results, true));
        }
    }
}
