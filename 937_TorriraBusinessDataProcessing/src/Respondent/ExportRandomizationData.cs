/*
 * Supplies per-respondent display-order and randomization positions for a data export, reading
 * them from the project database into an in-memory cache. The constructor decides, from the survey
 * options and the task parameters, which of five kinds of data are exported. It then loads the
 * lists of randomized elements in one stored-procedure call. Before asking for a respondent's
 * positions, callers preload that respondent, or a batch, through the matching PreLoad method,
 * which only queries respondents the cache has not loaded yet. The Get methods then read from the
 * cache, keyed by the number taken from the respondent's caseId attribute.
 */
using Evsano.API.Entities;
using Evsano.Data;
using System.Collections.Generic;
using System.Data;
using Torrira.Business.DataProcessing.Adaptor;
using Microsoft.SqlServer.Server;
using System.Data.SqlClient;
using System.Linq;
using Torrira.SAT.BLL;
using DTSXMLRespondent = Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader.DTSXMLRespondent;

namespace Torrira.Business.DataProcessing.Respondent
{
    /// <summary>
    /// Value-type keys that pair an element with a matrix number. Default struct equality compares
    /// all fields, so two keys with the same values are equal.
    /// </summary>
    public struct VariableMatrixKey
    {
        public string VariableName { get; set; }
        public int Matrix { get; set; }

    }

    /// <summary>
    /// Identifies a choice by its variable name and code, together with a matrix number.
    /// </summary>
    public struct ChoiceMatrixKey
    {
        public string VariableName { get; set; }
        public string Code { get; set; }
        public int Matrix { get; set; }
    }

    public struct BlockMatrixKey
    {
        public int BlockId { get; set; }
        public int Matrix { get; set; }
    }

    public struct QuestionMatrixKey
    {
        public int QuestionId { get; set; }
        public int Matrix { get; set; }
    }

    /// <summary>
    /// Each instance is tied to one client and survey. The five export flags and the lists of
    /// randomized elements are fixed when the instance is constructed.
    /// </summary>
    public class ExportRandomizationData
    {
        #region CONSTANT

        /// <summary>
        /// Name of the respondent attribute whose value GetRespondentId parses as the numeric
        /// respondent id.
        /// </summary>
        private const string RespondentIdAttributeName = "caseId";

        #endregion

        #region FIELD(s)

        /// <summary>
        /// Holds everything read from the database for this instance. LoadAllRandomizedElements and
        /// the PreLoad methods fill it, and the Is, Has and Get methods read from it.
        /// </summary>
        private ExportRandomizationDataCache cache;
        private int clientId;
        private int surveyId;

        #endregion

        #region PROPERTY(ies)

        public bool IsVariablesPositionsExported { get; }

        public bool IsChoicesPositionsExported { get; }

        public bool IsRespondentBlockRandomizationPositionExported { get; }

        public bool IsRespondentQuestionRandomizationPositionExported { get; }

        public bool IsRespondentVariableRandomizationPositionExported { get; }

        #endregion

        #region CONSTRUCTOR(s)

        public ExportRandomizationData(
            DTSTaskConfiguration config,
            int clientId,
            int surveyId,
            int userId)
        {
            cache = new ExportRandomizationDataCache();
            this.clientId = clientId;
            this.surveyId = surveyId;

            // Only the survey option flags are taken from the questionnaire context.
            ISurveyOptions surveyOption = ContextProvider
                .GetQuestionnaireContext(clientId,
                                            surveyId,
                                            userId,
                                            false)
                .QuestionnaireVersion.SurveyOption;
            bool isRespondentQuestionOrderSaved = surveyOption.SaveRespondentQuestionsDisplayOrder;
            // isRandomizationPositionSaved includes the display-order option. So with
            // SaveRespondentQuestionsDisplayOrder off, all five export flags end up false,
            // whatever the task configuration says.
            bool isRandomizationPositionSaved = isRespondentQuestionOrderSaved && surveyOption.SaveRespondentRandomizationPosition;

            // Each flag also needs its task parameter, which counts as false when absent.
            IsVariablesPositionsExported = isRespondentQuestionOrderSaved
                                            && config.GetBoolParameter("ExportRandomizedVariablesPositions", false);
            IsChoicesPositionsExported = isRespondentQuestionOrderSaved
                                            && config.GetBoolParameter("ExportRandomizedChoicesPositions", false);

            IsRespondentBlockRandomizationPositionExported = isRandomizationPositionSaved
                                                                        && config.GetBoolParameter("ExportRespondentBlockRandomizationPosition", false);
            IsRespondentQuestionRandomizationPositionExported = isRandomizationPositionSaved
                                                                        && config.GetBoolParameter("ExportRespondentQuestionRandomizationPosition", false);
            IsRespondentVariableRandomizationPositionExported = isRandomizationPositionSaved
                                                                        && config.GetBoolParameter("ExportRespondentVariableRandomizationPosition", false);

            // Must run after all five flags are set, because it reads them to choose which result
            // sets to keep.
            LoadAllRandomizedElements();
        }

        #endregion

        #region PRIVATE METHOD(s)

        /// <summary>
        /// Reads the procedure's five result sets in a fixed order and passes each to its own cache
        /// method: randomized variables, randomized choices, block randomization, question
        /// randomization, then variable randomization. When no flag is on, it makes no database
        /// call.
        /// </summary>
        private void LoadAllRandomizedElements()
        {
            if (IsVariablesPositionsExported
                || IsChoicesPositionsExported
                || IsRespondentBlockRandomizationPositionExported
                || IsRespondentQuestionRandomizationPositionExported
                || IsRespondentVariableRandomizationPositionExported)
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, null)))
                {
                    using (var command = new SqlCommand("A4S_sp_GetAllRandomizedElements", conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        conn.Open();

                        using (var dr = command.ExecuteReader())
                        {
                            if (IsVariablesPositionsExported)
                            {
                                while (dr.Read())
                                {
                                    cache.AddRandomizedVariable(dr.GetString(0));
                                }
                            }

                            // NextResult runs whether or not the previous set was read, so each
                            // set stays matched to its category. For example, with only the block
                            // flag on, the first two sets are skipped and the third is read.
                            dr.NextResult();
                            if (IsChoicesPositionsExported)
                            {
                                while (dr.Read())
                                {
                                    cache.AddRandomizedChoice(dr.GetString(0));
                                }
                            }

                            dr.NextResult();
                            if (IsRespondentBlockRandomizationPositionExported)
                            {
                                while (dr.Read())
                                {
                                    cache.AddBlockRandomization(dr.GetInt32(0));
                                }
                            }

                            dr.NextResult();
                            if (IsRespondentQuestionRandomizationPositionExported)
                            {
                                while (dr.Read())
                                {
                                    cache.AddQuestionRandomization(dr.GetInt32(0));
                                }
                            }

                            dr.NextResult();
                            if (IsRespondentVariableRandomizationPositionExported)
                            {
                                while (dr.Read())
                                {
                                    cache.AddVariableRandomization(dr.GetString(0));
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region PUBLIC METHOD(s)

        /// <summary>
        /// Answers from the list loaded at construction, which is only filled when
        /// IsVariablesPositionsExported was true.
        /// </summary>
        public bool IsVariableRandomized(Evsano.API.Entities.IVariable variable)
        {
            return cache.ContainsRandomizedVariable(variable.Name);
        }

        /// <summary>
        /// Looks up by variable name, so choice randomization is recorded per variable rather than
        /// per choice.
        /// </summary>
        public bool IsChoiceRandomized(Evsano.API.Entities.IVariable variable)
        {
            return cache.ContainsRandomizedChoice(variable.Name);
        }

        /// <summary>
        /// Blocks and questions are looked up by their IEntity Id, so the object must implement
        /// IEntity; otherwise the cast throws.
        /// </summary>
        public bool HasBlockRandomization(Evsano.API.Entities.IBlock block)
        {
            return cache.ContainsBlockRandomization(((IEntity)block).Id);
        }

        public bool HasQuestionRandomization(Evsano.API.Entities.IQuestion question)
        {
            return cache.ContainsQuestionRandomization(((IEntity)question).Id);
        }

        public bool HasVariableRandomization(Evsano.API.Entities.IVariable variable)
        {
            return cache.ContainsVariableRandomization(variable.Name);
        }

        /// <summary>
        /// The cache gets rows for a respondent only from PreLoadRespondentVariablesData or
        /// PreLoadRespondentsVariablesData, so one of them must run for this respondent first. The
        /// respondent id, variable name and matrix are passed to the cache lookup together.
        /// </summary>
        public int GetRespondentVariablePosition(
            Evsano.API.Entities.IVariable variable,
            DTSXMLRespondent respondent,
            int matrix)
        {
            return cache.GetRespondentVariableRelativePosition(
                GetRespondentId(respondent),
                variable.Name,
                matrix);
        }

        /// <summary>
        /// A choice is identified by its variable's name plus the choice's Value. The choices
        /// preload must run for this respondent first.
        /// </summary>
        public int GetRespondentChoicePosition(
            Evsano.API.Entities.IVariable variable,
            Evsano.API.Entities.IChoice choice,
            DTSXMLRespondent respondent,
            int matrix)
        {
            return cache.GetRespondentChoiceRelativePosition(
                GetRespondentId(respondent),
                variable.Name,
                choice.Value,
                matrix);
        }

        /// <summary>
        /// Needs PreLoadRespondentBlockRandomization or its batch form first; the block is looked
        /// up by its IEntity Id.
        /// </summary>
        public int GetRespondentBlockRandomizationPosition(
            Evsano.API.Entities.IBlock block,
            DTSXMLRespondent respondent,
            int matrix)
        {
            return cache.GetRespondentBlockRandomizationPosition(
                GetRespondentId(respondent),
                ((IEntity)block).Id,
                matrix);
        }

        /// <summary>
        /// Needs PreLoadRespondentQuestionRandomization or its batch form first; the question is
        /// looked up by its IEntity Id.
        /// </summary>
        public int GetRespondentQuestionRandomizationPosition(
            Evsano.API.Entities.IQuestion question,
            DTSXMLRespondent respondent,
            int matrix)
        {
            return cache.GetRespondentQuestionRandomizationPosition(
                GetRespondentId(respondent),
                ((IEntity)question).Id,
                matrix);
        }

        /// <summary>
        /// Needs PreLoadRespondentVariableRandomization or its batch form first; the variable is
        /// looked up by name.
        /// </summary>
        public int GetRespondentVariableRandomizationPosition(
            Evsano.API.Entities.IVariable variable,
            DTSXMLRespondent respondent,
            int matrix)
        {
            return cache.GetRespondentVariableRandomizationPosition(
                GetRespondentId(respondent),
                variable.Name,
                matrix);
        }

        /// <summary>
        /// The TryParse result is ignored, so non-numeric or out-of-range text leaves the id at 0.
        /// For example, "abc" gives 0, and all such respondents share id 0 in the cache.
        /// </summary>
        private int GetRespondentId(DTSXMLRespondent xmlRespondent)
        {
            int.TryParse(xmlRespondent.Attributes[RespondentIdAttributeName].Value, out int respondentId);

            return respondentId;
        }

        /// <summary>
        /// Single-respondent form of the batch preload below.
        /// </summary>
        public void PreLoadRespondentVariablesData(DTSXMLRespondent xmlRespondent)
        {
            PreLoadRespondentsVariablesData(new int[] { GetRespondentId(xmlRespondent) });
        }

        /// <summary>
        /// Queries only ids the cache has not loaded yet, so repeated calls for the same
        /// respondents make no further database trip. Ids repeated within one call are not removed
        /// here.
        /// </summary>
        public void PreLoadRespondentsVariablesData(IEnumerable<int> respondentIds)
        {
            var distinctRespondent = respondentIds.Where(id => !cache.IsVariablePositionsLoaded(id)).ToArray();

            if (distinctRespondent.Length > 0)
            {
                // Init runs for every new id before the query and before any of its rows are
                // added.
                cache.InitRespondentsVariables(distinctRespondent);
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, null)))
                {
                    using (var command = new SqlCommand("A4S_sp_GetRespondentsVariablesDisplayOrder", conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The ids go as a table-valued parameter with a single int column, Id,
                        // built lazily by GetRespondentIdsForQuery. SqlDbType.Structured marks the
                        // parameter as table-valued.
                        command.Parameters
                            .Add(
                                new SqlParameter("@respondentIds", GetRespondentIdsForQuery(distinctRespondent)))
                            .SqlDbType = SqlDbType.Structured;

                        conn.Open();

                        using (var dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // Columns are read by ordinal, so the procedure's result must keep
                                // this order and these types: an int, a string, then three ints,
                                // in the argument order of AddRespondentVariablePosition.
                                cache.AddRespondentVariablePosition(dr.GetInt32(0),
                                    dr.GetString(1), dr.GetInt32(2), dr.GetInt32(3), dr.GetInt32(4));
                            }
                        }
                    }
                }
            }
        }

        public void PreLoadRespondentChoicesData(DTSXMLRespondent xmlRespondent)
        {
            PreLoadRespondentsChoicesData(new int[] { GetRespondentId(xmlRespondent) });
        }

        /// <summary>
        /// Follows the same pattern as PreLoadRespondentsVariablesData, using the choice cache and
        /// its own procedure.
        /// </summary>
        public void PreLoadRespondentsChoicesData(IEnumerable<int> respondentIds)
        {
            var distinctRespondent = respondentIds.Where(id => !cache.IsChoicePositionsLoaded(id)).ToArray();
            if (distinctRespondent.Length > 0)
            {
                cache.InitRespondentsChoices(distinctRespondent);

                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, null)))
                {
                    using (var command = new SqlCommand("A4S_sp_GetRespondentsChoicesDisplayOrder", conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters
                            .Add(
                                new SqlParameter("@respondentIds", GetRespondentIdsForQuery(distinctRespondent)))
                            .SqlDbType = SqlDbType.Structured;

                        conn.Open();

                        using (var dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // Rows must carry an int, two strings and three ints, in this
                                // order.
                                cache.AddRespondentChoicePosition(dr.GetInt32(0), dr.GetString(1), dr.GetString(2),
                                    dr.GetInt32(3), dr.GetInt32(4), dr.GetInt32(5));
                            }
                        }
                    }
                }
            }
        }

        public void PreLoadRespondentBlockRandomization(DTSXMLRespondent xmlRespondent)
        {
            PreLoadRespondentsBlockRandomization(new int[] { GetRespondentId(xmlRespondent) });
        }

        /// <summary>
        /// Follows the same pattern with the block cache. Each row holds four ints, read by
        /// ordinal.
        /// </summary>
        public void PreLoadRespondentsBlockRandomization(IEnumerable<int> respondentIds)
        {
            var distinctRespondent = respondentIds.Where(id => !cache.IsBlockRandomizationPositionsLoaded(id)).ToArray();
            if (distinctRespondent.Length > 0)
            {
                cache.InitRespondentsBlockRandomization(distinctRespondent);
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, null)))
                {
                    using (var command = new SqlCommand("A4S_sp_GetRespondentsBlockRandomization", conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters
                            .Add(
                                new SqlParameter("@respondentIds", GetRespondentIdsForQuery(distinctRespondent)))
                            .SqlDbType = SqlDbType.Structured;

                        conn.Open();

                        using (var dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                cache.AddRespondentBlockRandomizationPosition(
                                    dr.GetInt32(0), dr.GetInt32(1), dr.GetInt32(2), dr.GetInt32(3));
                            }
                        }
                    }
                }
            }
        }

        public void PreLoadRespondentQuestionRandomization(DTSXMLRespondent xmlRespondent)
        {
            PreLoadRespondentsQuestionRandomization(new int[] { GetRespondentId(xmlRespondent) });
        }

        /// <summary>
        /// Follows the same pattern with the question cache. Each row holds four ints, read by
        /// ordinal.
        /// </summary>
        public void PreLoadRespondentsQuestionRandomization(IEnumerable<int> respondentIds)
        {
            var distinctRespondent = respondentIds.Where(id => !cache.IsQuestionRandomizationPositionsLoaded(id)).ToArray();
            if (distinctRespondent.Length > 0)
            {
                cache.InitRespondentsQuestionRandomization(distinctRespondent);
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, null)))
                {
                    using (var command = new SqlCommand("A4S_sp_GetRespondentsQuestionRandomization", conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters
                            .Add(
                                new SqlParameter("@respondentIds", GetRespondentIdsForQuery(distinctRespondent)))
                            .SqlDbType = SqlDbType.Structured;

                        conn.Open();

                        using (var dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                cache.AddRespondentQuestionRandomizationPosition(
                                    dr.GetInt32(0), dr.GetInt32(1), dr.GetInt32(2), dr.GetInt32(3));
                            }
                        }
                    }
                }
            }
        }

        public void PreLoadRespondentVariableRandomization(DTSXMLRespondent xmlRespondent)
        {
            PreLoadRespondentsVariableRandomization(new int[] { GetRespondentId(xmlRespondent) });
        }

        /// <summary>
        /// Follows the same pattern with the variable-randomization cache. Each row is read by
        /// ordinal as an int, a string and two ints.
        /// </summary>
        public void PreLoadRespondentsVariableRandomization(IEnumerable<int> respondentIds)
        {
            var distinctRespondent = respondentIds.Where(id => !cache.IsVariableRandomizationPositionsLoaded(id)).ToArray();

            if (distinctRespondent.Length > 0)
            {
                cache.InitRespondentsVariableRandomization(distinctRespondent);
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, null)))
                {
                    using (var command = new SqlCommand("A4S_sp_GetRespondentsVariableRandomization", conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters
                            .Add(
                                new SqlParameter("@respondentIds", GetRespondentIdsForQuery(distinctRespondent)))
                            .SqlDbType = SqlDbType.Structured;

                        conn.Open();

                        using (var dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                cache.AddRespondentVariableRandomizationPosition(
                                    dr.GetInt32(0), dr.GetString(1), dr.GetInt32(2), dr.GetInt32(3));
                            }
                        }
                    }
                }
            }
        }

        #region Helpers

        /// <summary>
        /// Yields one shared SqlDataRecord and overwrites its value before each yield. This works
        /// for a table-valued parameter, which consumes each record before the next is produced.
        /// Collecting the sequence instead, for example with ToList on ids 5 and 7, would give two
        /// references that both hold 7. Every caller here passes a non-empty array, since SqlClient
        /// rejects an empty record sequence for a structured parameter.
        /// </summary>
        IEnumerable<SqlDataRecord> GetRespondentIdsForQuery(IEnumerable<int> ids)
        {
            var dr = new SqlDataRecord(new SqlMetaData("Id", SqlDbType.Int));
            foreach (int id in ids)
            {
                dr.SetInt32(0, id);
                yield return dr;
            }
        }

        #endregion

        #endregion
    }
}
