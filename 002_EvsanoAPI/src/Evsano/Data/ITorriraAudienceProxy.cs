/*
 * Declares a web API proxy that also exposes a read-only API URL string.
 */
using Evsano.API.Projects.DTO;
using Evsano.API.Enums.Client;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Xml.Serialization;

namespace Evsano.Data
{
    public interface ITorriraAudienceProxy : IWebAPIProxy
    {
        string ApiUrl { get; }
    }
}
