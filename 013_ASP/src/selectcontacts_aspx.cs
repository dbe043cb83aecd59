/*
 * Builds and serves a page where a user picks contacts from a paged, sortable, filterable
 * multi-select grid and fills a recipient box from that choice. The first constructor call caches
 * the page's string resource and file dependencies in static fields. FrameworkInitialize then
 * points the instance at that resource, builds the whole control tree through nested builder
 * methods, and turns on request validation. Each builder creates one control, sets its properties,
 * stores it in a page field where one exists, and attaches its children in markup order. Grid rows
 * come from an object data source when the grid binds, and each cell fills itself in a DataBinding
 * handler.
 */
namespace ASP {
    using System;
    using Telerik.Web.UI;
    using System.Web;
    using System.Web.UI;
    
    
    #line 1 "selectcontacts.aspx"
    using Torrira.Agent;

    
    #line default
    #line hidden
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI.HtmlControls;
    using Torrira.Agent.Controls;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Torrira.Agent.DataSource;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Globalization;
    using System.Web.DynamicData;
    using System.Web.ApplicationServices;
    
    
    #line 1 "selectcontacts.aspx"
    // Request handler for the contact-picker page. It derives from Torrira.Agent.SelectContacts,
    // which declares the control fields assigned below (RadGridContacts, btnClose, textBoxTo and
    // the rest) and the btnClose_Click handler. It implements IRequiresSessionState, so ASP.NET
    // loads session state with read-write access before the page runs. Every request gets a new
    // instance, but the three static fields below are shared by all instances of this type.
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    
    #line default
    #line hidden
    
    #line 1 "selectcontacts.aspx"
    public class selectcontacts_aspx : Torrira.Agent.SelectContacts, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the first instance has filled the two shared fields below. While it is false,
        /// each new instance reads the resource and builds the dependency list again. Because it is
        /// static, one flag covers every request to this page type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handle to the page's string resource. The first constructor call reads it, and
        /// FrameworkInitialize passes it to SetStringResourcePointer on every instance. The
        /// resource-backed literals and the WriteUTF8ResourceString calls read their text through
        /// that pointer.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the dependency list built in the constructor. FrameworkInitialize adds
        /// it to each instance, so the one markup file it lists is registered as a dependency of
        /// the page.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public selectcontacts_aspx() {
            // Set on every instance, before the first-instance check, because the page base class
            // uses the app-relative path when it resolves "~/" and relative URLs for this page.
            this.AppRelativeVirtualPath = "~/SelectContacts.aspx";
            // Only an instance that finds __initialized false does the one-time work. The flag is
            // set last, so if ReadStringResource or GetWrappedFileDependencies throws, the flag
            // stays false and the next instance tries again.
            if ((global::ASP.selectcontacts_aspx.@__initialized == false)) {
                global::ASP.selectcontacts_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                // There is a single dependency: the page's own markup file, given by the same path
                // as AppRelativeVirtualPath.
                dependencies[0] = "~/SelectContacts.aspx";
                global::ASP.selectcontacts_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.selectcontacts_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        ///Profile property.
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the request's profile to DefaultProfile. The cast gives null when
                // Context.Profile is null, and throws InvalidCastException when the configured
                // profile object is of another type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///ApplicationInstance property.
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Casts the running HttpApplication to global_asax. The cast throws
                // InvalidCastException if the application instance is of a different type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        #pragma warning disable 1591
        
        /// <summary>
        ///__BuildControl__control2 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control2() {
            
            #line 7 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            // Builds a meta tag. The http-equiv value is written as a raw attribute through
            // IAttributeAccessor, so it renders exactly as given.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();

            #line default
            #line hidden
            
            #line 7 "selectcontacts.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Page-Enter");

            #line default
            #line hidden
            
            #line 7 "selectcontacts.aspx"
            // The Page-Exit tag built next uses the same content string.
            @__ctrl.Content = "blendTrans(Duration=0)";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control3 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3() {
            
            #line 8 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            // Twin of the Page-Enter builder above. Only the http-equiv value differs, and both
            // tags end up as the first two children of the head.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();

            #line default
            #line hidden
            
            #line 8 "selectcontacts.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Page-Exit");

            #line default
            #line hidden
            
            #line 8 "selectcontacts.aspx"
            @__ctrl.Content = "blendTrans(Duration=0)";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control4 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control4() {
            
            #line 15 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            // Builds the stylesheet link. Href is relative, so the browser resolves it against the
            // page's own URL. The rel and type values are raw attributes set through
            // IAttributeAccessor.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();

            #line default
            #line hidden
            
            #line 15 "selectcontacts.aspx"
            @__ctrl.Href = "css/PH_SelectContact.css";

            #line default
            #line hidden
            
            #line 15 "selectcontacts.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");

            #line default
            #line hidden
            
            #line 15 "selectcontacts.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control5 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control5() {
            
            #line 16 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            // Builds the title element. Its text is added as a parsed literal child rather than
            // set through a property, so it renders exactly as the placeholder string written
            // below.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();

            #line default
            #line hidden
            
            #line 16 "selectcontacts.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));


            #line default
            #line hidden
            
            #line 16 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("##PH_ContactList##"));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlRadCodeBlock2 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.RadCodeBlock __BuildControlRadCodeBlock2() {
            Telerik.Web.UI.RadCodeBlock @__ctrl;
            // Code block whose output embeds the grid's client ID. It gets no child controls. Its
            // whole output comes from the render delegate set below.
            @__ctrl = new Telerik.Web.UI.RadCodeBlock();

            #line 20 "selectcontacts.aspx"
            // Stored in the RadCodeBlock2 field so that other page code can reach the block by
            // that field.
            this.RadCodeBlock2 = @__ctrl;
            @__ctrl.ID = "RadCodeBlock2";

            #line default
            #line hidden
            // SetRenderMethodDelegate makes the block render by calling __RenderRadCodeBlock2
            // instead of rendering child controls. As a result, its text is produced at render
            // time, not while the tree is built.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderRadCodeBlock2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Render callback for RadCodeBlock2. It writes a stored run of text from the page's string
        /// resource, then the grid's ClientID, then a second stored run. It reads the
        /// RadGridContacts field, which is set only when the form subtree is built.
        /// __BuildControlTree builds the head before the form, but all building finishes before
        /// rendering starts, so the field is set by the time this runs.
        /// </summary>
        private void @__RenderRadCodeBlock2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 319741, 2282, true);
            // The ClientID is read from the live control rather than typed in, so the emitted text
            // follows any naming-container prefix the grid's rendered ID carries.
            @__w.Write(this.RadGridContacts.ClientID);
            this.WriteUTF8ResourceString(@__w, 322023, 1523, true);
        }
        
        /// <summary>
        ///__BuildControlHead1 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            
            #line 6 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            // Creates the head element. The string argument is the tag name to render.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");

            #line default
            #line hidden
            
            #line 6 "selectcontacts.aspx"
            // The head is kept in the Head1 field so page code can reach it directly.
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";

            #line default
            #line hidden
            
            #line 6 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlMeta @__ctrl2;
            // The four head children are built first and attached afterwards. Each builder returns
            // a new control and touches nothing shared, so splitting the build and attach steps
            // does not change the result.
            @__ctrl2 = this.__BuildControl__control2();


            System.Web.UI.HtmlControls.HtmlMeta @__ctrl3;
            @__ctrl3 = this.__BuildControl__control3();


            System.Web.UI.HtmlControls.HtmlLink @__ctrl4;
            @__ctrl4 = this.__BuildControl__control4();


            System.Web.UI.HtmlControls.HtmlTitle @__ctrl5;
            @__ctrl5 = this.__BuildControl__control5();


            // Children are added through IParserAccessor.AddParsedSubObject and render in the
            // order added: the two meta tags, the stylesheet link, the title, a resource-backed
            // literal, and then the code block.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            
            #line default
            #line hidden
            
            #line 7 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 8 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);

            
            #line default
            #line hidden
            
            #line 15 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl4);

            
            #line default
            #line hidden
            
            #line 16 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl5);

            
            #line default
            #line hidden
            
            #line 18 "selectcontacts.aspx"
            // CreateResourceBasedLiteralControl makes a literal whose text is read from the page's
            // string resource. It relies on SetStringResourcePointer having already run in
            // FrameworkInitialize.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(323546, 260, true));

            
            #line default
            #line hidden
            
            #line 20 "selectcontacts.aspx"

            Telerik.Web.UI.RadCodeBlock @__ctrl6;
            // The code block is the head's last child, so its text renders after the stylesheet
            // link and the title.
            @__ctrl6 = this.__BuildControlRadCodeBlock2();

            
            #line default
            #line hidden
            
            #line 20 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl6);

            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlSriptMng1 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.RadScriptManager __BuildControlSriptMng1() {
            Telerik.Web.UI.RadScriptManager @__ctrl;
            // Script manager for the page. It is placed first inside DivSelectContact, ahead of
            // the data source and the grid, and the Telerik grid relies on a script manager being
            // on the page to register its client scripts.
            @__ctrl = new Telerik.Web.UI.RadScriptManager();

            #line 24 "selectcontacts.aspx"
            this.SriptMng1 = @__ctrl;
            @__ctrl.ID = "SriptMng1";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlUserDataDS builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ObjectDataSource __BuildControlUserDataDS() {
            global::System.Web.UI.WebControls.ObjectDataSource @__ctrl;
            // Object data source behind the grid. When the grid asks for data, it resolves the
            // type named in TypeName by reflection and calls its GetUserContactList method. Both
            // names are plain strings, so renaming that type or method breaks only at run time,
            // when the grid binds.
            @__ctrl = new global::System.Web.UI.WebControls.ObjectDataSource();

            #line 24 "selectcontacts.aspx"
            // The ID UserDataDS is the name the grid's DataSourceID refers to. If one is changed
            // without the other, the grid cannot find its data source and throws an HttpException
            // when it binds.
            this.UserDataDS = @__ctrl;
            @__ctrl.ID = "UserDataDS";

            #line default
            #line hidden
            
            #line 24 "selectcontacts.aspx"
            @__ctrl.SelectMethod = "GetUserContactList";

            #line default
            #line hidden
            
            #line 24 "selectcontacts.aspx"
            @__ctrl.TypeName = "Torrira.Agent.DataSource.UserDataDS";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control9 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control9(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            
            #line 35 "selectcontacts.aspx"
            // The header width of the checkbox column is fixed at 20 pixels.
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(20D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control8 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridClientSelectColumn __BuildControl__control8() {
            
            #line 34 "selectcontacts.aspx"

            Telerik.Web.UI.GridClientSelectColumn @__ctrl;
            // Checkbox column that selects rows in the browser. It is not reorderable. It has no
            // filter icon and does not post back on filter, so it offers no filtering of its own.
            @__ctrl = new Telerik.Web.UI.GridClientSelectColumn();

            #line default
            #line hidden
            
            #line 34 "selectcontacts.aspx"
            @__ctrl.Reorderable = false;

            #line default
            #line hidden
            
            #line 34 "selectcontacts.aspx"
            @__ctrl.AutoPostBackOnFilter = false;

            #line default
            #line hidden
            
            #line 34 "selectcontacts.aspx"
            @__ctrl.ShowFilterIcon = false;

            #line default
            #line hidden
            
            #line 34 "selectcontacts.aspx"
            // With the UniqueName ClientSelectColumn, code can look this column up by name in the
            // grid's Columns collection.
            @__ctrl.UniqueName = "ClientSelectColumn";

            #line default
            #line hidden
            
            #line 34 "selectcontacts.aspx"
            // The header style goes through a separate builder. That builder receives the column's
            // existing HeaderStyle object and changes it in place rather than replacing it.
            this.__BuildControl__control9(@__ctrl.HeaderStyle);



            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control12 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridTextBox __BuildControl__control12() {
            Torrira.Agent.Controls.TorriraGridTextBox @__ctrl;
            // Filter box for the project column. TemplateControl and ApplyStyleSheetSkin are set
            // before the other properties, so any values a stylesheet skin supplies are then
            // overwritten by the explicit Width and other settings below.
            @__ctrl = new Torrira.Agent.Controls.TorriraGridTextBox();

            #line 44 "selectcontacts.aspx"
            @__ctrl.TemplateControl = this;

            #line default
            #line hidden
            
            #line 44 "selectcontacts.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 44 "selectcontacts.aspx"
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(140D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 44 "selectcontacts.aspx"
            @__ctrl.ID = "TorriraGridProjectNameFilter";

            #line default
            #line hidden
            
            #line 44 "selectcontacts.aspx"
            // The ColumUniqueName ProjectName equals the UniqueName of the column whose filter
            // template holds this box.
            @__ctrl.ColumUniqueName = "ProjectName";

            #line default
            #line hidden
            
            #line 44 "selectcontacts.aspx"
            // With AutoPostBack false, editing the box does not post back by itself. The filter
            // row's AddFilter and ClearFilter buttons in the last column are the controls that
            // carry filter commands.
            @__ctrl.AutoPostBack = false;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control11 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control11(global::System.Web.UI.Control @__ctrl) {
            
            #line 43 "selectcontacts.aspx"

            // Filter template body for the project column. The grid calls it for each container it
            // instantiates the template into, and each call builds a new text box. The two
            // literals around the box only add whitespace.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            
            #line default
            #line hidden
            
            #line 43 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));

            
            #line default
            #line hidden
            
            #line 44 "selectcontacts.aspx"

            Torrira.Agent.Controls.TorriraGridTextBox @__ctrl2;
            @__ctrl2 = this.__BuildControl__control12();


            #line default
            #line hidden
            
            #line 44 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 45 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));

            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control14 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.DataBoundLiteralControl __BuildControl__control14() {
            global::System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Item cell for the project column. It has two static strings around one bound slot,
            // so it renders static 0, the project name, then static 1. Both static strings are
            // only whitespace.
            @__ctrl = new global::System.Web.UI.DataBoundLiteralControl(2, 1);

            #line 51 "selectcontacts.aspx"
            @__ctrl.TemplateControl = this;

            #line default
            #line hidden
            
            #line 51 "selectcontacts.aspx"
            @__ctrl.SetStaticString(0, "\r\n                                 ");

            #line default
            #line hidden
            
            #line 51 "selectcontacts.aspx"
            @__ctrl.SetStaticString(1, "\r\n                            ");

            #line default
            #line hidden

            #line 49 "selectcontacts.aspx"
            // The value is filled in on DataBinding rather than here, because the row's data item
            // exists only when the grid binds that row.
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control14);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__DataBind__control14 builder method.
        ///</summary>
        public void __DataBind__control14(object sender, System.EventArgs e) {
            
            #line 49 "selectcontacts.aspx"
            // DataBinding handler for the project cell. It takes the literal from sender, treats
            // the literal's BindingContainer as the grid row, and writes that row's ProjectName
            // into bound slot 0.
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));

            #line default
            #line hidden
            
            #line 49 "selectcontacts.aspx"
            Telerik.Web.UI.GridItem Container;

            #line default
            #line hidden

            #line 49 "selectcontacts.aspx"
            // The cast assumes the literal sits inside a Telerik GridItem. Under any other binding
            // container it throws InvalidCastException.
            Container = ((Telerik.Web.UI.GridItem)(@__ctrl.BindingContainer));

            #line default
            #line hidden
            
            #line 49 "selectcontacts.aspx"
            // DataBinder.Eval reads ProjectName by reflection, and a missing property throws
            // HttpException. Convert.ToString with the current culture turns null or DBNull into
            // an empty string and formats numbers by the request culture. For example, 1234.5
            // becomes "1234,5" under a German culture.
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "ProjectName"), System.Globalization.CultureInfo.CurrentCulture));

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control13 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control13(global::System.Web.UI.Control @__ctrl) {
            
            #line 48 "selectcontacts.aspx"

            System.Web.UI.DataBoundLiteralControl @__ctrl2;
            // Item template body. It builds the bound literal and adds it as the only child of the
            // cell container, once for each data row.
            @__ctrl2 = this.__BuildControl__control14();


            #line default
            #line hidden
            
            #line 48 "selectcontacts.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));


            #line default
            #line hidden
            
            #line 48 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control15 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control15(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            
            #line 57 "selectcontacts.aspx"
            // The header is 140 pixels wide, the same figure used for the project filter box and
            // the column's FilterControlWidth.
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(140D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control10 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridTemplateColumn __BuildControl__control10() {
            
            #line 36 "selectcontacts.aspx"

            Telerik.Web.UI.GridTemplateColumn @__ctrl;
            // Project column. It is a template column whose filter cell and item cell come from
            // the builders above, each wrapped in a CompiledBindableTemplateBuilder. The null
            // second argument means no values are extracted back out of the template, so the
            // column only displays data.
            @__ctrl = new Telerik.Web.UI.GridTemplateColumn();

            #line default
            #line hidden
            
            #line 36 "selectcontacts.aspx"
            @__ctrl.FilterTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control11), null);

            #line default
            #line hidden
            
            #line 47 "selectcontacts.aspx"
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control13), null);

            #line default
            #line hidden
            
            #line 47 "selectcontacts.aspx"
            // DataField, UniqueName and SortExpression all use ProjectName. The initial sort
            // expression and the default sort string further down also name it, so renaming the
            // underlying property means changing every one of these.
            @__ctrl.DataField = "ProjectName";

            #line default
            #line hidden
            
            #line 47 "selectcontacts.aspx"
            @__ctrl.UniqueName = "ProjectName";

            #line default
            #line hidden
            
            #line 47 "selectcontacts.aspx"
            @__ctrl.SortExpression = "ProjectName";

            #line default
            #line hidden
            
            #line 47 "selectcontacts.aspx"
            // The header text is the placeholder string exactly as written.
            @__ctrl.HeaderText = "##PH_Project##";

            #line default
            #line hidden
            
            #line 36 "selectcontacts.aspx"
            // FilterControlWidth is 140 pixels, matching the explicit width given to
            // TorriraGridProjectNameFilter.
            @__ctrl.FilterControlWidth = new System.Web.UI.WebControls.Unit(140D, System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 36 "selectcontacts.aspx"
            this.__BuildControl__control15(@__ctrl.HeaderStyle);



            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control18 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridTextBox __BuildControl__control18() {
            Torrira.Agent.Controls.TorriraGridTextBox @__ctrl;
            // Filter box for the user-name column. It is built like the project box but is 150
            // pixels wide and is named for the UserName column.
            @__ctrl = new Torrira.Agent.Controls.TorriraGridTextBox();

            #line 66 "selectcontacts.aspx"
            @__ctrl.TemplateControl = this;

            #line default
            #line hidden
            
            #line 66 "selectcontacts.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 66 "selectcontacts.aspx"
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(150D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 66 "selectcontacts.aspx"
            @__ctrl.ID = "TorriraGridUserNameFilter";

            #line default
            #line hidden
            
            #line 66 "selectcontacts.aspx"
            @__ctrl.ColumUniqueName = "UserName";

            #line default
            #line hidden
            
            #line 66 "selectcontacts.aspx"
            @__ctrl.AutoPostBack = false;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control17 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control17(global::System.Web.UI.Control @__ctrl) {
            
            #line 65 "selectcontacts.aspx"

            // Filter template body for the user-name column: whitespace, the
            // TorriraGridUserNameFilter box, then whitespace.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            
            #line default
            #line hidden
            
            #line 65 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));

            
            #line default
            #line hidden
            
            #line 66 "selectcontacts.aspx"

            Torrira.Agent.Controls.TorriraGridTextBox @__ctrl2;
            @__ctrl2 = this.__BuildControl__control18();


            #line default
            #line hidden
            
            #line 66 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 67 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));

            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control20 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.DataBoundLiteralControl __BuildControl__control20() {
            global::System.Web.UI.DataBoundLiteralControl @__ctrl;
            // User-name cell. It has the same layout as the project cell (two static strings, one
            // bound slot), with UserName in the bound slot.
            @__ctrl = new global::System.Web.UI.DataBoundLiteralControl(2, 1);

            #line 73 "selectcontacts.aspx"
            @__ctrl.TemplateControl = this;

            #line default
            #line hidden
            
            #line 73 "selectcontacts.aspx"
            @__ctrl.SetStaticString(0, "\r\n                                 ");

            #line default
            #line hidden
            
            #line 73 "selectcontacts.aspx"
            @__ctrl.SetStaticString(1, "\r\n                            ");

            #line default
            #line hidden

            #line 71 "selectcontacts.aspx"
            // Attaches the UserName handler. Without this subscription, the cell would render only
            // its whitespace.
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control20);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__DataBind__control20 builder method.
        ///</summary>
        public void __DataBind__control20(object sender, System.EventArgs e) {
            
            #line 71 "selectcontacts.aspx"
            // DataBinding handler for the user-name cell. It follows the same steps as the project
            // handler, and only the field name differs.
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));

            #line default
            #line hidden
            
            #line 71 "selectcontacts.aspx"
            Telerik.Web.UI.GridItem Container;

            #line default
            #line hidden

            #line 71 "selectcontacts.aspx"
            Container = ((Telerik.Web.UI.GridItem)(@__ctrl.BindingContainer));

            #line default
            #line hidden
            
            #line 71 "selectcontacts.aspx"
            // UserName is also one of the table view's DataKeyNames, so the same value is kept on
            // the server as part of each row's key.
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "UserName"), System.Globalization.CultureInfo.CurrentCulture));

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control19 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control19(global::System.Web.UI.Control @__ctrl) {
            
            #line 70 "selectcontacts.aspx"

            System.Web.UI.DataBoundLiteralControl @__ctrl2;
            // Builds the bound literal and adds it as the cell container's single child.
            @__ctrl2 = this.__BuildControl__control20();


            #line default
            #line hidden
            
            #line 70 "selectcontacts.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));


            #line default
            #line hidden
            
            #line 70 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control21 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control21(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            
            #line 79 "selectcontacts.aspx"
            // The header is 150 pixels wide, the same figure as this column's filter box and
            // FilterControlWidth.
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(150D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control16 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridTemplateColumn __BuildControl__control16() {
            
            #line 58 "selectcontacts.aspx"

            Telerik.Web.UI.GridTemplateColumn @__ctrl;
            // User-name column. It has the same structure as the project column, with UserName as
            // data field, unique name and sort expression.
            @__ctrl = new Telerik.Web.UI.GridTemplateColumn();

            #line default
            #line hidden
            
            #line 58 "selectcontacts.aspx"
            @__ctrl.FilterTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control17), null);

            #line default
            #line hidden
            
            #line 69 "selectcontacts.aspx"
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control19), null);

            #line default
            #line hidden
            
            #line 69 "selectcontacts.aspx"
            @__ctrl.DataField = "UserName";

            #line default
            #line hidden
            
            #line 69 "selectcontacts.aspx"
            @__ctrl.UniqueName = "UserName";

            #line default
            #line hidden
            
            #line 69 "selectcontacts.aspx"
            @__ctrl.SortExpression = "UserName";

            #line default
            #line hidden
            
            #line 69 "selectcontacts.aspx"
            @__ctrl.HeaderText = "##PH_Username##";

            #line default
            #line hidden
            
            #line 58 "selectcontacts.aspx"
            @__ctrl.FilterControlWidth = new System.Web.UI.WebControls.Unit(150D, System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 58 "selectcontacts.aspx"
            this.__BuildControl__control21(@__ctrl.HeaderStyle);



            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control24 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridTextBox __BuildControl__control24() {
            Torrira.Agent.Controls.TorriraGridTextBox @__ctrl;
            // Filter box for the full-name column. It is 110 pixels wide, has ColumUniqueName
            // FullName, and does not post back on its own.
            @__ctrl = new Torrira.Agent.Controls.TorriraGridTextBox();

            #line 88 "selectcontacts.aspx"
            @__ctrl.TemplateControl = this;

            #line default
            #line hidden
            
            #line 88 "selectcontacts.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 88 "selectcontacts.aspx"
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(110D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 88 "selectcontacts.aspx"
            @__ctrl.ID = "TorriraGridFullNameFilter";

            #line default
            #line hidden
            
            #line 88 "selectcontacts.aspx"
            @__ctrl.ColumUniqueName = "FullName";

            #line default
            #line hidden
            
            #line 88 "selectcontacts.aspx"
            @__ctrl.AutoPostBack = false;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control23 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control23(global::System.Web.UI.Control @__ctrl) {
            
            #line 87 "selectcontacts.aspx"

            // Filter template body for the full-name column: whitespace, the
            // TorriraGridFullNameFilter box, then whitespace.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            
            #line default
            #line hidden
            
            #line 87 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));

            
            #line default
            #line hidden
            
            #line 88 "selectcontacts.aspx"

            Torrira.Agent.Controls.TorriraGridTextBox @__ctrl2;
            @__ctrl2 = this.__BuildControl__control24();


            #line default
            #line hidden
            
            #line 88 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 89 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));

            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control26 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.DataBoundLiteralControl __BuildControl__control26() {
            global::System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Three static strings and two bound slots render interleaved: static 0, FirstName,
            // static 1 ("&nbsp" plus whitespace), LastName, static 2. A name "Ann" / "Lee"
            // therefore shows with a non-breaking space between the two parts.
            @__ctrl = new global::System.Web.UI.DataBoundLiteralControl(3, 2);

            #line 95 "selectcontacts.aspx"
            @__ctrl.TemplateControl = this;

            #line default
            #line hidden
            
            #line 95 "selectcontacts.aspx"
            @__ctrl.SetStaticString(0, "\r\n                                ");

            #line default
            #line hidden
            
            #line 95 "selectcontacts.aspx"
            @__ctrl.SetStaticString(1, "&nbsp\r\n                                ");

            #line default
            #line hidden
            
            #line 95 "selectcontacts.aspx"
            @__ctrl.SetStaticString(2, "\r\n                            ");

            #line default
            #line hidden

            #line 93 "selectcontacts.aspx"
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control26);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__DataBind__control26 builder method.
        ///</summary>
        public void __DataBind__control26(object sender, System.EventArgs e) {
            
            #line 93 "selectcontacts.aspx"
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // DataBinding handler for the name cell. It fills slot 0 with FirstName and slot 1
            // with LastName, both from the same data item. A null value becomes an empty string,
            // so a contact with no last name renders as just the first name followed by the static
            // separator text.
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));

            #line default
            #line hidden
            
            #line 93 "selectcontacts.aspx"
            Telerik.Web.UI.GridItem Container;

            #line default
            #line hidden

            #line 93 "selectcontacts.aspx"
            Container = ((Telerik.Web.UI.GridItem)(@__ctrl.BindingContainer));

            #line default
            #line hidden
            
            #line 93 "selectcontacts.aspx"
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "FirstName"), System.Globalization.CultureInfo.CurrentCulture));

            #line default
            #line hidden
            
            #line 93 "selectcontacts.aspx"
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "LastName"), System.Globalization.CultureInfo.CurrentCulture));

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control25 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control25(global::System.Web.UI.Control @__ctrl) {
            
            #line 92 "selectcontacts.aspx"

            System.Web.UI.DataBoundLiteralControl @__ctrl2;
            // Builds the two-slot name literal and adds it as the cell container's only child.
            @__ctrl2 = this.__BuildControl__control26();


            #line default
            #line hidden
            
            #line 92 "selectcontacts.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));


            #line default
            #line hidden
            
            #line 92 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control27 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control27(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            
            #line 102 "selectcontacts.aspx"
            // The header is 110 pixels wide, matching the full-name filter box and this column's
            // FilterControlWidth.
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(110D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control22 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridTemplateColumn __BuildControl__control22() {
            
            #line 80 "selectcontacts.aspx"

            Telerik.Web.UI.GridTemplateColumn @__ctrl;
            // Name column. It shows first and last name together, but DataField, UniqueName and
            // SortExpression are all FirstName, so sorting orders rows by first name only. For
            // example, "Ann Lee" and "Ann Bell" have the same sort key, and their relative order
            // is not set by this column.
            @__ctrl = new Telerik.Web.UI.GridTemplateColumn();

            #line default
            #line hidden
            
            #line 80 "selectcontacts.aspx"
            @__ctrl.FilterTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control23), null);

            #line default
            #line hidden
            
            #line 91 "selectcontacts.aspx"
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control25), null);

            #line default
            #line hidden
            
            #line 91 "selectcontacts.aspx"
            @__ctrl.DataField = "FirstName";

            #line default
            #line hidden
            
            #line 91 "selectcontacts.aspx"
            @__ctrl.UniqueName = "FirstName";

            #line default
            #line hidden
            
            #line 91 "selectcontacts.aspx"
            @__ctrl.SortExpression = "FirstName";

            #line default
            #line hidden
            
            #line 91 "selectcontacts.aspx"
            @__ctrl.HeaderText = "##PH_FullName##";

            #line default
            #line hidden
            
            #line 80 "selectcontacts.aspx"
            @__ctrl.FilterControlWidth = new System.Web.UI.WebControls.Unit(110D, System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 80 "selectcontacts.aspx"
            this.__BuildControl__control27(@__ctrl.HeaderStyle);



            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control30 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridButton __BuildControl__control30() {
            Torrira.Agent.Controls.TorriraGridButton @__ctrl;
            // Filter button for the action column. TorriraGridId names the grid by its ID string,
            // RadGridContacts, so changing the grid's ID also means changing this value.
            // CommandName AddFilter is the command the button carries, and ButtonType marks it as
            // the filter kind.
            @__ctrl = new Torrira.Agent.Controls.TorriraGridButton();

            #line 111 "selectcontacts.aspx"
            @__ctrl.TemplateControl = this;

            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"
            @__ctrl.ID = "TorriraGridFilterButton";

            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(60D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"
            @__ctrl.TorriraGridId = "RadGridContacts";

            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"
            @__ctrl.ButtonType = Torrira.Agent.Controls.TorriraGridButtonType.FilterButtonType;

            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"
            @__ctrl.CommandName = "AddFilter";

            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"
            @__ctrl.Text = "##PH_Filter##";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control31 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridButton __BuildControl__control31() {
            Torrira.Agent.Controls.TorriraGridButton @__ctrl;
            // Clear-filter button. It is set up like the filter button, but with the ClearFilter
            // command and ClearFilterButtonType. Both buttons are 60 pixels wide and point at the
            // same grid ID.
            @__ctrl = new Torrira.Agent.Controls.TorriraGridButton();

            #line 113 "selectcontacts.aspx"
            @__ctrl.TemplateControl = this;

            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"
            @__ctrl.ID = "TorriraGridClearFilterButton";

            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(60D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"
            @__ctrl.TorriraGridId = "RadGridContacts";

            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"
            @__ctrl.ButtonType = Torrira.Agent.Controls.TorriraGridButtonType.ClearFilterButtonType;

            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"
            @__ctrl.CommandName = "ClearFilter";

            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"
            @__ctrl.Text = "##PH_Clear##";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control29 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control29(global::System.Web.UI.Control @__ctrl) {
            
            #line 109 "selectcontacts.aspx"

            // Filter cell body of the action column. It holds the filter button and then the clear
            // button, with whitespace literals between and around them.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            
            #line default
            #line hidden
            
            #line 109 "selectcontacts.aspx"
            // The buttons sit inside a div with class "torriraGridFilterButtons" for styling.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                 <div class=\"torriraGridFilterButtons\">\r\n\t\t\t\t                    "));

            
            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"

            Torrira.Agent.Controls.TorriraGridButton @__ctrl2;
            @__ctrl2 = this.__BuildControl__control30();


            #line default
            #line hidden
            
            #line 111 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 112 "selectcontacts.aspx"
            // Whitespace literal between the two buttons.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("        \r\n\t\t\t\t                    "));

            
            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"

            Torrira.Agent.Controls.TorriraGridButton @__ctrl3;
            @__ctrl3 = this.__BuildControl__control31();


            #line default
            #line hidden
            
            #line 113 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);

            
            #line default
            #line hidden
            
            #line 114 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                </div>\r\n\t                        "));

            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control28 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridTemplateColumn __BuildControl__control28() {
            
            #line 103 "selectcontacts.aspx"

            Telerik.Web.UI.GridTemplateColumn @__ctrl;
            // Action column with no data field. It holds the filter and clear buttons in the
            // filter row, and no item template is assigned to it here.
            @__ctrl = new Telerik.Web.UI.GridTemplateColumn();

            #line default
            #line hidden
            
            #line 103 "selectcontacts.aspx"
            @__ctrl.FilterTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control29), null);

            #line default
            #line hidden
            
            #line 110 "selectcontacts.aspx"
            @__ctrl.UniqueName = "FilterAction";

            #line default
            #line hidden
            
            #line 110 "selectcontacts.aspx"
            @__ctrl.ShowFilterIcon = false;

            #line default
            #line hidden
            
            #line 110 "selectcontacts.aspx"
            // AutoPostBackOnFilter is true, unlike on the checkbox column. Because ShowFilterIcon
            // is false, no filter menu icon appears in this cell.
            @__ctrl.AutoPostBackOnFilter = true;

            #line default
            #line hidden
            
            #line 110 "selectcontacts.aspx"
            // The column is not reorderable, groupable or resizable, so it keeps its last position
            // and its width.
            @__ctrl.Reorderable = false;

            #line default
            #line hidden
            
            #line 110 "selectcontacts.aspx"
            @__ctrl.Groupable = false;

            #line default
            #line hidden
            
            #line 110 "selectcontacts.aspx"
            @__ctrl.Resizable = false;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control7 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control7(global::Telerik.Web.UI.GridColumnCollection @__ctrl) {
            
            #line 33 "selectcontacts.aspx"

            // Adds the five columns in display order: checkbox, project, user name, full name,
            // filter actions. The grid's AutoGenerateColumns is false, so these are the only
            // columns it shows.
            Telerik.Web.UI.GridClientSelectColumn @__ctrl2;
            @__ctrl2 = this.__BuildControl__control8();


            #line default
            #line hidden
            
            #line 33 "selectcontacts.aspx"
            @__ctrl.Add(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 35 "selectcontacts.aspx"

            Telerik.Web.UI.GridTemplateColumn @__ctrl3;
            @__ctrl3 = this.__BuildControl__control10();


            #line default
            #line hidden
            
            #line 35 "selectcontacts.aspx"
            @__ctrl.Add(@__ctrl3);

            
            #line default
            #line hidden
            
            #line 57 "selectcontacts.aspx"

            Telerik.Web.UI.GridTemplateColumn @__ctrl4;
            @__ctrl4 = this.__BuildControl__control16();


            #line default
            #line hidden
            
            #line 57 "selectcontacts.aspx"
            @__ctrl.Add(@__ctrl4);

            
            #line default
            #line hidden
            
            #line 79 "selectcontacts.aspx"

            Telerik.Web.UI.GridTemplateColumn @__ctrl5;
            @__ctrl5 = this.__BuildControl__control22();


            #line default
            #line hidden
            
            #line 79 "selectcontacts.aspx"
            @__ctrl.Add(@__ctrl5);

            
            #line default
            #line hidden
            
            #line 101 "selectcontacts.aspx"

            Telerik.Web.UI.GridTemplateColumn @__ctrl6;
            @__ctrl6 = this.__BuildControl__control28();


            #line default
            #line hidden
            
            #line 101 "selectcontacts.aspx"
            @__ctrl.Add(@__ctrl6);

            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control33 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Telerik.Web.UI.GridSortExpression __BuildControl__control33() {
            Telerik.Web.UI.GridSortExpression @__ctrl;
            // Initial sort is ProjectName descending. For example, projects Beta, Alpha and Gamma
            // are listed as Gamma, Beta, Alpha.
            @__ctrl = new Telerik.Web.UI.GridSortExpression();

            #line 119 "selectcontacts.aspx"
            @__ctrl.FieldName = "ProjectName";

            #line default
            #line hidden
            
            #line 119 "selectcontacts.aspx"
            @__ctrl.SortOrder = global::Telerik.Web.UI.GridSortOrder.Descending;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control32 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control32(global::Telerik.Web.UI.GridSortExpressionCollection @__ctrl) {
            
            #line 118 "selectcontacts.aspx"

            // Only one sort expression is added, which fits AllowMultiColumnSorting being false on
            // the table view.
            Telerik.Web.UI.GridSortExpression @__ctrl2;
            @__ctrl2 = this.__BuildControl__control33();


            #line default
            #line hidden
            
            #line 118 "selectcontacts.aspx"
            @__ctrl.Add(@__ctrl2);

            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control6 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control6(global::Telerik.Web.UI.GridTableView @__ctrl) {
            
            #line 29 "selectcontacts.aspx"
            // DataKeyNames keeps UserId and UserName for each row on the server, where they can be
            // read through the row's data key values after binding. ClientDataKeyNames sends only
            // UserId to the browser, so client script can read a selected row's UserId by key but
            // not its UserName.
            @__ctrl.DataKeyNames = new string[2] {
                    "UserId",
                    "UserName"};

            #line default
            #line hidden
            
            #line 30 "selectcontacts.aspx"
            // With AllowNaturalSort false, clicking a sorted header switches between ascending and
            // descending without passing through an unsorted state.
            @__ctrl.AllowNaturalSort = false;

            #line default
            #line hidden
            
            #line 31 "selectcontacts.aspx"
            @__ctrl.ClientDataKeyNames = new string[1] {
                    "UserId"};

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            // Sorting works on one column at a time. Filtering by column, paging and sorting are
            // also turned on for the table view itself, matching the grid-level flags.
            @__ctrl.AllowMultiColumnSorting = false;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            @__ctrl.AllowFilteringByColumn = true;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            @__ctrl.AllowPaging = true;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            @__ctrl.AllowSorting = true;

            #line default
            #line hidden
            
            #line 33 "selectcontacts.aspx"
            // Columns are filled before the sort expressions. Both builders change the table
            // view's existing collections in place.
            this.__BuildControl__control7(@__ctrl.Columns);



            #line default
            #line hidden
            
            #line 117 "selectcontacts.aspx"
            this.__BuildControl__control32(@__ctrl.SortExpressions);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control35 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control35(global::Telerik.Web.UI.GridSelecting @__ctrl) {
            
            #line 124 "selectcontacts.aspx"
            // Lets rows be selected in the browser. Together with the grid's
            // AllowMultiRowSelection, several rows can be checked at once.
            @__ctrl.AllowRowSelect = true;

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control36 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control36(global::Telerik.Web.UI.GridScrolling @__ctrl) {
            
            #line 128 "selectcontacts.aspx"
            // Scrolling with static headers: the data rows scroll inside a fixed 120-pixel area
            // while the header row stays visible. Depending on row height, a full page of 10 rows
            // may not fit without scrolling.
            @__ctrl.AllowScroll = true;

            #line default
            #line hidden
            
            #line 129 "selectcontacts.aspx"
            @__ctrl.UseStaticHeaders = true;

            #line default
            #line hidden
            
            #line 130 "selectcontacts.aspx"
            @__ctrl.ScrollHeight = new global::System.Web.UI.WebControls.Unit(120D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control34 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control34(global::Telerik.Web.UI.GridClientSettings @__ctrl) {
            
            #line 123 "selectcontacts.aspx"
            // Client settings are applied selection first, then scrolling. Each sub-builder edits
            // the settings object the grid already owns.
            this.__BuildControl__control35(@__ctrl.Selecting);



            #line default
            #line hidden
            
            #line 127 "selectcontacts.aspx"
            this.__BuildControl__control36(@__ctrl.Scrolling);



            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControl__control37 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGridSettings __BuildControl__control37() {
            Torrira.Agent.Controls.TorriraGridSettings @__ctrl;
            // Grid-specific settings object holding a default sort string, ProjectName DESC, the
            // same field and direction as the table view's initial sort expression.
            @__ctrl = new Torrira.Agent.Controls.TorriraGridSettings();

            #line 139 "selectcontacts.aspx"
            @__ctrl.DefaultSortExpression = "ProjectName DESC";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControl__control38 builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control38(global::Telerik.Web.UI.GridPagerStyle @__ctrl) {
            
            #line 142 "selectcontacts.aspx"
            // The pager is always shown, even when all rows fit on one page, which is 10 rows or
            // fewer with PageSize 10.
            @__ctrl.AlwaysVisible = true;

            #line default
            #line hidden
        }
        
        /// <summary>
        ///__BuildControlRadGridContacts builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Torrira.Agent.Controls.TorriraGrid __BuildControlRadGridContacts() {
            Torrira.Agent.Controls.TorriraGrid @__ctrl;
            // Builds the contact grid. The field is set and the skin applied before any other
            // property, so the values set below override values from the skin.
            @__ctrl = new Torrira.Agent.Controls.TorriraGrid();

            #line 27 "selectcontacts.aspx"
            this.RadGridContacts = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 27 "selectcontacts.aspx"
            @__ctrl.ID = "RadGridContacts";

            #line default
            #line hidden
            
            #line 28 "selectcontacts.aspx"
            // The grid binds through the data source whose ID is UserDataDS. That ID is looked up
            // when the grid binds, not here.
            @__ctrl.DataSourceID = "UserDataDS";

            #line default
            #line hidden
            
            #line 29 "selectcontacts.aspx"
            @__ctrl.AllowMultiRowSelection = true;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            @__ctrl.AllowPaging = true;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            // Ten rows per page. For example, 25 contacts give pages of 10, 10 and 5 rows.
            @__ctrl.PageSize = 10;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            @__ctrl.AllowSorting = true;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            @__ctrl.AllowFilteringByColumn = true;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            // Columns come only from the table view's declared list, never from the data item's
            // properties.
            @__ctrl.AutoGenerateColumns = false;

            #line default
            #line hidden
            
            #line 32 "selectcontacts.aspx"
            @__ctrl.GridLines = global::System.Web.UI.WebControls.GridLines.None;

            #line default
            #line hidden
            
            #line 33 "selectcontacts.aspx"
            // Master table view settings and columns come next, then client settings, the custom
            // settings object and the pager style. Each goes through its own builder.
            this.__BuildControl__control6(@__ctrl.MasterTableView);



            #line default
            #line hidden
            
            #line 123 "selectcontacts.aspx"
            this.__BuildControl__control34(@__ctrl.ClientSettings);



            #line default
            #line hidden
            
            #line 139 "selectcontacts.aspx"

            Torrira.Agent.Controls.TorriraGridSettings @__ctrl2;
            @__ctrl2 = this.__BuildControl__control37();


            #line default
            #line hidden
            
            #line 139 "selectcontacts.aspx"
            // The new settings object replaces whatever TorriraSettings held before.
            @__ctrl.TorriraSettings = @__ctrl2;

            #line default
            #line hidden
            
            #line 141 "selectcontacts.aspx"
            this.__BuildControl__control38(@__ctrl.PagerStyle);



            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlbtnTo builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnTo() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            // Button that runs the client function GetSelectedUserNames(). OnClientClick then
            // returns false, which cancels the button's submit, so clicking it never posts back.
            @__ctrl = new global::System.Web.UI.WebControls.Button();

            #line 158 "selectcontacts.aspx"
            this.btnTo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 158 "selectcontacts.aspx"
            @__ctrl.ID = "btnTo";

            #line default
            #line hidden
            
            #line 158 "selectcontacts.aspx"
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(70D, global::System.Web.UI.WebControls.UnitType.Pixel);

            #line default
            #line hidden
            
            #line 158 "selectcontacts.aspx"
            @__ctrl.Text = "##PH_To## ->";

            #line default
            #line hidden
            
            #line 158 "selectcontacts.aspx"
            @__ctrl.OnClientClick = "GetSelectedUserNames(); return false";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControltextBoxTo builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControltextBoxTo() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            // Recipient text box, 100 percent of its cell's width and empty on each build. With
            // the page's view state off, any text it holds after a postback comes from the posted
            // form value.
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();

            #line 167 "selectcontacts.aspx"
            this.textBoxTo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 167 "selectcontacts.aspx"
            @__ctrl.ID = "textBoxTo";

            #line default
            #line hidden
            
            #line 167 "selectcontacts.aspx"
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(100D, global::System.Web.UI.WebControls.UnitType.Percentage);

            #line default
            #line hidden
            
            #line 167 "selectcontacts.aspx"
            @__ctrl.Text = "";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlbtnCancel builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnCancel() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            // Cancel button. It runs OnClientCancel() in the browser and returns false, so, like
            // btnTo, it never submits the form.
            @__ctrl = new global::System.Web.UI.WebControls.Button();

            #line 190 "selectcontacts.aspx"
            this.btnCancel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 190 "selectcontacts.aspx"
            @__ctrl.ID = "btnCancel";

            #line default
            #line hidden
            
            #line 190 "selectcontacts.aspx"
            @__ctrl.CssClass = "btnCancel";

            #line default
            #line hidden
            
            #line 190 "selectcontacts.aspx"
            @__ctrl.Text = "##PH_Cancel##";

            #line default
            #line hidden
            
            #line 190 "selectcontacts.aspx"
            @__ctrl.OnClientClick = "OnClientCancel(); return false;";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlbtnClose builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnClose() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            // OK button, the one button in this tree that posts back. Its Click is wired to
            // btnClose_Click, which the base page supplies.
            @__ctrl = new global::System.Web.UI.WebControls.Button();

            #line 192 "selectcontacts.aspx"
            this.btnClose = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 192 "selectcontacts.aspx"
            @__ctrl.ID = "btnClose";

            #line default
            #line hidden
            
            #line 192 "selectcontacts.aspx"
            @__ctrl.CssClass = "btnClose";

            #line default
            #line hidden
            
            #line 192 "selectcontacts.aspx"
            @__ctrl.Text = "##PH_Ok##";

            #line default
            #line hidden
            
            #line 192 "selectcontacts.aspx"
            // Removing the handler before adding it keeps exactly one subscription even if this
            // wiring ran twice on the same control. Removing a delegate that is not attached has
            // no effect.
            @__ctrl.Click -= new System.EventHandler(this.btnClose_Click);

            #line default
            #line hidden

            #line 192 "selectcontacts.aspx"
            @__ctrl.Click += new System.EventHandler(this.btnClose_Click);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlDivSelectContact builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDivSelectContact() {
            
            #line 149 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // Wrapper div for the dialog body. Its children are added in this order: the script
            // manager, the data source, the grid, and the table holding the recipient row and the
            // buttons.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");

            #line default
            #line hidden
            
            #line 149 "selectcontacts.aspx"
            this.DivSelectContact = @__ctrl;
            @__ctrl.ID = "DivSelectContact";

            #line default
            #line hidden
            
            #line 149 "selectcontacts.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            
            #line default
            #line hidden
            
            #line 151 "selectcontacts.aspx"
            // Whitespace literal ahead of the script manager.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));

            
            #line default
            #line hidden
            
            #line 152 "selectcontacts.aspx"

            Telerik.Web.UI.RadScriptManager @__ctrl2;
            @__ctrl2 = this.__BuildControlSriptMng1();


            #line default
            #line hidden
            
            #line 152 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 152 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n       "));

            
            #line default
            #line hidden
            
            #line 24 "selectcontacts.aspx"

            global::System.Web.UI.WebControls.ObjectDataSource @__ctrl3;
            // The data source renders no markup. It sits in the tree so the grid can find it by ID
            // when it binds.
            @__ctrl3 = this.__BuildControlUserDataDS();


            #line default
            #line hidden
            
            #line 24 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);

            
            #line default
            #line hidden
            
            #line 153 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));

            
            #line default
            #line hidden
            
            #line 27 "selectcontacts.aspx"

            Torrira.Agent.Controls.TorriraGrid @__ctrl4;
            @__ctrl4 = this.__BuildControlRadGridContacts();


            #line default
            #line hidden
            
            #line 27 "selectcontacts.aspx"
            // The grid is added after its data source, inside the same div.
            @__parser.AddParsedSubObject(@__ctrl4);

            
            #line default
            #line hidden
            
            #line 154 "selectcontacts.aspx"
            // Opens a full-width table row. The first, narrow cell holds btnTo. The markup also
            // opens the tdToId cell that the text box goes into.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <div   style=\"width:100%; margin-right:2px;\">\r\n         <table width=\"100%\">\r\n            <tr width=\"100%\">\r\n                 <td style=\"width:5%; margin-left:0px; text-align:left\">\r\n                 "));

            
            #line default
            #line hidden
            
            #line 158 "selectcontacts.aspx"

            System.Web.UI.WebControls.Button @__ctrl5;
            @__ctrl5 = this.__BuildControlbtnTo();


            #line default
            #line hidden
            
            #line 158 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl5);

            
            #line default
            #line hidden
            
            #line 159 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n                <td style=\"width:94%\" id=\"tdToId\">\r\n                  "));

            
            #line default
            #line hidden
            
            #line 167 "selectcontacts.aspx"

            System.Web.UI.WebControls.TextBox @__ctrl6;
            @__ctrl6 = this.__BuildControltextBoxTo();


            #line default
            #line hidden
            
            #line 167 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl6);

            
            #line default
            #line hidden
            
            #line 168 "selectcontacts.aspx"
            // Resource-backed literal between the text box and the cancel button. Its text comes
            // from the page's string resource, so it needs the pointer set in FrameworkInitialize.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(323806, 267, true));

            
            #line default
            #line hidden
            
            #line 190 "selectcontacts.aspx"

            System.Web.UI.WebControls.Button @__ctrl7;
            @__ctrl7 = this.__BuildControlbtnCancel();


            #line default
            #line hidden
            
            #line 190 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl7);

            
            #line default
            #line hidden
            
            #line 191 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                   "));

            
            #line default
            #line hidden
            
            #line 192 "selectcontacts.aspx"

            System.Web.UI.WebControls.Button @__ctrl8;
            @__ctrl8 = this.__BuildControlbtnClose();


            #line default
            #line hidden
            
            #line 192 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl8);

            
            #line default
            #line hidden
            
            #line 193 "selectcontacts.aspx"
            // Closes the cell, row, table and inner div that surround the buttons.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n               </td>\r\n            </tr>\r\n       </table>\r\n       </div>\r\n     "));

            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlformSelectContacts builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlformSelectContacts() {
            
            #line 148 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // Server form for the page. ASP.NET allows one server-side form per page, and every
            // control that can post back here, including the buttons and the text box, sits inside
            // it.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();

            #line default
            #line hidden
            
            #line 148 "selectcontacts.aspx"
            this.formSelectContacts = @__ctrl;
            @__ctrl.ID = "formSelectContacts";

            #line default
            #line hidden
            
            #line 148 "selectcontacts.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "height: 100%;");

            #line default
            #line hidden
            
            #line 148 "selectcontacts.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            
            #line default
            #line hidden
            
            #line 149 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));

            
            #line default
            #line hidden
            
            #line 149 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            @__ctrl2 = this.__BuildControlDivSelectContact();


            #line default
            #line hidden
            
            #line 149 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 196 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     "));

            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlTree builder method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(selectcontacts_aspx @__ctrl) {
            
            #line 1 "selectcontacts.aspx"
            // Turns off event validation for this page, so postback and callback arguments are not
            // checked against the values registered while rendering.
            @__ctrl.EnableEventValidation = false;

            #line default
            #line hidden
            
            #line 1 "selectcontacts.aspx"
            // Turns off view state for the page and, through inheritance, for its children. Values
            // such as the grid's current page, sort and filter are then not carried in view state
            // between postbacks.
            @__ctrl.EnableViewState = false;

            #line default
            #line hidden
            
            #line 1 "selectcontacts.aspx"
            // InitializeCulture runs before any child control is created, so culture settings it
            // makes are in place for every later builder and for request processing that follows.
            this.InitializeCulture();

            #line default
            #line hidden
            
            #line 4 "selectcontacts.aspx"

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            
            #line default
            #line hidden
            
            #line 5 "selectcontacts.aspx"
            // Doctype and opening html tag, written as plain literal text ahead of the head.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org" +
                    "/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/x" +
                    "html\" >\r\n"));

            
            #line default
            #line hidden
            
            #line 6 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlHead @__ctrl2;
            @__ctrl2 = this.__BuildControlHead1();


            #line default
            #line hidden
            
            #line 6 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);

            
            #line default
            #line hidden
            
            #line 145 "selectcontacts.aspx"
            // Opens the body element before the server form is attached.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));

            
            #line default
            #line hidden
            
            #line 148 "selectcontacts.aspx"

            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.__BuildControlformSelectContacts();


            #line default
            #line hidden
            
            #line 148 "selectcontacts.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);

            
            #line default
            #line hidden
            
            #line 197 "selectcontacts.aspx"
            // Closes the body and html elements after the form.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));

            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///FrameworkInitialize method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Order matters here. The base call runs first, then the string resource pointer is
            // set, which the resource-backed literals and the code block's render depend on. After
            // that come the control tree and the file dependencies.
            base.FrameworkInitialize();
            
            #line 1 "selectcontacts.aspx"
            this.SetStringResourcePointer(selectcontacts_aspx.@__stringResource, 0);

            #line default
            #line hidden
            
            #line 1 "selectcontacts.aspx"
            this.__BuildControlTree(this);

            #line default
            #line hidden
            
            #line 1 "selectcontacts.aspx"
            // Registers the cached dependency list on this instance.
            this.AddWrappedFileDependencies(selectcontacts_aspx.@__fileDependencies);

            #line default
            #line hidden
            
            #line hidden
            
            #line 1 "selectcontacts.aspx"
            // ValidateInput marks the request's form, query string and cookie collections for
            // validation, which happens when each collection is first read. Markup-like input such
            // as "<script" in a posted field makes that read throw HttpRequestValidationException.
            this.Request.ValidateInput();

            #line default
            #line hidden
            
            #line hidden
        }
        
        /// <summary>
        ///ProcessRequest method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the request to the base handler, which runs the full page lifecycle: the init,
            // load, postback event and render stages.
            base.ProcessRequest(context);
        }
        
        /// <summary>
        ///GetTypeHashCode method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant as this page type's hash code.
            return 677093217;
        }

        #pragma warning restore 1591
    }
}
