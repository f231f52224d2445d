/*
 * Reads, adds, switches and removes hotel suggestions shown alongside flights. Each public method
 * opens its own connection from the injected factory and calls one stored procedure through
 * Dapper. GetAll lists the suggestions, then runs a second procedure per row on the same
 * connection to collect hotel names. GetById returns the country, city and price of one
 * suggestion, and SearchHotels lists hotels for a city code. Every database error is caught and
 * logged as a warning, and the caller gets an empty list, null, false or 0 instead of an
 * exception, so a failure looks the same as finding nothing.
 */
namespace Admin.Repository.FlightHotelCrossSelling;

using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

public class FlightHotelCrossSellingRepository : IFlightHotelCrossSellingRepository
{
    private readonly IDbConnectionFactory _connectionFactory;
    private readonly ILogger<FlightHotelCrossSellingRepository> _logger;

    public FlightHotelCrossSellingRepository(IDbConnectionFactory cf, ILogger<FlightHotelCrossSellingRepository> logger)
    {
        _connectionFactory = cf; 
        _logger = logger;
    }

    /// <summary>
    /// Builds one DTO per suggestion row and then fills its HotelNames with a separate query, so N
    /// suggestions cost N + 1 round trips on one open connection.
    /// </summary>
    public async Task<List<FlightHotelCrossSellingDTO>> GetAll()
    {
        try
        {
            using var c = _connectionFactory.Create();
            // Rows come back as Dapper dynamic rows and are cast to dictionaries so RowAccess can
            // read columns by name.
            var rows = (await c.QueryAsync("GetAllHotelListForPax", commandType: System.Data.CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>().ToList();
            var result = new List<FlightHotelCrossSellingDTO>();
            foreach (var d in rows)
            {
                var rec = new FlightHotelCrossSellingDTO
                {
                    PaxHotelId = RowAccess.GetInt(d, "id"),
                    CountryName = RowAccess.GetString(d, "CountryName"),
                    CityName = RowAccess.GetString(d, "CityName"),
                    IsActive = RowAccess.GetBoolOr(d, "IsActive", false)
                };

                // A failure while fetching names only leaves HotelNames null for this row, and the
                // row is still added. A failure outside this block discards the whole list.
                try
                {
                    var p2 = new DynamicParameters();
                    // A null Hotelid column is sent as an empty string rather than as a database
                    // null.
                    p2.Add("@Hotelid", RowAccess.GetString(d, "Hotelid") ?? string.Empty, System.Data.DbType.String);
                    var hotelRows = (await c.QueryAsync("GetAllHotelListNameForPax", p2, commandType: System.Data.CommandType.StoredProcedure))
                        .Cast<IDictionary<string, object?>>().ToList();
                    // Blank names are dropped before joining, so names "A", "" and "B" give "A,
                    // B". With no names the result is an empty string, not null.
                    var names = hotelRows.Select(n => RowAccess.GetString(n, "HotelName"))
                        .Where(n => !string.IsNullOrEmpty(n)).ToList();
                    rec.HotelNames = string.Join(", ", names);
                }
                catch
                {
                    rec.HotelNames = null;
                }

                result.Add(rec);
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetAllHotelListForPax failed");
            return new List<FlightHotelCrossSellingDTO>();
        }
    }

    public async Task<FlightHotelCrossSellingDetailDTO?> GetById(int id)
    {
        // A non-positive id returns null without opening a connection, the same result as an id
        // that is not found or a failed query.
        if (id <= 0)
        {
            return null;
        }

        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@id", id, System.Data.DbType.Int32);
            var rows = (await c.QueryAsync("GetAllHotelListByID", p, commandType: System.Data.CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>().ToList();
            if (rows.Count == 0)
            {
                return null;
            }

            // Only the first row is read, and any further rows are ignored.
            var d = rows[0];
            return new FlightHotelCrossSellingDetailDTO
            {
                CountryCode = RowAccess.GetString(d, "CountryCode"),
                CityCode = RowAccess.GetString(d, "CityCode"),
                HotelPrice = RowAccess.GetString(d, "HotelPrice")
            };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetAllHotelListByID failed for id={Id}", id);
            return null;
        }
    }

    public async Task<List<CrossSellingHotelOption>> SearchHotels(string cityCode)
    {
        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            // A null, empty or whitespace city code is sent as "-1" instead of being passed
            // through.
            p.Add("@citycode", string.IsNullOrWhiteSpace(cityCode) ? "-1" : cityCode, System.Data.DbType.String);
            var rows = (await c.QueryAsync("usp_SelectHotelnamesByCountrycode", p, commandType: System.Data.CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>().ToList();
            return rows.Select(d => new CrossSellingHotelOption
            {
                Id = RowAccess.GetLong(d, "CaxHotelId"),
                HotelName = RowAccess.GetString(d, "Name"),
                HotelImage = RowAccess.GetString(d, "images")
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_SelectHotelnamesByCountrycode failed for city={City}", cityCode);
            return new List<CrossSellingHotelOption>();
        }
    }

    public async Task<bool> Save(FlightHotelCrossSellingSaveRequest req)
    {
        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@CountryCode", req.CountryCode, System.Data.DbType.String);
            p.Add("@HotelID", req.HotelId, System.Data.DbType.String);
            p.Add("@CityID", req.CityCode, System.Data.DbType.Int64);
            p.Add("@HotelName", req.HotelName, System.Data.DbType.String);
            // A null image or price goes in as an empty string, and the other values are passed as
            // given.
            p.Add("@HotelImage", req.HotelImage ?? string.Empty, System.Data.DbType.String);
            p.Add("@HotelPrice", req.HotelPrice ?? string.Empty, System.Data.DbType.String);
            var rows = await c.ExecuteAsync("usp_InsertPaxHotels", p, commandType: System.Data.CommandType.StoredProcedure);
            // Success means the reported affected-row count is zero or more, and only an exception
            // gives false.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_InsertPaxHotels failed");
            return false;
        }
    }

    public async Task<int> Toggle(int id)
    {
        // A non-positive id returns 0 without a database call, as Delete does, so 0 can mean
        // rejected input, no row affected or a logged failure.
        if (id <= 0)
        {
            return 0;
        }

        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@id", id, System.Data.DbType.Int32);
            // Returns the affected-row count reported for the procedure.
            return await c.ExecuteAsync("DisableEnablePaxHotelListByID", p, commandType: System.Data.CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DisableEnablePaxHotelListByID failed for id={Id}", id);
            return 0;
        }
    }

    public async Task<int> Delete(int id)
    {
        if (id <= 0)
        {
            return 0;
        }

        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@id", id, System.Data.DbType.Int32);
            // Returns the affected-row count reported for the procedure, or 0 after a logged
            // failure.
            return await c.ExecuteAsync("DeleteHotelPax", p, commandType: System.Data.CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteHotelPax failed for id={Id}", id);
            return 0;
        }
    }
}
