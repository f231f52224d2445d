/*
 * Creates a blank booking for a given type and lists the booking types a caller can choose from.
 * Each method runs one stored procedure on a per-call connection from the injected factory. Both
 * log any exception as a warning and return 0 or an empty list.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.BlankBooking;

public class BlankBookingRepository : IBlankBookingRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<BlankBookingRepository> _logger;

    public BlankBookingRepository(IDbConnectionFactory cf, ILogger<BlankBookingRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<long> Create(int propertyType)
    {
        try
        {
            using var c = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@Property", propertyType, DbType.Int32);
            // The transaction date is stamped here from the current UTC time, not taken from the
            // caller.
            parameters.Add("@TransactionDate", DateTime.UtcNow, DbType.DateTime);
            var id = await c.ExecuteScalarAsync(
                "sp_CreateBlankBooking",
                parameters,
                commandType: CommandType.StoredProcedure);
            // The scalar may come back as any numeric type, so Convert.ToInt64 widens it. A null
            // result gives 0, the same value a failure returns.
            return id == null ? 0 : Convert.ToInt64(id);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "sp_CreateBlankBooking failed for Property={PropertyType}", propertyType);
            return 0;
        }
    }

    public async Task<List<BlankBookingPropertyOption>> GetProperties()
    {
        try
        {
            using var c = _cf.Create();
            var rows = await c.QueryAsync("GetTransactionTypes", commandType: CommandType.StoredProcedure);
            // Id is read only when TransactionTypeId reads as zero, and Name only when
            // TransactionType is null.
            return rows.Cast<IDictionary<string, object>>().ToList()
                .Select(d => new BlankBookingPropertyOption
                {
                    TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId") != 0
                        ? RowAccess.GetInt(d, "TransactionTypeId")
                        : RowAccess.GetInt(d, "Id"),
                    TransactionType = RowAccess.GetString(d, "TransactionType")
                        ?? RowAccess.GetString(d, "Name"),
                })
                .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetTransactionTypes (BlankBooking) failed");
            return new();
        }
    }
}
