/*
 * Maps recorded-session records from the data layer onto API RecordedSession objects. A separate
 * call can add a session's comments and QA notes. The collection overload maps each record with
 * the single-record overload. GetCommentsAndNotes loads both lists by the session's Id and stores
 * them on the instance it was given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web;
using CommandCenter.API.Definition.Statistics;
using Torrira.Common.Data;

namespace CommandCenter.WebAPI.Converters
{
    public class RecordedSessionsConverter
    {
		public static IEnumerable<RecordedSession> Convert(RecordedSessionInfos sessionInfos)
        {

            // The Select runs lazily, and Cast throws during enumeration if an element is not a
            // RecordedSessionInfo.
            return sessionInfos.Cast<RecordedSessionInfo>().Select(info => Convert(info));

		}

        public static RecordedSession Convert(RecordedSessionInfo sessionInfo)
        {
            // HasComment and HasQANotes arrive as numbers, and only the value 1 counts as true.
            return new RecordedSession() {
                Id = sessionInfo.SessionID,
                ProjectId = sessionInfo.ProjectID,
                InterviewerId = sessionInfo.AgentUserID,
                InterviewerName = sessionInfo.AgentFullName,
                SupervisorId = sessionInfo.SupervisorUserID,
                SupervisorName = sessionInfo.SupervisorFullName,
                StartDateTime = sessionInfo.MonitoringStartDateTime,
                EndDateTime = sessionInfo.MonitoringEndDateTime,
                Status = sessionInfo.SessionStatus,
                HasComment = sessionInfo.HasComment == 1,
                HasQANotes = sessionInfo.HasQANotes == 1
            };
        }

        /// <summary>
        /// Changes the session passed in and returns that same instance; Id must already be set,
        /// because both lookups use it.
        /// </summary>
        public static RecordedSession GetCommentsAndNotes(RecordedSession session)
        {
            var comments = new RecordedSessionCommentsInfos();
            comments.GetBySessionID(session.Id);

            var qaNotes = new RecordedSessionQANotesInfos();
            qaNotes.GetBySessionID(session.Id);
            // Runs after the notes are loaded, and before they are projected below.
            qaNotes.GetQANoteTextFromReferenceTable();

            // OfType drops any element that is not of the expected info type, without raising an
            // error.
            session.Comments = comments.OfType<RecordedSessionCommentsInfo>().Select(x => new SessionComment() {
                Alias = x.Alias,
                Text = x.Comments
            }).ToList();
            
            session.Notes = qaNotes.OfType<RecordedSessionQANotesInfo>().Select(x => new SessionNote() {
                Alias = x.Alias,
                MessageId = x.MsgID,
                Text = x.NoteText
            }).ToList();

            return session;
        }
	}
}
