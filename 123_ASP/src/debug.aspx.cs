/*
 * Builds the page that lists clients and questionnaires side by side inside the master page's body
 * placeholder. A client table comes from one repeater and a questionnaire table with test links
 * from another. FrameworkInitialize builds the control tree and attaches the file dependencies
 * that all instances share. It then turns on request validation. Each repeater row mixes fixed
 * markup with data-bound literals, and render delegates write these out in a fixed order. Between
 * them the delegates insert SelectedClientId from the inherited page class. Clicking a client row
 * goes to debug.aspx with that row's id, and the questionnaire links then carry that id in their
 * cid parameter.
 */
namespace ASP {
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    /// <summary>
    ///debug_debug_aspx 的运行时实现
    ///</summary>
    public class debug_debug_aspx : Torrira.SurveyEngine.Debug.Debug, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page: false until the first constructor call has
        /// computed the dependency list below, after which later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list for this page and its master page, computed once and attached to
        /// each instance's response in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public debug_debug_aspx() {
            // Set before anything else so that the file dependencies and the relative master path
            // "DebugPage.Master" resolve against ~/Debug/.
            this.AppRelativeVirtualPath = "~/Debug/Debug.aspx";
            if ((debug_debug_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Debug/Debug.aspx";
                dependencies[1] = "~/Debug/DebugPage.Master";
                debug_debug_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                debug_debug_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile; the cast throws if the profile object is
        /// of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; the cast throws if the application
        /// is not of that type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // The HeadContent section gets only a newline, so the master page's head placeholder
            // receives no extra markup from this page.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Header template of the client table: it opens the table and tbody, and the footer
            // template below closes them, so both templates must stay paired.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <table class=\"debugGrid\">\r\n                        <thead>\r\n                            <tr>\r\n                                <td>ID</td>\r\n                                <td>Name</td>\r\n                                <td></td>\r\n                            </tr>\r\n                        </thead>\r\n                        <tbody>\r\n                "));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control4() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Five static strings and four bound strings are rendered interleaved, static 0, bound
            // 0, static 1 and so on, ending with static 4. For Id 7 and Name "North" with
            // SelectedClientId 7, the output after the prefix written by the render delegate is
            // =7'" class="clientIdSelectedRow"><td>7</td><td>North</td></tr>.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(5, 4);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "=");
            @__ctrl.SetStaticString(1, "\'\" \r\n                        class=\"");
            @__ctrl.SetStaticString(2, "\">\r\n                        <td>");
            @__ctrl.SetStaticString(3, "</td>\r\n                        <td>\r\n                            ");
            @__ctrl.SetStaticString(4, "\r\n                        </td>\r\n                    </tr>\r\n                ");
            // The bound strings stay empty until the repeater is data-bound, which raises
            // DataBinding on this literal for each item.
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control4);
            return @__ctrl;
        }
        
        /// <summary>
        /// Reads Id and Name from the current repeater item's data object through DataBinder.Eval.
        /// Because this uses reflection by name, the bound objects must expose properties with
        /// exactly these names.
        /// </summary>
        public void @__DataBind__control4(object sender, System.EventArgs e) {
            RepeaterItem Container;
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            // The literal sits directly in a RepeaterItem, so its binding container is that item
            // and its DataItem is the current row object.
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "Id"), System.Globalization.CultureInfo.CurrentCulture));
            // Compares the row Id, converted to int, with SelectedClientId to pick the CSS class.
            // A non-matching row gets an empty class attribute. An Id that cannot be converted to
            // int throws here.
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(((System.Convert.ToInt32(System.Web.UI.DataBinder.Eval(Container.DataItem, "Id")) == this.SelectedClientId) ? "clientIdSelectedRow" : ""), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(2, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "Id"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(3, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "Name"), System.Globalization.CultureInfo.CurrentCulture));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.DataBoundLiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control4();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // With a render delegate set, the item renders only what __Render__control3 writes and
            // not its child list directly, so the literal appears only through Controls[0].
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control3));
        }
        
        /// <summary>
        /// Writes the start of the tr tag and its onclick handler up to the query parameter name.
        /// The literal then supplies "=", the id, the closing quote, the class attribute and the
        /// cells.
        /// </summary>
        private void @__Render__control3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n                    <tr onclick=\"window.location=\'debug.aspx?");
            @__w.Write("selectedClientId");
            // Index 0 is the data-bound literal added by __BuildControl__control3, the item's only
            // child.
            parameterContainer.Controls[0].RenderControl(@__w);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tbody>\r\n                    </table>\r\n                "));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Repeater @__BuildControlRepeaterClient() {
            System.Web.UI.WebControls.Repeater @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Repeater();
            // Stored in the inherited RepeaterClient field so the page code can set its data
            // source and bind it.
            this.RepeaterClient = @__ctrl;
            @__ctrl.TemplateControl = this;
            // Header, item and footer templates are instantiated by the repeater: header once,
            // item once per data row, and footer once. An empty data source still produces the
            // table header and footer.
            @__ctrl.HeaderTemplate = new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__control2);
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__control3);
            @__ctrl.FooterTemplate = new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__control5);
            @__ctrl.ID = "RepeaterClient";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control6(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Header of the questionnaire table, closed by the footer template of
            // __BuildControl__control14.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <table class=\"debugGrid\">\r\n                        <thead>\r\n                            <tr>\r\n                                <td>ID</td>\r\n                                <td>Name</td>\r\n                                <td>Link to Survey</td>\r\n                            </tr>\r\n                        </thead>\r\n                        <tbody>\r\n                "));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control8() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Renders the row's opening tags, the questionnaire Value in the first cell, and the
            // start of the first link up to its cid value, which the render delegate then fills
            // with SelectedClientId.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(2, 1);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "\r\n                    <tr>\r\n                        <td>");
            @__ctrl.SetStaticString(1, "</td>\r\n                        <td>\r\n                            <a href=\"./default.aspx?cid=");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control8);
            return @__ctrl;
        }
        
        public void @__DataBind__control8(object sender, System.EventArgs e) {
            RepeaterItem Container;
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            // Value is written here as a string, while the later literals convert it with ToInt32
            // first, so a non-numeric Value renders in this cell but throws in the link literals.
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "Value"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control9() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Continues the first link with the sid parameter, closes it with the Label as link
            // text, closes the cell, and starts the "Normal" link up to cid.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "sid=");
            @__ctrl.SetStaticString(1, "\">\r\n                                ");
            @__ctrl.SetStaticString(2, "\r\n                            </a>\r\n                        </td>\r\n                        <td>\r\n                            <a href=\"../default.aspx?cid=");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control9);
            return @__ctrl;
        }
        
        public void @__DataBind__control9(object sender, System.EventArgs e) {
            RepeaterItem Container;
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            // Value is converted to int before being written into the sid parameter.
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Convert.ToInt32(System.Web.UI.DataBinder.Eval(Container.DataItem, "Value")), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "Label"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control10() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Finishes the "Normal" link with &sid=Value, then writes the "Normal w-encryption"
            // link, whose query text comes entirely from GetEncryptedURL.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "&sid=");
            @__ctrl.SetStaticString(1, "\"> Normal </a>\r\n                            /\r\n                            <a href=\"../default.aspx");
            // Ends by opening the "Test" link up to cid, which the render delegate fills next.
            @__ctrl.SetStaticString(2, "\"> Normal w-encryption </a>\r\n                            /\r\n                            <a href=\"../Test/default.aspx?cid=");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control10);
            return @__ctrl;
        }
        
        public void @__DataBind__control10(object sender, System.EventArgs e) {
            RepeaterItem Container;
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Convert.ToInt32(System.Web.UI.DataBinder.Eval(Container.DataItem, "Value")), System.Globalization.CultureInfo.CurrentCulture));
            // GetEncryptedURL receives only the questionnaire Value; whatever it returns is
            // appended directly after "../default.aspx". For SelectedClientId 5 and Value 3, the
            // plain link reads ../default.aspx?cid=5&sid=3.
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(this.GetEncryptedURL(System.Convert.ToInt32(System.Web.UI.DataBinder.Eval(Container.DataItem, "Value"))), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control11() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Completes the Test link with &sid=Value and opens the Debug link up to cid.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(2, 1);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "&sid=");
            @__ctrl.SetStaticString(1, "\"> Test </a>\r\n                            /\r\n                            <a href=\"../Debug/default.aspx?cid=");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control11);
            return @__ctrl;
        }
        
        public void @__DataBind__control11(object sender, System.EventArgs e) {
            RepeaterItem Container;
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Convert.ToInt32(System.Web.UI.DataBinder.Eval(Container.DataItem, "Value")), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control12() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Completes the Debug link with a tui value and &sid=Value, then opens the Preview
            // link up to cid.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "&tui=");
            @__ctrl.SetStaticString(1, "&sid=");
            @__ctrl.SetStaticString(2, "\"> Debug </a>\r\n                            /\r\n                            <a href=\"../Preview/default.aspx?cid=");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control12);
            return @__ctrl;
        }
        
        public void @__DataBind__control12(object sender, System.EventArgs e) {
            RepeaterItem Container;
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            // DateTime.Now.Ticks is read at binding time, so the tui value changes with every
            // data-bind and differs between the Debug and Preview links of the same row.
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.DateTime.Now.Ticks.ToString(), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(System.Convert.ToInt32(System.Web.UI.DataBinder.Eval(Container.DataItem, "Value")), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control13() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Completes the Preview link the same way as the Debug link and closes the cell and
            // row.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "&tui=");
            @__ctrl.SetStaticString(1, "&sid=");
            @__ctrl.SetStaticString(2, "\"> Preview </a>\r\n                        </td>\r\n                    </tr>\r\n                ");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control13);
            return @__ctrl;
        }
        
        public void @__DataBind__control13(object sender, System.EventArgs e) {
            RepeaterItem Container;
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.DateTime.Now.Ticks.ToString(), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(System.Convert.ToInt32(System.Web.UI.DataBinder.Eval(Container.DataItem, "Value")), System.Globalization.CultureInfo.CurrentCulture));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control7(System.Web.UI.Control @__ctrl) {
            // The six literals are added in this order, and __Render__control7 addresses them by
            // index 0 to 5. Reordering or inserting children here shifts which literal each cid
            // value follows.
            System.Web.UI.DataBoundLiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control8();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.DataBoundLiteralControl @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.DataBoundLiteralControl @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control10();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.DataBoundLiteralControl @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control11();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.DataBoundLiteralControl @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control12();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.DataBoundLiteralControl @__ctrl6;
            @__ctrl6 = this.@__BuildControl__control13();
            @__parser.AddParsedSubObject(@__ctrl6);
            // The render delegate replaces normal child rendering for the item, so the
            // SelectedClientId values between the literals come only from __Render__control7.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control7));
        }
        
        /// <summary>
        /// Writes literal, SelectedClientId, literal, and so on, so each of the five links gets the
        /// currently selected client as its cid. The value is read from the page at render time,
        /// not at bind time.
        /// </summary>
        private void @__Render__control7(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write(this.SelectedClientId);
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write(this.SelectedClientId);
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write(this.SelectedClientId);
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write(this.SelectedClientId);
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write(this.SelectedClientId);
            parameterContainer.Controls[5].RenderControl(@__w);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control14(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tbody>\r\n                    </table>\r\n                "));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Repeater @__BuildControlQuestionnaireRepeater() {
            System.Web.UI.WebControls.Repeater @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Repeater();
            // Stored in the inherited QuestionnaireRepeater field so the page code can bind
            // questionnaire data to it.
            this.QuestionnaireRepeater = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.HeaderTemplate = new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__control6);
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__control7);
            @__ctrl.FooterTemplate = new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__control14);
            @__ctrl.ID = "QuestionnaireRepeater";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Opens a two-column layout table. The client repeater goes into the first cell and
            // the questionnaire repeater into the second, so a client chosen on the left sets the
            // cid used by the links on the right.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<table role=\"presentation\" class=\"debugMainLayoutTable\">\r\n    <thead>\r\n        <tr>\r\n            <td>Clients</td>\r\n            <td>Questionnaire</td>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n        <tr>\r\n        <td>\r\n            "));
            System.Web.UI.WebControls.Repeater @__ctrl1;
            @__ctrl1 = this.@__BuildControlRepeaterClient();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>\r\n        \r\n            "));
            System.Web.UI.WebControls.Repeater @__ctrl2;
            @__ctrl2 = this.@__BuildControlQuestionnaireRepeater();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        \r\n        \r\n        </td>\r\n    </tr>\r\n    </tbody>\r\n</table>\r\n\r\n\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(debug_debug_aspx @__ctrl) {
            @__ctrl.Title = "";
            // The master page can only be assigned this early in the life cycle, before PreInit
            // completes. The relative path resolves against ~/Debug/.
            @__ctrl.MasterPageFile = "DebugPage.Master";
            this.InitializeCulture();
            // Content template names must match ContentPlaceHolder IDs in the master page; a name
            // with no matching placeholder fails when the master is applied.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("BodyContentPlaceHolder", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Text outside the content templates is added to the page itself; with a master page,
            // only whitespace literals are accepted there.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The control tree must be built before dependencies and validation, since later
            // life-cycle stages expect the children and master assignment to exist.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(debug_debug_aspx.@__fileDependencies);
            // Turns on request validation, so reading form, query string or cookie values later
            // checks them and throws HttpRequestValidationException on markup-like input such as
            // "<script".
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1395025996;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
