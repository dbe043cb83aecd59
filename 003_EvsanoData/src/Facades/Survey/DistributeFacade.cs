/*
 * Holds the core of DistributeFacade: the constructor stores the client unit of work used by these
 * methods and the exclusion methods. The methods here read a survey's distributions. Grid reads
 * call stored procedures over a new SqlConnection to the client database, passing search, sort and
 * page range from the table parameters. DataTableHelper.ExecuteSQLQuery then maps the rows using a
 * separately fetched client model, while simpler reads query UnitOfWork directly.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using Evsano.Model.ClientDatabase;
using Evsano.Model.Client;
using Evsano.Data.DataGrid;
using Evsano.Model;
using Torrira.Diagnostic;
using System.Data;
using Evsano.API.Survey;
using Evsano.API.DTO;
using Evsano.Framework.Configuration;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade : DataContextFacade
    {
        /// <summary>
        /// Set once in the constructor; every exclusion and distribution query in the class runs
        /// through it, while the stored-procedure reads open their own connection.
        /// </summary>
        Evsano.Model.Client.IUnitOfWork UnitOfWork { get; set; }

        public DistributeFacade(DataContext context, Evsano.Model.Client.IUnitOfWork unitOfWork) : base(context)
        {
            UnitOfWork = unitOfWork;
        }
        /// <summary>
        /// Returns the distributions of a particular survey 
        /// </summary>
        /// <param name="tableParams">Contains the parameters used to <br>filter and sort</br> results</param>
        public DataTableResultDTO GetDistributions(DataTableParamsDTO tableParams, int surveyId, bool forCopy = false)
        {

            var distribution = new DataTableResultDTO
            {
                Echo = tableParams.Echo
            };
            #region Sql Help variables
            var search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            // When copying, the user's advanced filter is replaced by a fixed type condition;
            // otherwise the filter text comes from the table parameters, and either way it is sent
            // to the procedure as a string parameter.
            var distributionType = forCopy ? "(Type = 0 OR Type = 1 OR Type = 2 Or Type = 5)" : tableParams.GetSqlAdvancedFilter();
            var filter_params_notCompleted = tableParams.GetQuickFilterParam<bool>("notCompleted");

            var unitOfWork = EFDataManager.Current.GetClientModel(ClientId);
            #endregion

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId)))
            {
                using (var command = new SqlCommand("A4S_sp_GetDistributions", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    // The timeout in seconds comes from the "SqlLongOperationTimeout" setting, or
                    // 900 when it is unset.
                    command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    command.Parameters.AddWithValue("surveyId", surveyId);
                    command.Parameters.AddWithValue("notCompleted", filter_params_notCompleted);
                    command.Parameters.AddWithValue("search", search);
                    command.Parameters.AddWithValue("advancedFilter", distributionType);
                    command.Parameters.AddWithValue("sort", tableParams.GetSqlSort());
                    command.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                    command.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());
                    connection.Open();
                    // The result object built above is replaced by the one the helper returns.
                    distribution = DataTableHelper.ExecuteSQLQuery<DistributionDTO>(unitOfWork, command, tableParams);
                }
            }

            // Only rows on the current page are checked; each Variant or CopyChildCreated row
            // costs one DistributionHasScheduleHistory call, and other rows keep the DTO's
            // default.
            foreach (var row in distribution.Data as IEnumerable<DistributionDTO>)
            {
                if (row.TypeEnum == Evsano.API.Enums.DistributionType.Variant || row.TypeEnum == Evsano.API.Enums.DistributionType.CopyChildCreated)
                {
                    row.HasDistributionHistory = DistributionHasScheduleHistory(row.Id);
                }
            }
            return distribution;
        }
        /// <summary>
        /// Returns Value Label collection of survey distributions
        /// </summary>
        public IEnumerable<ValueLabelDTO<int>> GetDistributionsForAutoComplete(int surveyId)
        {
            // Types 3 and 4 are left out of the suggestions, and the array is built immediately.
            return UnitOfWork.Distributions
                .Where(distribution => distribution.SurveyId == surveyId && distribution.Type != 3 && distribution.Type != 4)
                .Select(distribution => new ValueLabelDTO<int>
                {
                    Value = distribution.Id,
                    Label = distribution.Name
                })
                .ToArray();
        }
        /// <summary>
        /// Fetches a distribution
        /// </summary>
        public Distribution GetDistribution(int distributionId)
        {
            return UnitOfWork.Distributions.FirstOrDefault(i => i.Id == distributionId);
        }
        /// <summary>
        /// Fetched the Default and other distributions summary
        /// </summary>
        /// <param name="distributionId">If provided returns the summary of particular distribution based on this distribution id else returns default distribution summary</param>
        public DistributionSummaryDTO GetDistributionSummary(int surveyId, int distributionId = 0)
        {
            // Read uncommitted lets the summary read rows that other transactions are still
            // writing, without waiting on their locks.
            var tranOptions = new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted };
            using (var trans = new TransactionScope(TransactionScopeOption.Required, tranOptions))
            {
                // A distributionId of 0 selects the default distribution's summary; FirstOrDefault
                // gives null when the procedure returns no row.
                return UnitOfWork.ExecuteStoreQuery<DistributionSummaryDTO>($"EXEC A4S_sp_GetDistributionSummary @surveyId=@p0, @distributionId=@p1", surveyId, distributionId).FirstOrDefault();
            }
        }
        /// <summary>
        /// fetches a collection of survey respondents of distribution
        /// </summary>
        public DataTableResultDTO<DistributionRespondentDTO> GetAllDistributionRespondents(DataTableParamsDTO tableParams, int surveyId)
        {
            var result = new DataTableResultDTO<DistributionRespondentDTO>
            {
                Echo = tableParams.Echo
            };
            #region Sql Help variables
            var search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            // A null distribution type is passed through as the procedure's parameter.
            var distributionType = tableParams.GetQuickFilterParam<int?>("distributionType");

            var unitOfWork = EFDataManager.Current.GetClientModel(ClientId);
            #endregion

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId)))
            {
                using (var command = new SqlCommand("A4S_sp_GetAllDistributionsRespondents", connection))
                {
                    // No timeout is set here, unlike in GetDistributions, so SqlCommand's default
                    // applies.
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("surveyId", surveyId);
                    command.Parameters.AddWithValue("search", search);
                    command.Parameters.AddWithValue("sort", tableParams.GetSqlSort());
                    command.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                    command.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());
                    command.Parameters.AddWithValue("distributionType", distributionType);
                    connection.Open();
                    result = DataTableHelper.ExecuteSQLQuery<DistributionRespondentDTO>(unitOfWork, command, tableParams);
                }
            }
            return result;
        }
    }
}
