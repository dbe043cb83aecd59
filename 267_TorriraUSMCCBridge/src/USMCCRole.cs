/*
 * Asks the Directory Server to reload one role, using a client obtained from the base class, and
 * returns whether ReloadRole succeeded. On failure _errMsg carries the naming address, plus the
 * exception text when one is thrown. A client created for the call is logged out in finally.
 */
using System;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.USMCC.Bridge
{
    public class USMCCRole : USMCCBase
    {
        public USMCCRole(DirectoryServer.DirectoryServerClient _client) : base(_client)
        {
        }

        /// <summary>
        /// Ask the directory server to refresh the role
        /// </summary>
        /// <param name="_roleId">The role Id</param>
        /// <param name="_namingAddress"></param>
        /// <param name="_dbClient"></param>
        /// <param name="_errMsg"></param>
        /// <returns></returns>
        public bool RefreshRole(ulong _roleId, string _namingAddress, VxDbClient _dbClient, out string _errMsg)
        {
            bool _result = false;
            DirectoryServer.DirectoryServerClient _client = null;
            _errMsg = string.Empty;

            try
            {
                _client = GetDirectoryServerClient(_namingAddress, out _errMsg);
                if (_client != null)
                {
                    // The naming address is recorded before the reload so a false result shows
                    // which server was used; success clears it.
                    _errMsg = "Naming Address = " + _namingAddress + ";";
                    // The 64-bit role id is cast to uint, which keeps only its low 32 bits in the
                    // default unchecked context.
                    _result = _client.ReloadRole((uint)_roleId);
                    if (_result == true)
                    {
                        _errMsg = String.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                _errMsg += ex.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCRole RefreshRole", ex);
                _result = false;
            }
            finally
            {
                // The shared constructor client is never logged out here, only one created for
                // this call.
                if (_DirSrvClient == null && _client != null)
                {
                    _client.Logout();
                }

                _client = null;
            }

            return _result;
        }
    }
}
