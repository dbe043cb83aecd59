/*
 * Each class in the ASP namespace subclasses one user control type and builds that control's
 * markup in code. The constructor sets the control's app-relative virtual path.
 * FrameworkInitialize first runs the base version. It then creates each child control, stores it
 * in the inherited field, and adds it as a parsed sub-object, so the child controls render in the
 * order they are added. The matrix display fills its repeater through a private template that
 * writes one encoded line per data item. The debug footer nests a fully initialized log output
 * view.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

// The views of the user controls whose compiled view class stands in no view folder, though the
// compiled print and mobile templates, debug pages, answers debugger and debug view factory build
// them: the controls' own fields (their designer files) in the plainest markup.
namespace ASP
{
    /// <summary>~/UserControls/SurveyEngineInformation.ascx: the two hidden fields the control fills.</summary>
    public class usercontrols_surveyengineinformation_ascx : Torrira.SurveyEngine.UserControls.SurveyEngineInformation
    {
        /// <summary>
        /// The constructor only records the virtual path, which relative URLs inside the control
        /// are resolved against.
        /// </summary>
        public usercontrols_surveyengineinformation_ascx()
        {
            this.AppRelativeVirtualPath = "~/UserControls/SurveyEngineInformation.ascx";
        }

        /// <summary>
        /// The base call comes first, and the fields are assigned before the children are added, so
        /// the code-behind refers to the same instances that render.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.VersionHiddenField = new HiddenField { ID = "VersionHiddenField" };
            this.RenderLanguageHiddenField = new HiddenField { ID = "RenderLanguageHiddenField" };
            // AddParsedSubObject is reached through IParserAccessor, which Control implements
            // explicitly, because that entry point is what adds each child to the control's tree.
            IParserAccessor parser = this;
            // VersionHiddenField is added first, so it renders before RenderLanguageHiddenField.
            parser.AddParsedSubObject(this.VersionHiddenField);
            parser.AddParsedSubObject(this.RenderLanguageHiddenField);
        }
    }

    /// <summary>~/Debuggers/FlowDebuggerControls/FlowDebugger.ascx: its title and the place holder of the flow.</summary>
    public class debuggers_flowdebuggercontrols_flowdebugger_ascx : Torrira.SurveyEngine.Debuggers.FlowDebuggerControls.FlowDebugger
    {
        public debuggers_flowdebuggercontrols_flowdebugger_ascx()
        {
            this.AppRelativeVirtualPath = "~/Debuggers/FlowDebuggerControls/FlowDebugger.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.Label_FlowDebugger = new Label { ID = "Label_FlowDebugger" };
            this.FlowPlaceHolder = new PlaceHolder { ID = "FlowPlaceHolder" };
            IParserAccessor parser = this;
            parser.AddParsedSubObject(this.Label_FlowDebugger);
            parser.AddParsedSubObject(this.FlowPlaceHolder);
        }
    }
    /// <summary>
    /// ~/Debuggers/AnswerDebuggerControls/MatrixDisplayControl.ascx: the repeater of one variable's
    /// answers, a line a matrix with its mentions as the control writes them.
    /// </summary>
    public class debuggers_answerdebuggercontrols_matrixdisplaycontrol_ascx : Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls.MatrixDisplayControl
    {
        public debuggers_answerdebuggercontrols_matrixdisplaycontrol_ascx()
        {
            this.AppRelativeVirtualPath = "~/Debuggers/AnswerDebuggerControls/MatrixDisplayControl.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The template receives this control so that, at data binding, each line can be
            // formatted with the control's GetMentionString.
            this.MatrixRepeater = new Repeater { ID = "MatrixRepeater", ItemTemplate = new MatrixItemTemplate(this) };
            ((IParserAccessor)this).AddParsedSubObject(this.MatrixRepeater);
        }

        private class MatrixItemTemplate : ITemplate
        {
            private readonly Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls.MatrixDisplayControl control;

            public MatrixItemTemplate(Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls.MatrixDisplayControl control)
            {
                this.control = control;
            }

            /// <summary>
            /// This runs once for each repeater item; the text is filled in only when the item is
            /// data-bound, because DataItem is not available before then.
            /// </summary>
            public void InstantiateIn(Control container)
            {
                var line = new Literal();
                line.DataBinding += (sender, e) =>
                {
                    // The repeater's data source must yield KeyValuePair<int, Answer> items; any
                    // other item type fails this cast with InvalidCastException.
                    var item = (System.Collections.Generic.KeyValuePair<int, Evsano.API.Answer>)((RepeaterItem)container).DataItem;
                    // Only the key and the mention text are HTML-encoded; the line break is
                    // appended afterwards so it stays markup. For example, key 2 with mention text
                    // <b> gives [2] &lt;b&gt;<br />.
                    line.Text = System.Web.HttpUtility.HtmlEncode(string.Format("[{0}] {1}", item.Key, control.GetMentionString(item.Value))) + "<br />";
                };
                container.Controls.Add(line);
            }
        }
    }
    /// <summary>~/Debug/DebugFooter.ascx: the output log panel of the debug pages.</summary>
    public class debug_debugfooter_ascx : Torrira.SurveyEngine.Debug.DebugFooter
    {
        public debug_debugfooter_ascx()
        {
            this.AppRelativeVirtualPath = "~/Debug/DebugFooter.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // InitializeAsUserControl attaches the nested view to this page and builds its own
            // children before it is stored in the field and added.
            var logOutput = new debuggers_logoutputdebugger_ascx { ID = "LogOutputDebugger" };
            logOutput.InitializeAsUserControl(this.Page);
            this.LogOutputDebugger = logOutput;
            ((IParserAccessor)this).AddParsedSubObject(logOutput);
        }
    }
    /// <summary>~/UserControls/SkipLink.ascx: the skip link's text.</summary>
    public class usercontrols_skiplink_ascx : Torrira.SurveyEngine.UserControls.SkipLink
    {
        /// <summary>
        /// The constructor only sets the path; the one child is the label that FrameworkInitialize
        /// below creates and stores in SkipLinkLabel.
        /// </summary>
        public usercontrols_skiplink_ascx() { this.AppRelativeVirtualPath = "~/UserControls/SkipLink.ascx"; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SkipLinkLabel = new Label { ID = "SkipLinkLabel" };
            ((IParserAccessor)this).AddParsedSubObject(this.SkipLinkLabel);
        }
    }

    /// <summary>~/UserControls/Backlink.ascx: the control has no child controls of its own.</summary>
    public class usercontrols_backlink_ascx : Torrira.SurveyEngine.UserControls.Backlink
    {
        /// <summary>
        /// There is no FrameworkInitialize override here, so the control has only what its base
        /// type creates.
        /// </summary>
        public usercontrols_backlink_ascx() { this.AppRelativeVirtualPath = "~/UserControls/Backlink.ascx"; }
    }

    /// <summary>~/UserControls/ErrorMessage.ascx: the error image and the errors' text.</summary>
    public class usercontrols_errormessage_ascx : Torrira.SurveyEngine.UserControls.ErrorMessage
    {
        public usercontrols_errormessage_ascx() { this.AppRelativeVirtualPath = "~/UserControls/ErrorMessage.ascx"; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The image is added before the label, so it renders first.
            this.ErrorMessageImage = new Image { ID = "ErrorMessageImage" };
            this.ErrorMessageLabel = new Label { ID = "ErrorMessageLabel" };
            ((IParserAccessor)this).AddParsedSubObject(this.ErrorMessageImage);
            ((IParserAccessor)this).AddParsedSubObject(this.ErrorMessageLabel);
        }
    }

    /// <summary>~/UserControls/PageTitle.ascx: the page title's text.</summary>
    public class usercontrols_pagetitle_ascx : Torrira.SurveyEngine.UserControls.PageTitle
    {
        public usercontrols_pagetitle_ascx() { this.AppRelativeVirtualPath = "~/UserControls/PageTitle.ascx"; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.PageTitleLabel = new Label { ID = "PageTitleLabel" };
            ((IParserAccessor)this).AddParsedSubObject(this.PageTitleLabel);
        }
    }

    /// <summary>~/UserControls/Mobile/PageFooter.ascx: the footer place holder and its text.</summary>
    public class usercontrols_mobile_pagefooter_ascx : Torrira.SurveyEngine.UserControls.Mobile.PageFooter
    {
        public usercontrols_mobile_pagefooter_ascx() { this.AppRelativeVirtualPath = "~/UserControls/Mobile/PageFooter.ascx"; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SurveyFooter = new PlaceHolder { ID = "SurveyFooter" };
            this.PageFooterLabel = new Literal { ID = "PageFooterLabel" };
            // The literal is placed inside the place holder rather than on the control itself, so
            // hiding SurveyFooter hides the footer text as well.
            this.SurveyFooter.Controls.Add(this.PageFooterLabel);
            ((IParserAccessor)this).AddParsedSubObject(this.SurveyFooter);
        }
    }
}
