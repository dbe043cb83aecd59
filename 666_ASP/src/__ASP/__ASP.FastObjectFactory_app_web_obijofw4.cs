/*
 * Returns new Panel view start pages from a static method; the private constructor blocks
 * instances.
 */
namespace __ASP
{
	internal class FastObjectFactory_app_web_obijofw4
	{
		private FastObjectFactory_app_web_obijofw4() {}

		private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml()
		{
			return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
		}
	}
}
