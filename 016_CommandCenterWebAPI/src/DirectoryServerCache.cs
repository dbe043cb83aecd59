/*
 * Keeps logged-in directory server clients in the process-wide MemoryCache, keyed by each
 * session's restore GUID, so callers can reuse a session instead of logging in again. A single
 * shared instance holds one CacheItemPolicy with a sliding expiration, and its removal callback
 * logs a client out when its entry leaves the cache. Clients enter the cache through a password
 * login, a session-GUID login, or GetClient, which on a cache miss rebuilds the session from the
 * restore GUID. Login failures are logged, and result 21 returns null while other nonzero codes
 * throw.
 */
using System;
using DirectoryServer;
using Torrira.Common.Logging;
using Torrira.Errors.DirectoryServer;
using Torrira.Service;

namespace CommandCenter.WebAPI
{
    using System.Runtime.Caching;

    public class DirectoryServerCache
    {
        private static DirectoryServerCache instance;
        /// <summary>
        /// Shared by every cache entry this class adds, so all clients get the same expiration and
        /// removal callback.
        /// </summary>
        private CacheItemPolicy cachePolicy;

        private DirectoryServerCache()
        {
            // Expiration is sliding, so each cache read restarts the timer; with the default of
            // 15, an entry unused for 15 minutes is evicted.
            int expirationInMinute = ConfigService.Instance.GetInt("DS_Cache_Expiration", 15);
            cachePolicy = new CacheItemPolicy
            {
                SlidingExpiration = new TimeSpan(0, expirationInMinute, 0),
                RemovedCallback = CachePolicy_CacheItemUpdateCallback
            };
        }

        /// <summary>
        /// Runs for any removal, whether by expiration or an explicit Remove, so the client is
        /// logged out. Exceptions from Logout are swallowed so the callback never throws.
        /// </summary>
        public void CachePolicy_CacheItemUpdateCallback(CacheEntryRemovedArguments arguments)
        {
            DirectoryServerClient client = (DirectoryServerClient) arguments.CacheItem.Value;
            try
            {
                if (client != null)
                {
                    client.Logout();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Created lazily on first access. Later accesses return the same object.
        /// </summary>
        public static DirectoryServerCache Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DirectoryServerCache();
                }
                return instance;
            }
        }

        public DirectoryServerClient CreateDirectoryServerClientFromSessionGUID(string sessionGUIDHandle)
        {
            DirectoryServerClient client = new DirectoryServerClient
            {
                NamingServiceAdress = ConfigService.Instance.GetString("namingAddress"),
                ServerName = "CommandCenter.WebAPI"
            };
            // A nonzero result is a directory server error code. 21 returns null, and every other
            // code throws ApplicationException.
            int result = client.LoginSessionManager("CommandCenter.WebAPI", sessionGUIDHandle, 0);

            if (result != 0)
            {
                VxLogger.Instance.LogError($"Could not connect to Torrira Directory Server. sessionGuidHandle: {sessionGUIDHandle}, Result: {result}");
                if (result == 21)
                    return null; //SESSION_DOESNOT_EXIST

                throw new ApplicationException($"Directory server error {result}");
            }
            else
            {
                string restoreGuid = client.GetRestoreGuid();
                VxLogger.Instance.LogMessage($"New Directory Server session with Session GUID created. UserName: {client.UserName}, Context: {client.Context}, sessionGuidHandle: {sessionGUIDHandle}");
                client.BindEvents();
                // AddOrGetExisting keeps an existing entry under the same key, so in that case the
                // client returned below is not the one held in the cache.
                MemoryCache.Default.AddOrGetExisting(restoreGuid, client, cachePolicy);
            }

            return client;
        }

        public void RemoveDirectoryServerClientFromCache(string restoreGuid)
        {
            // Removal fires the policy's RemovedCallback, which logs the client out.
            MemoryCache.Default.Remove(restoreGuid);
        }

        public DirectoryServerClient CreateDirectoryServerClient(string context, string username, string password)
        {
            DirectoryServerClient client = new DirectoryServerClient
            {
                NamingServiceAdress = ConfigService.Instance.GetString("namingAddress"),
                UserName = username,
                Password = password,
                Context = context,
                ServerName = "CommandCenter.WebAPI"

            };

            int result = client.Login();
            if (result != 0)
            {
                VxLogger.Instance.LogError($"Could not connect to Torrira Directory Server. UserName: {username}, Context: {context}, Result: {result}");
                // For code 30 the session is logged out before throwing, and the exception message
                // comes from the library's description of that code.
                if (result == 30)
                {
                    client.Logout();
                    throw new PasswordExpirationException($"{DirSrvCDLL.GetErrorDescription(30u)} \r\n");
                }
                if (result == 21)
                    return null; //SESSION_DOESNOT_EXIST

                throw new ApplicationException($"Directory server error {result}");
            }
            else
            {
                string restoreGuid = client.GetRestoreGuid();
                VxLogger.Instance.LogMessage($"New Directory Server session created. UserName: {username}, Context: {context}, Key: {restoreGuid}");
                client.BindEvents();
                MemoryCache.Default.AddOrGetExisting(restoreGuid, client, cachePolicy);
            }

            return client;
        }

        /// <summary>
        /// Grt client from cache otherwise logs in again
        /// </summary>
        /// <param name="context"></param>
        /// <param name="username"></param>
        /// <param name="restoreGuid"></param>
        /// <returns></returns>
        public DirectoryServerClient GetClient(string context, string username, string restoreGuid, int sessionTimeOut)
        {
            // With no restore GUID there is nothing to look up or restore, so null is returned
            // without touching the cache.
            if (string.IsNullOrEmpty(restoreGuid))
                return null;

            DirectoryServerClient client = (DirectoryServerClient)MemoryCache.Default.Get(restoreGuid);
            if(client == null)
            {
                client = new DirectoryServerClient();
                // Cache miss: the session is rebuilt from the restore GUID rather than by a fresh
                // login. Any nonzero result gives null.
                int result = client.LoginRestoreManager("TorriraDirectoryServer", restoreGuid);
              
                if (result != 0)
                {
                    VxLogger.Instance.LogError($"Could not reconnect to Torrira Directory Server. Result: {result} RestoreGuid: {restoreGuid}");
                    return null;
                }

                VxLogger.Instance.LogMessage($"Directory Server Session restored. UserName: {username}, Context: {context}, Key: {restoreGuid}");
                VxLogger.Instance.LogDebug($"Logging in Directory Server. Key: {restoreGuid}");
                client.BindEvents();
                // These values are copied from the caller's arguments onto the restored client.
                client.Context = context;
                client.UserName = username;
                // Zero or negative leaves the session's timeout as it is. For example, 30 is
                // passed on as 30u.
                if (sessionTimeOut > 0)
                {
                    client.SetTimeoutRestoreGuid((uint)sessionTimeOut);
                }
                MemoryCache.Default.AddOrGetExisting(restoreGuid, client, cachePolicy);
            }

            return client;
        }
    }
}
