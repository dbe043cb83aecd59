using System.Data;

using Torrira.Agent.Business;

namespace Torrira.Agent.DataSource
{
	/// <summary>
	/// Thin static wrappers over BLManager; only GetUserContactList reads from the session, the
	/// others take ids from the caller.
	/// </summary>
	public class UserDataDS : BasePage
	{
		public static DataTable GetUserInfo (uint _userId)
		{
			return BLManager.GetUserInfo(_userId);
		}

		public static DataTable GetUserPreferences (uint _userId)
		{
			return BLManager.GetUserPreferences (_userId);
		}

		public static DataTable GetUserContactList ()
		{
            // Context, user id, name and language all come from the logged-in session.
            return BLManager.GetUserContactList(UserSession.UsrSession.loginSession.ContextName, UserSession.UsrSession.loginSession.UserId, UserSession.UsrSession.loginSession.UserName, UserSession.UsrSession.loginSession.Language);
		}

		public static bool IsCatiForModulePreview (uint _catiId, uint _moduleId, uint _prontoType)
		{
			return BLManager.IsCatiForModulePreview (_catiId, _moduleId, _prontoType);
		}

		public static void SetTopToolbar (uint _userId, bool _useTopTB)
		{
			BLManager.SetTopToolbar(_userId, _useTopTB);
		}

		public static uint GetProntoDelayForCatiModule (uint _catiId)
		{
			return BLManager.GetProntoDelayForCatiModule (_catiId);
		}
	}
}
