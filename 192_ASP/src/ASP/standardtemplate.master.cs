/*
 * Builds the survey master page's whole control tree in code and renders it as an HTML5 document.
 * FrameworkInitialize calls BuildControlTree, which makes the head and the body; the body holds
 * the form, and the form holds the main page div with the survey user controls and the four
 * content placeholders. Content page templates are picked up by id through ContentTemplates while
 * the tree is built. Custom render delegates then write the doctype, the html element with the
 * current UI culture's language and direction, and inline scripts that hold localized resource
 * strings. The delegates render children by fixed index, so the order in which children are added
 * must match.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using Torrira.SurveyEngine;
using Resources;
using Torrira.SurveyEngine.UserControls;
using System.Threading;
using System.Globalization;
using Evsano.API.Enums;

namespace ASP
{
    public class standardtemplate_master : Torrira.SurveyEngine.StandardTemplate
    {
        /// <summary>
        /// Whitespace put between the controls inside the pageContent div, so the rendered markup
        /// keeps its nesting indentation.
        /// </summary>
        private const string ContentIndent = "\r\n                            ";

        public standardtemplate_master()
        {
            AppRelativeVirtualPath = "~/StandardTemplate.Master";
            ContentPlaceHolders.Add("head");
            ContentPlaceHolders.Add("contentplaceholder_beforemainpanel");
            ContentPlaceHolders.Add("bodycontentplaceholder");
            ContentPlaceHolders.Add("contentplaceholder_aftermainpanel");
        }

        /// <summary>
        /// Casts the request's profile and application objects to the types the generated page
        /// classes use.
        /// </summary>
        protected DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
        protected global_asax ApplicationInstance { get { return (global_asax)this.Context.ApplicationInstance; } }

        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(Torrira.SurveyEngine.StandardTemplate))]
        public virtual ITemplate Template_head { get; set; }

        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(Torrira.SurveyEngine.StandardTemplate))]
        public virtual ITemplate Template_ContentPlaceHolder_BeforeMainPanel { get; set; }

        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(Torrira.SurveyEngine.StandardTemplate))]
        public virtual ITemplate Template_BodyContentPlaceHolder { get; set; }

        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(Torrira.SurveyEngine.StandardTemplate))]
        public virtual ITemplate Template_ContentPlaceHolder_AfterMainPanel { get; set; }

        /// <summary>
        /// Base initialization runs first and the tree is built right after it, so every control
        /// field is assigned before this method returns.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        /// <summary>
        /// Head is added first and body second, and RenderDocument depends on this order because it
        /// renders Controls[0] and Controls[1] by index.
        /// </summary>
        private void BuildControlTree()
        {
            Controls.Add(BuildHead());
            Controls.Add(BuildBody());
            // The delegate replaces the master's default rendering, so the doctype and html
            // element come only from RenderDocument.
            SetRenderMethodDelegate(RenderDocument);
        }

        /// <summary>
        /// The head holds, in order, the charset and viewport meta tags, a title, the "head"
        /// content placeholder, and MetaPlaceHolder. Controls added to MetaPlaceHolder later
        /// therefore render after anything the content page puts in its head.
        /// </summary>
        private HtmlHead BuildHead()
        {
            Head1 = new HtmlHead("head");
            Head1.ID = "Head1";

            HtmlMeta charsetMeta = new HtmlMeta();
            charsetMeta.Attributes["charset"] = "UTF-8";
            Head1.Controls.Add(charsetMeta);

            HtmlMeta viewportMeta = new HtmlMeta();
            viewportMeta.Name = "viewport";
            viewportMeta.Content = "width=device-width, initial-scale=1";
            Head1.Controls.Add(viewportMeta);

            HtmlTitle title = new HtmlTitle();
            // The title starts as a non-breaking space entity, so the element is never empty
            // before other code sets the real text.
            title.Text = "&nbsp;";
            Head1.Controls.Add(title);

            Template_head = ResolveTemplate("head", Template_head);
            head = CreateContentPlaceHolder("head", Template_head);
            Head1.Controls.Add(head);

            MetaPlaceHolder = new PlaceHolder();
            MetaPlaceHolder.ID = "MetaPlaceHolder";
            Head1.Controls.Add(MetaPlaceHolder);

            return Head1;
        }

        /// <summary>
        /// The literals keep line breaks around the skip link and the form in the output. The skip
        /// link is added before the form, so it renders as the first content of the body.
        /// </summary>
        private HtmlGenericControl BuildBody()
        {
            Body1 = new HtmlGenericControl("body");
            Body1.ID = "Body1";

            AddLiteral(Body1, "\r\n    ");
            SkipLinkControl = CreateUserControl(new usercontrols_skiplink_ascx(), "SkipLinkControl");
            Body1.Controls.Add(SkipLinkControl);
            AddLiteral(Body1, "\r\n    ");
            Body1.Controls.Add(BuildForm());
            AddLiteral(Body1, "\r\n");

            return Body1;
        }

        /// <summary>
        /// The form gets exactly four children: the before-main-panel placeholder, the main page
        /// div, the back link, and the after-main-panel placeholder. RenderForm renders indexes 0
        /// to 3 in that order, so a new child added here will not render unless that loop changes
        /// too.
        /// </summary>
        private HtmlForm BuildForm()
        {
            form2 = new HtmlForm();
            form2.ID = "form2";
            form2.Attributes["autocomplete"] = "off";
            // An empty value still writes the novalidate attribute, and browsers treat its
            // presence as turning off their built-in form validation.
            form2.Attributes["novalidate"] = "";

            Template_ContentPlaceHolder_BeforeMainPanel = ResolveTemplate("ContentPlaceHolder_BeforeMainPanel", Template_ContentPlaceHolder_BeforeMainPanel);
            ContentPlaceHolder_BeforeMainPanel = CreateContentPlaceHolder("ContentPlaceHolder_BeforeMainPanel", Template_ContentPlaceHolder_BeforeMainPanel);
            form2.Controls.Add(ContentPlaceHolder_BeforeMainPanel);

            form2.Controls.Add(BuildMainPageDiv());

            BacklinkControl = CreateUserControl(new usercontrols_backlink_ascx(), "BacklinkControl");
            form2.Controls.Add(BacklinkControl);

            Template_ContentPlaceHolder_AfterMainPanel = ResolveTemplate("ContentPlaceHolder_AfterMainPanel", Template_ContentPlaceHolder_AfterMainPanel);
            ContentPlaceHolder_AfterMainPanel = CreateContentPlaceHolder("ContentPlaceHolder_AfterMainPanel", Template_ContentPlaceHolder_AfterMainPanel);
            form2.Controls.Add(ContentPlaceHolder_AfterMainPanel);

            form2.SetRenderMethodDelegate(RenderForm);
            return form2;
        }

        /// <summary>
        /// The main page div renders its children in the order they are added here, which sets the
        /// page layout from top to bottom. Several controls come in Top and Bottom pairs that set
        /// their position differently.
        /// </summary>
        private HtmlGenericControl BuildMainPageDiv()
        {
            MainPageDiv = new HtmlGenericControl("div");
            MainPageDiv.ID = "MainPageDiv";
            // Turning off view state on the div also turns it off for every control nested in it.
            MainPageDiv.EnableViewState = false;
            MainPageDiv.Attributes["class"] = "pageBackground";

            AddLiteral(MainPageDiv, "\r\n            ");
            SEInformationControl = CreateUserControl(new usercontrols_surveyengineinformation_ascx(), "SEInformationControl");
            MainPageDiv.Controls.Add(SEInformationControl);

            AddLiteral(MainPageDiv, "\r\n            ");
            PageHeaderControl = CreateUserControl(new usercontrols_standard_pageheader_ascx(), "PageHeaderControl");
            MainPageDiv.Controls.Add(PageHeaderControl);

            AddLiteral(MainPageDiv, "\r\n            ");
            usercontrols_standard_languageselector_ascx languageSelectorTop = CreateUserControl(new usercontrols_standard_languageselector_ascx(), "LanguageSelectorTopControl");
            languageSelectorTop.ControlPosition = ThemeElementDisplayPosition.Top;
            LanguageSelectorTopControl = languageSelectorTop;
            MainPageDiv.Controls.Add(languageSelectorTop);

            // This literal opens the layout table, row, cell and pageContent div, and the literal
            // after the bottom print button closes them. The two literals must be kept as a
            // matching pair.
            AddLiteral(MainPageDiv, "\r\n            <table class=\"pageContentContainer\" role=\"presentation\">                \r\n                <tr>                    \r\n                    <td>                 \r\n                        <div class=\"pageContent\">" + ContentIndent);
            usercontrols_standard_printresponsesbutton_ascx printResponsesTop = CreateUserControl(new usercontrols_standard_printresponsesbutton_ascx(), "PrintResponsesButtonTopControl");
            // The print responses button is given its position as a string attribute, while the
            // language selector, progress bar and navigation use the ThemeElementDisplayPosition
            // property.
            printResponsesTop.Attributes["ControlPosition"] = "Top";
            PrintResponsesButtonTopControl = printResponsesTop;
            MainPageDiv.Controls.Add(printResponsesTop);

            AddLiteral(MainPageDiv, ContentIndent);
            usercontrols_standard_progressbar_ascx progressBarTop = CreateUserControl(new usercontrols_standard_progressbar_ascx(), "ProgressBarTopControl");
            progressBarTop.ControlPosition = ThemeElementDisplayPosition.Top;
            ProgressBarTopControl = progressBarTop;
            MainPageDiv.Controls.Add(progressBarTop);

            AddLiteral(MainPageDiv, ContentIndent);
            SurveyShortcutsTopControl = CreateUserControl(new usercontrols_standard_surveyshortcuts_ascx(), "SurveyShortcutsTopControl");
            MainPageDiv.Controls.Add(SurveyShortcutsTopControl);

            AddLiteral(MainPageDiv, ContentIndent);
            usercontrols_standard_surveynavigation_ascx navigationTop = CreateUserControl(new usercontrols_standard_surveynavigation_ascx(), "SurveyNavigationTopControl");
            navigationTop.ControlPosition = ThemeElementDisplayPosition.Top;
            SurveyNavigationTopControl = navigationTop;
            MainPageDiv.Controls.Add(navigationTop);

            AddLiteral(MainPageDiv, ContentIndent);
            usercontrols_errormessage_ascx errorMessage = CreateUserControl(new usercontrols_errormessage_ascx(), "ErrorMessageControl");
            // The error message and page title start hidden and only render if other code makes
            // them visible.
            errorMessage.Visible = false;
            ErrorMessageControl = errorMessage;
            MainPageDiv.Controls.Add(errorMessage);

            AddLiteral(MainPageDiv, ContentIndent);
            usercontrols_pagetitle_ascx pageTitle = CreateUserControl(new usercontrols_pagetitle_ascx(), "PageTitleControl");
            pageTitle.Visible = false;
            PageTitleControl = pageTitle;
            MainPageDiv.Controls.Add(pageTitle);

            AddLiteral(MainPageDiv, ContentIndent);
            QuestionBlockContainerControl = CreateUserControl(new usercontrols_standard_questionblockcontainer_ascx(), "QuestionBlockContainerControl");
            MainPageDiv.Controls.Add(QuestionBlockContainerControl);

            AddLiteral(MainPageDiv, "\r\n" + ContentIndent);
            // The body placeholder sits between the question block container and the bottom
            // navigation, so content page markup renders below the questions.
            Template_BodyContentPlaceHolder = ResolveTemplate("BodyContentPlaceHolder", Template_BodyContentPlaceHolder);
            BodyContentPlaceHolder = CreateContentPlaceHolder("BodyContentPlaceHolder", Template_BodyContentPlaceHolder);
            MainPageDiv.Controls.Add(BodyContentPlaceHolder);

            AddLiteral(MainPageDiv, "\r\n" + ContentIndent);
            usercontrols_standard_surveynavigation_ascx navigationBottom = CreateUserControl(new usercontrols_standard_surveynavigation_ascx(), "SurveyNavigationBottomControl");
            navigationBottom.ControlPosition = ThemeElementDisplayPosition.Bottom;
            navigationBottom.EnableViewState = false;
            SurveyNavigationBottomControl = navigationBottom;
            MainPageDiv.Controls.Add(navigationBottom);

            AddLiteral(MainPageDiv, ContentIndent);
            usercontrols_standard_surveyshortcuts_ascx shortcutsBottom = CreateUserControl(new usercontrols_standard_surveyshortcuts_ascx(), "SurveyShortcutsBottomControl");
            shortcutsBottom.EnableViewState = false;
            SurveyShortcutsBottomControl = shortcutsBottom;
            MainPageDiv.Controls.Add(shortcutsBottom);

            AddLiteral(MainPageDiv, ContentIndent);
            usercontrols_standard_progressbar_ascx progressBarBottom = CreateUserControl(new usercontrols_standard_progressbar_ascx(), "ProgressBarBottomControl");
            progressBarBottom.ControlPosition = ThemeElementDisplayPosition.Bottom;
            ProgressBarBottomControl = progressBarBottom;
            MainPageDiv.Controls.Add(progressBarBottom);

            AddLiteral(MainPageDiv, ContentIndent);
            usercontrols_standard_printresponsesbutton_ascx printResponsesBottom = CreateUserControl(new usercontrols_standard_printresponsesbutton_ascx(), "PrintResponsesButtonBottomControl");
            printResponsesBottom.Attributes["ControlPosition"] = "Bottom";
            PrintResponsesButtonBottomControl = printResponsesBottom;
            MainPageDiv.Controls.Add(printResponsesBottom);

            AddLiteral(MainPageDiv, "\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            <div class=\"clear\"></div>\r\n            ");
            usercontrols_standard_languageselector_ascx languageSelectorBottom = CreateUserControl(new usercontrols_standard_languageselector_ascx(), "LanguageSelectorBottomControl");
            languageSelectorBottom.ControlPosition = ThemeElementDisplayPosition.Bottom;
            LanguageSelectorBottomControl = languageSelectorBottom;
            MainPageDiv.Controls.Add(languageSelectorBottom);

            AddLiteral(MainPageDiv, "\r\n            ");
            PageFooterControl = CreateUserControl(new usercontrols_standard_pagefooter_ascx(), "PageFooterControl");
            MainPageDiv.Controls.Add(PageFooterControl);

            AddLiteral(MainPageDiv, "\r\n        ");
            return MainPageDiv;
        }

        /// <summary>
        /// Sets up a user control created with new rather than loaded from its file, attaching it
        /// to the current Page before it is given its id. The instance is returned as its own type,
        /// so callers can set typed members such as ControlPosition.
        /// </summary>
        private T CreateUserControl<T>(T control, string id) where T : UserControl
        {
            control.InitializeAsUserControl(Page);
            control.ID = id;
            return control;
        }

        /// <summary>
        /// Takes the content page's template for this id when the master has a ContentTemplates
        /// dictionary; otherwise it keeps the template already set on the property. If the result
        /// is null, CreateContentPlaceHolder leaves the placeholder empty.
        /// </summary>
        private ITemplate ResolveTemplate(string id, ITemplate current)
        {
            return ContentTemplates != null ? (ITemplate)ContentTemplates[id] : current;
        }

        /// <summary>
        /// Always returns a placeholder with the given id, even when no template exists. This keeps
        /// the control tree the same shape for the index-based rendering in RenderForm.
        /// </summary>
        private ContentPlaceHolder CreateContentPlaceHolder(string id, ITemplate template)
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            placeHolder.ID = id;
            if (template != null)
            {
                InstantiateInContentPlaceHolder(placeHolder, template);
            }
            return placeHolder;
        }

        /// <summary>
        /// Adds fixed markup or whitespace as a child control, so it renders in sequence with the
        /// controls around it.
        /// </summary>
        private static void AddLiteral(Control parent, string text)
        {
            parent.Controls.Add(new LiteralControl(text));
        }

        /// <summary>
        /// Writes the doctype and an html element whose language and direction come from the
        /// thread's current UI culture. For example, "ar-SA" gives lang='ar-SA' dir='rtl', and
        /// "en-US" gives lang='en-US' dir='ltr'. The culture is read at render time, so a change
        /// made earlier in the request is reflected.
        /// </summary>
        private void RenderDocument(HtmlTextWriter writer, Control container)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            writer.Write("\r\n\r\n<!DOCTYPE html>\r\n<html lang='");
            writer.Write(culture.Name);
            writer.Write("' dir='");
            writer.Write(culture.TextInfo.IsRightToLeft ? "rtl" : "ltr");
            writer.Write("'>\r\n");
            // Index 0 is the head and index 1 is the body, matching the order in BuildControlTree.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n");
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n</html>\r\n");
        }

        /// <summary>
        /// Writes the form's inner content: a conditional comment that only Internet Explorer
        /// versions below 8 act on, then the four form children, then a script block that declares
        /// two resource objects.
        /// </summary>
        private void RenderForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n        <!--[if lt IE 8]>\r\n                <script src=\"");
            // The script source uses the current request's scheme, so its protocol matches the
            // page's protocol.
            writer.Write(Request.Url.Scheme);
            writer.Write("://cdnjs.cloudflare.com/ajax/libs/json3/3.2.6/json3.min.js\">\r\n                </script>\r\n            <![endif]-->\r\n        ");

            // The loop renders exactly the four children added in BuildForm and puts a line break
            // and indent before each one after the first.
            for (int index = 0; index < 4; index++)
            {
                if (index > 0)
                {
                    writer.Write("\r\n        ");
                }
                container.Controls[index].RenderControl(writer);
            }

            writer.Write("\r\n\r\n        <script type=\"text/javascript\">\r\n");
            // The resource values are read from the resource classes on each render, so the
            // strings follow the request's current UI culture. Each row pairs the key used in
            // script with its localized text.
            WriteResourceObject(writer, "dataTableResources", new string[,]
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
            });
            writer.Write("\r\n");
            // A second object with general labels is written to the same script block, after the
            // data table object.
            WriteResourceObject(writer, "sharedResources", new string[,]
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
            });
            writer.Write("\r\n        </script>\r\n    ");
        }

        /// <summary>
        /// Writes one JavaScript variable whose object literal has a property for each row of the
        /// two-column array: column 0 is the key and column 1 is the value, both inside double
        /// quotes. A comma comes before each entry after the first. For example, rows {"Yes","Ja"}
        /// and {"No","Nein"} give var x = { "Yes": "Ja", "No": "Nein" } on separate lines. With
        /// zero rows, the result is an empty object.
        /// </summary>
        private static void WriteResourceObject(HtmlTextWriter writer, string variableName, string[,] entries)
        {
            writer.Write("            var " + variableName + " = {");
            for (int index = 0; index < entries.GetLength(0); index++)
            {
                writer.Write(index == 0 ? "\r\n" : ",\r\n");
                writer.Write("                \"" + entries[index, 0] + "\": \"");
                // The value is written as it is, with no escaping, directly between the quotes.
                writer.Write(entries[index, 1]);
                writer.Write("\"");
            }
            writer.Write("\r\n            };\r\n");
        }
    }
}
