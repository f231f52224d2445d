/*
 * Runs the admin tool's supplier-credential work against stored procedures through Dapper, with
 * each call opening its own connection from the injected factory. A credential set is identified
 * by a HapId and is stored as one database row per key/value pair, plus branch links. GetByHapId
 * folds those rows back into one edit object, and Save writes them out again inside one
 * transaction. Every public method catches its own exceptions, logs a warning and returns an empty
 * list, null, 0 or false, so callers never see the exception.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.ApiManagement;

public class ApiManagementRepository : IApiManagementRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<ApiManagementRepository> _logger;

    public ApiManagementRepository(IDbConnectionFactory cf, ILogger<ApiManagementRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<ApiManagementListItemDTO>> List(int apiTypeId, int propertyId, int hapId)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@APIType", apiTypeId, DbType.Int32);
            p.Add("@Property", propertyId, DbType.Int32);
            // A HapId of 0 is sent as -1, and any other value is passed through unchanged; for
            // example, 0 becomes @Hap = -1 and 7 stays 7.
            p.Add("@Hap", hapId == 0 ? -1 : hapId, DbType.Int32);
            var rows = await conn.QueryAsync("GetCredentialsByAPITypeNew", p, commandType: CommandType.StoredProcedure);
            // Dapper returns untyped rows, so each row is read as a column dictionary. Three
            // fields fall back to a second column name when the first gives null, so the same
            // mapping serves result sets with either column naming.
            return rows.Cast<IDictionary<string, object?>>().Select(d => new ApiManagementListItemDTO
            {
                HapId = RowAccess.GetInt(d, "HapId"),
                APIId = RowAccess.GetInt(d, "APIId"),
                APIName = RowAccess.GetString(d, "APIName"),
                Property = RowAccess.GetInt(d, "Property"),
                PropertyName = RowAccess.GetString(d, "PropertyName") ?? RowAccess.GetString(d, "TransactionType"),
                CompanyId = RowAccess.GetInt(d, "CompanyId"),
                CompanyName = RowAccess.GetString(d, "CompanyName"),
                CredentialName = RowAccess.GetString(d, "CredentialName") ?? RowAccess.GetString(d, "Value"),
                Branches = RowAccess.GetString(d, "BranchName") ?? RowAccess.GetString(d, "Branches"),
                Active = RowAccess.GetBoolOr(d, "Active", true),
            }).ToList();
        }
        catch (Exception ex)
        {
            // A failure gives the same empty list as a query with no matches, so callers cannot
            // tell the two apart.
            _logger.LogWarning(ex, "GetCredentialsByAPITypeNew failed");
            return new List<ApiManagementListItemDTO>();
        }
    }

    public async Task<ApiManagementEditDTO?> GetByHapId(int hapId)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@HapID", hapId, DbType.Int32);
            var rows = (await conn.QueryAsync("GetCredentialsByHapID", p, commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>().ToList();
            // An unknown HapId and a failed query both return null.
            if (rows.Count == 0) return null;

            var first = rows[0];
            // The APIId is read only from the first row, so every row in the set is assumed to
            // share it.
            var dto = new ApiManagementEditDTO
            {
                HapId = hapId,
                APIId = RowAccess.GetInt(first, "APIId"),
            };
            var branchIdSet = new HashSet<int>();
            foreach (var d in rows)
            {
                var key = RowAccess.GetString(d, "Key");
                var value = RowAccess.GetString(d, "Value");
                var rowId = RowAccess.GetInt(d, "id");
                // Company and Credential Name become edit fields, and IATABranchId rows are
                // dropped. Every other key goes into KeyValues with its row id, so a later Save
                // updates that row instead of inserting a new one.
                switch (key)
                {
                    case "Company":
                        // A non-numeric Company value leaves CompanyId at its default.
                        if (int.TryParse(value, out var companyId)) dto.CompanyId = companyId;
                        break;
                    case "Credential Name":
                        dto.CredentialName = value;
                        break;
                    case "IATABranchId":
                        break;
                    default:
                        dto.KeyValues.Add(new ApiManagementCredentialDTO
                        {
                            Id = rowId,
                            HapId = hapId,
                            APIId = dto.APIId,
                            Key = key,
                            Value = value,
                        });
                        break;
                }
                // Branch ids are collected from every row, whatever its key. Only positive ids are
                // kept, and the set removes repeats; for example, BranchId values 3, 3, null, 0
                // and 5 give [3, 5].
                var bid = RowAccess.GetIntOrNull(d, "BranchId");
                if (bid is > 0) branchIdSet.Add(bid.Value);
            }
            dto.BranchIds = branchIdSet.ToList();
            return dto;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetCredentialsByHapID failed for Hap={Hap}", hapId);
            return null;
        }
    }

    public async Task<int> Save(ApiManagementSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            // The connection is opened explicitly because BeginTransaction needs an open
            // connection.
            await conn.OpenAsync();
            var hapId = req.HapId;
            // A HapId of 0 means a new set, so a fresh id is fetched before the transaction
            // starts. If the procedure returns null, 0 is used.
            if (hapId == 0)
            {
                hapId = await conn.ExecuteScalarAsync<int?>("SelectHapIdForApiCredentials", commandType: CommandType.StoredProcedure) ?? 0;
            }
            using var tx = conn.BeginTransaction();
            try
            {
                var rows = 0;
                // Company row first.
                await Save(conn, tx, hapId, req.APIId, 0, 0, "Company", req.CompanyId.ToString());
                rows++;
                await Save(conn, tx, hapId, req.APIId, 0, 0, "Credential Name", req.CredentialName ?? string.Empty);
                rows++;
                foreach (var kv in req.KeyValues)
                {
                    // The flag is 1 when the key/value row already has an id, and 0 when it has
                    // none.
                    await Save(conn, tx, hapId, req.APIId, kv.Id, kv.Id != 0 ? 1 : 0, kv.Key ?? string.Empty, kv.Value ?? string.Empty);
                    rows++;
                }

                // Trailing commas are trimmed and exactly one is added back. For example, "3,5"
                // and "3,5,," both become "3,5,", and a null string becomes ",".
                var ids = (req.BranchIds ?? string.Empty).TrimEnd(',');
                ids += ",";
                var p = new DynamicParameters();
                p.Add("@HapId", hapId, DbType.Int32);
                p.Add("@Branches", ids, DbType.String);
                await conn.ExecuteAsync("SaveAPIBranchHapes", p, transaction: tx, commandType: CommandType.StoredProcedure);

                // The set's HapId is returned only after the credential rows and branch links
                // commit together.
                tx.Commit();
                return hapId;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "ApiManagement save rollback for Hap={Hap}", hapId);
                tx.Rollback();
                // Both rollback and an outer failure return 0, so 0 signals that nothing was
                // saved.
                return 0;
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "ApiManagement save failed");
            return 0;
        }
    }

    public async Task<bool> ToggleStatus(int hapId)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@HapID", hapId, DbType.Int32);
            var n = await conn.ExecuteAsync("EnableDisableAPiStatuswithHap", p, commandType: CommandType.StoredProcedure);
            // Success means the procedure reported at least one affected row.
            return n > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "EnableDisableAPiStatuswithHap failed for Hap={Hap}", hapId);
            return false;
        }
    }

    /// <summary>
    /// Writes one key/value row on the caller's transaction, so it is committed or rolled back with
    /// the rest of the set. Property is always sent as 0 and active as 1.
    /// </summary>
    private static async Task Save(IDbConnection conn, IDbTransaction tx,
        int hapId, int apiId, int rowId, int flag, string key, string value)
    {
        var p = new DynamicParameters();
        p.Add("@APIId", apiId, DbType.Int32);
        p.Add("@Property", 0, DbType.Int32);
        p.Add("@Key", key, DbType.String);
        p.Add("@Value", value, DbType.String);
        p.Add("@id", rowId, DbType.Int32);
        p.Add("@flag", flag, DbType.Int32);
        p.Add("@HapId", hapId, DbType.Int32);
        p.Add("@active", 1, DbType.Int32);
        await conn.ExecuteAsync("SaveAPICredentails", p, transaction: tx, commandType: CommandType.StoredProcedure);
    }
}
