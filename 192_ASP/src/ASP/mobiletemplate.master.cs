/*
 * Builds the whole control tree of a mobile master page in code and then renders it through custom
 * render delegates instead of the default child rendering. FrameworkInitialize adds a head and a
 * body, and the body holds a skip link and a form. Inside the form sits a page div that wraps the
 * survey header, navigation, progress, question blocks and footer controls. Content supplied by
 * pages is pulled in by placeholder id and instantiated into ContentPlaceHolder controls. Each
 * built control is also assigned to a same-named member so other code can reach it. At render time
 * RenderPage writes the html element with culture-based lang and dir, and RenderForm appends
 * script objects of localized strings after the form's children.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Evsano.Framework;
using Torrira.SurveyEngine;
using Evsano.API;
using Evsano.API.Enums;
using Resources;

namespace ASP
{
/// <summary>
/// Master page that pairs with the MobileTemplate base type; its children are built only in code,
/// with no markup parsing.
/// </summary>
public class mobiletemplate_master : MobileTemplate
{
    /// <summary>
    /// Templates for the four placeholders. The public properties can set them, but
    /// CreateContentPlaceHolder overwrites each one from ContentTemplates whenever that collection
    /// exists.
    /// </summary>
    private ITemplate headTemplate;
    private ITemplate beforeMainPanelTemplate;
    private ITemplate bodyContentTemplate;
    private ITemplate afterMainPanelTemplate;

    /// <summary>
    /// Casts the request's profile, so it throws InvalidCastException if the configured profile is
    /// not a DefaultProfile.
    /// </summary>
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }
    /// <summary>
    /// Same cast pattern for the application instance, which must be a global_asax.
    /// </summary>
    protected global_asax ApplicationInstance
    {
        get { return (global_asax)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// Registers the placeholder ids that content pages may target; these registered names must
    /// match what pages use in their Content controls.
    /// </summary>
    public mobiletemplate_master()
    {
        AppRelativeVirtualPath = "~/MobileTemplate.Master";
        ContentPlaceHolders.Add("head");
        ContentPlaceHolders.Add("contentplaceholder_beforemainpanel");
        ContentPlaceHolders.Add("bodycontentplaceholder");
        ContentPlaceHolders.Add("contentplaceholder_aftermainpanel");
    }

    /// <summary>
    /// TemplateInstance.Single lets controls inside the template be reached directly as page
    /// members rather than only through FindControl.
    /// </summary>
    [TemplateContainer(typeof(MobileTemplate))]
    [TemplateInstance(TemplateInstance.Single)]
    public virtual ITemplate Template_head
    {
        get { return headTemplate; }
        set { headTemplate = value; }
    }

    [TemplateContainer(typeof(MobileTemplate))]
    [TemplateInstance(TemplateInstance.Single)]
    public virtual ITemplate Template_ContentPlaceHolder_BeforeMainPanel
    {
        get { return beforeMainPanelTemplate; }
        set { beforeMainPanelTemplate = value; }
    }

    [TemplateContainer(typeof(MobileTemplate))]
    [TemplateInstance(TemplateInstance.Single)]
    public virtual ITemplate Template_BodyContentPlaceHolder
    {
        get { return bodyContentTemplate; }
        set { bodyContentTemplate = value; }
    }

    [TemplateContainer(typeof(MobileTemplate))]
    [TemplateInstance(TemplateInstance.Single)]
    public virtual ITemplate Template_ContentPlaceHolder_AfterMainPanel
    {
        get { return afterMainPanelTemplate; }
        set { afterMainPanelTemplate = value; }
    }

    /// <summary>
    /// Head must be added before body, because RenderPage reads Controls[0] as the head and
    /// Controls[1] as the body. The render delegate then replaces the default rendering of those
    /// children.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        AddChildren(this, BuildHead(), BuildBody());
        SetRenderMethodDelegate(RenderPage);
    }

    /// <summary>
    /// Mimics the parser: string arguments become LiteralControl instances and anything else is
    /// passed through, all via AddParsedSubObject in argument order. For example, ("\r\n", ctl)
    /// adds a literal newline and then ctl.
    /// </summary>
    private static void AddChildren(Control parent, params object[] children)
    {
        IParserAccessor parser = parent;
        foreach (object child in children)
        {
            string text = child as string;
            parser.AddParsedSubObject(text != null ? (object)new LiteralControl(text) : child);
        }
    }

    /// <summary>
    /// InitializeAsUserControl ties the control to the current Page before its ID is set; the same
    /// instance is returned so callers can configure it inline.
    /// </summary>
    private T CreateUserControl<T>(T control, string id) where T : UserControl
    {
        control.InitializeAsUserControl(this.Page);
        control.ID = id;
        return control;
    }

    /// <summary>
    /// When ContentTemplates is non-null, the ref field is replaced by the lookup result, which is
    /// null if the page gave no content for that id; a template set earlier through the property is
    /// then dropped. A null template leaves the placeholder empty.
    /// </summary>
    private ContentPlaceHolder CreateContentPlaceHolder(string id, ref ITemplate template)
    {
        ContentPlaceHolder placeHolder = new ContentPlaceHolder();
        placeHolder.ID = id;
        if (ContentTemplates != null)
        {
            template = (ITemplate)ContentTemplates[id];
        }
        if (template != null)
        {
            InstantiateInContentPlaceHolder(placeHolder, template);
        }
        return placeHolder;
    }

    /// <summary>
    /// Child order here is the order written inside the head element: three meta tags, an empty
    /// title, the page's head content, then MetaPlaceHolder for meta tags added later.
    /// </summary>
    private HtmlHead BuildHead()
    {
        HtmlHead pageHead = new HtmlHead("head");
        pageHead.ID = "Head1";
        Head1 = pageHead;

        // The charset attribute is set through Attributes because it is not one of HtmlMeta's
        // Name/Content/HttpEquiv properties.
        HtmlMeta charsetMeta = new HtmlMeta();
        charsetMeta.Attributes["charset"] = "UTF-8";

        HtmlMeta viewportMeta = new HtmlMeta();
        viewportMeta.Name = "viewport";
        viewportMeta.Content = "width=device-width, initial-scale=1";

        HtmlMeta styleTypeMeta = new HtmlMeta();
        styleTypeMeta.Attributes["http-equiv"] = "Content-Style-Type";
        styleTypeMeta.Content = "text/css";

        ContentPlaceHolder headPlaceHolder = CreateContentPlaceHolder("head", ref headTemplate);
        head = headPlaceHolder;

        PlaceHolder metaPlaceHolder = new PlaceHolder();
        metaPlaceHolder.ID = "MetaPlaceHolder";
        MetaPlaceHolder = metaPlaceHolder;

        // HtmlTitle is added with no text, so the title comes from whatever sets the page title
        // afterwards.
        AddChildren(pageHead, charsetMeta, viewportMeta, styleTypeMeta, new HtmlTitle(), headPlaceHolder, metaPlaceHolder);
        return pageHead;
    }

    /// <summary>
    /// The whitespace strings only reproduce markup layout in the output; they become literal
    /// children between the controls.
    /// </summary>
    private HtmlGenericControl BuildBody()
    {
        HtmlGenericControl body = new HtmlGenericControl("body");
        body.ID = "Body1";
        Body1 = body;

        usercontrols_skiplink_ascx skipLink = CreateUserControl(new usercontrols_skiplink_ascx(), "SkipLinkControl");
        SkipLinkControl = skipLink;

        AddChildren(body, "\r\n    ", skipLink, "\r\n    ", BuildForm(), "\r\n");
        return body;
    }

    /// <summary>
    /// The form's render delegate depends on the exact child list built here.
    /// </summary>
    private HtmlForm BuildForm()
    {
        HtmlForm form = new HtmlForm();
        form.ID = "form2";
        form2 = form;
        // autocomplete="off" is written on the form element so browsers do not prefill survey
        // answers.
        form.Attributes["autocomplete"] = "off";

        usercontrols_surveyengineinformation_ascx information = CreateUserControl(new usercontrols_surveyengineinformation_ascx(), "SEInformation");
        SEInformation = information;

        HtmlGenericControl mainPageDiv = BuildMainPageDiv();

        usercontrols_backlink_ascx backLink = CreateUserControl(new usercontrols_backlink_ascx(), "BackLinkControl");
        BackLinkControl = backLink;

        ContentPlaceHolder afterMainPanel = CreateContentPlaceHolder("ContentPlaceHolder_AfterMainPanel", ref afterMainPanelTemplate);
        ContentPlaceHolder_AfterMainPanel = afterMainPanel;

        // RenderForm renders children 0 to 3 by index, so any control added to this list must also
        // be reflected in its loop count, or it will not be rendered.
        AddChildren(form, information, mainPageDiv, backLink, afterMainPanel);
        form.SetRenderMethodDelegate(RenderForm);
        return form;
    }

    /// <summary>
    /// The div carries data-role="page" and the pageBackground class for client-side styling and
    /// scripts that look for those attributes.
    /// </summary>
    private HtmlGenericControl BuildMainPageDiv()
    {
        HtmlGenericControl mainPageDiv = new HtmlGenericControl("div");
        mainPageDiv.ID = "MainPageDiv";
        MainPageDiv = mainPageDiv;
        mainPageDiv.Attributes["data-role"] = "page";
        mainPageDiv.Attributes["class"] = "pageBackground";

        ContentPlaceHolder beforeMainPanel = CreateContentPlaceHolder("ContentPlaceHolder_BeforeMainPanel", ref beforeMainPanelTemplate);
        // View state is turned on for this placeholder explicitly, while the sibling
        // viewstateManager div below turns it off for its whole subtree.
        beforeMainPanel.EnableViewState = true;
        ContentPlaceHolder_BeforeMainPanel = beforeMainPanel;

        AddChildren(mainPageDiv, "\r\n            ", beforeMainPanel, "\r\n            ", BuildViewStateManager(), "\r\n        ");
        return mainPageDiv;
    }

    /// <summary>
    /// Builds the survey UI in a fixed order. The same control types appear twice, as a top and a
    /// bottom instance, distinguished by ControlPosition. Print buttons get their position as a
    /// string attribute rather than a typed property.
    /// </summary>
    private HtmlGenericControl BuildViewStateManager()
    {
        HtmlGenericControl manager = new HtmlGenericControl("div");
        manager.ID = "viewstateManager";
        viewstateManager = manager;
        // Disabling view state here also stops every child control below from saving view state.
        manager.EnableViewState = false;

        usercontrols_mobile_pageheader_ascx pageHeader = CreateUserControl(new usercontrols_mobile_pageheader_ascx(), "PageHeaderControl");
        PageHeaderControl = pageHeader;

        usercontrols_mobile_printresponsesbutton_ascx printTop = CreateUserControl(new usercontrols_mobile_printresponsesbutton_ascx(), "PrintResponsesButtonTopControl");
        printTop.Attributes["ControlPosition"] = "Top";
        PrintResponsesButtonTopControl = printTop;

        usercontrols_mobile_languageselector_ascx languageTop = CreateUserControl(new usercontrols_mobile_languageselector_ascx(), "SurveyLanguageSelectorTopControl");
        languageTop.ControlPosition = ThemeElementDisplayPosition.Top;
        SurveyLanguageSelectorTopControl = languageTop;

        usercontrols_mobile_surveyshortcuts_ascx shortcutsTop = CreateUserControl(new usercontrols_mobile_surveyshortcuts_ascx(), "SurveyShortcutsTopControl");
        SurveyShortcutsTopControl = shortcutsTop;

        usercontrols_mobile_surveynavigation_ascx navigationTop = CreateUserControl(new usercontrols_mobile_surveynavigation_ascx(), "SurveyNavigationTopControl");
        navigationTop.ControlPosition = ThemeElementDisplayPosition.Top;
        SurveyNavigationTopControl = navigationTop;

        usercontrols_errormessage_ascx errorMessage = CreateUserControl(new usercontrols_errormessage_ascx(), "ErrorMessageControl");
        // The error message and page title controls start hidden; other code must set Visible to
        // show them.
        errorMessage.Visible = false;
        ErrorMessageControl = errorMessage;

        usercontrols_mobile_progressbar_ascx progressTop = CreateUserControl(new usercontrols_mobile_progressbar_ascx(), "ProgressBarTopControl");
        progressTop.ControlPosition = ThemeElementDisplayPosition.Top;
        ProgressBarTopControl = progressTop;

        usercontrols_pagetitle_ascx pageTitle = CreateUserControl(new usercontrols_pagetitle_ascx(), "PageTitleControl");
        pageTitle.Visible = false;
        PageTitleControl = pageTitle;

        usercontrols_mobile_questionblockcontainer_ascx questionBlocks = CreateUserControl(new usercontrols_mobile_questionblockcontainer_ascx(), "QuestionBlockContainerControl");
        QuestionBlockContainerControl = questionBlocks;

        usercontrols_mobile_progressbar_ascx progressBottom = CreateUserControl(new usercontrols_mobile_progressbar_ascx(), "ProgressBarBottomControl");
        progressBottom.ControlPosition = ThemeElementDisplayPosition.Bottom;
        ProgressBarBottomControl = progressBottom;

        ContentPlaceHolder bodyContent = CreateContentPlaceHolder("BodyContentPlaceHolder", ref bodyContentTemplate);
        BodyContentPlaceHolder = bodyContent;

        usercontrols_mobile_surveynavigation_ascx navigationBottom = CreateUserControl(new usercontrols_mobile_surveynavigation_ascx(), "SurveyNavigationBottomControl");
        navigationBottom.ControlPosition = ThemeElementDisplayPosition.Bottom;
        SurveyNavigationBottomControl = navigationBottom;

        usercontrols_mobile_surveyshortcuts_ascx shortcutsBottom = CreateUserControl(new usercontrols_mobile_surveyshortcuts_ascx(), "SurveyShortcutsBottomControl");
        SurveyShortcutsBottomControl = shortcutsBottom;

        usercontrols_mobile_languageselector_ascx languageBottom = CreateUserControl(new usercontrols_mobile_languageselector_ascx(), "SurveyLanguageSelectorBottomControl");
        languageBottom.ControlPosition = ThemeElementDisplayPosition.Bottom;
        SurveyLanguageSelectorBottomControl = languageBottom;

        usercontrols_mobile_printresponsesbutton_ascx printBottom = CreateUserControl(new usercontrols_mobile_printresponsesbutton_ascx(), "PrintResponsesButtonBottomControl");
        printBottom.Attributes["ControlPosition"] = "Bottom";
        PrintResponsesButtonBottomControl = printBottom;

        usercontrols_mobile_pagefooter_ascx pageFooter = CreateUserControl(new usercontrols_mobile_pagefooter_ascx(), "PageFooterControl");
        PageFooterControl = pageFooter;

        // Indents for controls outside and inside the literal content div; that div is plain
        // markup text, not a server control, so it cannot be found or changed from code.
        const string outer = "\r\n                ";
        const string inner = "\r\n                    ";
        AddChildren(manager,
            outer, pageHeader,
            outer, printTop,
            outer, languageTop,
            outer, shortcutsTop,
            outer, navigationTop,
            "\r\n                <div data-role=\"content\">\r\n                    ", errorMessage,
            inner, progressTop,
            inner, pageTitle,
            inner, questionBlocks,
            inner, progressBottom,
            inner, bodyContent,
            "\r\n                </div>\r\n                ", navigationBottom,
            outer, shortcutsBottom,
            outer, languageBottom,
            outer, printBottom,
            outer, pageFooter,
            "\r\n            ");
        return manager;
    }

    /// <summary>
    /// Writes a JavaScript object literal, taking keys from column 0 and values from column 1 of
    /// each row. For example, two rows {A,a},{B,b} give var name = { "A": "a", "B": "b" }; with
    /// line breaks after "{" and between entries.
    /// </summary>
    private static void WriteResourceObject(HtmlTextWriter writer, string name, string[,] entries)
    {
        writer.Write("var " + name + " = {");
        // GetLength(0) is the row count; only the first row omits the leading comma.
        for (int i = 0; i < entries.GetLength(0); i++)
        {
            writer.Write(i == 0 ? "\r\n                \"" : ",\r\n                \"");
            writer.Write(entries[i, 0]);
            writer.Write("\": \"");
            writer.Write(entries[i, 1]);
            writer.Write("\"");
        }
        writer.Write("\r\n            };");
    }

    /// <summary>
    /// Renders the four form children built in BuildForm, then emits the script block. The form's
    /// own open and close tags are written by HtmlForm around this delegate.
    /// </summary>
    private void RenderForm(HtmlTextWriter writer, Control container)
    {
        for (int i = 0; i < 4; i++)
        {
            writer.Write("\r\n        ");
            container.Controls[i].RenderControl(writer);
        }

        // Keys are the names client scripts read from dataTableResources; values are localized
        // strings resolved when the form renders.
        string[,] dataTableResources =
        {
            { "All", Resources.Labels.All },
            { "Columns", Resources.Labels.Columns },
            { "ContextMenu", Resources.Labels.Actions },
            { "EmptyTable", Resources.InlineTexts.DataTableEmptyTable },
            { "Info", Resources.InlineTexts.DataTableInfo },
            { "InfoEmpty", Resources.InlineTexts.DataTableInfoEmpty },
            { "InfoFiltered", Resources.InlineTexts.DataTableInfoFiltered },
            { "LengthMenu", Resources.InlineTexts.DataTableLengthMenu },
            { "LoadingRecords", Resources.Labels.Loading },
            { "NotSelected", Resources.Labels.NotSelected },
            { "Processing", Resources.Labels.Processing },
            { "Refresh", Resources.Labels.Refresh },
            { "Selected", Resources.Labels.Selected },
            { "SelectRow", Resources.Labels.SelectRow },
            { "SelectAllRows", Resources.Labels.SelectAllRows },
            { "SelectedItem", Resources.Labels.SelectedItem },
            { "SelectedItems", Resources.Labels.SelectedItems },
            { "SelectedItemLimit", Resources.Labels.SelectedItemLimit },
            { "SelectedItemsLimit", Resources.Labels.SelectedItemsLimit },
            { "ZeroRecords", Resources.InlineTexts.DataTableZeroRecords },
            { "UnexpectedError", Resources.ErrorMessages.UnexpectedError },
            { "ToggleAdvancedFilter", Resources.Labels.ToggleAdvancedFilter },
            { "ApplyFilter", Resources.Labels.ApplyFilter },
            { "ClearFilter", Resources.Labels.ClearFilter }
        };

        // Common dialog and filter labels exposed to client scripts as sharedResources.
        string[,] sharedResources =
        {
            { "AddImage", Resources.Labels.AddImage },
            { "Cancel", Resources.Labels.Cancel },
            { "Close", Resources.Labels.Close },
            { "Confirm", Resources.Labels.Confirm },
            { "DeleteItem", Resources.InlineTexts.DeleteItem },
            { "No", Resources.Labels.No },
            { "Yes", Resources.Labels.Yes },
            { "From", Resources.Labels.From },
            { "To", Resources.Labels.To },
            { "Search", Resources.Labels.Search }
        };

        // Both objects are declared with var inside one script block, so they become globals
        // available to later scripts on the page.
        writer.Write("\r\n\r\n        <script type=\"text/javascript\">\r\n            ");
        WriteResourceObject(writer, "dataTableResources", dataTableResources);
        writer.Write("\r\n\r\n            ");
        WriteResourceObject(writer, "sharedResources", sharedResources);
        writer.Write("\r\n        </script>\r\n    ");
    }

    /// <summary>
    /// Writes the doctype and html element itself, then the head and body children, because the
    /// delegate replaces default rendering. The lang attribute comes from the UI culture name and
    /// dir from its text direction. For example, en-US yields lang='en-US' dir='ltr', and ar-SA
    /// yields dir='rtl'.
    /// </summary>
    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
        writer.Write("\r\n\r\n<!DOCTYPE html>\r\n<html lang='");
        writer.Write(culture.Name);
        writer.Write("' dir='");
        writer.Write(culture.TextInfo.IsRightToLeft ? "rtl" : "ltr");
        writer.Write("'>\r\n");
        // Index 0 is the HtmlHead and index 1 the body, following the order used in
        // FrameworkInitialize.
        container.Controls[0].RenderControl(writer);
        writer.Write("\r\n");
        container.Controls[1].RenderControl(writer);
        writer.Write("\r\n</html>\r\n");
    }
}
}
