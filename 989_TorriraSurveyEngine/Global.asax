<%@ Application Language="C#" %>
<%@ Import Namespace="System.Web.Configuration" %>
<%@ Import Namespace="System.Web.Optimization" %>
<%@ Import Namespace="System.Web.Routing" %>
<script runat="server">
    // The survey engine has no start class: this starts what its configuration classes set up.
    // The request module and the session store are registered in Web.config.
    void Application_Start(object sender, EventArgs e)
    {
        Torrira.StateManagement.ApplicationInformation.ApplicationMainAssemblyName = "Torrira.SurveyEngine";
        Torrira.SurveyEngine.EvsanoConfig.Register("SE", WebConfigurationManager.OpenWebConfiguration("~"));
        Torrira.SurveyEngine.SurveyEngineConfig.Register();
        Torrira.SurveyEngine.SurveyEngineConfig.RegisterRoutes(RouteTable.Routes);
        Torrira.SurveyEngine.BundleConfig.RegisterBundles(BundleTable.Bundles);
        Torrira.SurveyEngine.Saml2Config.Register();
    }

    void Application_Error(object sender, EventArgs e)
    {
        Torrira.SurveyEngine.SurveyEngineErrorHandler.HandleError(this, Server.GetLastError());
    }
</script>
