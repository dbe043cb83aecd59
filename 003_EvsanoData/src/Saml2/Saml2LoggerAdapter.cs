/*
 * Forwards Sustainsys.Saml2 log calls to the Torrira logger. Errors go to Error with their
 * exception, information goes to Info and verbose messages go to Debug.
 */
using System;
using Sustainsys.Saml2;

namespace Evsano.Data.Saml2
{
    public class Saml2LoggerAdapter : ILoggerAdapter
    {
        public void WriteError(string message, Exception ex)
        {
            Torrira.Diagnostic.Logger.Error(ex, message);
        }

        public void WriteInformation(string message)
        {
            Torrira.Diagnostic.Logger.Info(message);
        }

        public void WriteVerbose(string message)
        {
            Torrira.Diagnostic.Logger.Debug(message);
        }
    }
}
