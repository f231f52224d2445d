/*
 * Reads group booking rows from a stored procedure with Dapper and maps each one to a report DTO.
 * GetAll gets a connection from the injected factory, runs the procedure with fixed arguments and
 * maps every row through Map. It then narrows the list in memory to an inclusive booking-date
 * window.
 */
using System.Collections;
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.GroupBookingReport;

#pragma warning disable CS1591

public class GroupBookingReportRepository : IGroupBookingReportRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<GroupBookingReportRepository> _logger;

    public GroupBookingReportRepository(IDbConnectionFactory cf, ILogger<GroupBookingReportRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<GroupBookingReportDTO>> GetAll(DateTime? bookedFrom, DateTime? bookedTo)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@GroupbookingId", 0, DbType.Int32);
            p.Add("@Type", null, DbType.String);
            // The procedure gets no date arguments, so all date filtering happens in memory after
            // this call.
            var rows = await conn.QueryAsync("sp_SelectGroupBookingDetails", p, commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows implement a string-keyed dictionary, which lets Map read
            // columns by name.
            var list = rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
            // Only the date parts are compared, so a row booked late on the bookedTo day still
            // passes. Rows without a BookedDate pass both filters.
            if (bookedFrom.HasValue) list = list.Where(r => !r.BookedDate.HasValue || r.BookedDate.Value.Date >= bookedFrom.Value.Date).ToList();
            if (bookedTo.HasValue) list = list.Where(r => !r.BookedDate.HasValue || r.BookedDate.Value.Date <= bookedTo.Value.Date).ToList();
            return list;
        }
        catch (Exception ex)
        {
            // Connection, query and mapping failures all end here, so an empty result can mean
            // either no rows or an error.
            _logger.LogWarning(ex, "sp_SelectGroupBookingDetails (list) failed");
            return new List<GroupBookingReportDTO>();
        }
    }

    private static GroupBookingReportDTO Map(IDictionary<string, object?> d) => new()
    {
        SlNo = RowAccess.GetInt(d, "SlNo"),
        GroupBookingId = RowAccess.GetInt(d, "GroupBookingId"),
        RequestType = RowAccess.GetInt(d, "RequestType"),
        BookedDate = RowAccess.GetDateTime(d, "BookedDate"),
        FromDate = RowAccess.GetDateTime(d, "fromDate") ?? RowAccess.GetDateTime(d, "FromDate"),
        ToDate = RowAccess.GetDateTime(d, "ToDate"),
        FromCity = RowAccess.GetString(d, "FromCity"),
        ToCity = RowAccess.GetString(d, "ToCity"),
        FirstName = RowAccess.GetString(d, "FirstName"),
        MiddleName = RowAccess.GetString(d, "MiddleName"),
        LastName = RowAccess.GetString(d, "LastName"),
        EmailId = RowAccess.GetString(d, "EmailId"),
    };
}
#pragma warning restore CS1591
