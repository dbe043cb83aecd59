namespace Torrira.StateManagement
{
    using System.Linq;
    using System.Threading;
    using Evsano.Framework.Security;

    /// <summary>
    /// Provides context information derived from the current thread
    /// </summary>
    public class ThreadContextInfoProvider : IContextInfoProvider
    {
        #region IContextInfoProvider Members

        /// <summary>
        /// Gets the ClientId associated with the current thread
        /// </summary>
        public int ClientId
        {
            get {
                AuthenticatedIdentity auth = Thread.CurrentPrincipal.Identity as AuthenticatedIdentity;
                return auth == null
                            ? 0
                            : auth.ClientId;
            }
        }

        /// <summary>
        /// Gets the UserId associated with the current thread
        /// </summary>
        public int UserId
        {
            get
            {
                AuthenticatedIdentity auth = Thread.CurrentPrincipal.Identity as AuthenticatedIdentity;
                return auth == null
                            ? 0
                            : auth.UserId;
            }
        }

        #endregion
    }
}
