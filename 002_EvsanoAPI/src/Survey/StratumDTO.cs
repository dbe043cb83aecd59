/*
 * Builds a quota stratum record either empty or from the current row of a SQL data reader, reading
 * each column by name through a forgiving helper. A column that is missing or holds database null
 * leaves its property at the default of the type read. Because that type is non-nullable, nullable
 * counters come out as 0 and dates as DateTime.MinValue, not null. The smaller criterion record
 * carries only criterion text, label and variables.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using System;
using System.Data.SqlClient;

namespace Evsano.API.Survey
{
    public class StratumDTO
    {
		public StratumDTO()
		{

		}

        /// <summary>
        /// The reader must already be positioned on a row. Only a missing column is tolerated;
        /// other reader errors propagate.
        /// </summary>
        public StratumDTO(SqlDataReader reader)
        {
            Id = SafeRead<int>(reader, "Id");
            Position = SafeRead<int>(reader, "Position");
            Criterion = SafeRead<string>(reader, "Criterion");
            CriterionExpression = SafeRead<string>(reader, "CriterionExpression");
            Label = SafeRead<string>(reader, "Label");
            Status = SafeRead<int>(reader, "Status");
			// Status is 0 when the column is missing or null, so StatusEnum then holds
			// (QuotaStatus)0.
			StatusEnum = (QuotaStatus)(Status ?? 0);
            // Any non-zero value marks the stratum out of sync; 0, null or a missing column means
            // in sync.
            OutOfSync = SafeRead<int>(reader, "OutOfSync") != 0;
            Variables = SafeRead<string>(reader, "Variables");

            Objective = SafeRead<int>(reader, "Objective");
            ObjectivePercentage = SafeRead<int>(reader, "ObjectivePercentage");

            Online = SafeRead<int>(reader, "Online");
            Completed = SafeRead<int>(reader, "Completed");
            Unused = SafeRead<int>(reader, "Unused");
            ToDo = SafeRead<int>(reader, "ToDo");

            Achievement = SafeRead<int>(reader, "Achievement");

            CreatedById = SafeRead<int>(reader, "CreatedById");
            CreatedOn = SafeRead<DateTime>(reader, "CreatedOn");
            ModifiedById = SafeRead<int>(reader, "ModifiedById");
            ModifiedOn = SafeRead<DateTime>(reader, "ModifiedOn");
        }

        /// <summary>
        /// GetOrdinal throws IndexOutOfRangeException for an unknown column, which is caught so the
        /// column is treated like a null. The cast unboxes, so the stored value's CLR type must be
        /// exactly T; a mismatch throws InvalidCastException, which is not caught.
        /// </summary>
        T SafeRead<T>(SqlDataReader reader, string columnName)
        {
            try
            {
                int ordinal = reader.GetOrdinal(columnName);
                if (!reader.IsDBNull(ordinal))
                    return (T)reader[ordinal];
            }
            catch (IndexOutOfRangeException) { }
            return default(T);
        }

		[DataTableSearchable]
        public int Id { get; set; }
		[DataTableSearchable]
        public int Position { get; set; }
		[DataTableSearchable]
        public string Criterion { get; set; }
        public string CriterionExpression { get; set; }
        [DataTableSearchable]
        public string Label { get; set; }
        public int? Status { get; set; }
        public QuotaStatus? StatusEnum { get; set; }
		public int? Objective { get; set; }
        public int? ObjectivePercentage { get; set; }
        public int? Unused { get; set; }
        public int? Online { get; set; }
        public int? Completed { get; set; }
        public int? ToDo { get; set; }
        public int? Achievement { get; set; }
        public string Variables { get; set; }
        public bool OutOfSync { get; set; }
        /// <summary>
        /// Null while in sync, otherwise the localized outdated-stratum text, derived on each read
        /// from OutOfSync.
        /// </summary>
        public string OutOfSyncMessage { get { return OutOfSync ? Resources.InlineTexts.StratumOutdated : null; } }
        public int? CreatedById { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public int? ModifiedById { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
    }

    public class StratumCriterionDTO
    {
        public string Criterion { get; set; }
        public string Label { get; set; }
        public string Variables { get; set; }
        public StratumCriterionDTO() { }
    }
}
