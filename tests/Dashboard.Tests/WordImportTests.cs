/*
 * Tests the Word import app in two ways. WordImportTests hosts its Program and calls
 * IWordDocumentService directly or over HTTP, while UploadPageTests renders the upload page with
 * bUnit and services registered by hand. Docx and P build small .docx files in memory to feed the
 * extractor and the upload checks. The extern alias keeps this app's Program apart from the
 * dashboard's Program in the same test project.
 */
extern alias WordImport;
using System.Net;
using System.Security.Claims;
using System.Text.Encodings.Web;
using Blazored.Modal;
using Bunit;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Torrira.WordImport.Data;
using Torrira.WordImport.DataExtraction;
using Torrira.WordImport.DataExtraction.Enums;
using Xunit;

namespace Dashboard.Tests;

public class WordImportTests : IClassFixture<WebApplicationFactory<WordImport::Program>>
{
    private readonly WebApplicationFactory<WordImport::Program> factory;
    private readonly IWordDocumentService service;

    public WordImportTests(WebApplicationFactory<WordImport::Program> factory)
    {
        this.factory = factory;
        // The service comes from the hosted app's own container, so uploads and extraction use the
        // app's configuration.
        service = factory.Services.GetRequiredService<IWordDocumentService>();
    }

    /// <summary>
    /// A .docx whose numbering 1 is a bullet list and 2 a numbered list.
    /// </summary>
    private static MemoryStream Docx(params OpenXmlElement[] body)
    {
        var stream = new MemoryStream();
        // Disposing the document writes the package into the stream, which is why the stream is
        // returned only after the using block.
        using (var document = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
        {
            var main = document.AddMainDocumentPart();
            // Numbering instances 1 and 2 point at a bullet list and a decimal list; P refers to
            // them by NumberingId.
            main.AddNewPart<NumberingDefinitionsPart>().Numbering = new Numbering(
                new AbstractNum(new Level(new NumberingFormat { Val = NumberFormatValues.Bullet }) { LevelIndex = 0 }) { AbstractNumberId = 1 },
                new AbstractNum(new Level(new NumberingFormat { Val = NumberFormatValues.Decimal }) { LevelIndex = 0 }) { AbstractNumberId = 2 },
                new NumberingInstance(new AbstractNumId { Val = 1 }) { NumberID = 1 },
                new NumberingInstance(new AbstractNumId { Val = 2 }) { NumberID = 2 });
            main.Document = new Document(new Body(body));
        }
        return stream;
    }

    private static Paragraph P(string text, int list = 0)
    {
        var paragraph = new Paragraph(new Run(new Text(text)));
        if (list > 0)
        {
            // In WordprocessingML, paragraph properties must be a paragraph's first child, hence
            // PrependChild rather than append.
            paragraph.PrependChild(new ParagraphProperties(new NumberingProperties(new NumberingLevelReference { Val = 0 }, new NumberingId { Val = list })));
        }
        return paragraph;
    }

    // Job: an uploaded Word document has its questions extracted.
    [Fact]
    public void Uploaded_document_has_its_questions_extracted()
    {
        var path = $"Documents/{Guid.NewGuid()}.docx";
        // Expected grouping: a question followed by a blank is a text answer, a bullet list makes
        // a radio button, and a numbered list makes a check box. "Rate us" before a table stays
        // unidentified, and the extra blank paragraphs add no questions.
        var docx = Docx(P("What is your name?"), P(""), P("Favourite colour?"), P("Red", 1), P("Blue", 1), P(""), P(""),
            P("Your pets?"), P("Cat", 2), P("Dog", 2), P(""), P("Rate us"), new Table());

        // The document must be stored by UploadFile before Extract can read it from the same path.
        Assert.True(service.UploadFile(docx, path));
        var questions = service.Extract(path).ToArray();

        Assert.Equal(new[] { QuestionType.TextAnswer, QuestionType.RadioButton, QuestionType.CheckBox, QuestionType.Unidentified }, questions.Select(q => q.Type));
        Assert.Equal("Favourite colour?", Assert.Single(questions[1].TextParagraphs));
        Assert.Equal(new[] { "Red", "Blue" }, questions[1].Options);
        Assert.Equal(new[] { "Cat", "Dog" }, questions[2].Options);
    }

    [Fact]
    public void Upload_refuses_what_is_not_a_word_document_with_text()
    {
        // Bytes that are not a package are refused with false rather than an exception, and so is
        // a document with only an empty paragraph.
        Assert.False(service.UploadFile(new MemoryStream(new byte[] { 1, 2, 3 }), $"Documents/{Guid.NewGuid()}.docx"));
        Assert.False(service.UploadFile(Docx(P("")), $"Documents/{Guid.NewGuid()}.docx"));
        // The extension check ignores case: .DOCX passes and .pdf does not.
        Assert.True(service.VerifyUploadFileType("survey.DOCX"));
        Assert.False(service.VerifyUploadFileType("survey.pdf"));
        // A path that climbs out with .. throws ArgumentOutOfRangeException instead of returning
        // false, and so does a blank path.
        Assert.Throws<ArgumentOutOfRangeException>(() => service.Extract("../outside.docx"));
        Assert.Throws<ArgumentOutOfRangeException>(() => service.UploadFile(new MemoryStream(), " "));
    }

    [Fact]
    public async Task Upload_page_is_shown_only_to_a_signed_in_user()
    {
        // Without a sign-in the home page redirects; the redirect is visible only because
        // redirects are not followed.
        var anonymous = await factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false }).GetAsync("/");
        Assert.Equal(HttpStatusCode.Redirect, anonymous.StatusCode);

        // The sessions and diagnostic databases are given here, so building the data context needs
        // no SQL Server.
        DataContext.SessionsConnectionString = DataContext.DiagnosticConnectionString = "Data Source=127.0.0.1";
        // WithWebHostBuilder makes a new host whose default scheme is the Test handler below, so
        // every request there is signed in.
        var signedIn = factory.WithWebHostBuilder(b => b.ConfigureTestServices(s =>
            s.AddAuthentication(o => o.DefaultScheme = "Test").AddScheme<AuthenticationSchemeOptions, SignedIn>("Test", null)));
        var page = await signedIn.CreateClient().GetStringAsync("/");
        Assert.Contains("File specifications", page);
        Assert.Contains("type=\"file\"", page);
    }

    private class SignedIn : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        public SignedIn(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
            : base(options, logger, encoder)
        {
        }

        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            // Every request succeeds as a user named designer, and nothing is read from the
            // request.
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, "designer") }, "Test");
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), "Test")));
        }
    }
}

/// <summary>
/// The upload page with the services its Program gives it, under the modal host of its routes.
/// </summary>
public class UploadPageTests : BunitContext
{
    public UploadPageTests()
    {
        // Loose mode lets JS calls that no test has set up return defaults instead of failing the
        // render.
        JSInterop.Mode = JSRuntimeMode.Loose;
        DataContext.SessionsConnectionString = DataContext.DiagnosticConnectionString = "Data Source=127.0.0.1";
        Services.AddSingleton(new DataContext("Data Source=127.0.0.1"));
        Services.AddSingleton<IWordExtractionProvider, SyncfusionExtractionProvider>();
        Services.AddSingleton<IWordDocumentService, WordService>();
        // WordDocumentFilePath is a format with {0}, matching the Documents/{0}.docx layout the
        // stored-file check below expects.
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["WordDocumentFilePath"] = "Documents/{0}.docx" }).Build());
    }

    private IRenderedComponent<CascadingBlazoredModal> Upload(byte[] content, string fileName)
    {
        // CascadingBlazoredModal is the modal host, so the page can open its overwrite dialog.
        var page = Render<CascadingBlazoredModal>(p => p.AddChildContent<WordImport::Torrira.WordImport.Pages.UploadFile>());
        var inputFile = page.FindComponent<InputFile>();
        // The page waits on the overwrite question, so the file is handed over beside the test,
        // which answers the question.
        var upload = Task.Run(() => inputFile.UploadFiles(InputFileContent.CreateFromBinary(content, fileName)));
        // Clicking the dialog's primary button lets the upload task finish, and it must finish
        // within 20 seconds.
        page.WaitForElement(".overwrite-modal .btn-primary").Click();
        Assert.True(upload.Wait(TimeSpan.FromSeconds(20)));
        return page;
    }

    // Job: a Word document picked on the page is stored and opened in the question manager.
    [Fact]
    public void Picked_document_is_stored_and_opened_in_the_question_manager()
    {
        var docx = new MemoryStream();
        using (var document = WordprocessingDocument.Create(docx, WordprocessingDocumentType.Document))
        {
            document.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text("What is your name?")))));
        }

        var page = Upload(docx.ToArray(), "questions.docx");

        var navigation = Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.Matches("/QuestionManager/[0-9a-f-]{36}$", navigation.Uri));
        // The last segment of the URI is the id, which is also the stored file name.
        var stored = Path.Combine(AppContext.BaseDirectory, "Documents", navigation.Uri.Split('/').Last() + ".docx");
        Assert.True(File.Exists(stored));
    }

    [Fact]
    public void Other_files_are_refused_on_the_page()
    {
        // Even a refused file goes through the overwrite dialog first, since Upload always clicks
        // it before the check result shows.
        var page = Upload(new byte[] { 1, 2, 3 }, "notes.txt");
        page.WaitForAssertion(() => Assert.Contains("not a valid Word document", page.Markup));
        // A refused file must not send the page on to the question manager.
        Assert.DoesNotContain("QuestionManager", Services.GetRequiredService<NavigationManager>().Uri);
    }
}
