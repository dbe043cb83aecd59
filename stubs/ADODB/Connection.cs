// Stand-in for the ADODB interop (ActiveX Data Objects, Windows only): a connection that keeps its
// connection string and open state, with the members the DTS code calls. No OLE DB provider is
// reached through it.
namespace ADODB
{
    public class Connection
    {
        public string ConnectionString { get; set; }

        /// <summary>
        /// adStateClosed (0) or adStateOpen (1).
        /// </summary>
        public int State { get; private set; }

        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                this.ConnectionString = ConnectionString;
            }
            State = 1;
        }

        public void Close()
        {
            State = 0;
        }
    }

    public class ConnectionClass : Connection
    {
    }
}
