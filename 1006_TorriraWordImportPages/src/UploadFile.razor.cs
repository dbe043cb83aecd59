/*
 * Serves the site's root page, where a signed-in user picks a Word file, confirms in a modal, and
 * has it uploaded under a new Guid before being sent to the question manager for that Guid. The
 * markup is built by hand in BuildRenderTree from the fields Error, ErrorColor, loadingDivClass
 * and fileName, so the upload handler changes what is shown by setting those fields. After the
 * first render two JavaScript modules are loaded: one attaches drop-zone behaviour to the captured
 * element references, the other handles top buttons and upload tracking events. DisposeAsync
 * releases the drop-zone objects when the page goes away.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using Torrira.WordImport.Data;
using Torrira.WordImport.DataExtraction;
using Microsoft.Extensions.Configuration;
using DataNS = global::Torrira.WordImport.Data;
using Torrira.WordImport.Resources.Pages;
using System.ComponentModel.Design;


namespace Torrira.WordImport.Pages;

/// <summary>
/// Mapped to "/" and guarded by Authorize, so only an authorized user reaches the upload form.
/// </summary>
[Route("/")]
[Authorize]
public class UploadFile : ComponentBase, IAsyncDisposable
{
    [Inject] DataNS.DataContext DataContext { get; set; }
    [Inject] IWordDocumentService wordDocumentService { get; set; }
    [Inject] IConfiguration config { get; set; }
    [Inject] NavigationManager NavManager { get; set; }
    [Inject] IJSRuntime JSRuntime { get; set; }
    /// <summary>
    /// Cascaded from an enclosing modal provider; InputFileChanged calls Show on it directly, so
    /// the page must be rendered inside one.
    /// </summary>
    [CascadingParameter] public IModalService? Modal { get; set; }
    /// <summary>
    /// The {0} slot takes a localized message, and the result is rendered as raw markup, so the
    /// icon tag shows as HTML.
    /// </summary>
    string ErrorHtmlTemplate = "<i class='fa fa-warning' style='font-size: 20px;color:#E16A36;color:#E16A36;'></i><br/>{0}";

    /// <summary>
    /// Both references are filled during rendering and are only usable from OnAfterRenderAsync on,
    /// where they are handed to the drop-zone script.
    /// </summary>
    ElementReference dropZoneElement;
    ElementReference inputFileContainer;
    /// <summary>
    /// A complete CSS border value written into the page's style block; error paths swap it for the
    /// error border.
    /// </summary>
    string ErrorColor = "3px dashed #D6D6D6";
    private IJSObjectReference? _module;
    private IJSObjectReference? _dropZoneInstance;
    private IJSObjectReference? _a4js;
    private string src = "";
    private string Error = "";
    private string fileName = "";

    /// <summary>
    /// Static field initializers run before instance ones, so displayNoneClass is already set here
    /// even though it is declared further down.
    /// </summary>
    private string loadingDivClass = displayNoneClass;

    /// <summary>
    /// Sequence numbers are fixed per position so the renderer can diff frames; a new element needs
    /// its own new number rather than a shift of the others.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The style block is emitted on every render so the drop-zone border follows the current
        // ErrorColor.
        builder.OpenElement(0, "style");
        builder.AddMarkupContent(1, "\r\n    .drop-zone {\r\n        border: ");
        builder.AddContent(2, ErrorColor);
        builder.AddMarkupContent(3, ";\r\n    }\r\n");
        builder.CloseElement();

        // Loading overlay, hidden by default and shown as an overlay with the file name while an
        // upload runs.
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", loadingDivClass);
        builder.OpenElement(6, "div");
        builder.AddMarkupContent(7, "<div class=\"loadingContainer icon\"><i class='fas fa-file-import'></i></div>");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "loadingContainer text");
        builder.AddContent(10, Resources.Pages.UploadFile.Importing);
        builder.AddContent(11, " ");
        builder.AddContent(12, fileName);
        builder.CloseElement();
        builder.AddMarkupContent(13, "<div class=\"loadingContainer loader\"><div class=\"loadingA\"></div><div class=\"loadingB\"></div></div>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "row");
        // The reference captured here is the outer row, not the drop-zone column; this row is what
        // the script receives as the drop zone.
        builder.AddElementReferenceCapture(16, reference => dropZoneElement = reference);

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "col-4 text-center");
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "specifications-zone");
        builder.OpenElement(21, "p");
        builder.AddAttribute(22, "class", "h6 font-weight-bold");
        builder.AddContent(23, Resources.Pages.UploadFile.FileSpecifications);
        builder.CloseElement();
        builder.AddMarkupContent(24, "<br>");
        builder.OpenElement(25, "p");
        builder.AddContent(26, Resources.Pages.UploadFile.FileProvided);
        builder.CloseElement();
        builder.OpenElement(27, "ul");
        builder.OpenElement(28, "li");
        builder.AddContent(29, Resources.Pages.UploadFile.WordImportAccepts);
        builder.CloseElement();
        builder.OpenElement(30, "li");
        builder.AddContent(31, Resources.Pages.UploadFile.QuestionAnswersOptions);
        builder.CloseElement();
        builder.OpenElement(32, "li");
        builder.AddContent(33, Resources.Pages.UploadFile.EachQuestionMust);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(34, "p");
        builder.AddContent(35, Resources.Pages.UploadFile.AnswersOptionsCan);
        builder.CloseElement();
        builder.OpenElement(36, "ul");
        builder.OpenElement(37, "li");
        builder.AddContent(38, Resources.Pages.UploadFile.RawText);
        builder.CloseElement();
        builder.OpenElement(39, "li");
        builder.AddContent(40, Resources.Pages.UploadFile.BulletPointList);
        builder.CloseElement();
        builder.OpenElement(41, "li");
        builder.AddContent(42, Resources.Pages.UploadFile.NumberedList);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "col-4 drop-zone");
        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "error");
        // Error is already HTML built from ErrorHtmlTemplate, so it is wrapped in MarkupString to
        // avoid escaping.
        builder.AddContent(47, new MarkupString(Error));
        builder.CloseElement();
        builder.AddMarkupContent(48, "<i class='fas fa-file-import'></i>\r\n        <br>");
        builder.OpenElement(49, "div");
        builder.OpenElement(50, "b");
        builder.AddContent(51, Resources.Pages.UploadFile.Instructions);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(52, "<br>");
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "file-input-zone");
        builder.AddElementReferenceCapture(55, reference => inputFileContainer = reference);
        builder.OpenElement(56, "span");
        builder.AddAttribute(57, "class", "import-file");
        builder.AddContent(58, Resources.Pages.UploadFile.ImportFile);
        builder.CloseElement();
        builder.OpenComponent<InputFile>(59);
        builder.AddComponentParameter(60, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, InputFileChanged));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(61, "<div class=\"col-4\"></div>");
        builder.CloseElement();
    }

    /// <summary>
    /// On the first render the element references are valid, so the modules load and the drop zone
    /// is set up once; every render, including those forced by StateHasChanged, then calls
    /// disableTopButtons again.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            _module = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./js/dropZone.js");
            _dropZoneInstance = await _module.InvokeAsync<IJSObjectReference>("initializeFileDropZone", dropZoneElement, inputFileContainer);
            _a4js = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./js/a4.js");
        }
        await _a4js.InvokeVoidAsync("disableTopButtons");
    }
    /// <summary>
    /// Flow: send the start tracking event, ask for confirmation, check the name, copy the file
    /// into memory, store it under a new Guid, then either navigate or show an error.
    /// </summary>
    private async Task InputFileChanged(InputFileChangeEventArgs e)
    {
        await _a4js.InvokeVoidAsync("InitializeUploadEvent", config["MatomoTrackerApiEndpoint"]);
        fileName = e.File.Name;

        // If the modal is cancelled the method ends with nothing changed but fileName.
        var formatExistsModal = Modal.Show<OverwriteModal>(string.Empty, new ModalOptions()
        {
            HideHeader = true
        });
        var formatModalResult = await formatExistsModal.Result;
        if (!formatModalResult.Cancelled)
        {
            try
            {
                // The check uses only the file name, not the content.
                bool isValidFile = wordDocumentService.VerifyUploadFileType(fileName);
                var invalidFormatError = string.Format(ErrorHtmlTemplate, Resources.Pages.UploadFile.InvalidFormat);
                if (isValidFile)
                {
                    // StateHasChanged makes the overlay appear before the copy and upload, which
                    // may take time.
                    loadingDivClass = overlayClass;
                    StateHasChanged();
                    // The limit is 512000 bytes; a larger file makes the read throw, which ends in
                    // the catch block with the generic upload error.
                    using (var stream = e.File.OpenReadStream(maxAllowedSize: 512000))
                    {
                        using (var ms = new MemoryStream())
                        {
                            await stream.CopyToAsync(ms);
                            Guid quid = Guid.NewGuid();
                            // The configured path is a format string whose {0} receives the Guid,
                            // so each upload gets its own file.
                            var status = wordDocumentService.UploadFile(ms, String.Format(config["WordDocumentFilePath"], quid));
                            if (status)
                            {
                                // The same Guid names the stored file and the question manager
                                // route, which is how that page finds the upload.
                                NavManager.NavigateTo($"QuestionManager/{quid}", false);
                                await _a4js.InvokeVoidAsync("CompleteUploadEvent", config["MatomoTrackerApiEndpoint"]);
                            }
                            else
                            {
                                // The service rejected the document, so the invalid format message
                                // is shown and the overlay is hidden again.
                                Error = invalidFormatError;
                                ErrorColor = "3px dashed #E16A36";
                                loadingDivClass = displayNoneClass;
                            }
                        }
                    }
                }
                else
                {
                    // The overlay was never shown on this branch, so loadingDivClass needs no
                    // reset.
                    Error = invalidFormatError;
                    ErrorColor = "3px dashed #E16A36";
                }
            }
            catch (Exception ex)
            {
                // The exception goes to the log, while the user sees only the localized upload
                // error.
                var uploadError = Resources.Pages.UploadFile.UploadError;
                DataContext.Logs.Error(ex, uploadError);
                Error = string.Format(ErrorHtmlTemplate, uploadError);
                ErrorColor = "3px dashed #E16A36";

                loadingDivClass = displayNoneClass;

            }
        }
    }
   
    static string displayNoneClass = "d-none";
    static string overlayClass = "overlay";
    /// <summary>
    /// The script's own dispose runs before the reference is released, so it can detach its
    /// handlers while the object is still reachable.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_dropZoneInstance != null)
        {
            await _dropZoneInstance.InvokeVoidAsync("dispose");
            await _dropZoneInstance.DisposeAsync();
        }
        if (_module is not null)
        {
            await _module.DisposeAsync();
        }
    }
}
