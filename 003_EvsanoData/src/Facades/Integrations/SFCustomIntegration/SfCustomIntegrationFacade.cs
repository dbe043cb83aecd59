/*
 * Reads and writes one client's Sf integration record and its workflow data through stored
 * procedures. Each method opens its own SqlConnection inside a using block, so nothing is held
 * between calls. All of them use the client's A4S database except the workflow-relation lookup,
 * which uses the public content database. ClientId, UserId and DataContext are inherited from
 * DataContextFacade. The status stored with the record changes as the saves run: saving the auth
 * code sets it to Authorized, saving the access token sets it to Connected, and
 * GetSfIntegrationInfo reads back whatever those saves wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.DTO.Integrations.SF_CustomIntegration;
using Evsano.API.Enums.Integrations.SFCustomIntegration;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Integrations.SFCustomIntegration {
    public class SfCustomIntegrationFacade : DataContextFacade {
        public SfCustomIntegrationFacade(DataContext context) : base(context) {

        }

        /// <summary>
        /// Collects every row the procedure returns for the current ClientId and UserId but returns
        /// only the first; First() throws InvalidOperationException when no row comes back, so
        /// callers must be sure a record exists.
        /// </summary>
        public SfIntegrationInfo GetSfIntegrationInfo() {
            var sfIntegrationInfo = new List<SfIntegrationInfo>();            
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                var cmd = new SqlCommand("A4S_SP_GetSFIntegrationInfo", conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@ClientId", ClientId);
                cmd.Parameters.AddWithValue("@UserId", UserId);
                conn.Open();

                var dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    // DBNull.ToString() gives an empty string, so null text columns arrive as ""
                    // rather than null; SFInstanceType falls back to 0 on that empty string, while
                    // the direct DateTime casts and Convert.ToInt32 calls throw if their columns
                    // are DBNull.
                    sfIntegrationInfo.Add(new SfIntegrationInfo {
                        ClientId = Convert.ToInt32(dr["ClientId"]),
                        UserId = Convert.ToInt32(dr["UserId"]),
                        Status = Convert.ToInt32(dr["Status"]),
                        SFInstanceUrl = dr["SFInstanceUrl"]?.ToString(),
                        SFInstanceType = !string.IsNullOrEmpty(dr["SFInstanceType"]?.ToString()) ? Convert.ToInt32(dr["SFInstanceType"]) : 0,
                        AuthCode = dr["AuthCode"]?.ToString(),
                        AccessToken = dr["AccessToken"]?.ToString(),
                        RefreshToken = dr["RefreshToken"]?.ToString(),
                        LatestApiVersion = dr["LatestApiVersion"]?.ToString(),
                        CreatedOn = (DateTime)dr["CreatedOn"],
                        ModifiedOn = (DateTime)dr["ModifiedOn"]
                    });
                }
            }

            return sfIntegrationInfo.First();
        }

        /// <summary>
        /// Passes status, instance type and URL to the procedure exactly as given, keyed by both
        /// ClientId and UserId, with no checks on the values here.
        /// </summary>
        public void SaveSFIntegrationBasicInfo(int statusId, int instanceTypeId, string instanceUrl) {
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                var cmd = new SqlCommand("A4S_SP_UpdateSFIntegrationBasicInfo", conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@ClientId", ClientId);
                cmd.Parameters.AddWithValue("@UserId", UserId);
                cmd.Parameters.AddWithValue("@Status", statusId);
                cmd.Parameters.AddWithValue("@SFInstanceType", instanceTypeId);
                cmd.Parameters.AddWithValue("@SFInstanceUrl", instanceUrl);
                conn.Open();

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stores the auth code and, in the same call, sets Status to
        /// SfConnectivityStatus.Authorized.
        /// </summary>
        public void SaveSFIntegrationAuthCodeInfo(string authCode) {            
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                var cmd = new SqlCommand("A4S_SP_UpdateSFIntegrationAuthCode", conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@ClientId", ClientId);
                cmd.Parameters.AddWithValue("@UserId", UserId);
                cmd.Parameters.AddWithValue("@AuthCode", authCode);
                cmd.Parameters.AddWithValue("@Status", Convert.ToInt32(SfConnectivityStatus.Authorized));
                conn.Open();

                // The scalar result is only converted and never kept; a null result converts to 0,
                // while a non-numeric value would throw after the procedure has already run.
                Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Keyed by ClientId alone, unlike the auth code save, which also passes UserId; stores
        /// both tokens and the instance URL and sets Status to Connected.
        /// </summary>
        public void SaveSFIntegrationAccessTokenInfo(SfAccessToken accessTokenInfo) {            
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                var cmd = new SqlCommand("A4S_SP_UpdateSFIntegrationAccessToken", conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@ClientId", ClientId);
                cmd.Parameters.AddWithValue("@AccessToken", accessTokenInfo.AccessToken);
                cmd.Parameters.AddWithValue("@RefreshToken", accessTokenInfo.RefreshToken);
                cmd.Parameters.AddWithValue("@InstanceUrl", accessTokenInfo.InstanceUrl);
                cmd.Parameters.AddWithValue("@Status", Convert.ToInt32(SfConnectivityStatus.Connected));
                conn.Open();

                Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// LastOrDefault takes the final element in enumeration order, so the caller's sequence
        /// must end with the newest version; for a list of three entries, the third one's Version
        /// is stored. An empty sequence returns before any connection is opened.
        /// </summary>
        public void SaveSFApiLatestVersionInfo(IEnumerable<SfApiVersionInfo> sfApiVersionInfoList) {
            var latestVersion = sfApiVersionInfoList.LastOrDefault();
            if (latestVersion == null) {
                return;
            }

            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                var cmd = new SqlCommand("A4S_SP_UpdateSFApiVersionInfo", conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@ClientId", ClientId);
                cmd.Parameters.AddWithValue("@Version", latestVersion.Version);
                conn.Open();

                cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Sends only ClientId, so the delete is not narrowed to the current user.
        /// </summary>
        public void DeleteSFIntegrationInfo() {            
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                var cmd = new SqlCommand("A4S_SP_DeleteSFIntegrationInfo", conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@ClientId", ClientId);
                conn.Open();

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The procedure gets no parameters; which workflows come back depends only on the client
        /// database chosen by the connection string. IsActive goes through Convert.ToBoolean, which
        /// accepts bit or numeric values and throws on DBNull.
        /// </summary>
        public List<SfWorkflow> GetClientSfWorkflows() {
            var sfClientWorkflows = new List<SfWorkflow>();            
            using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                var cmd = new SqlCommand("A4S_SP_GetSFWorflowsInfo", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();

                var dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    sfClientWorkflows.Add(new SfWorkflow {
                        Id = dr["Id"]?.ToString(),
                        Title = dr["Title"]?.ToString(),
                        Description = dr["Description"]?.ToString(),
                        IsActive = Convert.ToBoolean(dr["IsActive"]),
                        CreatedOn = (DateTime)dr["CreatedOn"],
                        ModifiedOn = (DateTime)dr["ModifiedOn"]
                    });
                }
            }
            return sfClientWorkflows;
        }

        /// <summary>
        /// Convert.ToInt32(status) returns 0 for null and throws FormatException for non-numeric
        /// text. That exception, like a connection or procedure failure, is caught, logged and
        /// reported as false, so callers get a flag rather than an exception.
        /// </summary>
        public bool UpdateClientSfWorkflowsInfo(string workflowId, string status) {
            try {
                using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                    var cmd = new SqlCommand("A4S_SP_UpdateSFWorflowsInfo", conn) { CommandType = CommandType.StoredProcedure };
                    cmd.Parameters.AddWithValue("@WorkflowId", workflowId);
                    cmd.Parameters.AddWithValue("@Status", Convert.ToInt32(status));
                    conn.Open();

                    cmd.ExecuteScalar();
                    return true;
                }
            } catch (Exception ex) {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// The connection string takes no ClientId, so these relations come from the shared public
        /// content database and are the same for every client.
        /// </summary>
        public List<SfVxApiWorkflowRelation> GetSfVxApiWorkflowRelations() {
            var relations = new List<SfVxApiWorkflowRelation>();            
            using (var conn = new SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString)) {
                var cmd = new SqlCommand("PC_SP_GetSF_VxApi_WorkflowRelationInfo", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();

                var dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    relations.Add(new SfVxApiWorkflowRelation {
                        ApiPath = dr["ApiPath"]?.ToString(),
                        WorkflowId = dr["WorkflowId"]?.ToString()
                    });
                }
            }
            return relations;
        }
    
    }
}
