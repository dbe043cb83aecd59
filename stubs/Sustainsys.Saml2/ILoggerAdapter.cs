// Stand-in for Sustainsys.Saml2 (the SAML2 service provider library, not served): the members that the
// code calls so far. The library writes its log through the ILoggerAdapter that the application hands it.
using System;

namespace Sustainsys.Saml2
{
    public interface ILoggerAdapter
    {
        void WriteError(string message, Exception ex);

        void WriteInformation(string message);

        void WriteVerbose(string message);
    }
}
