/*
 * Wraps BLManager user, preference, CATI module and messaging calls in two forms. The plain
 * overloads forward the call and return the business result. The overloads with an error string
 * run through AsDataSet, which catches any exception, puts its message in _errMsg and returns a
 * DataSet instead of a DataTable. Calls with no table to return use AsDataSet only for its error
 * handling and pass their values out through captured locals.
 */
using System.Data;

using Torrira.Agent.Business;

namespace Torrira.Agent.DataSource
{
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
            // The context name, id, name and language all come from the login session, not from
            // arguments.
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
			// The forms below return the data with the error text, as Messaging and the layout pages call them.

		public static DataSet GetUserInfo (uint _userId, out string _errMsg)
		{
			return AsDataSet(() => GetUserInfo(_userId), out _errMsg);
		}

		public static DataSet GetUserPreferences (uint _userId, out string _errMsg)
		{
			return AsDataSet(() => GetUserPreferences(_userId), out _errMsg);
		}

		public static void SetTopToolbar (uint _userId, bool _useTopTB, out string _errMsg)
		{
			// The lambda returns null, so only _errMsg shows whether the call failed.
			AsDataSet(() => { SetTopToolbar(_userId, _useTopTB); return null; }, out _errMsg);
		}

		public static bool IsCatiForModulePreview (int _catiId, int _moduleId, int _prontoType, out string _errMsg)
		{
			bool preview = false;
			// preview stays false when the call throws. The int arguments are cast to uint before
			// the call.
			AsDataSet(() => { preview = IsCatiForModulePreview((uint)_catiId, (uint)_moduleId, (uint)_prontoType); return null; }, out _errMsg);
			return preview;
		}

		/// <summary>The module's associated CATI project is not read here; it comes back empty.</summary>
		public static uint GetProntoDelayForCatiModule (uint _catiId, out string _associateCatiProject)
		{
			_associateCatiProject = string.Empty;
			return GetProntoDelayForCatiModule(_catiId);
		}

		/// <summary>Sends a message from the signed-in agent.</summary>
		public static void SendMessage (uint _catiModuleId, uint _toId, string _subject, string _body, out string _errMsg)
		{
			AsDataSet(() =>
			{
				// A false result becomes an exception whose message is a ##...## resource marker.
				// That text lands in _errMsg, where VATranslator's ## token replacement can
				// translate it.
				if (!BLManager.SendMessage((int)UserSession.UsrSession.loginSession.UserId, _catiModuleId, _toId, _subject, _body))
					throw new System.Exception("##PH_Error_SendMessage##");
				return null;
			}, out _errMsg);
		}

		public static int GetAgentNewMessagesCount (uint _userId, out string _errMsg)
		{
			int count = 0;
			AsDataSet(() => { count = BLManager.GetAgentNewMessagesCount(_userId); return null; }, out _errMsg);
			return count;
		}

		public static DataSet GetMessages (uint _forUserId, out string _errMsg)
		{
			// 0 is passed as the offset instead of the session's UserUTCDtimeOffset that
			// MessagingDS uses.
			return AsDataSet(() => BLManager.GetReceivedMessages(_forUserId, 0), out _errMsg);
		}

		/// <summary>The one received message with that id, out of the recipient's messages.</summary>
		public static DataSet ReadOneMessage (long _msgId, uint _recipientId, out string _errMsg)
		{
			return AsDataSet(() =>
			{
				DataTable messages = BLManager.GetReceivedMessages(_recipientId, 0);
				if (messages == null)
					return null;
				DataTable one = messages.Clone();
				// Clone copies only the schema. Rows whose MsgId equals the quoted id (e.g. MsgId
				// = '42') are imported, so no match gives an empty table, not null.
				foreach (DataRow row in messages.Select("MsgId = '" + _msgId.ToString() + "'"))
					one.ImportRow(row);
				return one;
			}, out _errMsg);
		}

		/// <summary>Null with the error text when the call throws or gives no table.</summary>
		private static DataSet AsDataSet (System.Func<DataTable> _call, out string _errMsg)
		{
			_errMsg = string.Empty;
			try
			{
				DataTable table = _call();
				// A null table also gives null, but with _errMsg left empty.
				if (table == null)
					return null;
				DataSet ds = new DataSet();
				// A DataTable can belong to only one DataSet, so a table that already has one is
				// copied before it is added.
				ds.Tables.Add(table.DataSet == null ? table : table.Copy());
				return ds;
			}
			catch (System.Exception ex)
			{
				_errMsg = ex.Message;
				return null;
			}
		}
	}
}
