/*
 * Converts response rows into Response objects. The DataTable overload copies the basic columns.
 * The DataSet overload also reads four matrix level lengths, from which three helpers work out the
 * matrix depth, the length at that depth and a default matrix value when RpsMatrix is not
 * positive. MatrixFormat is built by MatrixIndex from the raw RpsMatrix in both overloads.
 */
using System;
using CommandCenter.API.Definition.Responses;
using MatrixIndex = Torrira.Reporting.MatrixIndex;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.Responses
{
    public class ResponseConverter : DataTableConverter
    {
        /// <summary>
        /// Reads only the basic response columns; text columns go through ToString, so DBNull gives
        /// an empty string.
        /// </summary>
        public static IEnumerable<Response> Convert(DataTable dt, int projectId)
        {
            return dt.Rows.Cast<DataRow>().Select(
                row => new Response
                {
                    Id = row["RpsRespondent"].ToString(),
                    Question = row["RpsQuestion"].ToString(),
                    Matrix = row.Field<long>("RpsMatrix"),
                    Mention = row.Field<int>("RpsMention"),
                    Content = row["RpsContent"].ToString(),
                    OpenEnd = row["RpsOpened"].ToString(),
                    QuestionPosition = row.Field<int>("Position"),
                    MatrixFormat = new MatrixIndex(row.Field<long>("RpsMatrix")).ToString()

                });
        }

        /// <summary>
        /// Matrix may be replaced by a default from GetMatrix, while MatrixFormat still uses the
        /// raw RpsMatrix value.
        /// </summary>
        public static IEnumerable<Response> Convert(DataSet ds)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(
                row => new Response
                {
                    Id = row["RpsRespondent"].ToString(),
                    Question = row["RpsQuestion"].ToString(),
                    Matrix = GetMatrix(row.Field<long>("RpsMatrix"), row.Field<int>("MatrixLength"), row.Field<int>("MatrixLengthL2"), row.Field<int>("MatrixLengthL3"), row.Field<int>("MatrixLengthL4")),
                    Mention = row.Field<int>("RpsMention"),
                    Content = row["RpsContent"].ToString(),
                    OpenEnd = row["RpsOpened"].ToString(),
                    QuestionPosition = row.Field<int>("Position"),
                    MatrixFormat = new MatrixIndex(row.Field<long>("RpsMatrix")).ToString(),
                    MaxAnswers = row.Field<int>("MaxAnswers"),
                    MatrixLength = GetMatrixLength(row.Field<int>("MatrixLength"), row.Field<int>("MatrixLengthL2"), row.Field<int>("MatrixLengthL3"), row.Field<int>("MatrixLengthL4")),
                    MatrixNo = GetMatrixLevel(row.Field<int>("MatrixLength"), row.Field<int>("MatrixLengthL2"), row.Field<int>("MatrixLengthL3"), row.Field<int>("MatrixLengthL4")),
                    CodeWidth = row.Field<int>("CodeWidth"),
                    MergedMentions = row.Field<string>("MergeMentions"),
                    HasOpenEnd = row.SafeRead<bool>("HasOpenEnd"),
                    Mask = new ResponseMaskDTO() { Mask = row.SafeRead<string>("Mask"), LowerBound = row.SafeRead<string>("LBoundary"), UpperBound = row.SafeRead<string>("UBoundary") },

                });
        }

        /// <summary>
        /// Returns the length stored at the depth GetMatrixLevel reports; e.g. lengths (10, 4, 0,
        /// 0) give depth 2 and length 4.
        /// </summary>
        private static int GetMatrixLength(int level1, int level2, int level3, int level4)
        {
            switch (GetMatrixLevel(level1, level2, level3, level4))
            {
                case 1:
                    return level1;
                case 2:
                    return level2;
                case 3:
                    return level3;
                case 4:
                    return level4;
                default:
                    return level1;
            }
        }

        /// <summary>
        /// The depth is 1 plus one for each of level2, level3 and level4 that is positive; level1
        /// is not checked.
        /// </summary>
        private static int GetMatrixLevel(int level1, int level2, int level3, int level4)
        {
            // Each positive level adds one on its own, so (10, 5, 0, 3) gives 3 even though level3
            // is 0.
            int retVal = 1;
            if (level2 > 0)
            {
                retVal++;
            }
            if (level3 > 0)
            {
                retVal++;
            }
            if (level4 > 0)
            {
                retVal++;
            }
            return retVal;
        }

        /// <summary>
        /// Returns matrix unchanged when it is positive; otherwise a default value chosen by depth.
        /// </summary>
        private static long GetMatrix(long matrix, int level1, int level2, int level3, int level4)
        {
            if (matrix > 0) return matrix;
            // Each extra depth adds another "0001" group of digits: depth 1 gives 1, depth 2 gives
            // 10001, depth 4 gives 1000100010001.
            switch (GetMatrixLevel(level1, level2, level3, level4))
            {
                case 1:
                    return 1;
                case 2:
                    return 10001;
                case 3:
                    return 100010001;
                case 4:
                    return 1000100010001;
                default:
                    return 1;
            }
        }
    }
}
