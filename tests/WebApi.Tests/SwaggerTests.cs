extern alias ccw;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.Http;
using ccw::CommandCenter.WebAPI;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// The Command Center API's help document: SwaggerConfig as its start registers it, over the API's
    /// routes as its start configures them (CommandCenterApiTests' set-up). In that class's collection
    /// (xunit's name for a class's own): both work on the one GlobalConfiguration, whose routes this adds to.
    /// </summary>
    [Collection("Test collection for WebApi.Tests.CommandCenterApiTests")]
    public class SwaggerTests
    {
        [Fact]
        public void TheDocumentListsTheApisRoutesUnderTheirNamespaceAndTheKeyTheyAskFor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(CommandCenterApiTests).TypeHandle);
            SwaggerConfig.Register();

            HttpResponseMessage response;
            using (var client = new HttpMessageInvoker(new HttpServer(GlobalConfiguration.Configuration), false))
            {
                // No key: the document's route is not one of the API's, behind its handlers.
                response = client.SendAsync(new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/swagger/docs/v1"), CancellationToken.None).Result;
            }

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            JObject doc = JObject.Parse(response.Content.ReadAsStringAsync().Result);
            Assert.Equal("header", (string)doc["securityDefinitions"]["Authorization"]["in"]);
            JToken shifts = doc["paths"]["/projects/{projectId}/callbacks/shifts"]["get"];
            Assert.Equal("CallBack", (string)shifts["tags"].Single());
            Assert.Equal("Authorization", ((JObject)shifts["security"].Single()).Properties().Single().Name);
            Assert.Equal("path", (string)shifts["parameters"].Single(p => (string)p["name"] == "projectId")["in"]);
        }
    }
}
