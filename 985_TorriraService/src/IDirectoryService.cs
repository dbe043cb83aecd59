using System;
using System.Web;


namespace Torrira.Service
{
    using DirectoryServer;

    public interface IDirectoryService
    {
        #region Directory Server Clients

        /// <summary> Returns the Directory Server of a specific Username, Context and Session ID. </summary>
        /// <param name="userName"> The username. </param>
        /// <param name="context"> The context. </param>
        /// <param name="sessionID"> The sessionID. </param>
        /// <returns> DirectoryServerClient that's connected to the datasource. </returns>
        DirectoryServerClient GetDirectoryServer(string userName, string context, string sessionID);

        /// <summary> Returns the Directory Server of a specific session. </summary>
        /// <param name="sessionID"> sessionID of the Directory Server </param>
        /// <returns> DirectoryServerClient that's connected to the session. </returns>
        DirectoryServerClient GetDirectoryServer(string sessionID, bool bValidateSesion = true);

        /// <summary>Removes the Directory Server of a named sessionID. </summary>
        /// <param name="sessionID"> Session ID of Directory Server </param>
        void RemoveDirectoryServer(string sessionID);

        /// <summary> Returns the System Directory Server. </summary>
        /// <returns> The System Directory Server. </returns>
        DirectoryServerClient GetSystemDirectoryServer(uint eventMask = 0xFFFFFFFF);

        /// <summary> Creates a New Directory Server. </summary>
        /// <returns> The new Directory Server. </returns>
        [Obsolete("Please use methode taking the callingApplication or use GetSystemDirectoryServer()")]
        DirectoryServerClient NewSystemDirectoryServer();

        /// <summary> Creates a New Directory Server with a specified event mask. </summary>
        /// <returns> The new Directory Server. </returns>
        DirectoryServerClient NewSystemDirectoryServer(string _callingApplication, uint eventMask = 0xFFFFFFFF);

        /// <summary> Creates or returns a Directory Server with a specified Username, Context or Password. </summary>
        /// <param name="username"> The Username. </param>
        /// <param name="context"> The Context. </param>
        /// <param name="password"> The Password. </param>
        /// <returns> A new or existing Directory Server. </returns>
        DirectoryServerClient GetSystemDirectoryServer(string username, string context, string password);

        /// <summary> Creates a new Directory Server with a specified username, context and password. </summary>
        /// <param name="username"> The username. </param>
        /// <param name="context"> The context. </param>
        /// <param name="password"> The password. </param>
        /// <returns> A new Directory Server. </returns>
        DirectoryServerClient NewSystemDirectoryServer(string username, string context, string password);

        DirectoryServerClient NewSystemDirectoryServer(string username, string context, string password, string sessionid, bool bRegisterEvent, out int iError);
        #endregion

        void EndApplication(ApplicationShutdownReason reason);
        void DisposeSystemDirectoryServer();


    }
}
