/*
 * Lists, reads, saves and deletes payment-gateway routing rows through four stored procedures,
 * each on its own connection from the factory. List passes five filters and maps rows with
 * MapList, which carries display names. GetById maps one row with MapDetail, which carries the
 * branch id but no names. Save sends the whole DTO plus a caller-chosen flag and returns the value
 * the procedure hands back. Delete returns the affected-row count. Every method catches all
 * exceptions, logs a warning and returns an empty list, null or 0, so callers cannot tell a
 * failure from an empty result.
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

namespace Admin.Repository.PaymentGatewaySettings;

/// <summary>
/// Per-branch payment-gateway routing. Wraps the
/// <c>SelectPaymentGatewaySettingsNew</c> filter SP and the
/// single-row select + save/delete SPs into one repository.
/// </summary>
public class PaymentGatewaySettingsRepository : IPaymentGatewaySettingsRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<PaymentGatewaySettingsRepository> _logger;

    public PaymentGatewaySettingsRepository(
        IDbConnectionFactory cf,
        ILogger<PaymentGatewaySettingsRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<List<PaymentGatewaySettingDTO>> List(
        string bookingType,
        int transactionTypeId,
        int paymentGatewayId,
        int agencyId,
        int iataBranchId)
    {
        // Source SP signature:
        // SelectPaymentGatewaySettingsNew(@SearchBookingType, @TransactionTypeId,
        //   @PaymentGetewayId, @AgencyId, @IATABranchId).
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // A null, empty or whitespace booking type is sent as "All". The four ids go through
            // unchanged, so a 0 reaches the procedure as 0, and its meaning there is the
            // procedure's rule.
            p.Add("@SearchBookingType", string.IsNullOrWhiteSpace(bookingType) ? "All" : bookingType, DbType.String);
            p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
            p.Add("@PaymentGetewayId", paymentGatewayId, DbType.Int32);
            p.Add("@AgencyId", agencyId, DbType.Int32);
            p.Add("@IATABranchId", iataBranchId, DbType.Int32);

            var rows = await conn.QueryAsync(
                "SelectPaymentGatewaySettingsNew",
                p,
                commandType: CommandType.StoredProcedure);

            // Sorted by PaymentGatewaySettingsId descending, so ids 3, 9, 5 come back as 9, 5, 3
            // whatever order the procedure used.
            return rows
                .Cast<IDictionary<string, object>>()
                .Select(MapList)
                .OrderByDescending(r => r.PaymentGatewaySettingsId)
                .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectPaymentGatewaySettingsNew failed");
            return new List<PaymentGatewaySettingDTO>();
        }
    }

    /// <inheritdoc />
    public async Task<PaymentGatewaySettingDTO?> GetById(int paymentGatewaySettingsId)
    {
        // Ids of zero or below return null without opening a connection.
        if (paymentGatewaySettingsId <= 0) return null;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PaymentGatewaySettingsId", paymentGatewaySettingsId, DbType.Int32);

            var rows = await conn.QueryAsync(
                "SelectPaymentGatewaySettingsById",
                p,
                commandType: CommandType.StoredProcedure);

            // Only the first row is mapped and any further rows are ignored. No rows gives null.
            var row = rows.FirstOrDefault();
            return row is null
                ? null
                : MapDetail((IDictionary<string, object>)row);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "SelectPaymentGatewaySettingsById failed for Id={Id}",
                paymentGatewaySettingsId);
            return null;
        }
    }

    /// <inheritdoc />
    public async Task<int> Save(PaymentGatewaySettingDTO s, int flag)
    {
        try
        {
            using var conn = _cf.Create();
            // Source SP signature:
            // SavePaymentGatewaySettings(@PaymentGatewaySettingsId, @IATABranchId,
            //   @AgencyId, @TransactionType, @TransactionSubType, @PaymentGetewayId,
            //   @ApiId, @ServiceCharge, @IsPercentage, @IsActive, @Flag, @ExcludedAirlines,
            //   @BookingType, @SearchType, @Country, @paramGetDate, @IsDefault, @MarketType).
            var p = new DynamicParameters();
            // The DTO id and the flag are passed through unchanged; the procedure alone decides
            // what they select.
            p.Add("@PaymentGatewaySettingsId", s.PaymentGatewaySettingsId, DbType.Int32);
            p.Add("@IATABranchId", s.IATABranchId, DbType.Int32);
            p.Add("@AgencyId", s.AgencyId, DbType.Int32);
            p.Add("@TransactionType", s.TransactionTypeId, DbType.Int32);
            p.Add("@TransactionSubType", s.TransactionSubTypeId, DbType.Int32);
            p.Add("@PaymentGetewayId", s.PaymentGetewayId, DbType.Int32);
            p.Add("@ApiId", s.ApiId, DbType.Int32);
            p.Add("@ServiceCharge", s.ServiceCharge, DbType.Decimal);
            p.Add("@IsPercentage", s.IsPercentage, DbType.Boolean);
            p.Add("@IsActive", s.IsActive, DbType.Boolean);
            p.Add("@Flag", flag, DbType.Int32);
            // ExcludedAirlines, Country and MarketType take the same fixed values on every save,
            // never values from the DTO.
            p.Add("@ExcludedAirlines", string.Empty, DbType.String);
            // Null BookingType and SearchType are sent as empty strings rather than database
            // nulls.
            p.Add("@BookingType", s.BookingType ?? string.Empty, DbType.String);
            p.Add("@SearchType", s.SearchType ?? string.Empty, DbType.String);
            p.Add("@Country", string.Empty, DbType.String);
            // The timestamp is the local clock of the machine running this code, not UTC and not
            // the database clock.
            p.Add("@paramGetDate", DateTime.Now, DbType.DateTime);
            p.Add("@IsDefault", s.IsDefault, DbType.Boolean);
            p.Add("@MarketType", 0, DbType.Int32);

            // Reads the first column of the first row the procedure returns.
            var newId = await conn.ExecuteScalarAsync<object?>(
                "SavePaymentGatewaySettings",
                p,
                commandType: CommandType.StoredProcedure);

            // Null or DBNull becomes 0, the same value a thrown exception gives. Any other value
            // goes through Convert.ToInt32, so a decimal 42 or the string "42" both give 42. A
            // value that cannot convert throws, is caught, and also gives 0.
            return newId is null || newId is DBNull ? 0 : Convert.ToInt32(newId);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "SavePaymentGatewaySettings failed for Id={Id}",
                s.PaymentGatewaySettingsId);
            return 0;
        }
    }

    /// <inheritdoc />
    public async Task<int> Delete(int paymentGatewaySettingsId)
    {
        // Non-positive ids return 0 without calling the database.
        if (paymentGatewaySettingsId <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PaymentGatewaySettingsId", paymentGatewaySettingsId, DbType.Int32);

            // Returns the affected-row count Dapper reports, so 0 can mean that nothing matched as
            // well as that the call failed.
            return await conn.ExecuteAsync(
                "DeletePaymentGatewaySettingsById",
                p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "DeletePaymentGatewaySettingsById failed for Id={Id}",
                paymentGatewaySettingsId);
            return 0;
        }
    }

    /// <summary>
    /// Maps a list row. Type, subtype, API, agency and gateway names come from their display
    /// columns. IATABranchId is not read and keeps its default. The gateway id comes from the
    /// PaymentGatewayId column.
    /// </summary>
    private static PaymentGatewaySettingDTO MapList(IDictionary<string, object> d) => new()
    {
        PaymentGatewaySettingsId = RowAccess.GetInt(d, "PaymentGatewaySettingsId"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionType"),
        TransactionType = RowAccess.GetString(d, "PropertyType"),
        TransactionSubTypeId = RowAccess.GetInt(d, "TransactionSubType"),
        TransactionSubType = RowAccess.GetString(d, "PropertySubType"),
        ApiId = RowAccess.GetInt(d, "ApiId"),
        ApiName = RowAccess.GetString(d, "APIName"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        AgencyName = RowAccess.GetString(d, "AgencyName"),
        PaymentGetewayId = RowAccess.GetInt(d, "PaymentGatewayId"),
        // The list row's DisplayName becomes PaymentGatewayName.
        PaymentGatewayName = RowAccess.GetString(d, "DisplayName"),
        ServiceCharge = RowAccess.GetDecimal(d, "ServiceCharge"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        IsDefault = RowAccess.GetBool(d, "IsDefault"),
        IsPercentage = RowAccess.GetBoolOr(d, "IsPercentage", true),
        BookingType = RowAccess.GetString(d, "BookingType"),
        SearchType = RowAccess.GetString(d, "SearchType") ?? "Direct",
    };

    /// <summary>
    /// Maps a detail row. It reads IATABranchId, and it takes the gateway id from the
    /// PaymentGetewayId column. No names are read, so the name properties keep their defaults.
    /// IsPercentage passes true as the GetBoolOr fallback, and SearchType falls back to "Direct"
    /// when it reads as null, as in MapList.
    /// </summary>
    private static PaymentGatewaySettingDTO MapDetail(IDictionary<string, object> d) => new()
    {
        PaymentGatewaySettingsId = RowAccess.GetInt(d, "PaymentGatewaySettingsId"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        ApiId = RowAccess.GetInt(d, "ApiId"),
        PaymentGetewayId = RowAccess.GetInt(d, "PaymentGetewayId"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionType"),
        TransactionSubTypeId = RowAccess.GetInt(d, "TransactionSubType"),
        ServiceCharge = RowAccess.GetDecimal(d, "ServiceCharge"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        IsDefault = RowAccess.GetBool(d, "IsDefault"),
        IsPercentage = RowAccess.GetBoolOr(d, "IsPercentage", true),
        BookingType = RowAccess.GetString(d, "BookingType"),
        SearchType = RowAccess.GetString(d, "SearchType") ?? "Direct",
    };
}
