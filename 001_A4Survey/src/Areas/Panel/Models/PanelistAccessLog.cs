/*
 * Defines access-log entries for panelist-related actions on top of the diagnostic AccessLog type.
 * The abstract base fills in who acted, using the session: client id, user id and name, and
 * whether that user may read personal data, which it asks the security layer for when the entry is
 * built. Each subclass constructor then sets a fixed action text and formats its ids into
 * Parameters. SurveyId stays 0 unless the action concerns a survey.
 */
using Evsano.Data;
using System.Collections.Generic;
using Torrira.Diagnostic;
using System;

namespace A4Survey.Areas.Panel.Models
{
    public abstract class A4AccessLog : AccessLog
    {
        /// <summary>
        /// The session must carry a non-null User; the PII flag is read once here, so it records
        /// the rights the user held when the entry was created.
        /// </summary>
        public A4AccessLog(StateManagement.Session session) : base()
        {
            ClientId = session.ClientId;
            UserId = session.User.Id;
            UserName = session.User.Name;
            IsPersonalDataVisible = DataContext.Current.Security.CanReadPII(session.User.Id);
        }
    }

    /// <summary>
    /// Logs a panelist list view with empty Message and Parameters.
    /// </summary>
    public class GridLog : A4AccessLog
    {
        public GridLog(StateManagement.Session session) : base(session)
        {
            Action = "List panelists";
            Message = "";
            Parameters = "";
            SurveyId = 0;
        }
    }

    public class PropertiesLog : A4AccessLog
    {
        public PropertiesLog(StateManagement.Session session, int panelistId) : base(session)
        {
            Action = "View panelist properties";
            Message = "";
            // Panelist 15 gives "PanelistId: 15".
            Parameters = string.Format("PanelistId: {0}", panelistId.ToString());
            SurveyId = 0;
        }
    }

    public class SavePanelistLog : A4AccessLog
    {
        public SavePanelistLog(StateManagement.Session session, int panelistId) : base(session)
        {
            Action = "Save panelist properties";
            Message = "";
            Parameters = string.Format("PanelistId: {0}", panelistId.ToString());
            SurveyId = 0;
        }
    }

    public class ExportPanelistLog : A4AccessLog
    {
        public ExportPanelistLog(StateManagement.Session session, string sampleId) : base(session)
        {
            Action = "Export panelists to file";
            Message = "";
            // A null, empty or "0" sample id gives empty Parameters; "42" gives "SampleId: 42".
            Parameters = string.IsNullOrEmpty(sampleId) || sampleId == "0" ? "" : string.Format("SampleId: {0}", sampleId);
            SurveyId = 0;
        }

    }

    public class ExportValidationLog : A4AccessLog
    {
        public ExportValidationLog(StateManagement.Session session, int importationId) : base(session)
        {
            Action = "Exporting panelist import validation log";
            Message = "";
            Parameters = "ImportationID: " + importationId.ToString();
            SurveyId = 0;
        }

    }

    public class LinkToSurveyLog : A4AccessLog
    {
        public LinkToSurveyLog(StateManagement.Session session, int sampleId, int sourceSurveyId, int destinationSurveyId) : base(session)
        {
            Action = "Sample Link to survey";
            Message = "";
            // Ids 4, 9 and 11 give "SampleID: 4 SourceSurveyID: 9 DestinationSurveyId: 11", and
            // the destination survey becomes SurveyId, which makes this one of two entries here
            // tied to a survey.
            Parameters = string.Format("SampleID: {0} SourceSurveyID: {1} DestinationSurveyId: {2}", sampleId.ToString(), sourceSurveyId.ToString(), destinationSurveyId.ToString());
            SurveyId = destinationSurveyId;
        }

    }
    public class UpdateSampleLog : A4AccessLog
    {
        public UpdateSampleLog(StateManagement.Session session, int sampleId) : base(session)
        {
            Action = "Update sample";
            Message = "";
            Parameters = "SampleID: " + sampleId.ToString();
            SurveyId = 0;
        }

    }

    public class ValidateImportLog : A4AccessLog
    {
        public ValidateImportLog(StateManagement.Session session, int importationId) : base(session)
        {
            Action = "Validating panelist import file";
            Message = "";
            Parameters = "ImportationID: " + importationId.ToString();
            SurveyId = 0;
        }
    }

    public class CommitImportLog : A4AccessLog
    {
        public CommitImportLog(StateManagement.Session session, int importationId) : base(session)
        {
            Action = "Commiting panelist import";
            Message = "";
            Parameters = "ImportationId: " + importationId.ToString();
            SurveyId = 0;
        }
    }
    public class AnonymizePanelistLog : A4AccessLog
    {
        /// <summary>
        /// The ids string is appended as given, so the caller decides its format.
        /// </summary>
        public AnonymizePanelistLog(StateManagement.Session session, string panelistIds) : base(session)
        {
            Action = "Anonymize panelists";
            Message = "";
            Parameters = "PanelistIds: " + panelistIds;
            SurveyId = 0;
        }
    }
    public class BatchImportLog : A4AccessLog
    {
        public BatchImportLog(StateManagement.Session session) : base(session)
        {
            Action = "Panelist updated with batch import";
            Message = "";
            Parameters = "";
            SurveyId = 0;
        }
    }
    public class DistributionSummaryLog : A4AccessLog
    {
        /// <summary>
        /// Only Action and SurveyId are set; Message and Parameters keep whatever the base types
        /// give them.
        /// </summary>
        public DistributionSummaryLog(StateManagement.Session session, int surveyId) : base(session)
        {
            Action = "Distribution summary";
            SurveyId = surveyId;
        }
    }
}
