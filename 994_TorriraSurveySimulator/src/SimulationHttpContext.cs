/*
 * HTTP context whose response and server objects throw ServerRedirectOccuredException on any
 * Redirect and ServerTransferOccuredException on any Transfer. Code running in a simulation
 * therefore sees these navigations as exceptions. TransferRequest calls do nothing, and every
 * other member comes from the System.Web base classes, which throw NotImplementedException.
 */
using System.Web;
using System.Web.SessionState;
using Torrira.SurveySimulator.Exceptions;

namespace Torrira.SurveySimulator
{
    public class SimulationHttpContext : HttpContextBase
    {

        SimulationHttpResponseBase response;
        SimulationHttpServerUtilityBase server;

        public SimulationHttpContext()
        {
            // One response object and one server object are created per context and returned on
            // every access.
            response = new SimulationHttpResponseBase();
            server = new SimulationHttpServerUtilityBase();
        }

        public override HttpResponseBase Response
        {
            get { return response; }
        }

        public override HttpServerUtilityBase Server
        {
            get { return server; }
        }
    }

    public class SimulationHttpResponseBase : HttpResponseBase
    {
        public override void Redirect(string url)
        {
            throw new ServerRedirectOccuredException();
        }

        /// <summary>
        /// Throws whatever endResponse is.
        /// </summary>
        public override void Redirect(string url, bool endResponse)
        {
            throw new ServerRedirectOccuredException();
        }
    }

    public class SimulationHttpServerUtilityBase : HttpServerUtilityBase
    {
        public override void Transfer(IHttpHandler handler, bool preserveForm)
        {
            throw new ServerTransferOccuredException();
        }

        public override void Transfer(string path)
        {
            throw new ServerTransferOccuredException();
        }

        /// <summary>
        /// Unlike Transfer, both TransferRequest overloads return without any effect.
        /// </summary>
        public override void TransferRequest(string path, bool preserveForm)
        {
        }

        public override void TransferRequest(string path, bool preserveForm, string method, System.Collections.Specialized.NameValueCollection headers)
        {
        }
    }
}
