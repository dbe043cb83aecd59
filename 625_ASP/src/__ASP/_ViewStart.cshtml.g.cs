namespace __ASP {
    internal class FastObjectFactory_app_web_vsg3ysrg
    {
        private FastObjectFactory_app_web_vsg3ysrg()
        {
        }

        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() => new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
    }
}
#pragma warning restore 1591
