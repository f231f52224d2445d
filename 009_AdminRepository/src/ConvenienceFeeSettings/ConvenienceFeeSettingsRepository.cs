/*
 * Wraps four stored procedures behind list, read-by-id, save and delete/disable calls for
 * convenience-fee rules, and each call opens its own connection from the injected factory and
 * disposes it before returning. Parameters are built with Dapper's DynamicParameters. Result rows
 * come back untyped, are cast to dictionaries and are copied into DTOs by two mapping helpers, one
 * for list rows and one for the single-record read. Every method catches any exception, logs it as
 * a warning and returns an empty list, null or 0, so callers see a failure only as an empty
 * result.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.ConvenienceFeeSettings;

/// <summary>
/// Dapper repository for Convenience Fee Settings.
/// </summary>
public class ConvenienceFeeSettingsRepository : IConvenienceFeeSettingsRepository
{
    /// <summary>
    /// Only the factory is kept between calls; no connection or transaction is shared, so each
    /// method runs on its own connection.
    /// </summary>
    private readonly IDbConnectionFactory _connectionFactory;
    private readonly ILogger<ConvenienceFeeSettingsRepository> _logger;

    public ConvenienceFeeSettingsRepository(
        IDbConnectionFactory cf,
        ILogger<ConvenienceFeeSettingsRepository> logger)
    {
        _connectionFactory = cf;
        _logger = logger;
    }

    public async Task<List<ConvenienceFeeSettingsItemDTO>> List(
        string bookingType, int transactionTypeId, int paymentGatewayId)
    {
        try
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            // Null, empty or whitespace-only booking types become "All", so "" or "  " searches
            // with "All" while "Flight" is passed unchanged; the two id filters are sent as given,
            // including 0.
            p.Add("@SearchBookingType", string.IsNullOrWhiteSpace(bookingType) ? "All" : bookingType, DbType.String);
            p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
            p.Add("@PaymentGetewayId", paymentGatewayId, DbType.Int32);

            // The non-generic QueryAsync returns Dapper's dynamic rows, which is why they are cast
            // to IDictionary<string, object> before mapping.
            var rows = await conn.QueryAsync(
                "SelectConvenienceSettings",
                p,
                commandType: CommandType.StoredProcedure);

            // Every row goes through MapList; an empty result set yields an empty list rather than
            // null.
            return rows.Cast<IDictionary<string, object>>().Select(MapList).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectConvenienceSettings failed");
            // Returning an empty list here means a database error looks the same to the caller as
            // a search with no matches.
            return new List<ConvenienceFeeSettingsItemDTO>();
        }
    }

    public async Task<ConvenienceFeeSettingsItemDTO?> GetById(int id)
    {
        try
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int32);
            var row = await conn.QueryAsync(
                "SelectConvenienceFeeSettingsById",
                p,
                commandType: CommandType.StoredProcedure);
            // Uses MapDetail, not MapList, and keeps only the first row; no row gives null, which
            // is the same value returned on failure.
            return row.Cast<IDictionary<string, object>>().Select(MapDetail).FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectConvenienceFeeSettingsById failed for Id={Id}", id);
            return null;
        }
    }

    /// <summary>
    /// Save (Insert/Update) a convenience fee record. Returns the number of
    /// rows affected by the stored procedure.
    /// </summary>
    public async Task<int> Save(ConvenienceFeeSettingsSaveRequest req, string userName, int flag)
    {
        try
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            // Ids and flags are sent exactly as they sit in the request, while every string
            // parameter below has null replaced by an empty string.
            p.Add("@Id", req.Id, DbType.Int32);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@AgencyId", req.AgencyId, DbType.Int32);
            // Request property names and parameter names differ in places: TransactionTypeId is
            // sent as @TransactionType, Origin as @OriginCode and IsAllDestination as @IsAllHotel.
            // MapDetail reads those same column names back into the same properties.
            p.Add("@TransactionType", req.TransactionTypeId, DbType.Int32);
            p.Add("@TransactionSubType", req.TransactionSubTypeId, DbType.Int32);
            p.Add("@PaymentGetewayId", req.PaymentGetewayId, DbType.Int32);
            p.Add("@ApiId", req.ApiId, DbType.Int32);
            p.Add("@ServiceCharge", req.ServiceCharge, DbType.Decimal);
            p.Add("@IsPercentage", req.IsPercentage, DbType.Boolean);
            p.Add("@IsActive", req.IsActive, DbType.Boolean);
            // The flag is passed through unchanged as an Int32, so the procedure and the caller
            // decide how insert and update are told apart.
            p.Add("@flag", flag, DbType.Int32);
            p.Add("@BookingType", req.BookingType ?? string.Empty, DbType.String);
            p.Add("@SearchType", req.SearchType ?? string.Empty, DbType.String);
            p.Add("@UserName", userName ?? string.Empty, DbType.String);
            p.Add("@OriginCode", req.Origin ?? string.Empty, DbType.String);
            p.Add("@DestinationCode", req.DestinationCode ?? string.Empty, DbType.String);
            p.Add("@AirlineCode", req.AirlineCode ?? string.Empty, DbType.String);
            p.Add("@IsSourceAllAirport", req.IsSourceAllAirport, DbType.Boolean);
            p.Add("@IsDestAllAirport", req.IsDestAllAirport, DbType.Boolean);
            p.Add("@IsTotal", req.IsTotal, DbType.Boolean);
            // Always sent as true, whatever the request holds.
            p.Add("@IsSDCheck", true, DbType.Boolean);
            p.Add("@Destination", req.HotelDestination ?? string.Empty, DbType.String);
            p.Add("@HotelName", req.HotelName ?? string.Empty, DbType.String);
            p.Add("@IsAllHotel", req.IsAllDestination, DbType.Boolean);
            p.Add("@IsAllHotelName", req.IsAllHotelName, DbType.Boolean);

            // Returns the count reported by ExecuteAsync for the procedure; the catch below
            // returns 0, so a failed save and one that changed no rows give the same result.
            return await conn.ExecuteAsync(
                "SaveConvenienceSettings",
                p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveConvenienceSettings failed for Id={Id}", req.Id);
            return 0;
        }
    }

    public async Task<int> Delete(int id)
    {
        // Delete and Disable share one procedure and differ only in the boolean @flag: true here,
        // false in Disable.
        return await DeleteImpl(id, hard: true);
    }

    public async Task<int> Disable(int id)
    {
        return await DeleteImpl(id, hard: false);
    }

    private async Task<int> DeleteImpl(int id, bool hard)
    {
        try
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int32);
            // Unlike the Int32 flag in Save, this flag is a Boolean built from the hard argument.
            p.Add("@flag", hard, DbType.Boolean);
            return await conn.ExecuteAsync(
                "DeleteConvenienceSettingsById",
                p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            // Logging both values lets a failed delete be told apart from a failed disable.
            _logger.LogWarning(ex, "DeleteConvenienceSettingsById failed for Id={Id} hard={Hard}", id, hard);
            return 0;
        }
    }

    // -------------------- mapping helpers --------------------

    private static ConvenienceFeeSettingsItemDTO MapList(IDictionary<string, object> d) => new()
    {
        Id = RowAccess.GetInt(d, "Id"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        AgencyName = RowAccess.GetString(d, "AgencyName"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionType"),
        TransactionType = RowAccess.GetString(d, "PropertyType"),
        TransactionSubTypeId = RowAccess.GetInt(d, "TransactionSubType"),
        TransactionSubType = RowAccess.GetString(d, "PropertySubType"),
        ApiId = RowAccess.GetInt(d, "ApiId"),
        ApiName = RowAccess.GetString(d, "APIName"),
        PaymentGetewayId = RowAccess.GetInt(d, "PaymentGatewayId"),
        PaymentGatewayName = RowAccess.GetString(d, "DisplayName"),
        ServiceCharge = RowAccess.GetDecimal(d, "ServiceCharge"),
        IsPercentage = RowAccess.GetBoolOr(d, "IsPercentage", true),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        BookingType = RowAccess.GetString(d, "BookingType"),
        SearchType = RowAccess.GetString(d, "SearchType") ?? "Direct",
        UserName = RowAccess.GetString(d, "UserName"),
        HotelDestination = RowAccess.GetString(d, "Destination"),
        HotelName = RowAccess.GetString(d, "HotelName"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
    };

    /// <summary>
    /// Maps the single-record result. It carries the route, airline, all-airport, IsTotal and
    /// all-hotel-name columns that the list mapping skips, but it fills no display names, UserName
    /// or CreatedDate. The gateway id is read from a column spelled PaymentGetewayId, while the
    /// list mapping reads PaymentGatewayId. A null BookingType becomes an empty string and a null
    /// SearchType becomes "Direct"; the list mapping applies only the SearchType fallback.
    /// </summary>
    private static ConvenienceFeeSettingsItemDTO MapDetail(IDictionary<string, object> d) => new()
    {
        Id = RowAccess.GetInt(d, "Id"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        ApiId = RowAccess.GetInt(d, "ApiId"),
        PaymentGetewayId = RowAccess.GetInt(d, "PaymentGetewayId"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionType"),
        TransactionSubTypeId = RowAccess.GetInt(d, "TransactionSubType"),
        ServiceCharge = RowAccess.GetDecimal(d, "ServiceCharge"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        HotelDestination = RowAccess.GetString(d, "Destination"),
        HotelName = RowAccess.GetString(d, "HotelName"),
        IsPercentage = RowAccess.GetBoolOr(d, "IsPercentage", true),
        BookingType = RowAccess.GetString(d, "BookingType") ?? string.Empty,
        SearchType = RowAccess.GetString(d, "SearchType") ?? "Direct",
        AirlineCode = RowAccess.GetString(d, "AirlineCode"),
        IsSourceAllAirport = RowAccess.GetBool(d, "IsSourceAllAirport"),
        IsDestAllAirport = RowAccess.GetBool(d, "IsDestAllAirport"),
        DestinationCode = RowAccess.GetString(d, "DestinationCode"),
        Origin = RowAccess.GetString(d, "OriginCode"),
        IsTotal = RowAccess.GetBoolOr(d, "IsTotal", true),
        IsAllHotelName = RowAccess.GetBool(d, "IsAllHotelName"),
        IsAllDestination = RowAccess.GetBool(d, "IsAllHotel"),
    };
}
