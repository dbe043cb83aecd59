/*
 * Supplies a static method that returns a new admin-area view-start page, whose Execute sets the
 * admin shared layout path.
 */
#pragma warning disable 1591

namespace __ASP
{
    #line hidden
    using System;
    using System.Web.Compilation;
    
    internal class FastObjectFactory_app_web_apav0xeu
    {
        /// <summary>
        /// A private constructor stops other code from creating instances.
        /// </summary>
        private FastObjectFactory_app_web_apav0xeu()
        {
        }
        
        // Type Factory Methods
        
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}

#pragma warning restore 1591
