/*
 * Builds and wires up the server control tree for a sent-messages view: a client script block, an
 * update panel holding a paged, sortable and filterable grid of sent messages, an object data
 * source that feeds the grid, and a modal window manager for viewing a message.
 * FrameworkInitialize first points the control at a string resource shared by every instance and
 * then calls __BuildControlTree, which calls the __BuildControl methods top-down. Each builder
 * creates one control, sets its properties and attaches its children, so the nesting of these
 * calls mirrors the finished control hierarchy. Row templates are bound per grid item through
 * DataBinding handlers that read fields of the current data item. The grid finds its rows by the
 * data source's ID, and the script block reads the grid's client ID when it renders.
 */
namespace ASP {
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.Configuration;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.Expressions;
    
    
    #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
    /// <summary>
    /// Concrete control type that ASP.NET instantiates for the "~/SentMsg.ascx" path. It derives
    /// from the code-behind class Torrira.Agent.SentMsg, which declares the fields assigned below
    /// (RadCodeBlock3, RadGridSentItem, updPSent, SentMessageDS, radReadMsgWindow1,
    /// RadWMViewDetails). Everything here only builds and binds the control tree.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class sentmsg_ascx : Torrira.Agent.SentMsg {
        
        #line default
        #line hidden
        /// <summary>
        /// Static flag that records whether __stringResource has been loaded. It is shared by every
        /// instance in the application domain, so the resource is read only once rather than on
        /// each request.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Handle to the string resource, shared by all instances. FrameworkInitialize passes it to
        /// SetStringResourcePointer so that WriteUTF8ResourceString in __RenderRadCodeBlock3 can
        /// copy stored text into the output.
        /// </summary>
        private static object __stringResource;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public sentmsg_ascx() {
            // The virtual path identifies this control to the runtime. It is set before anything
            // else so that relative URLs and resource lookups resolve against "~/SentMsg.ascx".
            this.AppRelativeVirtualPath = "~/SentMsg.ascx";
            // On the first construction the flag is false, so the resource is read and cached.
            // Later instances skip this block and reuse the cached handle. The flag is set only
            // after the read, so a failing read leaves it false and the next construction tries
            // again.
            if ((global::ASP.sentmsg_ascx.__initialized == false)) {
                global::ASP.sentmsg_ascx.__stringResource = this.ReadStringResource();
                global::ASP.sentmsg_ascx.__initialized = true;
            }
        }
        
        #line 15 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Strongly typed view of the request's profile. The cast assumes the profile object for
        /// this context is a DefaultProfile; any other profile type would make this getter throw
        /// InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line 16 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Strongly typed access to the running application object, cast to the global_asax class.
        /// A different application type would make this getter throw InvalidCastException.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Creates the script block that emits client script. It sets no content of its own:
        /// rendering is handed to __RenderRadCodeBlock3 through a render delegate, which writes the
        /// markup when the page renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.RadScriptBlock __BuildControlRadCodeBlock3() {
            global::Telerik.Web.UI.RadScriptBlock @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.RadScriptBlock();

            // Assigns the inherited field so code-behind code can reach this block by name.
            this.RadCodeBlock3 = @__ctrl;
            @__ctrl.ID = "RadCodeBlock3";
            // A render delegate replaces the default child rendering. The script text is therefore
            // written by __RenderRadCodeBlock3 at render time, when the grid's client ID is known,
            // rather than being fixed when the tree is built.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderRadCodeBlock3));

            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the client script in three pieces: an opening literal that starts a
        /// RefreshSentItems function and a $find call, the grid's rendered client ID inside the
        /// quotes of that call, and then a stored span of the string resource that continues the
        /// script. The order matters because the ID must land between the opening quote and the
        /// text that follows.
        /// </summary>
        private void __RenderRadCodeBlock3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The literal stops just after "$find('" so that the next write supplies the element
            // ID the client script looks up.
            __w.Write("\r\n    <script language=\"javascript\" type=\"text/javascript\" >\r\n    \r\n        function RefreshSentItems()\r\n        {\r\n            var tableView = $find('");
            // Reads RadGridSentItem at render time. The field is assigned only inside
            // __BuildControlRadGridSentItem, which runs when the update panel's content template
            // is built, so this depends on that template having been instantiated before
            // rendering. ClientID rather than ID is written because the client element carries the
            // naming-container-prefixed ID.
            __w.Write(this.RadGridSentItem.ClientID);
            // Copies a fixed span of the resource set up in FrameworkInitialize, given by offset
            // 317251 and length 1477, into the writer as UTF-8. The final true marks the resource
            // content as ASCII-safe. The offset and length must match that resource, and the call
            // only works after SetStringResourcePointer has run.
            this.WriteUTF8ResourceString(__w, 317251, 1477, true);
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Styles the grid's normal rows with the "parentItem" CSS class.
        /// __BuildControlRadGridSentItem passes in the grid's ItemStyle.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control3(global::Telerik.Web.UI.GridTableItemStyle @__ctrl) {

            #line 310 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.CssClass = "parentItem";
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Styles alternating rows with the "parentAlternate" CSS class.
        /// __BuildControlRadGridSentItem passes in the grid's AlternatingItemStyle, and client
        /// settings later enable alternating items.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control4(global::Telerik.Web.UI.GridTableItemStyle @__ctrl) {

            #line 311 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.CssClass = "parentAlternate";
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the initial sort rule for the master table: DateReceived, newest first. It is
        /// added to the table's sort expressions by __BuildControl__control6.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridSortExpression __BuildControl__control7() {
            global::Telerik.Web.UI.GridSortExpression @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.GridSortExpression();

            #line 313 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.FieldName = "DateReceived";
            
            #line default
            #line hidden
            
            #line 313 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Descending order puts the most recent message at the top. For example, a row dated
            // day 9 of a month comes before a row dated day 2 of the same month.
            @__ctrl.SortOrder = global::Telerik.Web.UI.GridSortOrder.Descending;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 314 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Fills the master table's sort expression collection with the single DateReceived rule.
        /// Multi-column sorting is turned off in __BuildControl__control5, so this stays the only
        /// active rule until the user sorts by another column.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control6(global::Telerik.Web.UI.GridSortExpressionCollection @__ctrl) {

            #line 314 "D:\Development\torrira\Agent\SentMsg.ascx"
            global::Telerik.Web.UI.GridSortExpression __ctrl1 = this.__BuildControl__control7();

            #line default
            #line hidden
            #line 314 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Add(__ctrl1);
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the filter text box shown in the FullName column's filter row. It is built each
        /// time the column's filter template is instantiated.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridTextBox __BuildControl__control11() {
            global::Torrira.Agent.Controls.TorriraGridTextBox @__ctrl;
            @__ctrl = new global::Torrira.Agent.Controls.TorriraGridTextBox();

            #line 325 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Setting TemplateControl to this control lets the text box resolve relative paths and
            // bindings against this user control rather than the page.
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 325 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Applies any theme skin defined for this control type on the page before the explicit
            // properties below are set. Those explicit values therefore take precedence over
            // skinned ones.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 325 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Parsing "200px" with CultureInfo("") uses the invariant culture, so the unit is read
            // the same way whatever culture the server runs under. The same pattern is used for
            // every width and height in this class.
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("200px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            
            #line 326 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "TorriraGridFullNameFilter";
            
            #line default
            #line hidden
            
            #line 327 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Links the filter box to the grid column whose UniqueName is "FullName", set in
            // __BuildControl__control9. The two strings must stay equal, or the box cannot be
            // matched to its column.
            @__ctrl.ColumUniqueName = "FullName";
            
            #line default
            #line hidden
            
            #line 328 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The box does not post back on its own when its text changes. Filtering waits for the
            // filter button in the action column.
            @__ctrl.AutoPostBack = false;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 324 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the FullName column's filter template into the container the grid supplies. It
        /// adds whitespace literals around the text box in the same order as the markup, so the
        /// rendered layout keeps that spacing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control10(System.Web.UI.Control @__ctrl) {

            #line 324 "D:\Development\torrira\Agent\SentMsg.ascx"
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 324 "D:\Development\torrira\Agent\SentMsg.ascx"
    // Children are added through IParserAccessor in display order: whitespace, the text box, then
    // whitespace again.
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t                    "));

            #line default
            #line hidden

            #line 324 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Torrira.Agent.Controls.TorriraGridTextBox __ctrl1 = this.__BuildControl__control11();

            #line default
            #line hidden

            #line 324 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 324 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t                "));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the literal that shows a row's FullName value. It holds two fixed whitespace
        /// strings and one slot that is filled at bind time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl __BuildControl__control13() {
            global::System.Web.UI.DataBoundLiteralControl @__ctrl;
            // The arguments (2, 1) reserve two static strings and one data-bound string. The
            // literal renders them interleaved as static 0, bound 0, static 1, which is why the
            // indexes below are 0 and 1 for static text and 0 for the bound value.
            @__ctrl = new global::System.Web.UI.DataBoundLiteralControl(2, 1);

            #line 333 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 333 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Leading whitespace rendered before the bound value.
            @__ctrl.SetStaticString(0, "\r\n                         ");
            
            #line default
            #line hidden
            
            #line 333 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The handler fills the bound slot when the grid item data-binds. Without it the slot
            // stays empty and the cell shows only whitespace.
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control13);
            
            #line default
            #line hidden
            
            #line 337 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Trailing whitespace rendered after the bound value.
            @__ctrl.SetStaticString(1, "\r\n                    ");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 333 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Fills the FullName literal for one grid row. It gets the row from the literal's
        /// BindingContainer, reads FullName from that row's DataItem, converts it to a string under
        /// the current culture and HTML-encodes it, so text such as "A&lt;B" is shown as literal
        /// characters rather than being read as markup.
        /// </summary>
        public void __DataBind__control13(object sender, System.EventArgs e) {

            #line 333 "D:\Development\torrira\Agent\SentMsg.ascx"
       global::System.Web.UI.DataBoundLiteralControl target = ((global::System.Web.UI.DataBoundLiteralControl)(sender));

            #line default
            #line hidden

            #line 333 "D:\Development\torrira\Agent\SentMsg.ascx"
       global::Telerik.Web.UI.GridItem Container;

            #line default
            #line hidden

            #line 333 "D:\Development\torrira\Agent\SentMsg.ascx"
       // The cast requires the literal to sit inside a grid item. Used anywhere else,
       // BindingContainer would not be a GridItem and the cast would throw.
       Container = ((global::Telerik.Web.UI.GridItem)(target.BindingContainer));

            #line default
            #line hidden

            #line 333 "D:\Development\torrira\Agent\SentMsg.ascx"
       // Convert.ToString turns a null or DBNull value into an empty string, so a missing name
       // shows as an empty cell rather than failing. Encoding happens after conversion, so the
       // cell always receives encoded text.
       target.SetDataBoundString(0, System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(global::System.Web.UI.DataBinder.Eval(Container.DataItem, "FullName"), System.Globalization.CultureInfo.CurrentCulture)));
            
            #line default
            #line hidden
        }
        
        #line 332 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the FullName item template for each row by creating the bound literal and adding
        /// it as the only child of the row's container.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control12(System.Web.UI.Control @__ctrl) {

            #line 332 "D:\Development\torrira\Agent\SentMsg.ascx"
global::System.Web.UI.DataBoundLiteralControl __ctrl1 = this.__BuildControl__control13();

            #line default
            #line hidden

            #line 332 "D:\Development\torrira\Agent\SentMsg.ascx"
 System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 332 "D:\Development\torrira\Agent\SentMsg.ascx"
 @__parser.AddParsedSubObject(__ctrl1);
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Sets the FullName column header to 200px wide, matching the width of its filter box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control14(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {

            #line 341 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("200px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the "To" column. It shows FullName through templates rather than a plain bound
        /// column, so it can carry the custom filter box in its filter row and an HTML-encoded
        /// value in each cell.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridTemplateColumn __BuildControl__control9() {
            global::Telerik.Web.UI.GridTemplateColumn @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.GridTemplateColumn();

            #line 322 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The filter template is built by __BuildControl__control10 each time the grid creates
            // its filter row. The null argument means no extract-values method is supplied, so the
            // template is display-only for two-way binding purposes.
            @__ctrl.FilterTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control10), null);
            
            #line default
            #line hidden
            
            #line 330 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The item template is built per row by __BuildControl__control12, whose bound literal
            // binds FullName.
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control12), null);
            
            #line default
            #line hidden
            
            #line 331 "D:\Development\torrira\Agent\SentMsg.ascx"
            // DataField, UniqueName and SortExpression all use "FullName". The sort expression is
            // what the grid passes to the data source when the user sorts this column, and
            // UniqueName is what the filter box's ColumUniqueName points to.
            @__ctrl.DataField = "FullName";
            
            #line default
            #line hidden
            
            #line 331 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.UniqueName = "FullName";
            
            #line default
            #line hidden
            
            #line 331 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.SortExpression = "FullName";
            
            #line default
            #line hidden
            
            #line 331 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The header text is set exactly as shown, including the ## markers. Nothing in this
            // class replaces that text.
            @__ctrl.HeaderText = "##PH_To##";
            
            #line default
            #line hidden
            
            #line 341 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Sets the width of the grid's built-in filter control for this column. It matches the
            // 200px header width.
            @__ctrl.FilterControlWidth = System.Web.UI.WebControls.Unit.Parse("200px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden

            #line 341 "D:\Development\torrira\Agent\SentMsg.ascx"
// Hands the column's header style to __BuildControl__control14, which sets its width.
this.__BuildControl__control14(__ctrl.HeaderStyle);

            #line default
            #line hidden
            return @__ctrl;
        }

        /// <summary>
        /// Creates the filter text box for the Subject column. It has the same setup as the
        /// FullName box, with its own ID and column link.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridTextBox __BuildControl__control17() {
            global::Torrira.Agent.Controls.TorriraGridTextBox @__ctrl;
            @__ctrl = new global::Torrira.Agent.Controls.TorriraGridTextBox();

            #line 350 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 350 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 350 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("200px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            
            #line 351 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "TorriraGridSubjectFilter";
            
            #line default
            #line hidden
            
            #line 352 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Must equal the Subject column's UniqueName set in __BuildControl__control15 so the
            // box is matched to that column.
            @__ctrl.ColumUniqueName = "Subject";
            
            #line default
            #line hidden
            
            #line 353 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AutoPostBack = false;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 349 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the Subject column's filter template: whitespace, the Subject filter box, then
        /// whitespace, in markup order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control16(System.Web.UI.Control @__ctrl) {

            #line 349 "D:\Development\torrira\Agent\SentMsg.ascx"
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 349 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t                    "));

            #line default
            #line hidden

            #line 349 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Torrira.Agent.Controls.TorriraGridTextBox __ctrl1 = this.__BuildControl__control17();

            #line default
            #line hidden

            #line 349 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 349 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t                "));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the literal that shows a row's Subject. It uses the same layout of two static
        /// strings around one bound slot as the FullName literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl __BuildControl__control19() {
            global::System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.DataBoundLiteralControl(2, 1);

            #line 359 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 359 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.SetStaticString(0, "\r\n                         ");
            
            #line default
            #line hidden
            
            #line 359 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control19);
            
            #line default
            #line hidden
            
            #line 363 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.SetStaticString(1, "\r\n                    ");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 359 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Fills the Subject literal for one grid row. It reads Subject from the row's DataItem,
        /// converts it with the current culture and HTML-encodes it, so a null value becomes an
        /// empty cell and markup characters are shown as text.
        /// </summary>
        public void __DataBind__control19(object sender, System.EventArgs e) {

            #line 359 "D:\Development\torrira\Agent\SentMsg.ascx"
       global::System.Web.UI.DataBoundLiteralControl target = ((global::System.Web.UI.DataBoundLiteralControl)(sender));

            #line default
            #line hidden

            #line 359 "D:\Development\torrira\Agent\SentMsg.ascx"
       global::Telerik.Web.UI.GridItem Container;

            #line default
            #line hidden

            #line 359 "D:\Development\torrira\Agent\SentMsg.ascx"
       Container = ((global::Telerik.Web.UI.GridItem)(target.BindingContainer));

            #line default
            #line hidden

            #line 359 "D:\Development\torrira\Agent\SentMsg.ascx"
       // Encoding here keeps subjects containing characters such as "<" or "&" from changing the
       // page structure.
       target.SetDataBoundString(0, System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(global::System.Web.UI.DataBinder.Eval(Container.DataItem, "Subject"), System.Globalization.CultureInfo.CurrentCulture)));
            
            #line default
            #line hidden
        }
        
        #line 358 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the Subject item template for each row by adding the bound Subject literal to the
        /// row's container.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control18(System.Web.UI.Control @__ctrl) {

            #line 358 "D:\Development\torrira\Agent\SentMsg.ascx"
global::System.Web.UI.DataBoundLiteralControl __ctrl1 = this.__BuildControl__control19();

            #line default
            #line hidden

            #line 358 "D:\Development\torrira\Agent\SentMsg.ascx"
 System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 358 "D:\Development\torrira\Agent\SentMsg.ascx"
 @__parser.AddParsedSubObject(__ctrl1);
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Sets the Subject column header to 200px wide, matching its filter box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control20(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {

            #line 367 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("200px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the Subject column with a custom filter template and an encoded item template.
        /// It uses the same structure as the "To" column, with Subject for its data field, unique
        /// name and sort expression.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridTemplateColumn __BuildControl__control15() {
            global::Telerik.Web.UI.GridTemplateColumn @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.GridTemplateColumn();

            #line 348 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.FilterTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control16), null);
            
            #line default
            #line hidden
            
            #line 356 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control18), null);
            
            #line default
            #line hidden
            
            #line 357 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.DataField = "Subject";
            
            #line default
            #line hidden
            
            #line 357 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.UniqueName = "Subject";
            
            #line default
            #line hidden
            
            #line 357 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.SortExpression = "Subject";
            
            #line default
            #line hidden
            
            #line 357 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Set literally, like the other header texts in this class.
            @__ctrl.HeaderText = "##PH_Subject##";
            
            #line default
            #line hidden
            
            #line 367 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.FilterControlWidth = System.Web.UI.WebControls.Unit.Parse("200px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden

            #line 367 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control20(__ctrl.HeaderStyle);

            #line default
            #line hidden
            return @__ctrl;
        }

        /// <summary>
        /// Creates the date picker used to filter the DateReceived column. Its input accepts and
        /// displays dates as day/month/year without leading zeros.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridDatePicker __BuildControl__control23() {
            global::Torrira.Agent.Controls.TorriraGridDatePicker @__ctrl;
            @__ctrl = new global::Torrira.Agent.Controls.TorriraGridDatePicker();

            #line 376 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 376 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 376 "D:\Development\torrira\Agent\SentMsg.ascx"
            // With "d/M/yyyy", day 5 of month 3 is typed and parsed as "5/3/" followed by a
            // four-digit year. Day comes before month, so "3/5" followed by a year would mean the
            // 3rd of month 5.
            @__ctrl.DateInput.DateFormat = "d/M/yyyy";
            
            #line default
            #line hidden
            
            #line 376 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Display uses the same pattern as input, so a date the user enters shows back
            // unchanged.
            @__ctrl.DateInput.DisplayDateFormat = "d/M/yyyy";
            
            #line default
            #line hidden
            
            #line 376 "D:\Development\torrira\Agent\SentMsg.ascx"
            // 150px, narrower than the text filters, matching the DateReceived header width.
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("150px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            
            #line 377 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "TorriraGridDateReceivedFilter";
            
            #line default
            #line hidden
            
            #line 378 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Must equal the UniqueName "DateReceived" set in __BuildControl__control21 so the
            // picker is matched to that column.
            @__ctrl.ColumUniqueName = "DateReceived";
            
            #line default
            #line hidden
            
            #line 379 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AutoPostBack = false;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 375 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the DateReceived column's filter template: whitespace, the date picker, then
        /// whitespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control22(System.Web.UI.Control @__ctrl) {

            #line 375 "D:\Development\torrira\Agent\SentMsg.ascx"
System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 375 "D:\Development\torrira\Agent\SentMsg.ascx"
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                     "));

            #line default
            #line hidden

            #line 375 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Torrira.Agent.Controls.TorriraGridDatePicker __ctrl1 = this.__BuildControl__control23();

            #line default
            #line hidden

            #line 375 "D:\Development\torrira\Agent\SentMsg.ascx"
 @__parser.AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 375 "D:\Development\torrira\Agent\SentMsg.ascx"
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t                "));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the literal that shows a row's DateReceived value, using two static strings
        /// around one bound slot.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl __BuildControl__control25() {
            global::System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.DataBoundLiteralControl(2, 1);

            #line 385 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 385 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.SetStaticString(0, "\r\n                         ");
            
            #line default
            #line hidden
            
            #line 385 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control25);
            
            #line default
            #line hidden
            
            #line 389 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.SetStaticString(1, "\r\n                    ");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 385 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Fills the date literal for one grid row. DataBinder.Eval applies the "{0:d/M/yyyy hh:mm
        /// tt}" format to the DateReceived value, and the result is stored in the bound slot.
        /// </summary>
        public void __DataBind__control25(object sender, System.EventArgs e) {

            #line 385 "D:\Development\torrira\Agent\SentMsg.ascx"
       global::System.Web.UI.DataBoundLiteralControl target = ((global::System.Web.UI.DataBoundLiteralControl)(sender));

            #line default
            #line hidden

            #line 385 "D:\Development\torrira\Agent\SentMsg.ascx"
       global::Telerik.Web.UI.GridItem Container;

            #line default
            #line hidden

            #line 385 "D:\Development\torrira\Agent\SentMsg.ascx"
       Container = ((global::Telerik.Web.UI.GridItem)(target.BindingContainer));

            #line default
            #line hidden

            #line 385 "D:\Development\torrira\Agent\SentMsg.ascx"
       // Example: a value on day 5 of month 3 at 14:07 formats as "5/3/" plus the four-digit year,
       // then " 02:07 PM". The hh pattern gives a 12-hour clock with leading zeros, and the AM/PM
       // marker comes from the current culture. Unlike FullName and Subject, this value is not
       // passed through HtmlEncode.
       target.SetDataBoundString(0, System.Convert.ToString(global::System.Web.UI.DataBinder.Eval(Container.DataItem, "DateReceived", "{0:d/M/yyyy hh:mm tt}"), System.Globalization.CultureInfo.CurrentCulture));
            
            #line default
            #line hidden
        }
        
        #line 384 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the DateReceived item template for each row by adding the formatted date literal
        /// to the row's container.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control24(System.Web.UI.Control @__ctrl) {

            #line 384 "D:\Development\torrira\Agent\SentMsg.ascx"
global::System.Web.UI.DataBoundLiteralControl __ctrl1 = this.__BuildControl__control25();

            #line default
            #line hidden

            #line 384 "D:\Development\torrira\Agent\SentMsg.ascx"
 System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 384 "D:\Development\torrira\Agent\SentMsg.ascx"
 @__parser.AddParsedSubObject(__ctrl1);
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Sets the DateReceived column header to 150px, matching its date picker.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control26(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {

            #line 393 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("150px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the message-send-date column. It sorts on "DateReceived", which is also the
        /// field of the initial descending sort and of the grid's default sort expression.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridTemplateColumn __BuildControl__control21() {
            global::Telerik.Web.UI.GridTemplateColumn @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.GridTemplateColumn();

            #line 374 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.FilterTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control22), null);
            
            #line default
            #line hidden
            
            #line 382 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control24), null);
            
            #line default
            #line hidden
            
            #line 383 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.DataField = "DateReceived";
            
            #line default
            #line hidden
            
            #line 383 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.UniqueName = "DateReceived";
            
            #line default
            #line hidden
            
            #line 383 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.SortExpression = "DateReceived";
            
            #line default
            #line hidden
            
            #line 383 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Set literally, like the other header texts.
            @__ctrl.HeaderText = "##PH_MessageSendDate##";
            
            #line default
            #line hidden
            
            #line 393 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.FilterControlWidth = System.Web.UI.WebControls.Unit.Parse("150px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden

            #line 393 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control26(__ctrl.HeaderStyle);

            #line default
            #line hidden
            return @__ctrl;
        }

        /// <summary>
        /// Creates the filter-apply button shown in the action column's filter row. It is a custom
        /// grid button configured as a filter button that raises the "AddFilter" command.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridButton __BuildControl__control29() {
            global::Torrira.Agent.Controls.TorriraGridButton @__ctrl;
            @__ctrl = new global::Torrira.Agent.Controls.TorriraGridButton();

            #line 400 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 400 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 401 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "TorriraGridFilterButton";
            
            #line default
            #line hidden
            
            #line 402 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("60px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            
            #line 403 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TorriraGridId = "RadGridInBox";
            
            #line default
            #line hidden
            
            #line 404 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The button type selects filter behaviour in the custom button class; the command
            // name below travels with the click.
            @__ctrl.ButtonType = global::Torrira.Agent.Controls.TorriraGridButtonType.FilterButtonType;
            
            #line default
            #line hidden
            
            #line 405 "D:\Development\torrira\Agent\SentMsg.ascx"
            // "AddFilter" is the command name carried by the click. Whatever handles it must match
            // this exact string.
            @__ctrl.CommandName = "AddFilter";
            
            #line default
            #line hidden
            
            #line 406 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Text = "##PH_Filter##";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 408 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Creates the companion button that clears filters. It is configured like the filter
        /// button but with the clear-filter type and the "ClearFilter" command.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridButton __BuildControl__control30() {
            global::Torrira.Agent.Controls.TorriraGridButton @__ctrl;
            @__ctrl = new global::Torrira.Agent.Controls.TorriraGridButton();

            #line 409 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 409 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 409 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "TorriraGridClearFilterButton";
            
            #line default
            #line hidden
            
            #line 409 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("60px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            
            #line 410 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TorriraGridId = "RadGridInBox";
            
            #line default
            #line hidden
            
            #line 410 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Clear-filter type paired with the "ClearFilter" command. The handler must match this
            // exact command name.
            @__ctrl.ButtonType = global::Torrira.Agent.Controls.TorriraGridButtonType.ClearFilterButtonType;
            
            #line default
            #line hidden
            
            #line 410 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.CommandName = "ClearFilter";
            
            #line default
            #line hidden
            
            #line 410 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Text = "##PH_Clear##";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 396 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the action column's filter cell: a div with class "torriraGridFilterButtons"
        /// wrapping the filter and clear buttons. Because the div's opening and closing tags are
        /// separate literals, the two buttons must stay between them for the markup to stay
        /// balanced.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control28(System.Web.UI.Control @__ctrl) {

            #line 396 "D:\Development\torrira\Agent\SentMsg.ascx"
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 396 "D:\Development\torrira\Agent\SentMsg.ascx"
    // Opens the wrapper div. It is closed by the last literal in this method.
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                         <div class=\"torriraGridFilterButtons\">\r\n\t\t\t\t\t        "));

            #line default
            #line hidden

            #line 398 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Torrira.Agent.Controls.TorriraGridButton __ctrl1 = this.__BuildControl__control29();

            #line default
            #line hidden

            #line 398 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 398 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("        \r\n\t\t\t\t\t        "));

            #line default
            #line hidden

            #line 408 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Torrira.Agent.Controls.TorriraGridButton __ctrl2 = this.__BuildControl__control30();

            #line default
            #line hidden

            #line 408 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(__ctrl2);

            #line default
            #line hidden

            #line 408 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    "));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the per-row "view" image button. Its click is handled entirely in the browser by
        /// a script call built at bind time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ImageButton __BuildControl__control32() {
            global::System.Web.UI.WebControls.ImageButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ImageButton();

            #line 421 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 421 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 422 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "ImgSentItemBody";
            
            #line default
            #line hidden
            
            #line 424 "D:\Development\torrira\Agent\SentMsg.ascx"
            // A relative image path, resolved against this control's location because
            // TemplateControl is set to this control.
            @__ctrl.ImageUrl = "./Images/mail_view.png";
            
            #line default
            #line hidden
            
            #line 425 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ToolTip = "##PH_View##";
            
            #line default
            #line hidden
            
            #line 423 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The DataBinding handler builds the client click script from the row's data. Until
            // the row binds, the button has no OnClientClick.
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control32);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 423 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the view button's client click script for one row. It reads MsgId and SenderId
        /// through Eval on the current data item and ItemIndex from the grid item, and joins them
        /// into a call such as DisplaySentMessage('42','7','SENTMSG','3');return false; for MsgId
        /// 42, SenderId 7 and row index 3.
        /// </summary>
        public void __DataBinding__control32(object sender, System.EventArgs e) {

            #line 423 "D:\Development\torrira\Agent\SentMsg.ascx"
       System.Web.UI.WebControls.ImageButton target = ((global::System.Web.UI.WebControls.ImageButton)(sender));

            #line default
            #line hidden

            #line 423 "D:\Development\torrira\Agent\SentMsg.ascx"
       global::Telerik.Web.UI.GridItem Container;

            #line default
            #line hidden

            #line 423 "D:\Development\torrira\Agent\SentMsg.ascx"
       // The grid item is needed for ItemIndex, the row's position in the current page. The
       // message fields come from Eval, which reads the data item being bound. The trailing
       // "return false;" in the script stops the image button from posting the form back, so
       // viewing happens without a round trip.
       Container = ((global::Telerik.Web.UI.GridItem)(target.BindingContainer));

            #line default
            #line hidden

            #line 423 "D:\Development\torrira\Agent\SentMsg.ascx"
       ((System.Web.UI.WebControls.ImageButton)(target)).OnClientClick = System.Convert.ToString("DisplaySentMessage(\'" + Eval("MsgId") + "\',\'" + Eval("SenderId") + "\',\'SENTMSG\',\'" + global::System.Web.UI.DataBinder.Eval(Container, "ItemIndex") + "\');return false;", System.Globalization.CultureInfo.CurrentCulture);
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the per-row delete image button. It asks for confirmation in the browser and
        /// then posts back the "CmdDelete" command with the row's MsgId.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ImageButton __BuildControl__control33() {
            global::System.Web.UI.WebControls.ImageButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ImageButton();

            #line 430 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 430 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 431 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "ImageDeleteSentItem";
            
            #line default
            #line hidden
            
            #line 437 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The browser runs ConfirmDeleteAction first. If it returns false the click is
            // cancelled and no postback happens; if it returns true the normal postback carrying
            // CmdDelete proceeds.
            @__ctrl.OnClientClick = "return ConfirmDeleteAction();";
            
            #line default
            #line hidden
            
            #line 432 "D:\Development\torrira\Agent\SentMsg.ascx"
            // "CmdDelete" is the command name sent with the postback. Whatever handles it must
            // match this exact string.
            @__ctrl.CommandName = "CmdDelete";
            
            #line default
            #line hidden
            
            #line 433 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ImageUrl = "./Images/delete.png";
            
            #line default
            #line hidden
            
            #line 434 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ToolTip = "##PH_Delete##";
            
            #line default
            #line hidden
            
            #line 435 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The handler fills CommandArgument at bind time, so the argument identifies the row's
            // message.
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control33);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 435 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Sets the delete button's CommandArgument to the row's MsgId, converted with the current
        /// culture. For MsgId 42 the postback carries command "CmdDelete" with argument "42".
        /// </summary>
        public void __DataBinding__control33(object sender, System.EventArgs e) {

            #line 435 "D:\Development\torrira\Agent\SentMsg.ascx"
       System.Web.UI.WebControls.ImageButton target = ((global::System.Web.UI.WebControls.ImageButton)(sender));

            #line default
            #line hidden

            #line 435 "D:\Development\torrira\Agent\SentMsg.ascx"
       global::Telerik.Web.UI.GridItem Container;

            #line default
            #line hidden

            #line 435 "D:\Development\torrira\Agent\SentMsg.ascx"
       // The Container variable is declared and set here but only Eval on the current data item is
       // used for the argument. A null MsgId becomes an empty-string argument through
       // Convert.ToString.
       Container = ((global::Telerik.Web.UI.GridItem)(target.BindingContainer));

            #line default
            #line hidden

            #line 435 "D:\Development\torrira\Agent\SentMsg.ascx"
       ((System.Web.UI.WebControls.ImageButton)(target)).CommandArgument = System.Convert.ToString(Eval("MsgId"), System.Globalization.CultureInfo.CurrentCulture);
            
            #line default
            #line hidden
        }
        
        #line 420 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds each row's action cell: a div with class "torriraGridRowButtons" wrapping the
        /// view button and then the delete button. The opening and closing div literals must stay
        /// around the two buttons.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control31(System.Web.UI.Control @__ctrl) {

            #line 420 "D:\Development\torrira\Agent\SentMsg.ascx"
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 420 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <div class=\"torriraGridRowButtons\">\r\n                        "));

            #line default
            #line hidden

            #line 427 "D:\Development\torrira\Agent\SentMsg.ascx"
System.Web.UI.WebControls.ImageButton __ctrl1 = this.__BuildControl__control32();

            #line default
            #line hidden

            #line 427 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 427 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));

            #line default
            #line hidden

            #line 437 "D:\Development\torrira\Agent\SentMsg.ascx"
System.Web.UI.WebControls.ImageButton __ctrl2 = this.__BuildControl__control33();

            #line default
            #line hidden

            #line 437 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(__ctrl2);

            #line default
            #line hidden

            #line 437 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    "));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Sets the action column header to 200px wide.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control34(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {

            #line 444 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("200px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the action column. It has no data field: its filter row holds the filter and
        /// clear buttons and its item cells hold the view and delete buttons. It is marked so it
        /// cannot be sorted, reordered, grouped or resized.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridTemplateColumn __BuildControl__control27() {
            global::Telerik.Web.UI.GridTemplateColumn @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.GridTemplateColumn();

            #line 395 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.FilterTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control28), null);
            
            #line default
            #line hidden
            
            #line 419 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control31), null);
            
            #line default
            #line hidden
            
            #line 440 "D:\Development\torrira\Agent\SentMsg.ascx"
            // "FilterAction" is the only name that identifies this column, since it binds no
            // field.
            @__ctrl.UniqueName = "FilterAction";
            
            #line default
            #line hidden
            
            #line 441 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Filtering through this column posts back automatically, unlike the text and date
            // boxes, which have AutoPostBack off.
            @__ctrl.AutoPostBackOnFilter = true;
            
            #line default
            #line hidden
            
            #line 442 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ShowSortIcon = false;
            
            #line default
            #line hidden
            
            #line 443 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Reorderable = false;
            
            #line default
            #line hidden
            
            #line 444 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Groupable = false;
            
            #line default
            #line hidden
            
            #line 445 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Resizable = false;
            
            #line default
            #line hidden
            
            #line 445 "D:\Development\torrira\Agent\SentMsg.ascx"
            // An empty header, because the column holds only buttons.
            @__ctrl.HeaderText = "";
            
            #line default
            #line hidden
            
            #line 446 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.FilterControlWidth = System.Web.UI.WebControls.Unit.Parse("200px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden

            #line 444 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control34(__ctrl.HeaderStyle);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 328 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Adds the four template columns to the master table in display order: To (FullName),
        /// Subject, send date (DateReceived) and the action column. Changing the order of these Add
        /// calls changes the column order on screen.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control8(global::Telerik.Web.UI.GridColumnCollection @__ctrl) {

            #line 328 "D:\Development\torrira\Agent\SentMsg.ascx"
            global::Telerik.Web.UI.GridTemplateColumn __ctrl1 = this.__BuildControl__control9();

            #line default
            #line hidden

            #line 328 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Each column is built completely before it is added, so its templates and header
            // style are already set when the collection receives it.
            @__ctrl.Add(__ctrl1);
            
            #line default
            #line hidden

            #line 329 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Telerik.Web.UI.GridTemplateColumn __ctrl2 = this.__BuildControl__control15();

            #line default
            #line hidden

            #line 329 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Add(__ctrl2);
            
            #line default
            #line hidden

            #line 370 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Telerik.Web.UI.GridTemplateColumn __ctrl3 = this.__BuildControl__control21();

            #line default
            #line hidden

            #line 370 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Add(__ctrl3);
            
            #line default
            #line hidden

            #line 414 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Telerik.Web.UI.GridTemplateColumn __ctrl4 = this.__BuildControl__control27();

            #line default
            #line hidden

            #line 414 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The action column is added last, so its buttons appear at the right end of each row.
            @__ctrl.Add(__ctrl4);
            
            #line default
            #line hidden
        }
        
        #line 456 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Sets the row indicator column's header width to 20px.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control36(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {

            #line 456 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("20px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the row indicator column. It is hidden, so it takes no visible space even though
        /// its width is set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridRowIndicatorColumn __BuildControl__control35() {
            global::Telerik.Web.UI.GridRowIndicatorColumn @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.GridRowIndicatorColumn();

            #line 456 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Hidden, so the grid shows no indicator column.
            @__ctrl.Visible = false;
            
            #line default
            #line hidden

            #line 456 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control36(__ctrl.HeaderStyle);

            #line default
            #line hidden
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control38(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {

            #line 457 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("19px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the expand/collapse column, hidden in the same way as the row indicator; its
        /// header width is 19px.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridExpandColumn __BuildControl__control37() {
            global::Telerik.Web.UI.GridExpandColumn @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.GridExpandColumn();

            #line 457 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Visible = false;
            
            #line default
            #line hidden

            #line 457 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control38(__ctrl.HeaderStyle);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 312 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Configures the master table view: its data keys, its sort rules, its four columns, and
        /// the hidden indicator and expand columns. The sort expressions are filled before the
        /// columns are added, and the special columns are assigned after the column collection is
        /// built.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control5(global::Telerik.Web.UI.GridTableView @__ctrl) {
            global::Telerik.Web.UI.GridRowIndicatorColumn __ctrl1;
            global::Telerik.Web.UI.GridExpandColumn __ctrl2;

            #line 312 "D:\Development\torrira\Agent\SentMsg.ascx"
            // MsgId and SenderId form the row key on the server. The view and delete buttons read
            // the same two fields, so the data source's rows must expose both.
            @__ctrl.DataKeyNames = new string[] {
                    "MsgId",
                    "SenderId"};
            
            #line default
            #line hidden
            
            #line 326 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AllowNaturalSort = false;
            
            #line default
            #line hidden
            
            #line 327 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Exposes the same keys to client script, so browser code such as the row double-click
            // handler can read a row's MsgId and SenderId without a postback.
            @__ctrl.ClientDataKeyNames = new string[] {
                    "MsgId",
                    "SenderId"};
            
            #line default
            #line hidden
            
            #line 328 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AllowMultiColumnSorting = false;
            
            #line default
            #line hidden

            #line 313 "D:\Development\torrira\Agent\SentMsg.ascx"
// Adds the single DateReceived-descending rule before any user sorting.
this.__BuildControl__control6(__ctrl.SortExpressions);

            #line default
            #line hidden

            #line 328 "D:\Development\torrira\Agent\SentMsg.ascx"
// The cast turns the table's Columns property into the concrete collection type that
// __BuildControl__control8 expects.
this.__BuildControl__control8(((global::Telerik.Web.UI.GridColumnCollection)(__ctrl.Columns)));

            #line default
            #line hidden

            #line 456 "D:\Development\torrira\Agent\SentMsg.ascx"
// The row indicator and expand columns are assigned through dedicated properties rather than added
// to the column collection.
__ctrl1 = this.__BuildControl__control35();

            #line default
            #line hidden

            #line 456 "D:\Development\torrira\Agent\SentMsg.ascx"
@__ctrl.RowIndicatorColumn = __ctrl1;
            
            #line default
            #line hidden

            #line 457 "D:\Development\torrira\Agent\SentMsg.ascx"
__ctrl2 = this.__BuildControl__control37();

            #line default
            #line hidden

            #line 457 "D:\Development\torrira\Agent\SentMsg.ascx"
@__ctrl.ExpandCollapseColumn = __ctrl2;
            
            #line default
            #line hidden
        }
        
        #line 461 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Lets users select a row on the client. Multi-row selection is turned off on the grid
        /// itself, so only one row is selected at a time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control40(global::Telerik.Web.UI.GridSelecting @__ctrl) {

            #line 461 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AllowRowSelect = true;
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Turns on grid scrolling with fixed headers.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control41(global::Telerik.Web.UI.GridScrolling @__ctrl) {

            #line 462 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AllowScroll = true;
            
            #line default
            #line hidden

            #line 462 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Static headers keep the column headers in place while the row area scrolls.
            @__ctrl.UseStaticHeaders = true;
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Names the client function "onSentRowDblClick" as the row double-click handler. The name
        /// must match a function on the client page, or double-clicking a row will fail in the
        /// browser.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control42(global::Telerik.Web.UI.GridClientEvents @__ctrl) {

            #line 466 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.OnRowDblClick = "onSentRowDblClick";
            
            #line default
            #line hidden
        }
        
        #line 460 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Sets the grid's client behaviour: hover highlighting, alternating row styling,
        /// single-row selection, scrolling with static headers and the double-click handler. Each
        /// nested settings object is filled by its own builder.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control39(global::Telerik.Web.UI.GridClientSettings @__ctrl) {
            #line 461 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.EnableRowHoverStyle = true;
            
            #line default
            #line hidden

            #line 461 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.EnableAlternatingItems = true;
            
            #line default
            #line hidden

            #line 461 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control40(__ctrl.Selecting);

            #line default
            #line hidden

            #line 462 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control41(__ctrl.Scrolling);

            #line default
            #line hidden

            #line 466 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control42(__ctrl.ClientEvents);

            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the custom grid settings object holding the default sort expression.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridSettings __BuildControl__control43() {
            global::Torrira.Agent.Controls.TorriraGridSettings @__ctrl;
            @__ctrl = new global::Torrira.Agent.Controls.TorriraGridSettings();

            #line 470 "D:\Development\torrira\Agent\SentMsg.ascx"
            // "DateReceived Desc" matches the initial sort rule in __BuildControl__control7, so
            // the default ordering and the initial sort both put the newest messages first.
            @__ctrl.DefaultSortExpression = "DateReceived Desc";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 302 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Creates the sent-items grid and assigns it to RadGridSentItem. It turns on paging,
        /// sorting and per-column filtering, binds to the data source through its ID, and fills
        /// item styles, the master table, client settings and custom settings through the helper
        /// builders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGrid __BuildControlRadGridSentItem() {
            global::Torrira.Agent.Controls.TorriraGrid @__ctrl;
            @__ctrl = new global::Torrira.Agent.Controls.TorriraGrid();

            #line 302 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The field is assigned before any configuration, so the code-behind and the script
            // block's render method can reach the grid through RadGridSentItem once this has run.
            this.RadGridSentItem = @__ctrl;
            
            #line default
            #line hidden
            
            #line 309 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            
            #line 309 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 310 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "RadGridSentItem";
            
            #line default
            #line hidden
            
            #line 302 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Columns are not generated from the data, so only the four template columns and the
            // two hidden special columns appear.
            @__ctrl.AutoGenerateColumns = false;
            
            #line default
            #line hidden
            
            #line 305 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AllowPaging = true;
            
            #line default
            #line hidden
            
            #line 306 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AllowSorting = true;
            
            #line default
            #line hidden
            
            #line 307 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ShowFooter = true;
            
            #line default
            #line hidden
            
            #line 308 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AllowMultiRowSelection = false;
            
            #line default
            #line hidden
            
            #line 309 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.AllowFilteringByColumn = true;
            
            #line default
            #line hidden
            
            #line 310 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Ten rows per page. With 25 sent messages, for example, the grid shows pages of 10,
            // 10 and 5.
            @__ctrl.PageSize = 10;
            
            #line default
            #line hidden
            
            #line 311 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.BorderWidth = System.Web.UI.WebControls.Unit.Parse("0px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            
            #line 311 "D:\Development\torrira\Agent\SentMsg.ascx"
            // "SentMessageDS" must equal the ID of the ObjectDataSource created in
            // __BuildControlSentMessageDS. The grid finds its data source by this ID, so renaming
            // either one breaks data loading.
            @__ctrl.DataSourceID = "SentMessageDS";
            
            #line default
            #line hidden

            #line 311 "D:\Development\torrira\Agent\SentMsg.ascx"
// The style builders receive the grid's existing style objects and change them in place.
this.__BuildControl__control3(__ctrl.ItemStyle);

            #line default
            #line hidden

            #line 311 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control4(__ctrl.AlternatingItemStyle);

            #line default
            #line hidden

            #line 311 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control5(__ctrl.MasterTableView);

            #line default
            #line hidden

            #line 311 "D:\Development\torrira\Agent\SentMsg.ascx"
this.__BuildControl__control39(__ctrl.ClientSettings);

            #line default
            #line hidden

            #line 469 "D:\Development\torrira\Agent\SentMsg.ascx"
// The custom settings object is built first and then attached through TorriraSettings.
global::Torrira.Agent.Controls.TorriraGridSettings __ctrl1 = this.__BuildControl__control43();

            #line default
            #line hidden

            #line 469 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TorriraSettings = __ctrl1;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 301 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the update panel's content: the grid surrounded by whitespace literals. Because
        /// the grid is created inside this template, RadGridSentItem is set only when the template
        /// is instantiated.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control2(System.Web.UI.Control @__ctrl) {

            #line 301 "D:\Development\torrira\Agent\SentMsg.ascx"
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden

            #line 301 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));

            #line default
            #line hidden

            #line 301 "D:\Development\torrira\Agent\SentMsg.ascx"
global::Torrira.Agent.Controls.TorriraGrid __ctrl1 = this.__BuildControlRadGridSentItem();

            #line default
            #line hidden

            #line 301 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 301 "D:\Development\torrira\Agent\SentMsg.ascx"
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n"));
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the update panel updPSent that hosts the grid. Postbacks from inside the panel,
        /// such as delete and filter commands, can then refresh just this area rather than the
        /// whole page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.UpdatePanel __BuildControlupdPSent() {
            global::System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new global::System.Web.UI.UpdatePanel();

            #line 299 "D:\Development\torrira\Agent\SentMsg.ascx"
            this.updPSent = @__ctrl;
            
            #line default
            #line hidden


            #line 299 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The panel builds its content through __BuildControl__control2 when it instantiates
            // this template, which is when the grid and its RadGridSentItem field come into being.
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control2));
            
            #line default
            #line hidden
            
            #line 299 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "updPSent";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 475 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Creates the object data source that supplies the grid's rows. Its ID must stay
        /// "SentMessageDS" to match the grid's DataSourceID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ObjectDataSource __BuildControlSentMessageDS() {
            global::System.Web.UI.WebControls.ObjectDataSource @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ObjectDataSource();

            #line 475 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Assigns the inherited SentMessageDS field so code-behind code can reach the data
            // source by name.
            this.SentMessageDS = @__ctrl;
            
            #line default
            #line hidden
            
            #line 476 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "SentMessageDS";
            
            #line default
            #line hidden
            
            #line 477 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The data source calls GetSentMessages on Torrira.Agent.DataSource.MessagingDS. Rows
            // must expose FullName, Subject, DateReceived, MsgId and SenderId, because the
            // templates and data keys read those names.
            @__ctrl.SelectMethod = "GetSentMessages";
            
            #line default
            #line hidden
            
            #line 478 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.TypeName = "Torrira.Agent.DataSource.MessagingDS";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 497 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Creates the modal window used for reading a message. It can only be moved and closed,
        /// measures 760 by 400 pixels and has no status bar.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.RadWindow __BuildControlradReadMsgWindow1() {
            global::Telerik.Web.UI.RadWindow @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.RadWindow();

            #line 497 "D:\Development\torrira\Agent\SentMsg.ascx"
            this.radReadMsgWindow1 = @__ctrl;
            
            #line default
            #line hidden
            
            #line 497 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 498 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "radReadMsgWindow1";
            
            #line default
            #line hidden
            
            #line 499 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Only the close and move behaviours are enabled, so the window cannot be resized,
            // minimised or maximised.
            @__ctrl.Behaviors = global::Telerik.Web.UI.WindowBehaviors.Close | global::Telerik.Web.UI.WindowBehaviors.Move;
            
            #line default
            #line hidden
            
            #line 500 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Modal = true;
            
            #line default
            #line hidden
            
            #line 501 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Height = System.Web.UI.WebControls.Unit.Parse("400px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            
            #line 502 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The window is destroyed when it is closed, so each opening starts with a fresh
            // instance rather than the previous content.
            @__ctrl.DestroyOnClose = true;
            
            #line default
            #line hidden
            
            #line 503 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.VisibleStatusbar = false;
            
            #line default
            #line hidden
            
            #line 503 "D:\Development\torrira\Agent\SentMsg.ascx"
            // The window is placed relative to the element with ID "RadWinReadItem".
            @__ctrl.OffsetElementID = "RadWinReadItem";
            
            #line default
            #line hidden
            
            #line 504 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("760px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 497 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Adds the read-message window to the window manager's collection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control44(global::Telerik.Web.UI.WindowCollection @__ctrl) {

            #line 497 "D:\Development\torrira\Agent\SentMsg.ascx"
            global::Telerik.Web.UI.RadWindow __ctrl1 = this.__BuildControlradReadMsgWindow1();

            #line default
            #line hidden

            #line 497 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Add(__ctrl1);
            
            #line default
            #line hidden
        }

        /// <summary>
        /// Creates the modal window manager RadWMViewDetails and registers the read-message window
        /// under it. Its width, behaviours and status bar setting match those of the window itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.RadWindowManager __BuildControlRadWMViewDetails() {
            global::Telerik.Web.UI.RadWindowManager @__ctrl;
            @__ctrl = new global::Telerik.Web.UI.RadWindowManager();

            #line 493 "D:\Development\torrira\Agent\SentMsg.ascx"
            this.RadWMViewDetails = @__ctrl;
            
            #line default
            #line hidden
            
            #line 496 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            
            #line 496 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.ID = "RadWMViewDetails";
            
            #line default
            #line hidden
            
            #line 496 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Modal = true;
            
            #line default
            #line hidden
            
            #line 497 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Parse("760px", new System.Globalization.CultureInfo(""));
            
            #line default
            #line hidden
            
            #line 498 "D:\Development\torrira\Agent\SentMsg.ascx"
            // Windows are not reloaded every time they are shown, so reopening a window that still
            // exists keeps its loaded content.
            @__ctrl.ReloadOnShow = false;
            
            #line default
            #line hidden
            
            #line 499 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.Behaviors = global::Telerik.Web.UI.WindowBehaviors.Close | global::Telerik.Web.UI.WindowBehaviors.Move;
            
            #line default
            #line hidden
            
            #line 502 "D:\Development\torrira\Agent\SentMsg.ascx"
            @__ctrl.VisibleStatusbar = false;
            
            #line default
            #line hidden

            #line 497 "D:\Development\torrira\Agent\SentMsg.ascx"
// The cast gives __BuildControl__control44 the concrete WindowCollection type it expects.
this.__BuildControl__control44(((global::Telerik.Web.UI.WindowCollection)(__ctrl.Windows)));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Builds the top level of this control. It turns off view state and adds, in order, a
        /// style literal, the script block, the update panel, the data source and the window
        /// manager, with whitespace literals between them. This order is the order in which the
        /// parts render.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.sentmsg_ascx @__ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
            // View state is turned off for this control and, through inheritance, for its child
            // controls. Grid state such as the current page or sort that relies on view state is
            // therefore not kept across postbacks by the control itself.
            @__ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
    // Emits a few blank lines and an empty style element before the script.
    __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n<style type=\"text/css\">\r\n</style>\r\n\r\n"));

            #line default
            #line hidden

            #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
// The script block is added before the update panel, so the RefreshSentItems script is written
// ahead of the grid markup.
global::Telerik.Web.UI.RadScriptBlock __ctrl1 = this.__BuildControlRadCodeBlock3();

            #line default
            #line hidden

            #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
    __parser.AddParsedSubObject(__ctrl1);

            #line default
            #line hidden

            #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
    __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));

            #line default
            #line hidden

            #line 299 "D:\Development\torrira\Agent\SentMsg.ascx"
// The update panel, and through its template the grid, follows the script block.
System.Web.UI.UpdatePanel __ctrl2 = this.__BuildControlupdPSent();

            #line default
            #line hidden

            #line 299 "D:\Development\torrira\Agent\SentMsg.ascx"
    __parser.AddParsedSubObject(__ctrl2);

            #line default
            #line hidden

            #line 299 "D:\Development\torrira\Agent\SentMsg.ascx"
    __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n  \r\n"));

            #line default
            #line hidden

            #line 475 "D:\Development\torrira\Agent\SentMsg.ascx"
// The data source is a sibling of the update panel rather than inside it, so it is found by ID
// from the grid.
global::System.Web.UI.WebControls.ObjectDataSource __ctrl3 = this.__BuildControlSentMessageDS();

            #line default
            #line hidden

            #line 475 "D:\Development\torrira\Agent\SentMsg.ascx"
    __parser.AddParsedSubObject(__ctrl3);

            #line default
            #line hidden

            #line 475 "D:\Development\torrira\Agent\SentMsg.ascx"
    __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n        \r\n"));

            #line default
            #line hidden

            #line 493 "D:\Development\torrira\Agent\SentMsg.ascx"
// The window manager is added last, after the data source.
global::Telerik.Web.UI.RadWindowManager __ctrl4 = this.__BuildControlRadWMViewDetails();

            #line default
            #line hidden

            #line 493 "D:\Development\torrira\Agent\SentMsg.ascx"
    __parser.AddParsedSubObject(__ctrl4);

            #line default
            #line hidden

            #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
    __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("      "));

            #line default
            #line hidden
        }
        
        #line 1 "D:\Development\torrira\Agent\SentMsg.ascx"
        /// <summary>
        /// Runs when the control is being initialised. It first lets the base class run, then
        /// points the control at the shared string resource, then builds the whole control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base class must initialise before the string resource and the child controls are
            // set up.
            base.FrameworkInitialize();
            // Points the control at the resource cached by the constructor, starting at offset 0.
            // This must come before any render that calls WriteUTF8ResourceString, since that call
            // reads from this resource.
            base.SetStringResourcePointer(global::ASP.sentmsg_ascx.__stringResource, 0);
            // Builds the full control tree onto this instance. After this call the fields for the
            // script block, update panel, data source and window manager are assigned; the grid's
            // field is set once the update panel instantiates its content template.
            this.__BuildControlTree(this);
        }
    }
}
