/*
 * Exposes a COM-visible factory whose CreateDirectoryServerClient returns a new
 * DirectoryServerClient on every call, typed as IDirectoryServerClient.
 */
using System.Runtime.InteropServices;



using Torrira.Common.DataAccessLayer;


namespace DirectoryServer
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("774D4AB5-7467-4a1f-9D6D-54D8C28EBF81")]
    public class DirectoryServerClientFactory
    {
        /// <summary>
        /// COM clients need a public parameterless constructor to create this class.
        /// </summary>
        public DirectoryServerClientFactory() { }

        public IDirectoryServerClient CreateDirectoryServerClient()
        {
            return new DirectoryServerClient();
        }

       
    }

    
}
