using Evsano.Data.Saml2;
using Evsano.Framework.Configuration;
using Torrira.Diagnostic;
using Sustainsys.Saml2.Configuration;
using System;
using System.Web.Helpers;

namespace Torrira.SurveyEngine {
  /// <summary>
  /// This class assumes ConfigManager.ApplicationConfig has already been set by
  /// EvsanoConfig.Register.
  /// </summary>
  public static class Saml2Config {
    /// <summary>
    /// Register the SAML2 settings of the application.
    /// </summary>
    public static void Register(){
      // Anti-forgery tokens are bound to the claim type configured here. If
      // "SurveyEngineSamlAttribute" is absent, the standard nameidentifier claim is used. Changing
      // the setting makes tokens issued under the old claim fail validation.
      AntiForgeryConfig.UniqueClaimTypeIdentifier = ConfigManager.ApplicationConfig.GetString("SurveyEngineSamlAttribute", "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier");

      // Reading Options.FromConfiguration loads the Saml2 configuration section, which can throw.
      // The failure is logged and startup continues without the logger adapter.
      try{
        Options.FromConfiguration.SPOptions.Logger = new Saml2LoggerAdapter();
      }catch(Exception ex){
        Logger.Error(ex);
      }

    }

  }

}
