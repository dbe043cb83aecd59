/*
 * Writes changes to a directory-server user: either a full update from a User object, or only the
 * active state or e-mail. Each method loads the user by id, does nothing when the user is missing
 * or has no user name, and ends with usr.Save(). A full update renames the user and its login
 * aliases first, then copies the profile fields, sets the item state and sets the password.
 */
using System;
using System.Data;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Users;
using DirectoryServer;
using Torrira.Service;

namespace CommandCenter.WebAPI
{
    public class UserHelper
    {
        public static void Update(DirectoryServerClient dsc, int userId, User user, bool isNew = false)
        {
            var usr = (VxUser)dsc.GetUser((uint)userId);
            if (usr != null && usr.UserName != null)
            {
                // This state is read before any change. It is restored after a rename and compared
                // below to decide whether to activate or pause the user.
                DirSrvCDLL.ItemState status = dsc.GetItemState(usr.UserDescriptionId); //user

                if (!isNew && usr.UserName != user.UserName) //if username has changed modify the states and update items and modify items back to what they originally were
                {
                    // The item is paused for the rename, and its earlier state is set back before
                    // the result is checked, so a failed rename still restores the state.
                    dsc.SetItemState(usr.UserDescriptionId, DirSrvCDLL.ItemState.VXD_ITEM_PAUSED);
                    var setName = dsc.SetItemName(usr.UserDescriptionId, user.UserName);
                    dsc.SetItemState(usr.UserDescriptionId, status);

                    if (setName != 0)
                        throw new ApplicationException(
                            $"Could not update username. Error code: {setName}");

                    //update login in aliases
                    foreach (DataRow alias in dsc.GetUsersAlias((uint)dsc.WorkingCompanyId).GetDataTable().Rows)
                    {
                        var aliasId = (uint)alias["ID"];
                        if ((uint)alias["ItemType"] == DirSrvCDLL.VXD_ITEM_ALIAS && //is a login alias
                            dsc.GetAliasRefDesc(aliasId).ID == usr.UserDescriptionId) //belongs to the modified user
                            dsc.SetItemName(aliasId, user.UserName);
                    }
                }

                var userTimezone = APIHelper.ConvertToCCTimeZone(user.TimeZoneName); // Currently conversion between TimeZoneName and Id required until we switch to use TimeZoneName on client and on UUM 
                //update properties
                usr.FirstName = user.Firstname;
                usr.LastName = user.Lastname;
                usr.Title = user.Title;
                usr.Description = user.Description;
                usr.EmailAddress = user.Email;
                usr.Language = user.Language;
                usr.TimeZone = userTimezone;
                usr.MustChangePsw = Convert.ToByte(user.MustChangePassword);
                usr.NeverExpirePsw = Convert.ToByte(user.PasswordNeverExpires);
                usr.RemoteAgentPhoneNumber = user.RemoteAgentPhoneNumber;
                usr.PreferedSupervisorProjectId = Convert.ToUInt32(user.DefaultAudioMonitoringProject);
                usr.Trusted = Convert.ToByte(user.Trusted);
                // The account is locked unless Locked is false.
                usr.AccountLock = (byte)(user.Locked != false ? 1 : 0);

                //item state
                if (user.Active && status != DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE)
                {
                    dsc.SetItemState(usr.UserDescriptionId, DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE);
                }
                else if (!user.Active && status != DirSrvCDLL.ItemState.VXD_ITEM_PAUSED)
                {
                    dsc.SetItemState(usr.UserDescriptionId, DirSrvCDLL.ItemState.VXD_ITEM_PAUSED);
                }

                string decryptedPassword = Encrypter.Decrypt(user.Password);
                //update password
                if (!string.IsNullOrWhiteSpace(decryptedPassword))
                    usr.Password = decryptedPassword;

                //save
                usr.Save();
            }
        }

        public static void UpdateStatus(DirectoryServerClient dsc, int userId, bool active)
        {
            var usr = (VxUser)dsc.GetUser((uint)userId);
            // Applies the same rules as the state step of Update, without touching any other
            // field.
            if (usr != null && usr.UserName != null)
            {
                DirSrvCDLL.ItemState status = dsc.GetItemState(usr.UserDescriptionId); //user

                //item state
                if (active && status != DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE)
                {
                    dsc.SetItemState(usr.UserDescriptionId, DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE);
                }
                else if (!active && status != DirSrvCDLL.ItemState.VXD_ITEM_PAUSED)
                {
                    dsc.SetItemState(usr.UserDescriptionId, DirSrvCDLL.ItemState.VXD_ITEM_PAUSED);
                }
                //save
                usr.Save();
            }
        }

        public static void UpdateEmail(DirectoryServerClient dsc, int userId, string email)
        {
            var usr = (VxUser)dsc.GetUser((uint)userId);
            // A missing user is ignored silently; an empty email is stored as given.
            if (usr != null && usr.UserName != null)
            {
                usr.EmailAddress = email;
                //save
                usr.Save();
            }
        }
    }
}
