/*
 * Turns a question's matrix row text into a MatrixIndex and checks new responses against it. Both
 * public paths build the per-level lengths the same way: level 1 uses MatrixLength, or 1 when it
 * is 0, and deeper levels use GetMatrixLength. ValidateResponse runs format and level checks on
 * the row text, then checks the project's Response table through ResponseExists, then checks the
 * index's level count and position. The outcome is returned as a ResponseError code rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using Torrira.Business.Questionnaire;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;

namespace CommandCenter.WebAPI
{
    /// <summary>
    /// Holds respondent response manipulation
    /// </summary>
    public static class ResponseHelper
    {
        /// <summary>
        /// SUCCESSFUL_VALIDATION is the only positive value. Every failure is negative.
        /// </summary>
        public enum ResponseError
        {
            INVALID_LEVEL_COUNT = -1,
            INVALID_LENGTH = -2,
            ROW_ALREADY_EXISTS = -3,
            SUCCESSFUL_VALIDATION = 1, 
            INVALID_FORMAT = -4
            
        }

        

        /// <summary>
        /// Returns the numeric matrix value for storage or lookup. Exceptions from MatrixIndex,
        /// such as a malformed row, reach the caller.
        /// </summary>
        public static long GetResponseMatrix(DBQuestion question, string matrixRow)
        {
            try
            {
                var indxList = new List<int>();
                indxList.Add(question.MatrixLength == 0 ? 1 : question.MatrixLength);
                if (question.LevelCount >= 2)
                {
                    indxList.Add(question.GetMatrixLength(2));
                }
                if (question.LevelCount >= 3)
                {
                    indxList.Add(question.GetMatrixLength(3));
                }
                if (question.LevelCount >= 4)
                {
                    indxList.Add(question.GetMatrixLength(4));
                }
                return (new MatrixIndex(matrixRow, indxList.ToArray())).Value;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Counts type-0 response rows for one respondent, question alias, matrix value and
        /// mention. Single quotes in the text arguments are doubled because they are placed inside
        /// SQL string literals. It returns true when the count is above zero.
        /// </summary>
        public static bool ResponseExists(int projectId, string respondentId, string questionName, long matrix, int mention)
        {
            var safeRespondentId = respondentId?.Replace("'", "''");
            var safeQuestionName = questionName?.Replace("'", "''");
            var sql = $"SELECT Count(*) as Exist FROM Response WITH(NOLOCK) join Question on Question.Alias = Response.Rpsquestion WHERE RpsRespondent = '{safeRespondentId}' AND RpsType = 0 AND RpsQuestion = '{safeQuestionName}' and RpsMatrix = {matrix} And RpsMention = {mention}";
            VxDbClient vdbClient = Torrira.Data.BaseBusinessClass.CreateProjectDbClient(projectId, useQuotedIdentifier: true);
            var dt = vdbClient.ExecuteQuery(sql);
            return Convert.ToInt16(dt.Tables[0].Rows[0]["Exist"]) > 0;
        }

        public static ResponseError  ValidateResponse(int projectId, string respondentId, DBQuestion question, int mention, string  newMatrixRow )
        {
            var indxList = new List<int>();
            indxList.Add(question.MatrixLength == 0 ? 1 : question.MatrixLength);
            if (question.LevelCount >= 2)
            {
                indxList.Add(question.GetMatrixLength(2));
            }
            if (question.LevelCount >= 3)
            {
                indxList.Add(question.GetMatrixLength(3));
            }
            if (question.LevelCount == 4)
            {
                indxList.Add(question.GetMatrixLength(4));
            }

            try
            {
                // Built before any check, so a row MatrixIndex cannot parse lands in the catch
                // below.
                MatrixIndex _index = new MatrixIndex(newMatrixRow, indxList.ToArray());
                long _index2 = 0;
                // Single-level questions need a plain number, and multi-level questions must not
                // be one. For example, "3" on a 2-level question and "2-3" on a 1-level question
                // both give INVALID_FORMAT.
                if (long.TryParse(newMatrixRow, out _index2) && question.LevelCount > 1)
                {
                    return ResponseError.INVALID_FORMAT;
                }

                if (!long.TryParse(newMatrixRow, out _index2) && question.LevelCount == 1)
                {
                    return ResponseError.INVALID_FORMAT;
                }

                // More dash-separated parts than the question's levels is rejected early. For
                // example, "1-2-3" on a 2-level question gives INVALID_LEVEL_COUNT.
                if (question.LevelCount == 2)
                {
                    if (newMatrixRow.Split('-').Length > 2)
                    {
                        return ResponseError.INVALID_LEVEL_COUNT;
                    }
                }

                if (question.LevelCount == 3)
                {
                    if (newMatrixRow.Split('-').Length > 3)
                    {
                        return ResponseError.INVALID_LEVEL_COUNT;
                    }
                    
                }
                if (question.LevelCount == 4)
                {
                    if (newMatrixRow.Split('-').Length > 4)
                    {
                        return ResponseError.INVALID_LEVEL_COUNT;
                    }
                  

                }

                // A position of zero or below is treated as a format error.
                if (_index.Position <= 0)
                {
                    return ResponseError.INVALID_FORMAT;
                }
                

                // The duplicate check runs before the level and length checks, so an existing row
                // reports ROW_ALREADY_EXISTS even if it would also fail those checks.
                if (ResponseExists(projectId, respondentId, (question as DBQuestionnaireVariable).Alias, _index.Value, mention))
                {
                    return ResponseError.ROW_ALREADY_EXISTS;
                }

                

                // A level mismatch takes priority, then a position beyond FullLength gives
                // INVALID_LENGTH.
                return _index.LevelCount != question.LevelCount
                    ? ResponseError.INVALID_LEVEL_COUNT
                    : (_index.Position > _index.FullLength ? ResponseError.INVALID_LENGTH: ResponseError.SUCCESSFUL_VALIDATION);
            }
            catch (Exception)
            {
                // Any exception in the block, including one from the database query, is reported
                // as INVALID_LENGTH.
                return ResponseError.INVALID_LENGTH;
            }
        }


    }
}
