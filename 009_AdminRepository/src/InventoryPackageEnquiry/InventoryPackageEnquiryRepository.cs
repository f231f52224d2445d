/*
 * Turns holiday package enquiry rows into DTOs and writes them back, always through stored
 * procedures. Each public method gets a fresh connection from the injected factory and builds a
 * DynamicParameters set. It runs one procedure and maps the untyped Dapper rows through the static
 * mappers at the bottom. Failures are caught inside each method and become an empty list, null or
 * 0, so callers never see exceptions. GetById is a narrowed call to GetAll. Save needs the caller
 * to pass the currently stored enquiry, because it merges only a few request fields over it. The
 * class holds no mutable state beyond the injected factory and logger.
 */
using System.Data;
using System.Text.Json;
using Dapper;
using Admin.DTO;
using Admin.Repository.Connection;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.InventoryPackageEnquiry;

public class InventoryPackageEnquiryRepository : IInventoryPackageEnquiryRepository
{
    /// <summary>
    /// Each method asks this factory for its own connection and disposes it when its try block
    /// ends, so no connection is held between calls.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<InventoryPackageEnquiryRepository> _logger;

    public InventoryPackageEnquiryRepository(IDbConnectionFactory cf, ILogger<InventoryPackageEnquiryRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    // ── GetAll ──
    public async Task<List<InventoryPackageEnquiryDTO>> GetAll(
        long packageEnquiryId, string? contractNo, int status, int priority,
        string? email, int assignAgencyId, int assignUserId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // Every filter is sent on every call, including nulls and zeros. Any narrowing by
            // these values happens inside the procedure, because nothing here filters the rows.
            p.Add("@PackageEnqId", packageEnquiryId, System.Data.DbType.Int64);
            p.Add("@PackageEnqContractNo", contractNo, dbType: System.Data.DbType.String);
            p.Add("@PackageEnqStatus", status, System.Data.DbType.Int32);
            p.Add("@PackageEnqPriority", priority, System.Data.DbType.Int32);
            p.Add("@PaxEmail", email, dbType: System.Data.DbType.String);
            p.Add("@AssignAgencyId", assignAgencyId, System.Data.DbType.Int32);
            p.Add("@AssignUserId", assignUserId, System.Data.DbType.Int32);

            // The untyped QueryAsync yields Dapper's dynamic rows, which implement
            // IDictionary<string, object>. That is what makes the cast below succeed.
            var rows = await c.QueryAsync("GetInventoryPackageEnquiry", p, commandType: CommandType.StoredProcedure);
            // Map reads columns by name. The package name comes from a column called IPackageName,
            // and the comma-joined DepartureCity text is split back into a list through SplitCsv.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            // Connection, query and mapping errors all end here as a warning and an empty list, so
            // an error looks the same to callers as no matching enquiries.
            _logger.LogWarning(ex, "GetInventoryPackageEnquiry failed");
            return new();
        }
    }

    // ── GetById ──
    public async Task<InventoryPackageEnquiryDTO?> GetById(long packageEnquiryId)
    {
        // A zero or negative id returns null without opening a connection.
        if (packageEnquiryId <= 0) return null;
        // Only the id is set; the other filters go as zero or null. GetAll swallows errors, so
        // null from this method means either not found or a failed query.
        var list = await GetAll(packageEnquiryId, null, 0, 0, null, 0, 0);
        // When several rows come back, only the first is used.
        return list.FirstOrDefault();
    }

    // ── GetHistory ──
    public async Task<List<InventoryPackageEnquiryHistoryDTO>> GetHistory(long packageEnquiryId)
    {
        // A zero or negative id returns an empty list without a database call.
        if (packageEnquiryId <= 0) return new();
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PackageEnqId", packageEnquiryId, System.Data.DbType.Int64);
            var rows = await c.QueryAsync("GetInventoryPackageEnqHistoryByID", p, commandType: CommandType.StoredProcedure);
            // Each dynamic row is cast the same way as in GetAll and mapped with MapHistory.
            return rows.Cast<IDictionary<string, object>>().Select(MapHistory).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetInventoryPackageEnqHistoryByID failed for id={Id}", packageEnquiryId);
            return new();
        }
    }

    // ── Save (INSERT or UPDATE) ──
    public async Task<long> Save(InventoryPackageEnquirySaveRequest req,
        InventoryPackageEnquiryDTO? existing,
        string enqUserId, int enqAgencyId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // Only the id, status, priority, remarks and follow-up date come from the request;
            // every other column is copied from existing, or left empty when there is none (an
            // insert).
            existing ??= new InventoryPackageEnquiryDTO();
            p.Add("@PackageEnqId", req.PackageEnquiryId, System.Data.DbType.Int64);
            p.Add("@PackageId", existing.PackageId, System.Data.DbType.Int64);
            p.Add("@PackageName", existing.PackageName, System.Data.DbType.String);
            p.Add("@PackageTypeId", existing.PackageTypeId, System.Data.DbType.Int32);
            p.Add("@EnqUserId", enqUserId, System.Data.DbType.String);
            p.Add("@EnqAgencyId", enqAgencyId, System.Data.DbType.Int32);
            p.Add("@PackageEnqType", existing.PackageEnquiryType, System.Data.DbType.Int32);
            p.Add("@PackageEnqContractNo", existing.PackageContractNo, dbType: System.Data.DbType.String);
            p.Add("@Fullname", existing.Fullname, dbType: System.Data.DbType.String);
            p.Add("@PhoneNoCode", existing.PhoneNoCode, dbType: System.Data.DbType.String);
            p.Add("@PhoneNo", existing.PhoneNo, dbType: System.Data.DbType.String);
            p.Add("@PaxEmail", existing.PaxEmail, dbType: System.Data.DbType.String);
            p.Add("@Comments", existing.Comments, dbType: System.Data.DbType.String);
            p.Add("@AdultCount", existing.AdultCount, System.Data.DbType.Int32);
            p.Add("@ChildCount", existing.ChildCount, System.Data.DbType.Int32);
            p.Add("@InfantCount", existing.InfantCount, System.Data.DbType.Int32);
            p.Add("@CountryCode", existing.CountryCode, dbType: System.Data.DbType.String);
            p.Add("@NationalityCode", existing.NationalityCode, dbType: System.Data.DbType.String);
            // The modified stamp always comes from the server clock in UTC, never from the request
            // or the stored row.
            p.Add("@ModifiedDate", DateTime.UtcNow, System.Data.DbType.DateTime);
            p.Add("@PackageEnqStatus", req.PackageEnquiryStatus, System.Data.DbType.Int32);
            p.Add("@PackageEnqPriority", req.PackageEnquiryPriority, System.Data.DbType.Int32);
            // A null Remarks in the request keeps the stored remarks. An empty string is not null,
            // so it replaces them.
            p.Add("@Remarks", req.Remarks ?? existing.Remarks, dbType: System.Data.DbType.String);
            p.Add("@LinkPackage", existing.LinkPackage, dbType: System.Data.DbType.String);
            p.Add("@AssignMainBranchId", existing.AssignMainBranchId, System.Data.DbType.Int32);
            p.Add("@AssignAgencyId", existing.AssignAgencyId, System.Data.DbType.Int32);
            p.Add("@AssignUserId", existing.AssignUserId, System.Data.DbType.Int32);
            p.Add("@AssignUserName", existing.AssignUserName, dbType: System.Data.DbType.String);
            // The list is stored as one comma-joined string, for example ["A","B"] becomes "A,B".
            // A null or empty list is sent as null rather than an empty string.
            p.Add("@DepartureCity", existing.DepartureCity is { Count: > 0 }
                ? string.Join(",", existing.DepartureCity) : null, dbType: System.Data.DbType.String);
            p.Add("@DestinationCity", existing.DestinationCity, dbType: System.Data.DbType.String);
            p.Add("@DestinationCountry", existing.DestinationCountry, dbType: System.Data.DbType.String);
            // The same null rule as Remarks applies: a null request date keeps the stored
            // follow-up date.
            p.Add("@NextFollowUpDate", req.NextFollowUpDate ?? existing.NextFollowUpDate, System.Data.DbType.DateTime);
            p.Add("@TravelDate", existing.TravelDate, System.Data.DbType.DateTime);
            p.Add("@Source", existing.Source, System.Data.DbType.Int32);
            p.Add("@SubSource", existing.SubSource, System.Data.DbType.Int32);
            p.Add("@PaymentStatus", existing.PaymentStatus, System.Data.DbType.Int32);
            // The three money fields are sent as Double, matching the double values Map reads
            // back.
            p.Add("@EnquiryDiscount", existing.EnquiryDiscount, System.Data.DbType.Double);
            p.Add("@EnquiryMarkup", existing.EnquiryMarkup, System.Data.DbType.Double);
            p.Add("@EnquiryTotal", existing.EnquiryTotal, System.Data.DbType.Double);
            p.Add("@PageContent", existing.PageContent, dbType: System.Data.DbType.String);

            // ExecuteScalarAsync reads the first column of the first row the procedure returns. If
            // there is no row or that value is a database null, the result is null.
            var id = await c.ExecuteScalarAsync<long?>(
                "SaveInventoryPackageEnquiry", p, commandType: CommandType.StoredProcedure);
            // A null result becomes 0, so 0 covers both "no id returned" and, through the catch, a
            // failed save.
            return id ?? 0;
        }
        catch (Exception ex)
        {
            // The request id is logged because existing may be the part that caused the failure.
            _logger.LogWarning(ex, "SaveInventoryPackageEnquiry failed for id={Id}", req.PackageEnquiryId);
            return 0;
        }
    }

    // ── Mappers ──

    private static InventoryPackageEnquiryDTO Map(IDictionary<string, object> d) => new()
    {
        PackageEnquiryId = RowAccess.GetLong(d, "PackageEnqId"),
        PackageId = RowAccess.GetLong(d, "PackageId"),
        PackageTypeId = RowAccess.GetInt(d, "PackageTypeId"),
        PackageName = RowAccess.GetString(d, "IPackageName"),
        PackageNameText = RowAccess.GetString(d, "PackageNameText"),
        EnqUserId = RowAccess.GetString(d, "EnqUserId"),
        PackageEnquiryType = RowAccess.GetInt(d, "PackageEnqType"),
        PackageEnquiryStatus = RowAccess.GetInt(d, "PackageEnqStatus"),
        PackageEnquiryPriority = RowAccess.GetInt(d, "PackageEnqPriority"),
        PackageContractNo = RowAccess.GetString(d, "PackageEnqContractNo"),
        Fullname = RowAccess.GetString(d, "Fullname"),
        PhoneNoCode = RowAccess.GetString(d, "PhoneNoCode"),
        PhoneNo = RowAccess.GetString(d, "PhoneNo"),
        PaxEmail = RowAccess.GetString(d, "PaxEmail"),
        Comments = RowAccess.GetString(d, "Comments"),
        AdultCount = RowAccess.GetInt(d, "AdultCount"),
        ChildCount = RowAccess.GetInt(d, "ChildCount"),
        InfantCount = RowAccess.GetInt(d, "InfantCount"),
        NationalityCode = RowAccess.GetString(d, "NationalityCode"),
        CountryCode = RowAccess.GetString(d, "CountryCode"),
        LinkPackage = RowAccess.GetString(d, "LinkPackage"),
        Remarks = RowAccess.GetString(d, "Remarks"),
        AssignMainBranchId = RowAccess.GetInt(d, "AssignMainBranchId"),
        AssignAgencyId = RowAccess.GetInt(d, "AssignAgencyId"),
        AssignUserId = RowAccess.GetInt(d, "AssignUserId"),
        AssignUserName = RowAccess.GetString(d, "AssignUserName"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        DepartureCity = SplitCsv(RowAccess.GetString(d, "DepartureCity")),
        DestinationCity = RowAccess.GetString(d, "DestinationCity"),
        DestinationCountry = RowAccess.GetString(d, "DestinationCountry"),
        Source = RowAccess.GetInt(d, "Source"),
        SubSource = RowAccess.GetInt(d, "SubSource"),
        NextFollowUpDate = RowAccess.GetDateTime(d, "NextFollowUpDate"),
        TravelDate = RowAccess.GetDateTime(d, "TravelDate"),
        PaymentStatus = RowAccess.GetInt(d, "PaymentStatus"),
        CreateDate = RowAccess.GetDateTime(d, "CreateDate"),
        EnquiryMarkup = RowAccess.GetDouble(d, "EnquiryMarkup"),
        EnquiryDiscount = RowAccess.GetDouble(d, "EnquiryDiscount"),
        EnquiryTotal = RowAccess.GetDouble(d, "EnquiryTotal"),
        PageContent = RowAccess.GetString(d, "PageContent"),
        DeclineReason = RowAccess.GetString(d, "DeclineReason"),
    };

    /// <summary>
    /// History rows take the Comments column and fall back to Remarks only when Comments reads as
    /// null. The follow-up date comes from a column named FollowUpDate, unlike the NextFollowUpDate
    /// column used by Map.
    /// </summary>
    private static InventoryPackageEnquiryHistoryDTO MapHistory(IDictionary<string, object> d) => new()
    {
        PackageEnqHistoryId = RowAccess.GetLong(d, "PackageEnqHistoryId"),
        PackageEnquiryId = RowAccess.GetLong(d, "PackageEnqId"),
        EnqUserId = RowAccess.GetString(d, "EnqUserId"),
        PackageEnquiryStatus = RowAccess.GetInt(d, "PackageEnqStatus"),
        PackageEnquiryPriority = RowAccess.GetInt(d, "PackageEnqPriority"),
        LinkPackage = RowAccess.GetString(d, "LinkPackage"),
        Remarks = RowAccess.GetString(d, "Comments") ?? RowAccess.GetString(d, "Remarks"),
        AssignUserName = RowAccess.GetString(d, "AssignUserName"),
        ModifiedDate = RowAccess.GetDateTime(d, "ModifiedDate"),
        NextFollowUpDate = RowAccess.GetDateTime(d, "FollowUpDate"),
    };

    /// <summary>
    /// Null, empty or whitespace-only text gives null, not an empty list. Otherwise the text is
    /// split on commas and blank pieces are dropped, but pieces are not trimmed: "A, ,B" gives
    /// ["A","B"], while "A, B" gives ["A"," B"].
    /// </summary>
    private static List<string>? SplitCsv(string? csv) =>
        !string.IsNullOrWhiteSpace(csv) ? csv.Split(',').Where(s => !string.IsNullOrWhiteSpace(s)).ToList() : null;
}
