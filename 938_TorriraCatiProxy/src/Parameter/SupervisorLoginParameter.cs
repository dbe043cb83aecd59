/*
 * Plain holder of public fields for a supervisor login request: ids, context, mode, timeout and
 * login flag.
 */
namespace Torrira.CatiProxy.Parameter
{
    public class SupervisorLoginParameter
    {
        public string m_szSupervisorId;
        public int    m_iTimeout;
        public string m_szContext;
        public string m_szWorkstationId;
        public string m_szSessionGuid;
        public string m_szProntoId;
        public string m_szMode;
        public bool   m_bLogin;
    }
}
