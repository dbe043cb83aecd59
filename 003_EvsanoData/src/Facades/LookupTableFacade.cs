/*
 * Manages lookup tables, which have three parts: a metadata row in UnitOfWork.LookupTables, a
 * physical SQL table named from GetDBName, and side records for per-language column captions and
 * survey references. Metadata reads and writes go through UnitOfWork and become permanent on
 * SaveChanges. Table schema and rows are handled with ADO.NET commands on new connections, and
 * several of those commands build a SQL string on the server and run it with EXEC. Row-level
 * methods turn a table id into its metadata row, then into the physical name, before they touch
 * data. Imports create or replace the physical table, and deletes remove metadata before dropping
 * tables.
 */
#nullable enable
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.DTO.LookupTable;
using Evsano.API.Exceptions;
using Evsano.Data.DataGrid;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades;

public partial class LookupTableFacade(DataContext context, IUnitOfWork unitOfWork) : DataContextFacade(context)
{
    /// <summary>
    /// Taken from the primary constructor. Every entity query and change in this class goes through
    /// it, and adds or removes stay pending until SaveChanges is called.
    /// </summary>
    private IUnitOfWork UnitOfWork { get; set; } = unitOfWork;

    // Internal columns, hidden from the column list unless requested
    private List<string> internalColumns = new()
    {
        "InternalSurveyId",
        "InternalSurveyName",
        "InternalPrivate",
        "InternalVisible",
        "InternalRespondent",
        "InternalSource",
    };
    /// <summary>
    /// Adds the prefix before sanitizing, so Validator.SanitizeSQLObjectName sees the whole
    /// physical name; for example "Stores" is passed on as "LookupTable_Stores".
    /// </summary>
    private string GetDBName(string name)
    {
        return Validator.SanitizeSQLObjectName("LookupTable_" + name);
    }

    /// <summary>
    /// Wraps an identifier in brackets and doubles each closing bracket so it cannot end the quote
    /// early; "a]b" becomes "[a]]b]" and null becomes "[]".
    /// </summary>
    private static string QuoteName(string name)
    {
        return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
    }

    /// <summary>
    /// The match ignores case. The id type is int, so FirstOrDefault returns 0 when no table has
    /// this name, and callers must treat 0 as "not found".
    /// </summary>
    public int GetLookupTableId(string name)
    {
        return UnitOfWork.LookupTables
            .Where(lt => lt.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
            .Select(lt => lt.Id)
            .FirstOrDefault();
    }

    /// <summary>
    /// Returns null for an unknown id. The row methods below dereference the result without a
    /// check.
    /// </summary>
    public LookupTable GetLookupTable(int id)
    {
        return UnitOfWork.LookupTables.Where(lt => lt.Id == id).FirstOrDefault();
    }

    /// <summary>
    /// Same lookup as GetLookupTableId, matched without regard to case, but it returns the whole
    /// entity or null.
    /// </summary>
    public LookupTable GetLookupTable(string name)
    {
        return UnitOfWork.LookupTables.Where(lt => lt.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
    }

    /// <summary>
    /// Reads the physical table's column names from information_schema, then removes the hidden
    /// bookkeeping columns unless the caller asks for them.
    /// </summary>
    public IList<string> GetLookupTableColumns(string tableName, bool includeInternalColumns = false, params string[] includedColumns)
    {
        var databaseName = GetDBName(tableName);
        List<string> columns = [];
        using (var connection = DataContext.Config.CreateNewConnection(ClientId))
        {   
            connection.Open();
            // The filter is on table_name alone, so a table with the same name in any schema also
            // adds its columns.
            var command = new SqlCommand("SELECT column_name FROM information_schema.columns WHERE table_name = @DatabaseName", connection);
            command.Parameters.AddWithValue("@DatabaseName", databaseName);
            using var r = command.ExecuteReader();
            while (r.Read())
            {
                columns.Add(r.GetString(0));
            }
        }
        // Returns every physical column, InternalId included, exactly as the query produced them.
        if (includeInternalColumns)
            return columns;
        var hiddenColumns = internalColumns;
        // Columns named in includedColumns are taken out of the hidden set. For example,
        // ["InternalVisible"] hides only the other five internal columns. InternalId is not in
        // internalColumns, so it is never hidden.
        if (includedColumns != null)
        {
            hiddenColumns = internalColumns.Where(x => !includedColumns.Contains(x)).ToList();
        }
        return
            [.. columns.Where(m => !hiddenColumns.Contains(m))];
    }

    /// <summary>
    /// Exports the visible columns, or the columns requested through includedColumns, into a
    /// DataTable with rows sorted by InternalId.
    /// </summary>
    public DataTable ExportLookupTable(string name, bool includeInternalColumns=false, params string[] includedColumns)
    {
        var tableName = GetDBName(name);
        // Each column name is bracket-quoted on the client and joined with ", ", giving for
        // example "[City], [Zip]".
        var columns = String.Join(", ", GetLookupTableColumns(name,includeInternalColumns, includedColumns).Select(x => QuoteName(x)));

        using var connection = DataContext.Config.CreateNewConnection(ClientId);
        connection.Open();

        // The parameters are joined into a SELECT on the server and run with EXEC. The column list
        // is placed in the statement as given, and the table name is placed without brackets. The
        // ORDER BY uses InternalId even when that column is not selected.
        using var command = new SqlCommand(@"DECLARE @sqlCommand NVARCHAR(max) SET @sqlCommand = 'SELECT ' + @columns + ' FROM ' + @table + ' ORDER BY InternalId'  EXEC (@sqlCommand)", connection);
        command.Parameters.AddWithValue("@columns", columns);
        command.Parameters.AddWithValue("@table", tableName);
        SqlDataAdapter da = new SqlDataAdapter(command);
        DataTable dt = new DataTable();
        // Fill runs the command on the connection that is already open and loads every row into
        // dt.
        da.Fill(dt);
        return dt;

    }

    /// <summary>
    /// Creates or updates the caption for one column of a table in one language, identified by
    /// table id, column name and language, and saves at once.
    /// </summary>
    public void UpdateLookupTableColumnText(int tableId, string columnName, string text, string language)
    {
        var lookupTableTranslatableColumnText = UnitOfWork.LookupTablesTranslatableColumnText.Where(t => t.LookupTable_Id == tableId && t.ColumnName == columnName && t.Language == language).FirstOrDefault();
        if (lookupTableTranslatableColumnText != null)
            lookupTableTranslatableColumnText.Text = text;
        else
        {
            lookupTableTranslatableColumnText = new LookupTablesTranslatableColumnText { ColumnName = columnName, LookupTable_Id = tableId, Text = text, Language = language };
            UnitOfWork.LookupTablesTranslatableColumnText.Add(lookupTableTranslatableColumnText);
        }
        UnitOfWork.SaveChanges();
    }

    public bool LookupTableExists(string name)
    {
        // Both sides are lowercased, so names that differ only in case count as the same. A null
        // name throws on ToLower.
        name = name.ToLower();
        return UnitOfWork.LookupTables.Where(lt => lt.Name.ToLower() == name).Any();
    }

    public bool LookupTableInUse(int id)
    {
        // A table is in use as soon as any survey reference points at it.
        return UnitOfWork.LookupTablesReferences.Where(ltr => ltr.LookupTable_Id == id).Any();
    }

    public IEnumerable<LookupTable> GetLookupTablesForSurveys(IEnumerable<int> surveyIds)
    {
        // Follows each survey reference to its table, removes duplicates and materializes the list
        // before returning.
        return UnitOfWork.LookupTablesReferences.Where(ltr => surveyIds.Contains(ltr.Survey_Id)).Select(ltr => ltr.LookupTable).Distinct().ToArray();
    }

    /// <summary>
    /// Normalizes a proposed table name and returns it. Trimming comes first, then spaces become
    /// underscores, so " my table#1 " comes back as "my_table#1".
    /// </summary>
    public string ValidateTableName(string name)
    {
        char[] allowedSpecialCharacters = { '@', '_', '#' };
        name = name.Trim().Replace(' ', '_');
        for (int i = 0; i < name.Length; i++)
        {
            char c = name[i];
            // The first character must be a letter or one of @, _ or #, so "1abc" throws. Any
            // later character may be a letter, a digit or one of those three symbols.
            if (i == 0 && !char.IsLetter(c))
            {
                if (!allowedSpecialCharacters.Contains(c))
                {
                    throw new TorriraTranslatableException(ErrorMessages.TableNameInvalidSyntax);
                }
                continue;
            }
            if (!char.IsLetterOrDigit(c))
            {
                if (!allowedSpecialCharacters.Contains(c))
                {
                    throw new TorriraTranslatableException(ErrorMessages.TableNameInvalidSyntax);
                }
            }
        }
        // An empty or all-space name has no characters to reject, so it comes back as "".
        return name;
    }

    /// <summary>
    /// Checks a column name and throws if it is invalid. It returns nothing, and the trimmed,
    /// underscored form appears only in the error message.
    /// </summary>
    public void ValidateColumnName(string name)
    {
        char[] allowedSpecialCharacters = { '_' };
        name = name.Trim().Replace(' ', '_');
        for (int i = 0; i < name.Length; i++)
        {
            char c = name[i];
            // An underscore is accepted at any position, the first included, so "_2col" passes.
            if (allowedSpecialCharacters.Contains(c))
            {
                continue;
            }
            // With && binding tighter than ||, any character that is not a letter or digit fails,
            // and a digit also fails at position 0. "2col" throws at index 0 and "col-1" throws at
            // the hyphen.
            if (i == 0 && !char.IsLetter(c) || !char.IsLetterOrDigit(c))
            {
                throw new TorriraTranslatableException(String.Format(ErrorMessages.ColumnInvalidSyntax, name));
            }
        }
    }

    /// <summary>
    /// Creates only the metadata row. SaveChanges must run before lookupTable.Id is read, because
    /// the id is assigned when the row is saved. The physical table is built separately by
    /// ImportLookupTable.
    /// </summary>
    public int CreateLookupTableDefinition(int userId, string name, int rowCount)
    {
        var lookupTable = new LookupTable
        {
            Name = name,
            RowCount = rowCount,
            CreationDate = DateTime.UtcNow,
            CreatedBy = userId,
            ModificationDate = DateTime.UtcNow,
            ModifiedBy = userId,
        };
        UnitOfWork.LookupTables.Add(lookupTable);

        UnitOfWork.SaveChanges();

        return lookupTable.Id;
    }

    /// <summary>
    /// Renames the physical table and then the metadata row. An unknown id is ignored without an
    /// error.
    /// </summary>
    public void RenameTable(int userId, int id, string name)
    {
        var lookupTable = UnitOfWork.LookupTables.Where(lt => lt.Id == id).FirstOrDefault();
        name = Validator.SanitizeSQLObjectName(name);
        if (lookupTable != null)
        {
            // The duplicate check ignores case and skips this table itself, so changing only the
            // case of a table's own name is allowed.
            if (UnitOfWork.LookupTables.Any(x => x.Id != id && x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                throw new ApplicationException(ErrorMessages.NameAlreadyExists);
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                connection.Open();
                // The physical table is renamed before the metadata changes. If sp_rename throws,
                // Name stays unchanged and the two still match.
                RenameSQLObject(connection, GetDBName(lookupTable.Name), GetDBName(name));
            }
            lookupTable.Name = name;
            lookupTable.ModificationDate = DateTime.UtcNow;
            lookupTable.ModifiedBy = userId;
            UnitOfWork.SaveChanges();
        }
    }

    /// <summary>
    /// Collects the distinct names of the surveys that reference any of the given tables, sorted
    /// with the default string comparer.
    /// </summary>
    public IEnumerable<string> GetTableReferences(int[] tableIds)
    {
        IList<string> references = new List<string>();

        // The references are materialized first, and each Survey navigation is then read for its
        // name.
        foreach (var ltr in UnitOfWork.LookupTablesReferences.Where(x => tableIds.Contains(x.LookupTable_Id)).ToArray())
        {
            if (!references.Contains(ltr.Survey.Name))
                references.Add(ltr.Survey.Name);
        }
        return references.OrderBy(x => x);
    }

    /// <summary>
    /// Deletes the metadata, references and captions of each table in one SaveChanges call, then
    /// drops the physical tables. Ids with no table are skipped.
    /// </summary>
    public void DeleteLookupTables(int[] ids)
    {
        LookupTable[] data = UnitOfWork.LookupTables.Where(lt => ids.Contains(lt.Id)).ToArray();
        foreach (LookupTable ds in data)
        {
            foreach (var ltr in UnitOfWork.LookupTablesReferences.Where(x => x.LookupTable_Id == ds.Id).ToArray())
                UnitOfWork.LookupTablesReferences.Remove(ltr);
            foreach (var x in UnitOfWork.LookupTablesTranslatableColumnText.Where(x => x.LookupTable_Id == ds.Id).ToArray())
                UnitOfWork.LookupTablesTranslatableColumnText.Remove(x);
            UnitOfWork.LookupTables.Remove(ds);
        }
        UnitOfWork.SaveChanges();
        // The drops run after the commit, using names read from the entities that were loaded
        // earlier. If a drop fails, the metadata is already gone.
        foreach (LookupTable ds in data)
        {
            var tableName = GetDBName(ds.Name);
            DropLookupTable(tableName);
        }
    }

    /// <summary>
    /// Deletes the rows of a lookup table whose InternalId is in ids.
    /// </summary>
    public void DeleteLookupTableName(int tableId, int[] ids)
    {
        var lookupTable = GetLookupTable(tableId);
        var table = GetDBName(lookupTable.Name);
        using var connection = DataContext.Config.CreateNewConnection(ClientId);
        connection.Open();
        // Builds one placeholder per id; for ids [4, 9] this gives "@id0,@id1", and the loop below
        // binds @id0=4 and @id1=9.
        string idList = string.Join(",", Enumerable.Range(0, ids.Length).Select(i => String.Format("@id{0}", i)));
        using var command = new SqlCommand(@"DELETE [" + table + "] WHERE InternalId IN (" + idList + ")", connection);
        for (int i = 0; i < ids.Length; i++)
        {
            command.Parameters.AddWithValue(String.Format("@id{0}", i), ids[i]);
        }
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Sets one column to a single bit value on every listed row, for example InternalVisible =
    /// false on rows 4 and 9.
    /// </summary>
    public void QuickActionsLookupTableName(int tableId, string fieldName, bool value, int[] ids)
    {
        var lookupTable = GetLookupTable(tableId);
        var table = GetDBName(lookupTable.Name);
        using var connection = DataContext.Config.CreateNewConnection(ClientId);
        connection.Open();
        string idList = string.Join(",", Enumerable.Range(0, ids.Length).Select(i => String.Format("@id{0}", i)));
        // The field name is bracket-quoted with QuoteName. The table name is bracketed directly.
        using var command = new SqlCommand(@"UPDATE [" + table + "] SET " + QuoteName(fieldName) + "=@value" + " WHERE InternalId IN (" + idList + ")", connection);
        for (int i = 0; i < ids.Length; i++)
        {
            command.Parameters.AddWithValue(String.Format("@id{0}", i), ids[i]);
        }
        command.Parameters.AddWithValue("@value", value);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Updates the named columns of one row, found by InternalId, to string values.
    /// </summary>
    public void UpdateLookupTableName(int tableId, int id, IDictionary<string, string> fields)
    {
        var lookupTable = GetLookupTable(tableId);
        var table = GetDBName(lookupTable.Name);
        using var connection = DataContext.Config.CreateNewConnection(ClientId);
        connection.Open();
        List<string> updates = new List<string>();
        int i = 0;
        // The dictionary is read twice without being changed, so both loops see the same order and
        // @valN always belongs to the Nth key. {"City":"Oslo","Zip":"0150"} gives "[City] =
        // @val0,[Zip] = @val1".
        foreach (var pair in fields)
        {
            updates.Add(string.Format("{0} = @val{1}", QuoteName(pair.Key), i));
            i++;
        }
        string updateList = String.Join(",", updates);
        using var command = new SqlCommand(@"UPDATE [" + table + "] SET " + updateList + " WHERE InternalId = @id", connection);
        i = 0;
        foreach (var pair in fields)
        {
            command.Parameters.AddWithValue(String.Format("@val{0}", i), pair.Value);
            i++;
        }
        command.Parameters.AddWithValue("@id", id);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Inserts one row from column and value pairs and returns the new InternalId.
    /// </summary>
    public int InsertLookupTableName(int tableId, Dictionary<string, string> fields)
    {
        var lookupTable = GetLookupTable(tableId);
        var table = GetDBName(lookupTable.Name);
        using var connection = DataContext.Config.CreateNewConnection(ClientId);
        connection.Open();
        List<string> fvalues = new List<string>();
        List<string> fvalueIDs = new List<string>();
        int i = 0;
        foreach (var pair in fields)
        {
            fvalues.Add(QuoteName(pair.Key));
            fvalueIDs.Add(String.Format("@val{0}", i));
            i++;
        }
        string fieldList = string.Join(",", fvalues);
        string fieldValueList = String.Join(",", fvalueIDs);
        // SCOPE_IDENTITY() returns the identity created by this INSERT as a decimal, and
        // Convert.ToInt32 turns it into the returned id.
        using var command = new SqlCommand(@"INSERT INTO [" + table + "] (" + fieldList + ") VALUES (" + fieldValueList + "); SELECT SCOPE_IDENTITY();", connection);
        i = 0;
        foreach (var pair in fields)
        {
            command.Parameters.AddWithValue(String.Format("@val{0}", i), pair.Value);
            i++;
        }
        return Convert.ToInt32(command.ExecuteScalar());
    }

    // Helpers

    private void DropLookupTable(string dbName)
    {
        using var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S));
        connection.Open();

        // Builds "IF OBJECT_ID('name', 'U') IS NOT NULL DROP TABLE name" on the server, so
        // dropping a table that does not exist does nothing. ImportLookupTable relies on this to
        // clear temp tables.
        using var command = new SqlCommand(@"DECLARE @sqlCommand NVARCHAR(max) SET @sqlCommand = 'IF OBJECT_ID(''' + @dbName + ''', ''U'') IS NOT NULL DROP TABLE ' + @dbName  EXEC (@sqlCommand)", connection);
        command.Parameters.AddWithValue("@dbName", dbName);
        command.ExecuteNonQuery();
    }

    public IQueryable<LookupTable> GetLookupTables()
    {
        // Exposes every metadata row as a query the caller can still filter before it runs.
        return UnitOfWork.LookupTables.Select(lt => lt);
    }

    /// <summary>
    /// The lookup tables with the names of the users who created and last modified them.
    /// </summary>
    private IQueryable<LookupTableDTO> GetLookupTableDTOs()
    {
        // The group joins with DefaultIfEmpty act as left joins, so a table whose creator or
        // modifier user no longer exists is still listed with a null user name. The (int?) cast
        // matches the key type of CreatedBy and ModifiedBy.
        return from table in UnitOfWork.LookupTables
               join creator in UnitOfWork.Users on table.CreatedBy equals (int?)creator.Id into creators
               from creator in creators.DefaultIfEmpty()
               join modifier in UnitOfWork.Users on table.ModifiedBy equals (int?)modifier.Id into modifiers
               from modifier in modifiers.DefaultIfEmpty()
               select new LookupTableDTO
               {
                   Id = table.Id,
                   Name = table.Name,
                   RowCount = table.RowCount,
                   CreationDate = table.CreationDate,
                   ModificationDate = table.ModificationDate,
                   CreatedBy = table.CreatedBy,
                   ModifiedBy = table.ModifiedBy,
                   CreatedByName = creator.UserName,
                   ModifiedByName = modifier.UserName
               };
    }

    public DataTableResultDTO GetLookupTables(DataTableParamsDTO tableParams)
    {
        // Hands the query of tables with user names to DataTableHelper, which builds the grid
        // result from tableParams.
        return DataTableHelper.GetDataTableResult<LookupTableDTO>(tableParams, GetLookupTableDTOs(), false, "Id", true);
    }

    /// <summary>
    /// Runs a stored procedure for one page of a table's rows. DataTableHelper turns the grid's
    /// filter, sort and paging settings into parameter values.
    /// </summary>
    public DataTableResultDTO GetLookupTableRows(DataTableParamsDTO tableParams, int tableId, string filter, string searchColumns = "", int respondentId = 0)
    {
        var dtResult = new DataTableResultDTO() { Echo = tableParams.Echo };
        // The search text is sent only when the grid marks it as a search, and is otherwise an
        // empty string.
        var search = tableParams.IsSearch ? tableParams.Search : String.Empty;

        var unitOfWork = EFDataManager.Current.GetClientModel(ClientId);
        using var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S));
        using (var cmd = new SqlCommand("A4S_sp_GetLookupTableRows", connection))
        {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("tableId", tableId);
            cmd.Parameters.AddWithValue("filter", filter);
            cmd.Parameters.AddWithValue("search", search);
            cmd.Parameters.AddWithValue("searchColumns", searchColumns);
            cmd.Parameters.AddWithValue("advanceFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
            cmd.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
            cmd.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
            cmd.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
            cmd.Parameters.AddWithValue("selected", tableParams.Selected);
            cmd.Parameters.AddWithValue("excludeSelected", tableParams.ExcludeSelected);
            cmd.Parameters.AddWithValue("respondentId", respondentId);
            connection.Open();
            // The result from DataTableHelper replaces the placeholder created above, so the Echo
            // set earlier is not what gets returned.
            dtResult = DataTableHelper.ExecuteSQLQuery(unitOfWork, cmd , tableParams);
        }
        return dtResult;
    }

    /// <summary>
    /// Lists the rows of one lookup table through a stored procedure, using the physical table
    /// name.
    /// </summary>
    public DataTableResultDTO GetLookupTableNames(int tableId, DataTableParamsDTO tableParams)
    {
        var dtResult = new DataTableResultDTO() { Echo = tableParams.Echo };
        var lookupTable = GetLookupTable(tableId);
        var tableName = GetDBName(lookupTable.Name);
        var search = tableParams.IsSearch ? tableParams.Search : String.Empty;
        var unitOfWork = EFDataManager.Current.GetClientModel(ClientId);

        var sort = DataTableHelper.GetSqlSort(tableParams);
        // When the grid gives no sort, rows are ordered by InternalId.
        if (String.IsNullOrEmpty(sort))
            sort = "InternalId";

        // Builds one LIKE clause for each visible column and joins them with " OR ".
        // ["City","Zip"] gives "[City] Like '%{0}%'  OR [Zip] Like '%{0}%' ". The {0} stays as
        // literal text here because nothing in this method formats it.
        var searchColumns = String.Join(" OR ", tableParams.VisibleColumns.Select(columnName => QuoteName(columnName) + " Like '%{0}%' "));



        using var connection = DataContext.Config.CreateNewConnection(ClientId);
        using (var cmd = new SqlCommand("A4S_sp_GetLookupTableName", connection))
        {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("tableName", tableName);
            cmd.Parameters.AddWithValue("search", search);
            cmd.Parameters.AddWithValue("sort", sort);
            cmd.Parameters.AddWithValue("searchColumns", searchColumns);
            cmd.Parameters.AddWithValue("advanceFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
            cmd.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
            cmd.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
            connection.Open();
            dtResult = DataTableHelper.ExecuteSQLQuery(unitOfWork, cmd, tableParams);
        }
        return dtResult;
    }

    /// <summary>
    /// Reads the stored procedure's rows into merge DTOs, converting the three id columns through
    /// text.
    /// </summary>
    public IEnumerable<LookupTableResponsesForMergeDTO> GetLookupTableVariablesForMerge(int tableId)
    {
        var l = new List<LookupTableResponsesForMergeDTO>();
        using var connection = DataContext.Config.CreateNewConnection(ClientId);
        using (var cmd = new SqlCommand("A4S_sp_GetLookupTableResponsesForMerge", connection))
        {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("lookupTableId", tableId);
            connection.Open();
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                l.Add(new LookupTableResponsesForMergeDTO()
                {
                    VariableId = int.Parse(reader["VariableId"].ToString()!),
                    ColumnName = reader["ColumnName"].ToString(),
                    VariableName = reader["VariableName"].ToString(),
                    SurveyId = int.Parse(reader["SurveyId"].ToString()!),
                    QuestionId = int.Parse(reader["QuestionId"].ToString()!),
                });
            }
        }
        return l;
    }

    /// <summary>
    /// Returns one row as a map from column name to text value. The columns come from
    /// GetLookupTableColumns with internal columns included, so InternalId is one of the keys.
    /// </summary>
    public Dictionary<string, string> GetLookupTableName(int tableId, int id)
    {
        var lookupTable = GetLookupTable(tableId);
        var table = GetDBName(lookupTable.Name);
        var columns = GetLookupTableColumns(lookupTable.Name, true);
        var rows = new Dictionary<string, string>();
        // An id of 0 returns a template with every column mapped to an empty string, without
        // querying the database.
        if (id == 0)
        {
            foreach (var col in columns)
            {
                rows.Add(col, string.Empty);
            }
            return rows;
        }
        using var connection = DataContext.Config.CreateNewConnection(ClientId);
        connection.Open();

#pragma warning disable CA2100
        using SqlCommand command = new SqlCommand("SELECT * FROM " + table + " WHERE InternalId = @id", connection);
#pragma warning restore CA2100
        command.Parameters.AddWithValue("@id", id);

        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            // If no row matches, the loop does not run and an empty dictionary is returned. A NULL
            // value becomes "" through ToString.
            foreach (var col in columns)
                rows.Add(col, reader[col].ToString());
        }
        return rows;
    }

    public IEnumerable<LookupTablesTranslatableColumnText> GetLookupTableTranslatableColumnTexts(int tableId, string[] languages)
    {
        // Materializes every caption of the table in the requested languages.
        return UnitOfWork.LookupTablesTranslatableColumnText.GetQueryable().Where(text =>
            languages.Contains(text.Language)
            && text.LookupTable_Id == tableId
        ).ToArray();

    }

    public IDictionary<string, string> GetColumnsTranslation(int tableId, string language)
    {
        // Maps column names to captions for one language. ToDictionary throws if the same column
        // name occurs twice for that language.
        return GetLookupTableTranslatableColumnTexts(tableId, [language]).ToDictionary(c => c.ColumnName, c => c.Text);
    }

    /// <summary>
    /// Makes the survey's reference rows match the table ids found in its question settings. Any
    /// error is logged and swallowed, and then no changes are saved.
    /// </summary>
    public void UpdateQuestionnaireReferences(int questionnaireId, IEnumerable<Evsano.API.Entities.IQuestionSetting> questionSettings)
    {
        try
        {
            // Each non-empty setting value is parsed as a table id. A non-numeric value throws
            // here, so the catch logs it and the references stay as they were.
            IList<int> currentTableIds =
                questionSettings
                .Where(x =>x != null && !String.IsNullOrEmpty(x.Value))
                .Select(x => Convert.ToInt32(x.Value)).Distinct().ToList();

            var realTableIds = UnitOfWork.LookupTables.Select(lt => lt.Id).ToArray();

            // For example, settings {3,5}, existing references {3,7} and real tables {3,5,7} lead
            // to removing the reference to 7, keeping 3 and adding 5.
            foreach (var currentLtr in UnitOfWork.LookupTablesReferences.Where(ltr1 => ltr1.Survey_Id == questionnaireId).ToArray())
            {
                if (!currentTableIds.Contains(currentLtr.LookupTable_Id))
                {
                    UnitOfWork.LookupTablesReferences.Remove(currentLtr);
                }
                // Ids that already have a reference are taken off the pending list so they are not
                // added a second time. Distinct above makes one Remove enough.
                currentTableIds.Remove(currentLtr.LookupTable_Id);
            }

            foreach (var newTableId in currentTableIds.ToArray())
            {
                // Ids with no matching lookup table are skipped without a reference being added.
                if (realTableIds.Contains(newTableId))
                {
                    UnitOfWork.LookupTablesReferences.Add(new LookupTablesReference() { LookupTable_Id = newTableId, Survey_Id = questionnaireId });
                }
            }

            UnitOfWork.SaveChanges();

        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }   

    /// <summary>
    /// Builds the physical table from the column names and bulk-copies data into it. When exists is
    /// true, it builds a temp table, swaps it in for the old one and updates the metadata row.
    /// </summary>
    public void ImportLookupTable(int userId, string name, string[] columns, DataTable data, bool exists)
    {
        var tableName = GetDBName(name);
        string tempTableName;
        if (exists)
        {
            // The temp name is "LookupTable_TEMP" plus the current ticks, "_" and the physical
            // name, for example "LookupTable_TEMP<ticks>_LookupTable_Stores". Any table left over
            // under that name is dropped first.
            tempTableName = "LookupTable_TEMP" + DateTime.UtcNow.Ticks + "_" + tableName;
            DropLookupTable(tempTableName);
        }
        else
            tempTableName = tableName;

        using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
        {
            connection.Open();

            var query = new StringBuilder();
            // The seven bookkeeping columns are always created with fixed types and defaults, and
            // InternalId is the identity.
            query.Append("InternalId int IDENTITY(1,1) NOT NULL, InternalRespondent int, InternalSurveyId int, InternalSurveyName nvarchar(200), InternalSource int, InternalPrivate bit DEFAULT '0' NOT NULL, InternalVisible bit DEFAULT '1' NOT NULL, ");

            for (int i = 0; i < columns.Length; i++)
            {
                // Every other column becomes nvarchar(max). Names matching a bookkeeping column
                // are skipped so they are not created twice.
                if (!internalColumns.Contains(columns[i]) && (columns[i] != "InternalId"))
                    query.Append(QuoteName(columns[i]) + " nvarchar(max), ");
            }

            using var command = new SqlCommand(@"DECLARE @sqlCommand NVARCHAR(max) SET @sqlCommand = 'CREATE TABLE ' + @tableName + '(' + @columns + ')' EXEC (@sqlCommand)".ToString(), connection);
            command.Parameters.AddWithValue("@tableName", tempTableName);
            command.Parameters.AddWithValue("@columns", query.ToString());
            command.ExecuteNonQuery();
        }
        //primary key add
        using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
        {
            connection.Open();
            // Adds the clustered primary key on InternalId, named PK_ followed by the table name,
            // so the name can be swapped together with the table later.
            using var command = new SqlCommand(@"DECLARE @sqlCommand NVARCHAR(max) SET @sqlCommand = 'ALTER TABLE dbo.' + @tableName + ' ADD CONSTRAINT [PK_' + @tableName + '] PRIMARY KEY CLUSTERED ( [InternalId] ASC);' EXEC (@sqlCommand)", connection);
            command.Parameters.AddWithValue("@tableName", tempTableName);
            command.ExecuteNonQuery();
        }
        using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
        {
            connection.Open();
            using var bulkCopy = new SqlBulkCopy(connection);
            bulkCopy.DestinationTableName = tempTableName;
            // Source and destination columns are mapped by the same name, so each column of data
            // must exist in the created table.
            foreach (DataColumn dc in data.Columns)
                bulkCopy.ColumnMappings.Add(dc.ColumnName, dc.ColumnName);
            bulkCopy.WriteToServer(data);
        }
        if (exists)
        {
            // The old table is dropped only after the new data has loaded, and the temp table and
            // its key are then renamed to the final names.
            DropLookupTable(tableName);
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                connection.Open();
                 RenameSQLObject(connection, tempTableName, tableName);
                 RenameSQLObject(connection, "PK_" + tempTableName, "PK_" + tableName);
                using var command = new SqlCommand(@"update LookupTables set [RowCount]=@rowcount, ModificationDate=GetUTCDate(), ModifiedBy=@modifiedby where Name=@name", connection);
                command.Parameters.AddWithValue("@rowcount", data.Rows.Count);
                command.Parameters.AddWithValue("@modifiedby", userId);
                // The metadata Name is found by removing "LookupTable_" from the physical name, so
                // "LookupTable_Stores" matches the row named "Stores".
                command.Parameters.AddWithValue("@name", tableName.Replace("LookupTable_", ""));
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Copies each caption of the source table to the target table and saves once. Captions the
    /// target already has are not checked.
    /// </summary>
    public void CopyLookupTableTranslatableColumns(int sourceId, int targetId)
    {
        foreach (var translation in UnitOfWork.LookupTablesTranslatableColumnText.Where(x => x.LookupTable_Id == sourceId).ToArray())
        {
            UnitOfWork.LookupTablesTranslatableColumnText.Add(new LookupTablesTranslatableColumnText { ColumnName = translation.ColumnName, Language = translation.Language, Text = translation.Text, LookupTable_Id = targetId });
        }
        UnitOfWork.SaveChanges();
    }

    /// <summary>
    /// Calls sp_rename on the caller's open connection. ImportLookupTable uses it for tables and
    /// for primary key constraints.
    /// </summary>
    private void RenameSQLObject(SqlConnection connection, string objName, string newName)
    {
        using var command = new SqlCommand("exec sp_rename @objname, @newname", connection);
        command.CommandType = CommandType.Text;
        command.Parameters.AddWithValue("@objname", objName);
        command.Parameters.AddWithValue("@newname", newName);
        command.ExecuteNonQuery();
    }
}
