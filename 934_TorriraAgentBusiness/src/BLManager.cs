/*
 * Gives the presentation layer static entry points to messaging and user data, passing most calls
 * straight through to the data layer's MessagingData and UserData. The four message-reading
 * methods post-process each returned DataTable: they shift UTC date columns into the caller's
 * local time using a millisecond offset, fill a blank FullName from the sender or recipient name,
 * and then commit the edits. Private helpers hold the offset arithmetic and the 1900-01-01 lower
 * bound for DateTime inputs. The class is sealed and cannot be instantiated, so all state lives in
 * the data layer.
 */
using System;
using System.Data;
using System.Collections.Generic;

using static Torrira.Agent.Data.DataManager;

namespace Torrira.Agent.Business
{
    /// <summary>
    /// This hides all of the inner workings of the business layer, presenting a set of static method for the presentation layer (web/desktop).
    /// </summary>
    public sealed class BLManager
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        private BLManager()
        {
        }

        #endregion

        #region Public Methods

        #region MessagingData

        /// <summary>
        /// Add message to database.
        /// </summary>
        public static bool SendMessage(int _senderId, uint _catiModuleId, uint _toId, string _subject, string _body)
        {
            // Returns the data layer's result unchanged; the sender id here is a signed int,
            // unlike the uint ids used elsewhere.
            return MessagingData.SendMessage(_senderId, _catiModuleId, _toId, _subject, _body);
        }

        public static DataTable GetUserContactList(string _contextName, uint _userId, string _userName, string _language)
        {
            return MessagingData.GetUserContactList(_contextName, _userId, _userName, _language);
        }

        public static DataTable GetProjectNameByIDs(List<int> _projectIds)
        {
            return MessagingData.GetProjectNameByIDs(_projectIds);
        }

        /// <summary>
        /// Returns null when the data layer returns null; otherwise it returns the same table with
        /// its SentDate, CreationDate and FullName cells rewritten in place.
        /// </summary>
        public static DataTable GetReceivedMessages(uint _forUserId, double _utcDtimeOffsetMsec)
        {
            DataTable m_DataTable = MessagingData.GetReceivedMessages(_forUserId);
            if (null != m_DataTable)
            {
                foreach (DataRow _row in m_DataTable.Rows)
                {
                    //SentDate
                    string _strDate = _row["SentDate"].ToString();
                    // A DBNull cell turns into an empty string through ToString, so missing dates
                    // are skipped and left as they are.
                    if (!string.IsNullOrEmpty(_strDate))
                    {
                        // A ref argument must be definitely assigned, so this placeholder is set
                        // first; it is only written to the row when parsing succeeds.
                        DateTime localTime = Convert.ToDateTime("1900-1-1T00:00:00");
                        // The local time is the parsed UTC value minus the offset: an offset of
                        // 3,600,000 ms turns 10:00 into 09:00, and an offset of -3,600,000 ms
                        // turns it into 11:00. Text that does not parse leaves the cell unchanged.
                        if (  UTCDateTimeStrToLocal(_strDate,
                                                     _utcDtimeOffsetMsec,
                                                     ref  localTime)
                           )
                        {
                            _row["SentDate"] = localTime;
                        }
                    }
                    // CreationDate
                    _strDate = _row["CreationDate"].ToString();
                    if (!string.IsNullOrEmpty(_strDate))
                    {
                        DateTime localTime = Convert.ToDateTime("1900-1-1T00:00:00");
                        if (UTCDateTimeStrToLocal(_strDate,
                                                     _utcDtimeOffsetMsec,
                                                     ref localTime)
                          )
                        {
                            _row["CreationDate"] = localTime;
                        }
                    }
                    // The FullName check does not trim, so a name made only of spaces is kept
                    // here; the sent-message methods trim before checking.
                    if (string.IsNullOrEmpty(_row["FullName"].ToString()))
                        _row["FullName"] = _row["SenderName"];
                }
                // AcceptChanges marks every edited row Unchanged, so the local-time and name
                // rewrites are not reported as pending modifications if the table is later written
                // back.
                m_DataTable.AcceptChanges();
            }
            return m_DataTable;
        }

        public static int GetAgentNewMessagesCount(uint _agentId)
        {
            return MessagingData.GetAgentNewMessagesCount(_agentId);
        }

        /// <summary>
        /// Applies the same per-row date shift and FullName fallback as GetReceivedMessages, but to
        /// the rows of a single message looked up by id, sender and recipient.
        /// </summary>
        public static DataTable GetReceivedMessageByID(string _msgId, uint _senderId, uint _recipientId, double _utcDtimeOffsetMsec)
        {
            DataTable m_DataTable = MessagingData.GetReceivedMessageByID(_msgId, _senderId, _recipientId);
            if (null != m_DataTable)
            {
                foreach (DataRow _row in m_DataTable.Rows)
                {
                    //SentDate
                    string _strDate = _row["SentDate"].ToString();
                    if (!string.IsNullOrEmpty(_strDate))
                    {
                        DateTime localTime = Convert.ToDateTime("1900-1-1T00:00:00");
                        if (UTCDateTimeStrToLocal(_strDate,
                                                     _utcDtimeOffsetMsec,
                                                     ref localTime)
                           )
                        {
                            _row["SentDate"] = localTime;
                        }
                    }
                    //CreationDate
                    _strDate = _row["CreationDate"].ToString();
                    if (!string.IsNullOrEmpty(_strDate))
                    {
                        DateTime localTime = Convert.ToDateTime("1900-1-1T00:00:00");
                        if (UTCDateTimeStrToLocal(_strDate,
                                                     _utcDtimeOffsetMsec,
                                                     ref localTime)
                          )
                        {
                            _row["CreationDate"] = localTime;
                        }
                    }
                    if (string.IsNullOrEmpty(_row["FullName"].ToString()))
                        _row["FullName"] = _row["SenderName"];
                }
                m_DataTable.AcceptChanges();
            }
            return m_DataTable;
        }

        public static bool DeleteReceivedMessageByID(uint _recipientId, string _msgId)
        {
            return MessagingData.DeleteReceivedMessageByID(_recipientId, _msgId);
        }

        /// <summary>
        /// Only DateReceived is converted for sent messages, and the blank-name fallback uses
        /// RecipientName instead of SenderName.
        /// </summary>
        public static DataTable GetSentMessages(uint _userId, double _utcDtimeOffsetMsec)
        {
            DataTable m_DataTable = MessagingData.GetSentMessages(_userId);
            if (null != m_DataTable)
            {
                foreach (DataRow _row in m_DataTable.Rows)
                {
                    string _strDate = _row["DateReceived"].ToString();
                    if (!string.IsNullOrEmpty(_strDate))
                    {
                        DateTime localTime = Convert.ToDateTime("1900-1-1T00:00:00");
                        if (UTCDateTimeStrToLocal(_strDate,
                                                     _utcDtimeOffsetMsec,
                                                     ref localTime)
                           )
                        {
                            _row["DateReceived"] = localTime;
                        }
                    }
                    // Trim makes a whitespace-only FullName count as empty, so the recipient's
                    // name replaces it.
                    if (string.IsNullOrEmpty(_row["FullName"].ToString().Trim()))
                        _row["FullName"] = _row["RecipientName"];
                }
                m_DataTable.AcceptChanges();
            }
            return m_DataTable;
        }

        /// <summary>
        /// Shares the row handling of GetSentMessages, including the null pass-through and the
        /// final AcceptChanges.
        /// </summary>
        public static DataTable GetSentMessageByID(string _msgId, uint _senderId, double _utcDtimeOffsetMsec)
        {
            DataTable m_DataTable = MessagingData.GetSentMessageByID(_msgId, _senderId);
            if (null != m_DataTable)
            {
                foreach (DataRow _row in m_DataTable.Rows)
                {
                    string _strDate = _row["DateReceived"].ToString();
                    if (!string.IsNullOrEmpty(_strDate))
                    {
                        DateTime localTime = Convert.ToDateTime("1900-1-1T00:00:00");
                        if (UTCDateTimeStrToLocal(_strDate,
                                                     _utcDtimeOffsetMsec,
                                                     ref localTime)
                           )
                        {
                            _row["DateReceived"] = localTime;
                        }
                    }
                    if (string.IsNullOrEmpty(_row["FullName"].ToString().Trim()))
                        _row["FullName"] = _row["RecipientName"];
                }
                m_DataTable.AcceptChanges();
            }
            return m_DataTable;
        }

        public static bool DeleteSentMessageByID(uint _senderId, string _msgId)
        {
            return MessagingData.DeleteSentMessageByID(_senderId, _msgId);
        }

        /// <summary>
        /// Unlike SendMessage, this takes a list of recipient ids and the sender's display name,
        /// and all of them go to the data layer in one call.
        /// </summary>
        public static bool SendAgentMessage(uint _senderId, string _senderName, List<uint> _recipientIdList, string _subject, string _body)
        {
            return MessagingData.SendAgentMessage(_senderId, _senderName, _recipientIdList, _subject, _body);
        }
        #endregion

        #region UserData

        public static DataTable GetUserInfo(uint _userId)
        {
            return UserData.GetUserInfo(_userId);
        }

        public static DataTable GetUserPreferences(uint _userId)
        {
            return UserData.GetUserPreferences(_userId);
        }

        public static bool IsCatiForModulePreview(uint _catiId, uint _moduleId, uint _prontoType)
        {
            return UserData.IsCatiForModulePreview(_catiId, _moduleId, _prontoType);
        }

        /// <summary>
        /// Returns nothing, so the caller gets no signal of whether the preference was stored.
        /// </summary>
        public static void SetTopToolbar(uint _userId, bool _useTopTB)
        {
            UserData.SetTopToolbar(_userId, _useTopTB);
        }
        /// <summary>
        /// Get the Project Pronto Delay
        /// </summary>
        public static uint GetProntoDelayForCatiModule(uint _catiId)
        {
            return UserData.GetProntoDelayForCatiModule(_catiId);
        }

        public static DataTable GetTimeZoneList()
        {
            return UserData.GetTimeZoneList();
        }
        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// Returns false and leaves dtLocal untouched when the input is not after 1900-01-01
        /// midnight; otherwise the offset is subtracted.
        /// </summary>
        private static bool UTCDateTimeToLocal(DateTime dtUTC, double _utcOffsetMsec, ref DateTime dtLocal)
        {
            if (IsDateTimeConvertible(dtUTC))
            {
                // Multiplying by -1.0 makes this the exact inverse of LocalTimeToUTC: 10:00 with
                // an offset of 3,600,000 ms becomes 09:00, and LocalTimeToUTC turns it back into
                // 10:00.
                dtLocal = dtUTC.AddMilliseconds(-1.0*_utcOffsetMsec);
                return true;
            }
            return false;
        }

        private static bool LocalTimeToUTC(DateTime dtLocal, double _utcOffsetMsec, ref DateTime dtUTC)
        {
            if (IsDateTimeConvertible(dtLocal))
            {
                // Adding the offset undoes the subtraction in the UTC-to-local helpers.
                dtUTC = dtLocal.AddMilliseconds(_utcOffsetMsec);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The string-based helpers apply no 1900 lower bound; any text that DateTime.TryParse
        /// accepts is shifted.
        /// </summary>
        private static bool UTCDateTimeStrToLocal(string utcDateTime, double _utcOffsetMsec, ref DateTime dtLocal)
        {
            DateTime tmp1;
            // TryParse uses the current culture, so which date strings are accepted depends on the
            // thread's culture settings.
            if (DateTime.TryParse(utcDateTime, out tmp1))
            {
                dtLocal = tmp1.AddMilliseconds(-1.0 * _utcOffsetMsec);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives the same result as UTCDateTimeStrToLocal, but returns null on a parse failure
        /// instead of a boolean plus a ref value.
        /// </summary>
        private static DateTime? UTCDateTimeStrToLocalEx(string utcDateTime, double _utcOffsetMsec)
        {
            DateTime tmpLocal;
            if (DateTime.TryParse(utcDateTime, out tmpLocal))
            {
                return tmpLocal.AddMilliseconds(-1.0 * _utcOffsetMsec);
            }
            return null;
        }
        /// <summary>
        /// Parses the text and adds the offset, reversing UTCDateTimeStrToLocal; dtUTC changes only
        /// when parsing succeeds.
        /// </summary>
        private static bool LocalTimeStrToUTC(string localDateTime, double _utcOffsetMsec, ref DateTime dtUTC)
        {
            DateTime tmp1;
            if (DateTime.TryParse(localDateTime, out tmp1))
            {
                dtUTC = tmp1.AddMilliseconds(_utcOffsetMsec);
                return true;
            }
            return false;
        }

        private static bool IsDateTimeConvertible(DateTime _date)
        {
            // The comparison is strict, so a value of exactly 1900-01-01 00:00:00, the same
            // placeholder the message methods use, is treated as not convertible, and so is
            // DateTime.MinValue.
            return (_date > Convert.ToDateTime("1900-1-1T00:00:00"));
        }
        #endregion
    }
}
