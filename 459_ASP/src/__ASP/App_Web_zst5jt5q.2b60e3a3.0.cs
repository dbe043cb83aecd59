/*
 * Provides a static method that builds a new instance of the Settings area view-start page class.
 */
namespace __ASP {

using System;

internal class FastObjectFactory_app_web_zst5jt5q
{
    private FastObjectFactory_app_web_zst5jt5q()
    {
    }

    /// <summary>
    /// Each call returns a new page object, typed only as Object.
    /// </summary>
    private static Object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml()
    {
        return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
    }
}
}
