/*
 * Records survey change-log entries, each tied to a survey, the facade's ClientId, a user, an
 * event type, an object type, an object id and a name. Each public method builds a description
 * token of the form "##ChangeLog_<object type><suffix>:<arguments>##" and passes it with the
 * entry's fields to DC.System.AppendChangeLogWithDescription. The Create, Reset, FindAndReplace,
 * Delete and Update helpers route through AppendChangeLog with no description arguments, so their
 * token carries only the name.
 */
using DC = Evsano.Data.DataContext;
using E = Evsano.Model.ClientDatabase.ChangeLogEventType;
using O = Evsano.Model.ClientDatabase.ChangeLogObjectType;

namespace Evsano.Data.Facades.Survey {
    public class ChangeLogFacade : DataContextFacade {
        public ChangeLogFacade(DataContext context) : base(context) {
        }

        public virtual void AppendCreationChangeLog(int surveyId, int userId, O objectType, int objectId, string name) {
            AppendChangeLog(surveyId, userId, E.Create, objectType, objectId, name);
        }

        public virtual void AppendResetChangeLog(int surveyId, int userId, O objectType, int objectId, string name) {
            AppendChangeLog(surveyId, userId, E.Reset, objectType, objectId, name);
        }

        public virtual void AppendFindAndReplaceChangeLog(int surveyId, int userId, O objectType, int objectId, string name) {
            AppendChangeLog(surveyId, userId, E.FindAndReplace, objectType, objectId, name);
        }

        /// <summary>
        /// Copy writes its description directly rather than through AppendChangeLog, putting the
        /// new name and the source name into one token separated by a semicolon; for name "B" and
        /// source "A" the argument part reads "B;A".
        /// </summary>
        public virtual void AppendCopyChangeLog(int surveyId, int userId, O objectType, int objectId, string name, string sourceName) {
            var description = @"##ChangeLog_" + objectType.ToString() + @"Copy:{0};{1}##";
            DC.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, E.Copy, objectType, objectId, name, string.Format(description, name, sourceName));
        }

        public virtual void AppendDeleteChangeLog(int surveyId, int userId, O objectType, int objectId, string name) {
            AppendChangeLog(surveyId, userId, E.Delete, objectType, objectId, name);
        }

        public virtual void AppendUpdateChangeLog(int surveyId, int userId, O objectType, int objectId, string name) {
            AppendChangeLog(surveyId, userId, E.Update, objectType, objectId, name);
        }

        public virtual void AppendFilteredChangeLog(int surveyId, int userId, E eventType, O objectType, int objectId, string name, params string[] descriptionMessageArguments) {
            // A null or empty argument list falls back to the object name, so the description
            // never ends up with an empty argument part.
            if (descriptionMessageArguments == null || descriptionMessageArguments.Length == 0) {
                descriptionMessageArguments = new[] { name };
            }

            var description = @"##ChangeLog_" + objectType.ToString() + @"Filtered:{0}##";

            DC.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, eventType, objectType, objectId, name, string.Format(description, eventType, string.Join(";", descriptionMessageArguments)));
        }

        public virtual void AppendChangeLog(int surveyId, int userId, E eventType, O objectType, int objectId, string name, params string[] descriptionMessageArguments) {
            // Same fallback as the filtered variant: with no arguments given, the name becomes the
            // single description argument.
            if (descriptionMessageArguments == null || descriptionMessageArguments.Length == 0) {
                descriptionMessageArguments = new[] { name };
            }

            // The suffix is the event type's name, so each object and event pair gets its own
            // token key; with arguments "x" and "y" the part after the colon becomes "x;y".
            var description = @"##ChangeLog_" + objectType.ToString() + eventType.ToString() + @":{0}##";

            DC.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, eventType, objectType, objectId, name, string.Format(description, string.Join(";", descriptionMessageArguments)));
        }
    }
}
