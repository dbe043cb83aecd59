namespace __ASP
{
    using System;

    /// <summary>
    ///  Provides methods that create instances of types relatively quicker 
    ///  than calling Activator.CreateInstance.
    /// </summary>
    internal class FastObjectFactory_app_web_yb4bkvp5
    {
        /// <summary>
        /// Private constructor: the class is never instantiated, only its static factory method is
        /// used.
        /// </summary>
        private FastObjectFactory_app_web_yb4bkvp5()
        {
        }

        /// <summary>
        ///  Creates instance of ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            // Direct construction avoids the reflection cost of Activator.CreateInstance; the page
            // type needs a parameterless constructor.
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
