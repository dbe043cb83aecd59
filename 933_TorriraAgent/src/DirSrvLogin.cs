using System;
using System.Web;

using System.IO;

using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DirectoryServer; 

using Torrira.Service;

namespace Torrira.Agent
{
    public class DirSrvLogin
    {
        /// <summary>
        /// Try to change the web interface password
        /// </summary>
        /// <param name="_userId">ID of user inside Vx. system?</param>
        /// <param name="_newPassword">New password value</param>
        /// <param name="_ex">for reporting any error</param>
        /// <returns>If returns false, _ex is not null, othwerwise _ex = null</returns>
        public static bool ChangeUserPassword(uint _userId, string _newPassword, out Exception _ex)
        {
            DirectoryServerClient dirSrv = null;
            _ex = null;

            try
            {
                // Build the client name and its token
                string szClientName = System.Environment.MachineName + "_PHONELINKWEB_CHGPWD";
                char[] carrTmp = szClientName.ToCharArray();
                Array.Reverse(carrTmp);                
                string szClientToken = new string(carrTmp);

                dirSrv = DirectoryServerService.Instance.NewSystemDirectoryServer(szClientName, "System", szClientToken);
                if (dirSrv != null)
                {
                    // We got access to directory server, get the specified user object
                    IVxUser u = dirSrv.GetUser(_userId);
                    if (!String.IsNullOrEmpty(u.Name))
                    {
                        // update with new parameters
                        u.Password = _newPassword;
                        u.MustChangePsw = 0;

                        // try to save the user                        
                        if (!u.Save())
                        {
                            _ex = new Exception(String.Format("Change Pwd. Could not save password for user Id {0}.", _userId));
                        }
                    }
                    else
                    {
                        _ex = new Exception(String.Format("Change Pwd. User Id {0} is invalid.", _userId));
                    }
                }
                else
                {
                    _ex = new Exception("Could not get access to Directory Server");
                }
            }
            catch (System.Exception ex1)
            {
                _ex = ex1;
            }
            finally
            {
                if (dirSrv != null)
                {
                    dirSrv.Logout();
                    dirSrv = null;
                }                
            }

            return (_ex == null);
        }
    }
}
