// Stand-in for Sustainsys.Saml2 (not served): the configured options that the portal's SAMLConfig reaches,
// where the application hands the library its logger.
using System;

namespace Sustainsys.Saml2.Configuration
{
    public class SPOptions
    {
        public ILoggerAdapter Logger { get; set; }
    }

    public class Options
    {
        private static readonly Lazy<Options> fromConfiguration = new Lazy<Options>(() => new Options(new SPOptions()));

        public Options(SPOptions spOptions)
        {
            SPOptions = spOptions;
        }

        public SPOptions SPOptions { get; private set; }

        /// <summary>The options read once from the application's configuration.</summary>
        public static Options FromConfiguration => fromConfiguration.Value;
    }
}
