/*
 * Holds the result of GetWorkStationId: the station ids, a name, and error text. m_szError is
 * empty when the lookup succeeded.
 */
namespace Torrira.ReadOnly
{
    /// <summary>
    /// Torrira Station Profile
    /// </summary>
    public class StationProfile
    {
        public int m_iProntoId;
        public int m_iWorkstionId;
        public int m_iStationNo;
        public string m_szWorkStationName = "";
        public string m_szError = "";
        
        public void Reset()
        {
            m_iProntoId = 0;
            m_iWorkstionId = 0;
            m_szWorkStationName = "";
            m_szError = "";
        }

    }
}
