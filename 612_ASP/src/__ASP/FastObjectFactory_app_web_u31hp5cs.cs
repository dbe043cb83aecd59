/*
 * Holds one private static method that returns a new view start page on each call; the constructor
 * is private too.
 */
namespace __ASP
{
    
    internal class FastObjectFactory_app_web_u31hp5cs
    {
        
        private FastObjectFactory_app_web_u31hp5cs()
        {
        }
        private static object Create_ASP__Page_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
