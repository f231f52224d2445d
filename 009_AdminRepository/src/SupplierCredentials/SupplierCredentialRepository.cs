/*
 * Reads and writes supplier API credentials through stored procedures, where one credential is a
 * set of key/value rows sharing a HapId and linked to branches. List turns the search rows into
 * one summary item per HapId, while GetCredentialsByHapId returns the raw rows of a single HapId.
 * The write methods take a HapId, which GetNextHapId can supply by reading the current highest
 * value. Every method opens its own connection and catches all exceptions, logging a warning and
 * returning an empty list or a fixed number instead of throwing.
 */
using System.Data;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SupplierCredentials;

public class SupplierCredentialRepository : ISupplierCredentialRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SupplierCredentialRepository> _logger;

    public SupplierCredentialRepository(
        IDbConnectionFactory cf,
        ILogger<SupplierCredentialRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<SupplierCredentialListItemDTO>> List(
        int apiId, int transactionTypeId, int hapId)
    {
        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            // Non-positive filters are all sent as -1, so 0 and negative ids reach the procedure
            // the same way; apiId 0 becomes -1 while apiId 7 stays 7.
            parameters.Add("@APIType", apiId > 0 ? apiId : -1, DbType.Int32);
            parameters.Add("@Property", transactionTypeId > 0 ? transactionTypeId : -1, DbType.Int32);
            parameters.Add("@Hap", hapId > 0 ? hapId : -1, DbType.Int32);
            // Dapper's dynamic rows are cast to dictionaries so RowAccess can read columns by
            // name; each row is one key/value entry, so one HapId spans several rows.
            var rows = (await conn.QueryAsync(
                "GetCredentialsByAPITypeNew",
                parameters,
                commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>();

            // Groups whose HapId is not positive are dropped, so rows without a usable HapId never
            // reach the result, which is ordered highest HapId first.
            return rows
                .GroupBy(d => RowAccess.GetInt(d, "HapId"))
                .Where(g => g.Key > 0)
                .Select(g =>
                {
                    // Scalar fields are taken from the group's first row only, so if rows in a
                    // group differ in these columns the later values are ignored.
                    var first = g.First();
                    // Branch names from every row are joined after blanks and duplicates are
                    // removed, keeping first-seen order; rows with "Main", "", "Main", "North"
                    // give "Main, North".
                    var branches = string.Join(", ",
                        g.Select(d => RowAccess.GetString(d, "BranchName"))
                         .Where(x => !string.IsNullOrWhiteSpace(x))
                         .Distinct());
                    // Credential Name lives in the "Credential Name" key-value row,
                    // rather than a "CredentialName" column — recover it here.
                    var credNameRow = g.FirstOrDefault(d =>
                        string.Equals(RowAccess.GetString(d, "Key"), "Credential Name",
                            StringComparison.Ordinal));
                    // TransactionTypeId comes from the "Property" column, and TransactionType
                    // falls back to the PropertyType column when the TransactionType value is
                    // null.
                    return new SupplierCredentialListItemDTO
                    {
                        CredentialID       = RowAccess.GetInt(first, "CredentialID"),
                        HapId              = g.Key,
                        APIId              = RowAccess.GetInt(first, "APIId"),
                        APIName            = RowAccess.GetString(first, "APIName"),
                        TransactionTypeId  = RowAccess.GetInt(first, "Property"),
                        TransactionType    = RowAccess.GetString(first, "TransactionType")
                                             ?? RowAccess.GetString(first, "PropertyType"),
                        CredentialName     = credNameRow != null
                                             ? RowAccess.GetString(credNameRow, "Value")
                                             : RowAccess.GetString(first, "CredentialName"),
                        BranchName         = branches,
                        IsActive           = RowAccess.GetBoolOr(first, "IsActive", true),
                    };
                })
                .OrderByDescending(r => r.HapId)
                .ToList();
        }
        catch (Exception ex)
        {
            // Any failure, including a failed connection, yields an empty list, so callers cannot
            // tell an error from a search with no matches.
            _logger.LogWarning(ex, "GetCredentialsByAPITypeNew failed");
            return new List<SupplierCredentialListItemDTO>();
        }
    }

    /// <summary>
    /// Load every key/value row for a single Hap.
    /// </summary>
    public async Task<List<SupplierKeyValueRowDTO>> GetCredentialsByHapId(int hapId)
    {
        // A non-positive id returns an empty list without touching the database.
        if (hapId <= 0) return new List<SupplierKeyValueRowDTO>();

        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@HapID", hapId, DbType.Int32);
            var rows = (await conn.QueryAsync(
                "GetCredentialsByHapID",
                parameters,
                commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>();

            // Rows are mapped one-to-one with no grouping, and BranchId is read from the
            // IATABranchId column.
            return rows.Select(d => new SupplierKeyValueRowDTO
            {
                CredentialID = RowAccess.GetInt(d, "CredentialID"),
                Key          = RowAccess.GetString(d, "Key"),
                Value        = RowAccess.GetString(d, "Value"),
                APIId        = RowAccess.GetInt(d, "APIId"),
                HapId        = RowAccess.GetInt(d, "HapId"),
                BranchName   = RowAccess.GetString(d, "BranchName"),
                BranchId     = RowAccess.GetInt(d, "IATABranchId"),
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetCredentialsByHapID failed for HapId={Id}", hapId);
            return new List<SupplierKeyValueRowDTO>();
        }
    }

    public async Task<int> GetNextHapId()
    {
        try
        {
            using var conn = _cf.Create();
            // Only the first row is read; its Hap column plus one is returned, so a stored Hap of
            // 41 gives 42.
            var row = (await conn.QueryAsync(
                "SelectHapIdForApiCredentials",
                commandType: CommandType.StoredProcedure))
                .FirstOrDefault();
            // With no row at all the first id handed out is 1.
            if (row == null) return 1;
            var d = (IDictionary<string, object?>)row;
            return RowAccess.GetInt(d, "Hap") + 1;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectHapIdForApiCredentials failed");
            // Failure returns 0, which differs from the 1 returned when the procedure gives back
            // no row.
            return 0;
        }
    }

    public async Task<int> SaveCredentialRow(SupplierKeyValueSaveDTO row, int active)
    {
        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@id",      row.Id,           DbType.Int32);
            parameters.Add("@Key",     row.Key,          DbType.String);
            parameters.Add("@Value",   row.Value,        DbType.String);
            parameters.Add("@APIId",   row.APIId,        DbType.Int32);
            // The active flag comes from the separate parameter, not from the row DTO.
            parameters.Add("@active",  active,           DbType.Int32);
            parameters.Add("@flag",    row.Flag,         DbType.Int32);
            parameters.Add("@HapId",   row.HapId,        DbType.Int32);
            // A null HapCode is sent as an empty string.
            parameters.Add("@HapCode", row.HapCode ?? string.Empty, DbType.String);
            var r = await conn.ExecuteScalarAsync(
                "SaveAPICredentails",
                parameters,
                commandType: CommandType.StoredProcedure);
            // The procedure's scalar result becomes the return value; null or DBNull maps to 0,
            // while an exception maps to -1, so callers can tell "no value" from "failed".
            return r == null || r is DBNull ? 0 : Convert.ToInt32(r);
        }
        catch (Exception ex)
        {
            // Only Key and HapId are logged, never the credential Value.
            _logger.LogWarning(ex, "SaveAPICredentails failed for Key={Key} HapId={HapId}",
                row.Key, row.HapId);
            return -1;
        }
    }

    public async Task<int> SaveBranchHaps(int hapId, string branchesCsv)
    {
        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@HapId", hapId, DbType.Int32);
            // The branch list is passed as a single string, unchanged; splitting it is left to the
            // procedure.
            parameters.Add("@Branches", branchesCsv, DbType.String);
            var r = await conn.ExecuteScalarAsync(
                "SaveAPIBranchHapes",
                parameters,
                commandType: CommandType.StoredProcedure);
            // Same return convention as SaveCredentialRow: scalar as int, 0 for null or DBNull, -1
            // on exception.
            return r == null || r is DBNull ? 0 : Convert.ToInt32(r);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveAPIBranchHapes failed for HapId={Id}", hapId);
            return -1;
        }
    }

    public async Task<int> ToggleStatus(int hapId)
    {
        // A non-positive id returns 0 without a database call, the same value returned on failure.
        if (hapId <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@HapID", hapId, DbType.Int32);
            // Returns the affected-row count reported by ExecuteAsync.
            return await conn.ExecuteAsync(
                "EnableDisableAPiStatuswithHap",
                parameters,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "EnableDisableAPiStatuswithHap failed for HapId={Id}", hapId);
            return 0;
        }
    }

    public async Task<List<SupplierPccOption>> GetPccs(int transactionTypeId, int apiId)
    {
        // Only transaction types 1 and 5 query the database; any other type returns an empty list.
        if (transactionTypeId != (int)TransactionType.Flight
            && transactionTypeId != (int)TransactionType.FlightHotel)
            return new List<SupplierPccOption>();

        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@ApiId", apiId, DbType.Int32);
            parameters.Add("@transactionTypeId", transactionTypeId, DbType.Int32);
            var rows = (await conn.QueryAsync(
                "GetPCCDetailsByApi",
                parameters,
                commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>();

            // Options with a non-positive HapID are dropped from the result.
            return rows.Select(d => new SupplierPccOption
            {
                HapID   = RowAccess.GetInt(d, "HapID"),
                PCCName = RowAccess.GetString(d, "PCCName"),
            }).Where(x => x.HapID > 0).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetPCCDetailsByApi failed for TransactionTypeId={TT} ApiId={Api}",
                transactionTypeId, apiId);
            return new List<SupplierPccOption>();
        }
    }
}
