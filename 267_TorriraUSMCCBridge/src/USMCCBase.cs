/*
 * Supplies the Directory Server plumbing shared by the context and role bridges.
 * GetDirectoryServerClient returns the client passed to the constructor when there is one.
 * Otherwise it logs in a fresh client under a machine-derived account and then swaps that client's
 * user name for the one stored by SetCurrentUserName. GetItemWithUSMId looks up a single Directory
 * Server item by its USM id and reports its id, name and parent id. Callers that receive a freshly
 * created client must log it out themselves, while the shared constructor client is left open.
 */
using DirectoryServer;
using System;
using System.Linq;
using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Collections;
using Torrira.Common.Logging;

namespace Torrira.USMCC.Bridge
{
    /// <summary>
    /// TorriraUSMCC base class
    /// </summary>
    public class USMCCBase
    {
        /// <summary>
        /// Item type used for companies, both when looking contexts up and when DeleteContext
        /// checks what it may delete.
        /// </summary>
        protected const uint OBJECTTYPE_COMPANY = 21;
        /// <summary>
        /// Page types of the company options page and the advanced extension page that the context
        /// code creates and fills.
        /// </summary>
        protected const uint PAGETYPE_COMPANY_OPTIONS = 12007;
        protected const uint PAGETYPE_ADVANCEDEXT = 10025;

        /// <summary>
        /// Default client given to the constructor; when it is non-null every lookup reuses it and
        /// callers skip Logout for it.
        /// </summary>
        public DirectoryServerClient _DirSrvClient;
        /// <summary>
        /// Static, so a name set through any instance applies to all instances and to every client
        /// logged in afterwards.
        /// </summary>
        private static string _UserName;
        public void SetCurrentUserName(string _userName)
        {
            _UserName = _userName;
        }

        public USMCCBase(DirectoryServerClient _client)
        {
            _DirSrvClient = _client;
        }

        /// <summary>
        /// Get An object using the DirectoryServer
        /// </summary>
        /// <param name="_namingAddress"></param>
        /// <param name="_errMsg"></param>
        /// <returns></returns>
        protected DirectoryServerClient GetDirectoryServerClient(string _namingAddress, out string _errMsg)
        {
            DirectoryServerClient _client = null;
            string _userName = null;
            _errMsg = String.Empty;

            // Use the default one.
            if (_DirSrvClient != null)
            {
                // Returned as is without a login check; callers recognise this case by comparing
                // the client they got with _DirSrvClient.
                return _DirSrvClient;
            }

            try
            {
                // create an instance of a Directory Server Client (IDirsrvC implementation) 
                _client = new DirectoryServerClient();
                // The name of the Contol failitiy Directory Server Controller will be automatically determined
                _client.ServerName = "";
                // Address of the naming service.
                _client.NamingServiceAdress = _namingAddress;
                // The Directory server need existing user id and password, but we dont really care about it
                _userName = "USMCC_" + System.Environment.MachineName + "_1234567890";
                // Login name is built from the machine name, e.g. a machine named HOST gives a
                // name starting with "USMCC_HOST_".
                _client.UserName = _userName;

                // The password is the login name reversed character by character, so both values
                // depend only on the machine name.
                _userName = "";
                for (int i = _client.UserName.Length - 1; i >= 0; i--)
                {
                    _userName += _client.UserName[i];
                }

                _client.Password = _userName;

                // login to the Directory Server
                int hr = _client.Login();

                // Any non-zero code from Login counts as failure; the code is appended to _errMsg
                // and null is returned.
                if (hr != 0)
                {
                    _errMsg += "Connection to Directory server failed with error " + hr.ToString() + "\n";
                    _client = null;
                }

                if (_client != null)
                {
                    // After a successful login the name becomes the one stored through
                    // SetCurrentUserName, which stays null if that method was never called.
                    _client.UserName = _UserName;
                }
            }
            catch (Exception ex)
            {
                _errMsg += ex.Message;
                _errMsg += "\n";
                // Failures are logged and reported through _errMsg instead of being thrown, and
                // the result is null.
                VxLogger.Instance.LogError("USMCCUser Initialize DirSrvClient", ex);
                _client = null;
            }
            return _client;
        }

        /// <summary>
        /// Returns true unless the lookup throws; an id of 0 in _dirsrvId means no single item
        /// matched, so callers must test the id and not only the result.
        /// </summary>
        protected bool GetItemWithUSMId(DirectoryServerClient _dirsrvc, UInt64 _usmId, string _contextName, uint _itemType, out uint _dirsrvId, out string _itemName, out uint _dirSrvParentId, out string _errMsg)
        {
            VoxDataList _itemList = null;
            DataTable _table = null;
            bool _result = true;

            _dirsrvId = 0;
            _dirSrvParentId = 0;
            _itemName = String.Empty;
            _errMsg = String.Empty;

            try
            {
                _itemList = (VoxDataList)_dirsrvc.GetItemWithUSMId((ulong)_usmId, _itemType, _contextName);
                if (_itemList != null)
                {
                    _table = _itemList.Table;
                    // Only an exact single match fills the outputs; zero or several rows leave the
                    // defaults of 0 and an empty name.
                    if (1 == _table.Rows.Count)
                    {
                        // Get the User Directory Server name
                        _itemName = _table.Rows[0]["Name"].ToString();
                        _dirsrvId = Convert.ToUInt32(_table.Rows[0]["ID"]);
                        _dirSrvParentId = Convert.ToUInt32(_table.Rows[0]["ParentID"]);
                    }
                }
            }
            catch (Exception ex)
            {
                _errMsg += ex.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError("USMCCUser GetUserWithUSMId", ex);
                _result = false;
            }

            return _result;
        }


    }
}
