namespace __ASP {
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Collections.Concurrent;
    using System.Resources;


    /// <summary>
    /// Provides fast access to constructors.
    /// </summary>
    internal class FastObjectFactory_app_web_fzl3xh1r {
        /// <summary>
        /// The private constructor keeps this holder of static factory methods from being
        /// instantiated.
        /// </summary>
        private FastObjectFactory_app_web_fzl3xh1r() {
        }

        /// <summary>
        /// Creates an instance of the view start page.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            // Each call returns a new page instance, so no state carries over between requests.
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
