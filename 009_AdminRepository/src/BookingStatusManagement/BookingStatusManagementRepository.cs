/*
 * Runs three stored procedures through Dapper on a connection made per call by the injected
 * factory: two read status-name rows and one saves a new name. Read rows come back as dynamic
 * dictionaries and are mapped to BookingStatusItemDTO by trying several column aliases in turn.
 * Every method catches all exceptions, logs a warning and returns an empty list, null or -1, so
 * callers see failure only through these values.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.BookingStatusManagement;

/// <summary>
/// Reads and saves booking-status names, mapping each row into the canonical
/// <see cref="BookingStatusItemDTO"/>. The procs alias property/status/name columns
/// inconsistently, so we read whichever alias is present.
/// </summary>
public class BookingStatusManagementRepository : IBookingStatusManagementRepository
{
    /// <summary>
    /// Supplies a new connection for each call, which each method disposes through its using
    /// declaration.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<BookingStatusManagementRepository> _logger;

    public BookingStatusManagementRepository(IDbConnectionFactory cf, ILogger<BookingStatusManagementRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<BookingStatusItemDTO>> GetByProperty(int propertyId)
    {
        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@Property", propertyId, DbType.Int32);
            var rows = await conn.QueryAsync("GettransactionNamesByProperty",
                parameters,
                commandType: CommandType.StoredProcedure);

            // An int alias is used only when it reads as non-zero, so a real 0 falls through to
            // the next alias: PropertyId 0, ddlProperty 0 and propertyID 3 give 3. The name
            // instead takes the first alias whose lookup is non-null, so an empty string stops
            // that chain.
            return rows.Cast<IDictionary<string, object>>().ToList()
                .Select(d => new BookingStatusItemDTO
                {
                    PropertyId = RowAccess.GetInt(d, "PropertyId") != 0
                        ? RowAccess.GetInt(d, "PropertyId")
                        : RowAccess.GetInt(d, "ddlProperty") != 0
                            ? RowAccess.GetInt(d, "ddlProperty")
                            : RowAccess.GetInt(d, "propertyID"),
                    TransactionStatus = RowAccess.GetInt(d, "TransactionStatus") != 0
                        ? RowAccess.GetInt(d, "TransactionStatus")
                        : RowAccess.GetInt(d, "TransactionStatusID"),
                    TransactionStatusNewName = RowAccess.GetString(d, "TransactionStatusNewname")
                        ?? RowAccess.GetString(d, "NewTransName")
                        ?? RowAccess.GetString(d, "TransactionStatusNewName"),
                })
                .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GettransactionNamesByProperty failed for Property={Property}", propertyId);
            return new();
        }
    }

    /// <summary>
    /// Returns the first matching row, or null when nothing matches or the query throws, so callers
    /// cannot tell those two cases apart. A propertyId that is null, zero or negative skips the
    /// in-memory filter.
    /// </summary>
    public async Task<BookingStatusItemDTO?> GetByTransactionStatus(int transactionStatus, int? propertyId)
    {
        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@Tstatus", transactionStatus, DbType.Int32);
            var rows = await conn.QueryAsync("GettransactionNamesByTransactionStatus",
                parameters,
                commandType: CommandType.StoredProcedure);

            var items = rows.Cast<IDictionary<string, object>>().ToList()
                .Select(d => new BookingStatusItemDTO
                {
                    PropertyId = RowAccess.GetInt(d, "PropertyId") != 0
                        ? RowAccess.GetInt(d, "PropertyId")
                        : RowAccess.GetInt(d, "ddlProperty") != 0
                            ? RowAccess.GetInt(d, "ddlProperty")
                            : RowAccess.GetInt(d, "propertyID"),
                    TransactionStatus = RowAccess.GetInt(d, "TransactionStatus") != 0
                        ? RowAccess.GetInt(d, "TransactionStatus")
                        : RowAccess.GetInt(d, "TransactionStatusID"),
                    TransactionStatusNewName = RowAccess.GetString(d, "TransactionStatusNewname")
                        ?? RowAccess.GetString(d, "NewTransName")
                        ?? RowAccess.GetString(d, "TransactionStatusNewName"),
                })
                .ToList();

            // Filter by property in memory — the proc takes only the status code.
            if (propertyId.HasValue && propertyId.Value > 0)
                items = items.Where(r => r.PropertyId == propertyId.Value).ToList();

            // When several rows share the status and no property filter applied, the first row in
            // the procedure's result order wins.
            return items.FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GettransactionNamesByTransactionStatus failed for Tstatus={Status}", transactionStatus);
            return null;
        }
    }

    public async Task<int> Save(int propertyId, int transactionStatus, string newName)
    {
        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@propertyID", propertyId, DbType.Int32);
            parameters.Add("@TransactionStatusID", transactionStatus, DbType.Int32);
            // A null name is sent as an empty string, so this parameter is never null.
            parameters.Add("@NewTransName", newName ?? string.Empty, DbType.String);
            // Returns the procedure's scalar, or 0 when it yields null. The catch block returns
            // -1, so 0 and -1 mean different outcomes to callers.
            return await conn.ExecuteScalarAsync<int?>(
                "SaveTransactionName",
                parameters,
                commandType: CommandType.StoredProcedure) ?? 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveTransactionName failed for Property={Property} Status={Status}",
                propertyId, transactionStatus);
            return -1;
        }
    }
}
