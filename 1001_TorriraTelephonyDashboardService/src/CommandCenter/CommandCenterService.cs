/*
 * Calls the Command Center web API through one configured HttpClient and turns its JSON responses
 * into model objects. The constructor sets the base address, the timeout and a System
 * authorization token built once from the configured key and vector, so every later request
 * carries them. Each public getter issues a GET to a relative path through ExecuteGetRequest.
 * SetClientWorkingContext adds working-context headers to the same client, so requests made after
 * it completes carry that context.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model;
using Torrira.Telephony.Dashboard.Core.Model.API;

namespace Torrira.Telephony.Dashboard.Services.CommandCenter
{
    /// <summary>
    /// A CommandCenterService
    /// </summary>
    public class CommandCenterService : ICommandCenterService
    {
        private readonly ILogger<CommandCenterService> logger;
        private readonly DashboardOptions options;
        private readonly HttpClient client;

        /// <summary>
        /// Create a new instance of the <see cref="CommandCenterService">service</see>
        /// </summary>
        /// <param name="logger">A <see cref="ILogger{TCategoryName}">logger</see> instance</param>
        /// <param name="options">A <see cref="IOptions{TOptions}">options</see> instance</param>
        /// <param name="httpClient">A <see cref="HttpClient">HTTP client</see> instance</param>
        public CommandCenterService(ILogger<CommandCenterService> logger, IOptions<DashboardOptions> options, HttpClient httpClient)
        {
            this.logger = logger;
            this.options = options.Value;
            client = httpClient;

            // Ensures a trailing slash so relative paths append to the base. Without it, a base
            // ending in /api would resolve "system/settings" in place of the api segment.
            string baseAddress = options.Value.CommandCenterUrl + (options.Value.CommandCenterUrl.EndsWith("/") ? string.Empty : "/");
            client.BaseAddress = new Uri(baseAddress);
            // CommandCenterTimeoutSeconds applies to every request made through this client.
            client.Timeout = TimeSpan.FromSeconds(options.Value.CommandCenterTimeoutSeconds);
            // The token is computed once here and reused for the lifetime of the client.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("System", GetCommandCenterSystemToken());
        }

        private string GetCommandCenterSystemToken()
        {
            string token = "";
            TripleDESCryptoServiceProvider encryption = new TripleDESCryptoServiceProvider();
            encryption.Key = Convert.FromBase64String(options.CommandCenterCryptoKey);
            // Key and IV come from base64 configuration values. Convert.FromBase64String throws
            // FormatException on malformed input, and a key of invalid size fails when assigned.
            encryption.IV = Convert.FromBase64String(options.CommandCenterCryptoVector);

            // The fields are joined with ';' in this order. One of them is an invariant-culture
            // timestamp two days after the current UTC time.
            string[] headers = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                DateTime.UtcNow.AddDays(2).ToString(System.Globalization.CultureInfo.InvariantCulture),
                "WebAPI",
                "0"
            };
            // Encoding.Unicode produces UTF-16 little-endian bytes.
            byte[] clearBytes = Encoding.Unicode.GetBytes(string.Join(';', headers));
            // Apply encryption
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream encryptor = new CryptoStream(ms, encryption.CreateEncryptor(encryption.Key, encryption.IV), CryptoStreamMode.Write))
                {
                    encryptor.Write(clearBytes, 0, clearBytes.Length);
                    // FlushFinalBlock pads and writes the last block, so ms holds the full
                    // ciphertext before it is base64-encoded.
                    encryptor.FlushFinalBlock();
                    token = Convert.ToBase64String(ms.ToArray());
                }
            }
            return token;
        }

        private async Task<T> ExecuteGetRequest<T>(string requestUri) where T : class
        {
            DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(T));
            // GetStreamAsync throws HttpRequestException on a non-success status code.
            return jsonSerializer.ReadObject(await client.GetStreamAsync(requestUri)) as T;
        }

        private async Task<Context> GetContext(string contextName)
        {
            var contexts = await GetContexts();
            // Downloads all contexts on every call and matches names ignoring case with the
            // invariant culture. Returns null if no name matches.
            return contexts.FirstOrDefault(c => c.Name.Equals(contextName, StringComparison.InvariantCultureIgnoreCase));
        }

        private async Task<System.Collections.Generic.IEnumerable<Context>> GetContexts()
        {
            return await ExecuteGetRequest<System.Collections.Generic.IEnumerable<Context>>("system/contexts");
        }

        ///<inheritdoc/>
        public async Task SetClientWorkingContext(string contextName)
        {
            // No null check follows, so an unknown context name leads to a NullReferenceException
            // at context.Id.
            var context = await GetContext(contextName);
            // Headers.Add appends, so a second call adds another value under each header name
            // instead of replacing the first.
            client.DefaultRequestHeaders.Add("WorkingContextId", context.Id.ToString());
            client.DefaultRequestHeaders.Add("WorkingContext", context.Name);
        }

        ///<inheritdoc/>
        public async Task<SystemSettings> GetSystemSettings()
        {
            return await ExecuteGetRequest<SystemSettings>("system/settings");
        }

        ///<inheritdoc/>
        public async Task<System.Collections.Generic.IEnumerable<Server>> GetProntoServers()
        {
            return await ExecuteGetRequest<System.Collections.Generic.IEnumerable<Server>>("system/servers/pronto/2");
        }

        ///<inheritdoc/>
        public async Task<System.Collections.Generic.IEnumerable<Server>> GetNumberServers()
        {
            return await ExecuteGetRequest<System.Collections.Generic.IEnumerable<Server>>("system/servers/number");
        }

        ///<inheritdoc/>
        public async Task<User> GetUser(int userId)
        {
            return await ExecuteGetRequest<User>($"users/{userId}");
        }

        ///<inheritdoc/>
        public async Task<UserPermissions> GetUserPermissions(int userId)
        {
            return await ExecuteGetRequest<UserPermissions>($"users/{userId}/permissions");
        }

        ///<inheritdoc/>
        public async Task<System.Collections.Generic.IEnumerable<Folder>> GetFolders()
        {
            return await ExecuteGetRequest<System.Collections.Generic.IEnumerable<Folder>>("projects/folders");
        }

        ///<inheritdoc/>
        public async Task<System.Collections.Generic.IEnumerable<Project>> GetProjects()
        {
            return await ExecuteGetRequest<System.Collections.Generic.IEnumerable<Project>>("projects/pronto");
        }

        ///<inheritdoc/>
        public async Task<System.Collections.Generic.IEnumerable<ApiModule>> GetModules()
        {
            return await ExecuteGetRequest<System.Collections.Generic.IEnumerable<ApiModule>>("projects/modules/pronto");
        }
    }
}
