/*
 * Copies the current user's login and server session values into public fields so they can be
 * passed around as one object. Every constructor runs Default, which reads UserSession and the
 * agent's stored login query string. The constructors differ only in which folder and filter
 * values they set, and whether they set them before or after Default.
 */
using System.Collections.Generic;

using DirectoryServer;
using Torrira.Agent.UIHelper.DTO;

namespace Torrira.Agent
{
    public class SessionParameters
    {
        public uint m_iUserId;
        public string m_szSQL;
        public int m_iProntoId;
        public bool m_bWorkStation;
        public bool m_bModuleModifiedGroupValue;
        public Dictionary<string, string> m_ModuleModifiedGroupValue;
        public string m_szContextName = "";
        public string m_szUserName = "";
        public string m_szLanguage = "";
        public string m_szLogHeader;
        public DirectoryServerClient m_Client;
        public uint m_iProntoModuleId;
        public uint m_CatiModuleId;
        public FolderTypes m_FolderType;
        public FilterTypes m_FolderFilter;
        /// <summary>
        /// Defaults to -1 and is overwritten only by the folder constructor.
        /// </summary>
        public int? m_iParentId = -1;
        public int m_iFolderId = -1;
        public bool m_bFixCatiModule;
        public bool m_bCatiOnly;
        public bool m_bRedirected;

        public SessionParameters(bool bTorriraBridgeConnection = true)
        {
            Default(bTorriraBridgeConnection);
        }

        public SessionParameters(FilterTypes FilterType, bool bTorriraBridgeConnection = true)
        {
            // The filter is set before Default because Default derives m_bCatiOnly from it.
            m_FolderFilter = FilterType;
            Default(bTorriraBridgeConnection);
        }

        public SessionParameters(int? iParentId, int iFolderId, FolderTypes FolderType, FilterTypes FolderFilter, bool bTorriraBridgeConnection = true)
        {
            // Here Default runs before the filter is assigned, so m_bCatiOnly depends only on
            // bTorriraBridgeConnection and the filter field's default value, not on FolderFilter.
            Default(bTorriraBridgeConnection);
            m_FolderType = FolderType;
            m_FolderFilter = FolderFilter;
            m_iParentId = iParentId;
            m_iFolderId = iFolderId;
        }

        private void Default(bool bTorriraBridgeConnection)
        {
            // True when there is no bridge connection, or when the filter already holds CatiOnly.
            m_bCatiOnly = (!bTorriraBridgeConnection) ? true : (m_FolderFilter == FilterTypes.CatiOnly) ? true : false;
            m_iUserId = UserSession.UsrSession.loginSession.UserId;
            m_bRedirected = UserSession.UsrSession.ServerSession.Redirected;
            m_szSQL = UserSession.UsrSession.ServerSession.SqlCnxString;
            m_Client = UserSession.UsrSession.ServerSession.DirSrvHandle;
            m_bFixCatiModule = UserSession.UsrSession.ServerSession.FixedCATIModule;
            m_CatiModuleId = UserSession.UsrSession.loginSession.CatiModuleId;
            m_szContextName = UserSession.UsrSession.loginSession.ContextName;
            m_szUserName = UserSession.UsrSession.loginSession.UserName;
            m_szLanguage = UserSession.UsrSession.loginSession.Language;
            m_iProntoModuleId = UserSession.UsrSession.loginSession.ProntoModuleId;
            AgentLoginQueryString loLoginQueryString = AgentDataStore.GetQuery(m_iUserId);
            // Without a stored query string m_bWorkStation stays false, and m_iProntoId is then
            // left at 0.
            if (loLoginQueryString != null)
            {
                m_bWorkStation = loLoginQueryString.isWorkstion();
            }
            if (m_bWorkStation)
            {
                m_iProntoId = UserSession.UsrSession.loginSession.ProntoNo;
            }

            m_szLogHeader = UserSession.UsrSession.loginSession.getPrint();
            m_ModuleModifiedGroupValue = UserSession.UsrSession.ServerSession.ModuleModifiedGroupValue;
        }
    }
}
