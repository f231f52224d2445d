/*
 * Reads, saves and deletes three levels of add-on service records (categories, the types under a
 * category, and the service offers themselves) by calling one stored procedure per operation
 * through Dapper. Every public method opens its own connection from the injected factory, so no
 * connection or other state is shared between calls and they need no particular order. Reads turn
 * each result row into a transfer object through the RowAccess helpers, sometimes trying a second
 * column name when the first yields null. Every method catches all exceptions, logs a warning and
 * returns a neutral value instead of throwing: an empty list for reads, -1 for saves and 0 for
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.Connection;
using Admin.Repository.Utilities;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SupplementServices;

/// <summary>
/// Holds only the connection factory and logger, both set once in the constructor, so one instance
/// can serve overlapping calls as long as the factory itself allows that.
/// </summary>
public class SupplementServicesRepository : ISupplementServicesRepository
{
    /// <summary>
    /// Used in every method to create a fresh connection, which the method disposes before it
    /// returns.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SupplementServicesRepository> _logger;

    public SupplementServicesRepository(IDbConnectionFactory cf, ILogger<SupplementServicesRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Passes id and activeOnly straight to the procedure; how either narrows the result is decided
    /// there. On any exception, including a row that cannot be cast below, the caller gets an empty
    /// list, the same as a query that matched nothing.
    /// </summary>
    public async Task<List<SupplementServiceCategoryDTO>> ListCategories(long id, bool activeOnly)
    {
        try
        {
            // The using declaration disposes the connection when the method exits, after the
            // awaited query has finished.
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceCategoryId", id, DbType.Int64);
            p.Add("@isOnlyActive", activeOnly, DbType.Boolean);
            // Asking Dapper for object gives untyped rows, which the next line casts to
            // dictionaries keyed by column name so columns can be looked up by name whatever shape
            // the procedure returns.
            var rows = await c.QueryAsync<object>("GetSupplementServiceCategoryMaster", p, commandType: CommandType.StoredProcedure);
            // The final ToList runs the mapping inside the try, so a mapping failure is logged and
            // turned into an empty list. For the name, a row with CategoryName null and
            // ServiceCategoryName "Meals" maps to "Meals"; if both are non-null, CategoryName
            // wins.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(d => new SupplementServiceCategoryDTO
            {
                SupplementServiceCategoryId = RowAccess.GetLong(d, "SupplementServiceCategoryId"),
                ServiceCategoryName = RowAccess.GetString(d, "CategoryName")
                    ?? RowAccess.GetString(d, "ServiceCategoryName"),
                ServiceCategoryCode = RowAccess.GetString(d, "CategoryCode")
                    ?? RowAccess.GetString(d, "ServiceCategoryCode"),
                IsActive = RowAccess.GetBoolOr(d, "IsActive", true)
            }).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetSupplementServiceCategoryMaster failed for Id={Id}", id); return new List<SupplementServiceCategoryDTO>(); }
    }

    /// <summary>
    /// Returns the id the procedure selects as the first column of its first row, or -1 when it
    /// selects nothing, selects NULL or throws, so callers cannot tell these cases apart.
    /// </summary>
    public async Task<long> SaveCategory(SupplementServiceCategorySaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceCategoryId", req.SupplementServiceCategoryId, DbType.Int64);
            // Null name and code are sent as empty strings, so the procedure never receives NULL
            // for these text parameters.
            p.Add("@ServiceCategoryName", req.ServiceCategoryName ?? string.Empty, DbType.String);
            p.Add("@ServiceCategoryCode", req.ServiceCategoryCode ?? string.Empty, DbType.String);
            // Asking for long? lets a missing or NULL scalar map to null instead of failing, so it
            // falls through to -1; a returned 42 comes back as 42.
            return await c.ExecuteScalarAsync<long?>("SaveSupplementServiceCategoryMaster", p, commandType: CommandType.StoredProcedure) ?? -1;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SaveSupplementServiceCategoryMaster failed for Id={Id}", req.SupplementServiceCategoryId); return -1; }
    }

    public async Task<int> DeleteCategory(long id, bool softDelete)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceCategoryId", id, DbType.Int64);
            p.Add("@isOnlyDisable", softDelete, DbType.Boolean);
            // Returns the affected-row count that ExecuteAsync reports; the 0 returned on an
            // exception looks the same as a delete that matched no rows.
            return await c.ExecuteAsync("DeleteSupplementServiceCategoryMaster", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteSupplementServiceCategoryMaster failed for Id={Id}", id); return 0; }
    }

    /// <summary>
    /// Looks types up by their own id; ListTypesByCategory below differs only in the procedure and
    /// key parameter, and both share MapTypes so a type row maps the same either way.
    /// </summary>
    public async Task<List<SupplementServiceTypeDTO>> ListTypes(long id, bool activeOnly)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceTypeId", id, DbType.Int64);
            p.Add("@isOnlyActive", activeOnly, DbType.Boolean);
            var rows = await c.QueryAsync<object>("GetSupplementServiceTypeMaster", p, commandType: CommandType.StoredProcedure);
            return MapTypes(rows);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetSupplementServiceTypeMaster failed for Id={Id}", id); return new List<SupplementServiceTypeDTO>(); }
    }

    /// <summary>
    /// Filters by the parent category id rather than the type id; an error again yields an empty
    /// list.
    /// </summary>
    public async Task<List<SupplementServiceTypeDTO>> ListTypesByCategory(long categoryId, bool activeOnly)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceCategoryId", categoryId, DbType.Int64);
            p.Add("@isOnlyActive", activeOnly, DbType.Boolean);
            var rows = await c.QueryAsync<object>("GetSupplementServiceTypeBasedCategory", p, commandType: CommandType.StoredProcedure);
            return MapTypes(rows);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetSupplementServiceTypeBasedCategory failed for CategoryId={CategoryId}", categoryId); return new List<SupplementServiceTypeDTO>(); }
    }

    /// <summary>
    /// Shared row mapper for both type queries. It is only called inside their try blocks, and its
    /// ToList runs the cast and mapping there, so a bad row ends as a logged warning and an empty
    /// list.
    /// </summary>
    private static List<SupplementServiceTypeDTO> MapTypes(IEnumerable<object> rows)
    {
        return rows.Cast<IDictionary<string, object>>().Select(d => new SupplementServiceTypeDTO
        {
            SupplementServiceTypeId = RowAccess.GetLong(d, "SupplementServiceTypeId"),
            CategoryId = RowAccess.GetLong(d, "SupplementServiceCategoryId"),
            CategoryName = RowAccess.GetString(d, "CategoryName"),
            ServiceTypeName = RowAccess.GetString(d, "ServiceTypeName"),
            ServiceTypeNameAr = RowAccess.GetString(d, "ServiceTypeNameAr"),
            ServiceTypeCode = RowAccess.GetString(d, "ServiceTypeCode")
                ?? RowAccess.GetString(d, "ServicetypeCode"),
            ServiceTypeImageUrl = RowAccess.GetString(d, "Image")
                ?? RowAccess.GetString(d, "ServiceTypeImageUrl"),
            IsActive = RowAccess.GetBoolOr(d, "IsActive", true)
        }).ToList();
    }

    /// <summary>
    /// Sends the parent category id with the type so the procedure can attach it; return values
    /// follow SaveCategory: the selected id, or -1.
    /// </summary>
    public async Task<long> SaveType(SupplementServiceTypeSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceTypeId", req.SupplementServiceTypeId, DbType.Int64);
            p.Add("@SupplementServiceCategoryId", req.CategoryId, DbType.Int64);
            p.Add("@ServiceTypeName", req.ServiceTypeName ?? string.Empty, DbType.String);
            // The parameter is spelled with a lowercase t, matching the fallback column name read
            // in MapTypes.
            p.Add("@ServicetypeCode", req.ServiceTypeCode ?? string.Empty, DbType.String);
            p.Add("@ServiceTypeNameAr", req.ServiceTypeNameAr ?? string.Empty, DbType.String);
            p.Add("@ServiceTypeImageUrl", req.ServiceTypeImageUrl ?? string.Empty, DbType.String);
            return await c.ExecuteScalarAsync<long?>("SaveSupplementServiceTypeMaster", p, commandType: CommandType.StoredProcedure) ?? -1;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SaveSupplementServiceTypeMaster failed for Id={Id}", req.SupplementServiceTypeId); return -1; }
    }

    /// <summary>
    /// Same contract as DeleteCategory: affected-row count, or 0 on exception.
    /// </summary>
    public async Task<int> DeleteType(long id, bool softDelete)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceTypeId", id, DbType.Int64);
            p.Add("@isOnlyDisable", softDelete, DbType.Boolean);
            return await c.ExecuteAsync("DeleteSupplementServiceTypeMaster", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteSupplementServiceTypeMaster failed for Id={Id}", id); return 0; }
    }

    /// <summary>
    /// Unlike the other list methods, no active-only flag is sent, so any filtering by IsActive is
    /// left to the procedure.
    /// </summary>
    public async Task<List<SupplementServiceMasterDTO>> ListMasters(long id)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceId", id, DbType.Int64);
            var rows = await c.QueryAsync<object>("GetSupplementServiceMasterBasic", p, commandType: CommandType.StoredProcedure);
            // Only IsActive passes a fallback of true; the other flags go through GetBool and
            // amounts and dates through their own helpers. DestinationAirport prefers the
            // SearchOrigin column, the name SaveMaster writes it under, and reads
            // DestinationAirport only when SearchOrigin yields null.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(d => new SupplementServiceMasterDTO
            {
                SupplementServiceId = RowAccess.GetLong(d, "SupplementServiceId"),
                SupplementServiceCategory = RowAccess.GetLong(d, "SupplementServiceCategoryId"),
                SupplementServiceCategoryName = RowAccess.GetString(d, "CategoryName"),
                SupplementServiceType = RowAccess.GetLong(d, "SupplementServiceTypeId"),
                SupplementServiceTypeName = RowAccess.GetString(d, "ServiceTypeName"),
                SupplierManagementId = RowAccess.GetLong(d, "SupplierManagementId"),
                SupplierName = RowAccess.GetString(d, "SupplierCompanyName"),
                SupplementServiceName = RowAccess.GetString(d, "SupplementServiceName"),
                SupplementServiceNameArabic = RowAccess.GetString(d, "SupplementServiceNameAr"),
                Description = RowAccess.GetString(d, "Description"),
                DescriptionArabic = RowAccess.GetString(d, "DescriptionAr"),
                Inclusion = RowAccess.GetString(d, "Inclusion"),
                InclusionAr = RowAccess.GetString(d, "InclusionAr"),
                Exclusion = RowAccess.GetString(d, "Exclusion"),
                ExclusionAr = RowAccess.GetString(d, "ExclusionAr"),
                CancellationConditions = RowAccess.GetString(d, "CancellationConditions"),
                CancellationConditionsAr = RowAccess.GetString(d, "CancellationConditionsAr"),
                TermsAndConditions = RowAccess.GetString(d, "TermsAndConditions"),
                TermsAndConditionsAr = RowAccess.GetString(d, "TermsAndConditionsAr"),
                SalesChanels = RowAccess.GetString(d, "SalesChanels"),
                Airline = RowAccess.GetString(d, "Airline"),
                Country = RowAccess.GetString(d, "Country"),
                DestinationAirport = RowAccess.GetString(d, "SearchOrigin")
                    ?? RowAccess.GetString(d, "DestinationAirport"),
                IsComplimentary = RowAccess.GetBool(d, "IsComplimentary"),
                IsFixedPackage = RowAccess.GetBool(d, "IsFixedPackage"),
                IsWelrivikPackage = RowAccess.GetBool(d, "IsWelrivikPackage"),
                IsPerPax = RowAccess.GetBool(d, "IsPerPax"),
                SupplementImageName = RowAccess.GetString(d, "SupplementImageName"),
                SupplementAmount = RowAccess.GetDecimal(d, "SupplementAmount"),
                SupplementCosting = RowAccess.GetDecimal(d, "SupplementCosting"),
                SalesValidityFrom = RowAccess.GetDateTime(d, "SalesValidityFrom"),
                SalesValidityTo = RowAccess.GetDateTime(d, "SalesValidityTo"),
                TravelValidityFrom = RowAccess.GetDateTime(d, "TravelValidityFrom"),
                TravelValidityTo = RowAccess.GetDateTime(d, "TravelValidityTo"),
                IsActive = RowAccess.GetBoolOr(d, "IsActive", true)
            }).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetSupplementServiceMasterBasic failed for Id={Id}", id); return new List<SupplementServiceMasterDTO>(); }
    }

    /// <summary>
    /// Writes a full service offer in one procedure call and returns the selected id, or -1 when no
    /// id comes back or the call throws.
    /// </summary>
    public async Task<long> SaveMaster(SupplementServiceMasterSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceId", req.SupplementServiceId, DbType.Int64);
            // Several parameter names differ from the column names ListMasters reads (for example
            // @SupplementServiceCategory here versus SupplementServiceCategoryId there), so
            // renaming one side does not change the other.
            p.Add("@SupplementServiceCategory", req.SupplementServiceCategory, DbType.Int64);
            p.Add("@SupplementServiceType", req.SupplementServiceType, DbType.Int64);
            // Every text field sends an empty string in place of null, so a field cleared to null
            // in the request is stored the way the procedure treats an empty string.
            p.Add("@SupplementServiceName", req.SupplementServiceName ?? string.Empty, DbType.String);
            p.Add("@SupplementServiceNameArabic", req.SupplementServiceNameArabic ?? string.Empty, DbType.String);
            p.Add("@Description", req.Description ?? string.Empty, DbType.String);
            p.Add("@DescriptionArabic", req.DescriptionArabic ?? string.Empty, DbType.String);
            p.Add("@Inclusion", req.Inclusion ?? string.Empty, DbType.String);
            p.Add("@InclusionAr", req.InclusionAr ?? string.Empty, DbType.String);
            p.Add("@Exclusion", req.Exclusion ?? string.Empty, DbType.String);
            p.Add("@ExclusionAr", req.ExclusionAr ?? string.Empty, DbType.String);
            p.Add("@CancellationConditions", req.CancellationConditions ?? string.Empty, DbType.String);
            p.Add("@CancellationConditionsAr", req.CancellationConditionsAr ?? string.Empty, DbType.String);
            p.Add("@TermsAndConditions", req.TermsAndConditions ?? string.Empty, DbType.String);
            p.Add("@TermsAndConditionsAr", req.TermsAndConditionsAr ?? string.Empty, DbType.String);
            p.Add("@SalesChanels", req.SalesChanels ?? string.Empty, DbType.String);
            p.Add("@IsComplimentary", req.IsComplimentary, DbType.Boolean);
            p.Add("@IsFixedPackage", req.IsFixedPackage, DbType.Boolean);
            p.Add("@IsWelrivikPackage", req.IsWelrivikPackage, DbType.Boolean);
            p.Add("@Airline", req.Airline ?? string.Empty, DbType.String);
            p.Add("@Country", req.Country ?? string.Empty, DbType.String);
            // The request's DestinationAirport travels as @SearchOrigin; ListMasters reads that
            // column first, which keeps a save-then-read round trip consistent.
            p.Add("@SearchOrigin", req.DestinationAirport ?? string.Empty, DbType.String);
            p.Add("@SupplierManagementId", req.SupplierManagementId, DbType.Int64);
            p.Add("@SupplementImageName", req.SupplementImageName ?? string.Empty, DbType.String);
            // Both amounts are sent as DbType.Decimal with no precision or scale set here, so any
            // rounding happens in the provider or the procedure.
            p.Add("@SupplementAmount", req.SupplementAmount, DbType.Decimal);
            p.Add("@SupplementCosting", req.SupplementCosting, DbType.Decimal);
            // Null validity dates are sent as DBNull.Value and set dates as their value; the cast
            // to object lets both branches of the conditional share one type.
            p.Add("@SalesValidityFrom", req.SalesValidityFrom.HasValue ? (object)req.SalesValidityFrom.Value : DBNull.Value, DbType.DateTime);
            p.Add("@SalesValidityTo", req.SalesValidityTo.HasValue ? (object)req.SalesValidityTo.Value : DBNull.Value, DbType.DateTime);
            p.Add("@TravelValidityFrom", req.TravelValidityFrom.HasValue ? (object)req.TravelValidityFrom.Value : DBNull.Value, DbType.DateTime);
            p.Add("@TravelValidityTo", req.TravelValidityTo.HasValue ? (object)req.TravelValidityTo.Value : DBNull.Value, DbType.DateTime);
            // IsPerPax is added last, after the dates; since parameters are bound by name, the
            // order of these Add calls does not matter.
            p.Add("@IsPerPax", req.IsPerPax, DbType.Boolean);
            // The same long? pattern as the other saves: a NULL or missing scalar falls through to
            // -1.
            return await c.ExecuteScalarAsync<long?>("SaveSupplementServiceMasterBasic", p, commandType: CommandType.StoredProcedure) ?? -1;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SaveSupplementServiceMasterBasic failed for Id={Id}", req.SupplementServiceId); return -1; }
    }

    public async Task<int> DeleteMaster(long id, bool softDelete)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SupplementServiceId", id, DbType.Int64);
            p.Add("@isOnlyDisable", softDelete, DbType.Boolean);
            return await c.ExecuteAsync("DeleteSupplementServiceMasterBasic", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteSupplementServiceMasterBasic failed for Id={Id}", id); return 0; }
    }
}
