using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using A4Survey.Areas.Survey.Models;
using A4Survey.Controllers.Survey.Edit;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Portal.Tests
{
    // The questionnaire editor (job 23) as the Survey area's questionnaire controller runs it, on what runs without
    // SQL Server.
    public class QuestionnaireEditorTests
    {
        class Upload : HttpPostedFileBase
        {
            readonly Stream stream;
            public Upload(string text) { stream = new MemoryStream(Encoding.UTF8.GetBytes(text)); }
            public override string FileName => "colours.csv";
            public override string ContentType => "text/csv";
            public override Stream InputStream => stream;
        }

        // Job 23: an imported linked choice list takes each non-empty line of the file as a choice label, trimmed,
        // with no code (the codes come from the list it is linked to).
        [Fact]
        public void ImportedLinkedChoicesAreTheFileLinesWithoutCodes()
        {
            var controller = new QuestionnaireController();
            var model = new ImportLinkedChoicesModel { FileType = "csv", File = new Upload("Red\r\n\r\n  Blue \r\n") };

            var result = (ViewResult)controller.ImportLinkedChoices(model);

            var rows = JArray.Parse(((ImportLinkedChoicesModel)result.Model).ImportedRows);
            Assert.Equal(new[] { "Red", "Blue" }, rows.Select(r => (string)r["Label"]));
            Assert.All(rows, r => Assert.Equal("", (string)r["Value"]));
        }

        // Job 23: a choices import posted without a file gives the page back with a model error and no choices.
        [Fact]
        public void ImportingChoicesWithoutAFileGivesAnError()
        {
            var controller = new QuestionnaireController();

            var result = (ViewResult)controller.ImportChoices(null, false, 3);

            Assert.Equal(Resources.ErrorMessages.FileRequired, controller.ModelState[""].Errors.Single().ErrorMessage);
            Assert.Equal("", ((ImportChoicesModel)result.Model).Data);
            Assert.Equal(3, ((ImportChoicesModel)result.Model).LastCode);
        }
    }
}
