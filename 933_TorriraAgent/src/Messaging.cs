/*
 * Static wrappers that pass each messaging and user-info call straight to UserDataDS, returning
 * its result and letting it fill the error text.
 */
using System.Data;
using Torrira.Agent.DataSource;

namespace Torrira.Agent
{
    public class Messaging
    {
        /// <summary>
        /// _errMsg starts empty and then receives whatever error text UserDataDS.SendMessage writes
        /// to it; the method returns nothing, so that text is the only outcome the caller sees.
        /// </summary>
        public static void SendMessage(uint _catiModuleId, uint _toId, string _subject, string _body, out string _errMsg)
        {
            _errMsg = string.Empty;
			UserDataDS.SendMessage( _catiModuleId, _toId, _subject, _body, out _errMsg );
        }
        
        public static int GetAgentNewMessagesCount(uint _userId, out string _errMsg)
        {
            _errMsg = string.Empty;
            return UserDataDS.GetAgentNewMessagesCount( _userId, out _errMsg );
        }

        public static DataSet GetMessages(uint _forUserId, out string _errMsg)
        {
            _errMsg = string.Empty;
            return UserDataDS.GetMessages( _forUserId, out _errMsg );
        }

        public static DataSet ReadOneMessage(long _msgId, uint _recipientId, out string _errMsg)
        {
            _errMsg = string.Empty;
            return UserDataDS.ReadOneMessage( _msgId, _recipientId, out _errMsg );
        }

		public static DataSet GetUserInfo( uint _userId, out string _errMsg )
		{
			_errMsg = string.Empty;
			return UserDataDS.GetUserInfo( _userId, out _errMsg ); 
		}

        /// <summary>
        /// The three ids are passed through unchanged; the bool and the error text both come from
        /// UserDataDS.
        /// </summary>
        public static bool IsCatiForModulePreview(int _catiId, int _moduleId, int _prontoType, out string _errMsg)
        {
            _errMsg = string.Empty;
            return UserDataDS.IsCatiForModulePreview(_catiId, _moduleId, _prontoType, out _errMsg);
        }
    }
}
