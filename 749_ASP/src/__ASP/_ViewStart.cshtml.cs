/*
 * Holds a static method returning a new view-start page each call; the private constructor blocks
 * creating the holder itself.
 */
namespace __ASP {
  internal class FastObjectFactory_app_web_czrqryh2
  {
    private FastObjectFactory_app_web_czrqryh2()
    {
    }

    private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml()
    {
      return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
    }
  }
}
