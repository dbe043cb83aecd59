/*
 * Process-wide survey context for simulations, held in one static instance that Initialize
 * replaces and Current returns. It supplies the respondent data provider and reports the
 * Simulation engine version. Session-ending redirects, survey exits and transfers become
 * exceptions, so a simulated run can detect them instead of navigating. The HTTP context can be
 * assigned explicitly for use outside a live web request.
 */
using System;
using System.Web;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Torrira.SurveySimulator.Exceptions;

namespace Torrira.SurveySimulator
{
    public class SimulationContext : ISurveyContext
    {
        IRespondentDataProvider respondentDataProvider;
        private SimulationContext(IRespondentDataProvider respondentDataProvider)
        {
            this.respondentDataProvider = respondentDataProvider;
        }

        /// <summary>
        /// Shared by all threads. Initialize must run before Current is read, or Current throws
        /// InvalidOperationException.
        /// </summary>
        static SimulationContext current;
        HttpContextBase httpContext;

        public static void Initialize(IRespondentDataProvider respondentDataProvider)
        {
            current = new SimulationContext(respondentDataProvider);
        }

        public static SimulationContext Current
        {
            get
            {
                if (current == null) throw new InvalidOperationException("SimulationContext is not initialized");
                return current;
            }
        }

        public void Redirect(string url, bool terminateSession)
        {
            // A redirect that keeps the session is ignored. Only a redirect that terminates the
            // session throws.
            if (terminateSession == true) throw new ServerRedirectOccuredException();
        }

        /// <summary>
        /// An exit is reported as a transfer exception, whatever disposition code is passed.
        /// </summary>
        public void ExitSurvey(DispositionCode? dispositionCode = null)
        {
            throw new ServerTransferOccuredException();
        }

        public void Transfer(string _path)
        {
            throw new ServerTransferOccuredException();
        }

        public void Transfer(string _path, bool _preserveForm)
        {
            throw new ServerTransferOccuredException();
        }

        public IRespondentDataProvider RespondentDataProvider
        {
            get { return respondentDataProvider; }
        }

        public virtual HttpContextBase CurrentHttpContext
        {
            get
            {
                // An assigned context is returned only when no real HTTP context exists. If both
                // are present, the getter throws, so an assigned context cannot shadow a live
                // request.
                if (httpContext != null)
                {
                    if (System.Web.HttpContext.Current != null)
                        throw new Exception("Context is statically assigned during live session");
                    else
                        return httpContext;
                }
                else
                    return new HttpContextWrapper(System.Web.HttpContext.Current);
            }
            set { httpContext = value; }
        }

        public SurveyEngineVersion Version
        {
            get { return SurveyEngineVersion.Simulation; }
        }

        public void Clear()
        {
            // Clearing the context clears its respondent data provider.
            this.respondentDataProvider.Clear();
        }

        /// <summary>
        /// SAML authentication and version switching have no effect in a simulation.
        /// </summary>
        public void SAMLAuthenticate()
        {
            
        }

        public void SwitchVersion(SurveyEngineVersion version)
        {
            
        }
    }
}
