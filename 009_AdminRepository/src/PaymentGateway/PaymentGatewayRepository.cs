/*
 * Reads the active payment gateways and updates two flags on one gateway, each call running one
 * stored procedure on a fresh connection from the factory. ListActive sends a fixed IsActive=1
 * filter, maps each row through Map, drops rows without a positive id and sorts by Name. GetById
 * reuses that list instead of querying by id. Every method catches all exceptions, logs a warning
 * and returns an empty list, null or 0, so a failed call looks the same to callers as one that
 * found or changed nothing.
 */
using Admin.Data;
using Admin.DataTypes;
using Admin.DataTypes.Order;
using Admin.DataTypes.PaymentGateway;
using Admin.DTO;
using Admin.Repository.Connection;
using Admin.Repository.Workspace;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.PaymentGateway;

/// <summary>
/// Payment gateway lookups. Calls the read-only
/// <c>SelectActivePaymentGatewayDetails</c> SP with a fixed IsActive=1
/// filter, then drops rows without an id and sorts by name.
/// </summary>
public class PaymentGatewayRepository : IPaymentGatewayRepository
{
    /// <summary>
    /// Each method creates and disposes its own connection, so nothing is held between calls.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<PaymentGatewayRepository> _logger;

    public PaymentGatewayRepository(
        IDbConnectionFactory cf,
        ILogger<PaymentGatewayRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<List<PaymentGatewayListItemDTO>> ListActive()
    {
        // Source SP signature: SelectActivePaymentGatewayDetails(@SearchQuery).
        // The filter clause is a fixed constant.
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // No argument feeds this value, so every call sends the same filter text.
            p.Add("@SearchQuery", " Where IsActive=1 ", DbType.String);

            var rows = await conn.QueryAsync(
                "SelectActivePaymentGatewayDetails",
                p,
                commandType: CommandType.StoredProcedure);

            // Dapper's dynamic rows are cast to IDictionary so they can be read by column name.
            // Filtering runs after mapping, so a row whose id reads as 0 is dropped. A null Name
            // sorts as empty, ahead of every named row.
            return rows
                .Cast<IDictionary<string, object>>()
                .Select(Map)
                .Where(x => x.PaymentGatewayId > 0)
                // Orders by Name ASC, not DisplayName.
                .OrderBy(x => x.Name ?? string.Empty)
                .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectActivePaymentGatewayDetails failed");
            return new List<PaymentGatewayListItemDTO>();
        }
    }

    /// <inheritdoc />
    public async Task<PaymentGatewayListItemDTO?> GetById(int paymentGatewayId)
    {
        // No dedicated by-id SP; re-filters the active list.
        var rows = await ListActive();
        // Each call re-runs the procedure. An inactive, absent or non-positive id gives null, and
        // so does a failed list query.
        return rows.FirstOrDefault(x => x.PaymentGatewayId == paymentGatewayId);
    }

    /// <inheritdoc />
    public async Task<int> UpdateFlags(int paymentGatewayId, bool isActiveForAgencyTopUp, bool isActiveForDirectPayment)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PaymentGatewayId", paymentGatewayId, DbType.Int32);
            p.Add("@IsActiveForAgencyTopUp", isActiveForAgencyTopUp, DbType.Boolean);
            p.Add("@IsActiveForDirectPayment", isActiveForDirectPayment, DbType.Boolean);

            // Returns the affected-row count Dapper reports for the procedure.
            return await conn.ExecuteAsync(
                "UpdatePaymentGatewayDetailsForAgencyTopUpAndDirectPay",
                p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "UpdatePaymentGatewayDetailsForAgencyTopUpAndDirectPay failed for Id={Id}",
                paymentGatewayId);
            return 0;
        }
    }

    /// <summary>
    /// DisplayName falls back to Name when the DisplayName column reads as null.
    /// </summary>
    private static PaymentGatewayListItemDTO Map(IDictionary<string, object> d) => new()
    {
        PaymentGatewayId = RowAccess.GetInt(d, "PaymentGatewayId"),
        Name = RowAccess.GetString(d, "Name"),
        DisplayName = RowAccess.GetString(d, "DisplayName") ?? RowAccess.GetString(d, "Name"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        IsActiveForAgencyTopUp = RowAccess.GetBool(d, "IsActiveForAgencyTopUp"),
        IsActiveForDirectPayment = RowAccess.GetBool(d, "IsActiveForDirectPayment"),
    };
}
