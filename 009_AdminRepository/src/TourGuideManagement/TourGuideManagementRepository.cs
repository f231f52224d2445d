/*
 * Reads, saves and deletes or disables tour guide records by calling stored procedures through
 * Dapper. Each call opens its own connection from the injected factory and disposes it when done.
 * Every public method catches any exception, logs a warning with the id, and returns a default: an
 * empty list, null, -1 or 0. Callers therefore see a failure as an ordinary value, not as an
 * exception. Both read paths call one procedure and turn each row into a DTO through Map, which
 * splits apart the contract name that Save joins together.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.TourGuideManagement;

public class TourGuideManagementRepository : ITourGuideManagementRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<TourGuideManagementRepository> _logger;

    public TourGuideManagementRepository(IDbConnectionFactory cf, ILogger<TourGuideManagementRepository> logger)
    {
        _cf = cf; _logger = logger;
    }

    public async Task<List<TourGuideManagementDTO>> GetList(bool onlyActive)
    {
        try
        {
            using var c = _cf.Create();
            // The list query passes TourGuideMasterId 0 with the caller's active filter. GetById
            // calls the same procedure with a real id and the filter off.
            var rows = await c.QueryAsync("GetITourGuideManagement",
                new DynamicParameters(new { TourGuideMasterId = 0L, isOnlyActive = onlyActive }),
                commandType: CommandType.StoredProcedure);
            // Rows come back as dynamic Dapper rows; casting them to dictionaries lets Map read
            // columns by name.
            return [.. rows.Cast<IDictionary<string, object>>().Select(Map)];
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetITourGuideManagement list failed"); return new(); }
    }

    public async Task<TourGuideManagementDTO?> GetById(long id)
    {
        try
        {
            using var c = _cf.Create();
            var rows = await c.QueryAsync("GetITourGuideManagement",
                new DynamicParameters(new { TourGuideMasterId = id, isOnlyActive = false }),
                commandType: CommandType.StoredProcedure);
            // Only the first row is used and any extra rows are ignored; no row gives null, just
            // as a failure does.
            var row = rows.Cast<IDictionary<string, object>>().FirstOrDefault();
            return row == null ? null : Map(row);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetITourGuideManagement by id failed for {Id}", id); return null; }
    }

    public async Task<long> Save(SaveTourGuideManagementRequest req)
    {
        try
        {
            using var c = _cf.Create();
            // The procedure stores prefix and name as one combined contract name.
            var combinedContractName = (req.TourGuideContractPrefix ?? string.Empty) + (req.TourGuideContractName ?? string.Empty);

            // ExecuteScalarAsync reads the first column of the first row; a null result becomes -1
            // on the next line.
            var id = await c.ExecuteScalarAsync<long?>("ISaveTourGuideBasic", new DynamicParameters(new
            {
                TourGuideMasterId = req.TourGuideMasterId,
                TourGuideContractName = combinedContractName,
                TourGuideName = req.TourGuideName ?? string.Empty,
                TourGuideNameAr = req.TourGuideNameAr ?? string.Empty,
                TourGuideDetails = req.TourGuideDetails ?? string.Empty,
                TourGuideEmail = req.TourGuideEmail ?? string.Empty,
                TourGuidePhoneNo = req.TourGuidePhoneNo ?? string.Empty,
                TourGuideDescription = req.TourGuideDescription ?? string.Empty,
                TourGuideDescriptionAr = req.TourGuideDescriptionAr ?? string.Empty,
                TourGuideLanguagesKnown = req.TourGuideLanguagesKnown ?? string.Empty,
                TourGuideThumbImageName = req.TourGuideThumbImageName ?? string.Empty,
                IsActive = req.IsActive,
            }), commandType: CommandType.StoredProcedure);
            // -1 here is the same value the catch block returns, so callers treat it as "not
            // saved".
            return id ?? -1;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ISaveTourGuideBasic failed for Id={Id}", req.TourGuideMasterId); return -1; }
    }

    public async Task<int> Delete(long id, bool onlyDisable)
    {
        try
        {
            using var c = _cf.Create();
            // Returns the affected row count; 0 means either that nothing matched or that the call
            // failed.
            return await c.ExecuteAsync("DeleteITourGuideBasic",
                new DynamicParameters(new { TourGuideMasterId = id, isOnlyDisable = onlyDisable }),
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteITourGuideBasic failed for Id={Id}", id); return 0; }
    }

    private static TourGuideManagementDTO Map(IDictionary<string, object> d)
    {
        var contractName = RowAccess.GetString(d, "TourGuideContractName") ?? string.Empty;
        // Split combined contract name back into prefix (first 2 chars) and the rest.
        var prefix = contractName.Length >= 2 ? contractName[..2] : string.Empty;
        // A contract name shorter than two characters stays whole, with an empty prefix: "X"
        // becomes prefix "" and name "X".
        var rest = contractName.Length >= 2 ? contractName[2..] : contractName;
        // IsActive passes true as the fallback for GetBoolOr.
        return new TourGuideManagementDTO
        {
            TourGuideMasterId = RowAccess.GetLong(d, "TourGuideMasterId"),
            TourGuideContractPrefix = prefix,
            TourGuideContractName = rest,
            TourGuideName = RowAccess.GetString(d, "TourGuideName"),
            TourGuideNameAr = RowAccess.GetString(d, "TourGuideNameAr"),
            TourGuideDetails = RowAccess.GetString(d, "TourGuideDetails"),
            TourGuideEmail = RowAccess.GetString(d, "TourGuideEmail"),
            TourGuidePhoneNo = RowAccess.GetString(d, "TourGuidePhoneNo"),
            TourGuideDescription = RowAccess.GetString(d, "TourGuideDescription"),
            TourGuideDescriptionAr = RowAccess.GetString(d, "TourGuideDescriptionAr"),
            TourGuideLanguagesKnown = RowAccess.GetString(d, "TourGuideLanguagesKnown"),
            TourGuideThumbImageName = RowAccess.GetString(d, "TourGuideThumbImageName"),
            IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
        };
    }
}
