/*
 * Holds one private static method that returns a new view-start page instance; the private
 * constructor stops the holder class itself from being created.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_2mfjdtyo
    {
        private FastObjectFactory_app_web_2mfjdtyo()
        {
        }
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml()
        {
            return new global::ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
