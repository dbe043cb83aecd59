/*
 * Runs before the views it governs and assigns the layout page they render inside.
 */
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.Security;
using System.Web.WebPages;

namespace ASP
{
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : global::System.Web.Mvc.ViewStartPage
    {
        // Constructors
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() { }

        // Properties
        protected global_asax ApplicationInstance
        {
            get
            {
                // An application instance of any other type throws InvalidCastException here.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        // Methods
        public override void Execute()
        {
            // The layout comes from the Settings area's shared folder, so editing this path
            // changes the surrounding markup.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
