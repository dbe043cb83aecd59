/*
 * Builds the TopWithoutNav user control on top of Torrira.Agent.TopWithoutNav as one block of
 * literal markup: a stylesheet import and a header div with the application name and a logo
 * caption. Unlike the pages, it builds no head or form, registers no file dependency, does not
 * call InitializeCulture or ValidateInput, and does not declare IRequiresSessionState. The
 * constructor loads the string resource once per type, and FrameworkInitialize points each
 * instance at it before adding the literal.
 */
#pragma warning disable 1591

namespace ASP {
    public class topwithoutnav_ascx : Torrira.Agent.TopWithoutNav {
        
        
        /// <summary>
        /// Set by the first constructor so the resource is read only once for this type.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public topwithoutnav_ascx() {
            // Each instance records its app-relative .ascx path.
            this.AppRelativeVirtualPath = "~/TopWithoutNav.ascx";
            if ((topwithoutnav_ascx.@__initialized == false)) {
                topwithoutnav_ascx.@__stringResource = this.ReadStringResource();
                topwithoutnav_ascx.@__initialized = true;
            }
        }

        /// <summary>
        ///Profile property.
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts Context.Profile to DefaultProfile; a null profile stays null and any other
                // type throws.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        ///ApplicationInstance property.
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast throws unless the application instance is ASP.global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(topwithoutnav_ascx @__ctrl) {
            // View state is off for this control before its content is added.
            @__ctrl.EnableViewState = false;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The css/Ph_Header.css import is a relative URL inside a plain literal, so the
            // browser resolves it against the URL of whatever page hosts the control.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<style type=\"text/css\">@import url( css/Ph_Header.css );</style>\r\n<div id=\"h" +
                        "eader\">\r\n    <div class=\"applicationname\">\r\n\t\t<span>TORRIRA AGENT</span>\r\n\t</div>\r\n  " +
                        "  <div class=\"logo\">\r\n\t\t<span>TORRIRA GROUP INC.</span>\r\n\t</div>\r\n</div>\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Uses the shared resource at offset 0, even though the tree below is made from an
            // inline literal.
            this.SetStringResourcePointer(topwithoutnav_ascx.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
