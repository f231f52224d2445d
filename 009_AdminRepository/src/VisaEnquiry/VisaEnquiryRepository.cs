/*
 * Searches visa enquiries, reads one enquiry and its change history, and saves updates through the
 * GetVisaEnquiry, GetVisaEnqHistoryByID and SaveVisaEnquiry stored procedures. GetById is built on
 * the GetAll search. Save needs the caller to have loaded the current enquiry first, because it
 * resends every stored field from that copy and takes only status, priority, remarks and follow-up
 * date from the request. Each call opens and disposes its own connection, and any exception is
 * logged as a warning and turned into an empty list, null or 0.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.VisaEnquiry;

public class VisaEnquiryRepository : IVisaEnquiryRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<VisaEnquiryRepository> _logger;

    public VisaEnquiryRepository(IDbConnectionFactory cf, ILogger<VisaEnquiryRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Maps a search row to a DTO where column names differ from property names: VisaEnqType,
    /// VisaEnqStatus and VisaEnqPriority feed the VisaEnquiry properties, DateOfTravel feeds
    /// TravelDate and FollowUpDate feeds NextFollowUpDate. The sales channel is read from
    /// SalesChannel first and from SalesChanel only when the first reads as 0; a row with
    /// SalesChannel 0 and SalesChanel 3 gives 3, while SalesChannel 2 gives 2 whatever SalesChanel
    /// holds.
    /// </summary>
    private static VisaEnquiryDTO Map(IDictionary<string, object?> d) => new()
    {
        VisaEnquiryId = RowAccess.GetLong(d, "VisaEnquiryId"),
        EnqUserId = RowAccess.GetString(d, "EnqUserId"),
        VisaEnquiryType = RowAccess.GetInt(d, "VisaEnqType"),
        VisaEnquiryStatus = RowAccess.GetInt(d, "VisaEnqStatus"),
        VisaEnquiryPriority = RowAccess.GetInt(d, "VisaEnqPriority"),
        Fullname = RowAccess.GetString(d, "Fullname"),
        PhoneNoCode = RowAccess.GetString(d, "PhoneNoCode"),
        PhoneNo = RowAccess.GetString(d, "PhoneNo"),
        PaxEmail = RowAccess.GetString(d, "PaxEmail"),
        Comments = RowAccess.GetString(d, "Comments"),
        PaxCount = RowAccess.GetInt(d, "PaxCount"),
        CountryCode = RowAccess.GetString(d, "CountryCode"),
        Remarks = RowAccess.GetString(d, "Remarks"),
        AssignMainBranchId = RowAccess.GetInt(d, "AssignMainBranchId"),
        AssignAgencyId = RowAccess.GetInt(d, "AssignAgencyId"),
        AssignUserId = RowAccess.GetInt(d, "AssignUserId"),
        AssignUserName = RowAccess.GetString(d, "AssignUserName"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        Destination = RowAccess.GetString(d, "Destination"),
        Source = RowAccess.GetInt(d, "Source"),
        SalesChanel = RowAccess.GetInt(d, "SalesChannel") != 0 ? RowAccess.GetInt(d, "SalesChannel") : RowAccess.GetInt(d, "SalesChanel"),
        PaymentStatus = RowAccess.GetInt(d, "PaymentStatus"),
        TravelDate = RowAccess.GetDateTime(d, "DateOfTravel"),
        NextFollowUpDate = RowAccess.GetDateTime(d, "FollowUpDate"),
        CreateDate = RowAccess.GetDateTime(d, "CreateDate"),
    };

    /// <summary>
    /// History rows carry per change only status, priority, remarks, assignee and modification
    /// time, keyed by VisaEnqHistoryId and linked back to the enquiry by VisaEnquiryId.
    /// </summary>
    private static VisaEnquiryHistoryDTO MapHistory(IDictionary<string, object?> d) => new()
    {
        VisaEnqHistoryId = RowAccess.GetLong(d, "VisaEnqHistoryId"),
        VisaEnquiryId = RowAccess.GetLong(d, "VisaEnquiryId"),
        EnqUserId = RowAccess.GetString(d, "EnqUserId"),
        VisaEnquiryStatus = RowAccess.GetInt(d, "VisaEnqStatus"),
        VisaEnquiryPriority = RowAccess.GetInt(d, "VisaEnqPriority"),
        Remarks = RowAccess.GetString(d, "Remarks"),
        AssignUserName = RowAccess.GetString(d, "AssignUserName"),
        ModifiedDate = RowAccess.GetDateTime(d, "ModifiedDate"),
    };

    /// <summary>
    /// Every filter is sent to GetVisaEnquiry as given, zeros and null included; how those values
    /// narrow the search is decided by the procedure.
    /// </summary>
    public async Task<List<VisaEnquiryDTO>> GetAll(long visaEnquiryId, int status, int priority, string? email, int assignAgencyId, int assignUserId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@VisaEnqId", visaEnquiryId, DbType.Int64);
            p.Add("@VisaEnqStatus", status, DbType.Int32);
            p.Add("@VisaEnqPriority", priority, DbType.Int32);
            p.Add("@PaxEmail", email, DbType.String);
            p.Add("@AssignAgencyId", assignAgencyId, DbType.Int32);
            p.Add("@AssignUserId", assignUserId, DbType.Int32);
            var rows = await c.QueryAsync("GetVisaEnquiry", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetVisaEnquiry failed");
            return new List<VisaEnquiryDTO>();
        }
    }

    public async Task<VisaEnquiryDTO?> GetById(long visaEnquiryId)
    {
        if (visaEnquiryId <= 0) return null;
        // Searches by id with the other filters at 0 and null and keeps the first row; no match
        // and a failed search both give null, since GetAll returns an empty list in either case.
        var list = await GetAll(visaEnquiryId, 0, 0, null, 0, 0);
        return list.FirstOrDefault();
    }

    public async Task<List<VisaEnquiryHistoryDTO>> GetHistory(long visaEnquiryId)
    {
        // A non-positive id returns an empty list without a database call.
        if (visaEnquiryId <= 0) return new List<VisaEnquiryHistoryDTO>();
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@VisaEnquiryId", visaEnquiryId, DbType.Int64);
            var rows = await c.QueryAsync("GetVisaEnqHistoryByID", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(MapHistory).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetVisaEnqHistoryByID failed for id={Id}", visaEnquiryId);
            return new List<VisaEnquiryHistoryDTO>();
        }
    }

    /// <summary>
    /// Returns the value in the first column of the first row the procedure sends back, 0 when
    /// there is none, and 0 on any exception; a null existing fails on first use inside the try and
    /// so also ends as 0 with a warning.
    /// </summary>
    public async Task<long> Save(VisaEnquirySaveRequest req, VisaEnquiryDTO existing, string? enqUserId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@VisaEnquiryId", req.VisaEnquiryId, DbType.Int64);
            p.Add("@EnqUserId", enqUserId, DbType.String);
            // The enquiry's agency parameter gets the assigned agency from the loaded copy, the
            // same value sent as @AssignAgencyId.
            p.Add("@EnqAgencyId", existing.AssignAgencyId, DbType.Int32);
            p.Add("@VisaEnqType", existing.VisaEnquiryType, DbType.Int32);
            p.Add("@Fullname", existing.Fullname, DbType.String);
            p.Add("@PhoneNoCode", existing.PhoneNoCode, DbType.String);
            p.Add("@PhoneNo", existing.PhoneNo, DbType.String);
            p.Add("@PaxEmail", existing.PaxEmail, DbType.String);
            p.Add("@Comments", existing.Comments, DbType.String);
            p.Add("@PaxCount", existing.PaxCount, DbType.Int32);
            p.Add("@CountryCode", existing.CountryCode, DbType.String);
            p.Add("@DateOfTravel", existing.TravelDate, DbType.DateTime);
            // Unlike the settings save, the modification time here is sent in UTC.
            p.Add("@ModifiedDate", DateTime.UtcNow, DbType.DateTime);
            p.Add("@VisaEnqStatus", req.VisaEnquiryStatus, DbType.Int32);
            p.Add("@VisaEnqPriority", req.VisaEnquiryPriority, DbType.Int32);
            // Remarks and the follow-up date fall back to the loaded values when the request
            // leaves them null, so a request can change status or priority without clearing them;
            // status and priority have no fallback and always come from the request.
            p.Add("@Remarks", req.Remarks ?? existing.Remarks, DbType.String);
            p.Add("@AssignMainBranchId", existing.AssignMainBranchId, DbType.Int32);
            p.Add("@AssignAgencyId", existing.AssignAgencyId, DbType.Int32);
            p.Add("@AssignUserId", existing.AssignUserId, DbType.Int32);
            p.Add("@AssignUserName", existing.AssignUserName, DbType.String);
            p.Add("@Destination", existing.Destination, DbType.String);
            p.Add("@SalesChanel", existing.SalesChanel, DbType.Int32);
            p.Add("@VisaEnqSource", existing.Source, DbType.Int32);
            p.Add("@FollowUpDate", req.NextFollowUpDate ?? existing.NextFollowUpDate, DbType.DateTime);
            p.Add("@PaymentStatus", existing.PaymentStatus, DbType.Int32);
            // A null or missing scalar comes back as null here, which the next line turns into 0.
            var result = await c.ExecuteScalarAsync<long?>("SaveVisaEnquiry", p, commandType: CommandType.StoredProcedure);
            return result ?? 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveVisaEnquiry failed for id={Id}", req.VisaEnquiryId);
            return 0;
        }
    }
}
