/*
 * Wraps a set of coupon stored procedures behind async methods. Each method opens its own
 * connection from the injected factory, binds parameters through Dapper, and maps the result into
 * DTOs or simple values. The list and edit reads turn each dynamic row into a dictionary and pull
 * fields through RowAccess, trying a second column name when the first gives nothing usable.
 * Disable and delete share one procedure and differ only in a flag. No state is kept between calls
 * beyond the two injected services, so calls may come in any order, and every exception is logged
 * as a warning and turned into an empty, zero, false or null result.
 */
using System.Data;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.CouponCodeGeneration;

// Coupon Code Generation. Every failure is logged and answered with a default value; nothing is
// thrown back to the caller.
public class CouponCodeGenerationRepository : ICouponCodeGenerationRepository
{
    /// <summary>
    /// Yields a fresh connection per call; each method disposes the one it gets when its try block
    /// ends, before any catch runs.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<CouponCodeGenerationRepository> _logger;

    /// <summary>
    /// Both dependencies come from the container and are stored as given.
    /// </summary>
    public CouponCodeGenerationRepository(IDbConnectionFactory cf, ILogger<CouponCodeGenerationRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Gets a new code as the first column of the first row the procedure returns.
    /// </summary>
    public async Task<string> GenerateCode()
    {
        try
        {
            using var conn = _cf.Create();
            // SP returns the code in the result set's ExecuteScalar column.
            var result = await conn.ExecuteScalarAsync("GetCouponCode", commandType: CommandType.StoredProcedure);
            // A missing row gives null, which is mapped to an empty string; failures return the
            // same value, so callers must treat an empty code as no code generated.
            return result?.ToString() ?? string.Empty;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetCouponCode failed");
            return string.Empty;
        }
    }

    /// <summary>
    /// Reads the coupon list: onlyDisabled and filterCode pass straight to the procedure, while the
    /// header id and coupon type are pinned to 0, so selection by id or type is never requested
    /// from here.
    /// </summary>
    public async Task<List<CouponCodeListItemDTO>> List(string filterCode, bool onlyDisabled)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@CouponHeaderId", 0L, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisabled, DbType.Boolean);
            p.Add("@filterCode", filterCode, DbType.String);
            p.Add("@couponType", 0, DbType.Int32);

            // For numbers, a canonical value of 0 counts as absent, so a coupon whose Discount is
            // 0 is read again from discount; for strings, only null falls through to the alias.
            // IsPercentage and IsActive pass true as the fallback to GetBoolOr.
            var rows = await conn.QueryAsync("SelectCouponCodeDetails", p, commandType: CommandType.StoredProcedure);

            // Each field prefers the canonical column name and falls back to the simple alias.
            return rows.Cast<IDictionary<string, object?>>().Select(d => new CouponCodeListItemDTO
            {
                CouponHeaderId = RowAccess.GetLong(d, "CouponHeaderId") != 0 ? RowAccess.GetLong(d, "CouponHeaderId") : RowAccess.GetLong(d, "couponHeaderId"),
                CouponId = RowAccess.GetLong(d, "CouponId") != 0 ? RowAccess.GetLong(d, "CouponId") : RowAccess.GetLong(d, "codeid"),
                CouponHeaderCode = RowAccess.GetString(d, "CouponHeaderCode") ?? RowAccess.GetString(d, "code"),
                CouponHeaderPropertyType = RowAccess.GetInt(d, "CouponHeaderPropertyType") != 0 ? RowAccess.GetInt(d, "CouponHeaderPropertyType") : RowAccess.GetInt(d, "PropertyType"),
                CouponHeaderPropertyTypeText = RowAccess.GetString(d, "PropertyTypeText") ?? RowAccess.GetString(d, "TransactionType"),
                FromDate = RowAccess.GetString(d, "FromDate") ?? RowAccess.GetString(d, "fromdate"),
                ToDate = RowAccess.GetString(d, "ToDate") ?? RowAccess.GetString(d, "todate"),
                Discount = RowAccess.GetDouble(d, "Discount") != 0 ? RowAccess.GetDouble(d, "Discount") : RowAccess.GetDouble(d, "discount"),
                IsPercentage = RowAccess.GetBoolOr(d, "IsPercentage", true),
                ReusableTime = RowAccess.GetInt(d, "ReusableTime") != 0 ? RowAccess.GetInt(d, "ReusableTime") : RowAccess.GetInt(d, "reusableTime"),
                IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
                IsAvailableInDisplayList = RowAccess.GetBool(d, "IsAvailableInDisplayList"),
                DescriptionEnglish = RowAccess.GetString(d, "DescriptionEnglish") ?? RowAccess.GetString(d, "DescriptionEn"),
                DescriptionArabic = RowAccess.GetString(d, "DescriptionArabic") ?? RowAccess.GetString(d, "DescriptionAr"),
                UserName = RowAccess.GetString(d, "UserName") ?? RowAccess.GetString(d, "CreatedBy"),
                CreatedDate = RowAccess.GetString(d, "CreatedDate") ?? RowAccess.GetString(d, "CreatedOn"),
            }).ToList();
        }
        catch (Exception ex)
        {
            // On failure the list is empty, indistinguishable from a filter that matched nothing.
            _logger.LogWarning(ex, "SelectCouponCodeDetails failed for FilterCode={Code}", filterCode);
            return new List<CouponCodeListItemDTO>();
        }
    }

    /// <summary>
    /// Returns null in three cases: a non-positive id (without querying), no rows from the
    /// procedure, or a failure. Only the first row is mapped, and any further rows are ignored.
    /// </summary>
    public async Task<CouponCodeEditDTO?> GetById(long couponHeaderId)
    {
        if (couponHeaderId <= 0) return null;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // Note: SP input is the misleadingly-named @codeid even though it carries a header id.
            p.Add("@codeid", couponHeaderId, DbType.Int64);
            var rows = await conn.QueryAsync("SelectCouponCodeDetailsByCouponId", p, commandType: CommandType.StoredProcedure);
            // The cast works because Dapper's dynamic rows implement the string-keyed dictionary
            // interface.
            IDictionary<string, object?>? d = rows.Cast<IDictionary<string, object?>>().FirstOrDefault();
            if (d is null) return null;

            // Unlike the list mapping, this adds the base fare and tax inclusion flags, both with
            // true as fallback, and the two terms texts, which have no alias column.
            return new CouponCodeEditDTO
            {
                CouponHeaderId = RowAccess.GetLong(d, "CouponHeaderId") != 0 ? RowAccess.GetLong(d, "CouponHeaderId") : RowAccess.GetLong(d, "couponHeaderId"),
                CouponHeaderCode = RowAccess.GetString(d, "CouponHeaderCode") ?? RowAccess.GetString(d, "code"),
                CouponHeaderPropertyType = RowAccess.GetInt(d, "CouponHeaderPropertyType") != 0 ? RowAccess.GetInt(d, "CouponHeaderPropertyType") : RowAccess.GetInt(d, "PropertyType"),
                FromDate = RowAccess.GetString(d, "FromDate") ?? RowAccess.GetString(d, "fromdate"),
                ToDate = RowAccess.GetString(d, "ToDate") ?? RowAccess.GetString(d, "todate"),
                Discount = RowAccess.GetDouble(d, "Discount") != 0 ? RowAccess.GetDouble(d, "Discount") : RowAccess.GetDouble(d, "discount"),
                IsPercentage = RowAccess.GetBoolOr(d, "IsPercentage", true),
                ReusableTime = RowAccess.GetInt(d, "ReusableTime") != 0 ? RowAccess.GetInt(d, "ReusableTime") : RowAccess.GetInt(d, "reusableTime"),
                IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
                IsAvailableInDisplayList = RowAccess.GetBool(d, "IsAvailableInDisplayList"),
                IsBasefareInclude = RowAccess.GetBoolOr(d, "isBasefareInclude", true),
                IsTaxInclude = RowAccess.GetBoolOr(d, "isTaxInclude", true),
                DescriptionEnglish = RowAccess.GetString(d, "DescriptionEnglish") ?? RowAccess.GetString(d, "DescriptionEn"),
                DescriptionArabic = RowAccess.GetString(d, "DescriptionArabic") ?? RowAccess.GetString(d, "DescriptionAr"),
                TermsAndConditionsEn = RowAccess.GetString(d, "TermsandConditionsEn"),
                TermsAndConditionsAr = RowAccess.GetString(d, "TermsandConditionsAr"),
            };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectCouponCodeDetailsByCouponId failed for Id={Id}", couponHeaderId);
            return null;
        }
    }

    public async Task<int> Save(CouponCodeSaveRequest req, long currentUserId)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@CouponHeaderId", req.CouponHeaderId, DbType.Int64);
            // Every nullable text field, including the dates held as strings, is sent as an empty
            // string rather than null.
            p.Add("@CouponHeaderCode", req.CouponHeaderCode ?? string.Empty, DbType.String);
            p.Add("@CouponHeaderPropertyType", req.CouponHeaderPropertyType, DbType.Int32);
            p.Add("@isActive", req.IsActive, DbType.Boolean);
            p.Add("@IsAvailableInDisplayList", req.IsAvailableInDisplayList, DbType.Boolean);
            p.Add("@DescriptionEnglish", req.DescriptionEnglish ?? string.Empty, DbType.String);
            p.Add("@DescriptionArabic", req.DescriptionArabic ?? string.Empty, DbType.String);
            p.Add("@TermsandConditionsEn", req.TermsAndConditionsEn ?? string.Empty, DbType.String);
            p.Add("@TermsandConditionsAr", req.TermsAndConditionsAr ?? string.Empty, DbType.String);
            p.Add("@fromdate", req.FromDate ?? string.Empty, DbType.String);
            p.Add("@todate", req.ToDate ?? string.Empty, DbType.String);
            p.Add("@discount", req.Discount, DbType.Double);
            p.Add("@isPercentage", req.IsPercentage, DbType.Boolean);
            p.Add("@reusableTime", req.ReusableTime, DbType.Int32);
            p.Add("@isBasefareInclude", req.IsBasefareInclude, DbType.Boolean);
            p.Add("@isTaxInclude", req.IsTaxInclude, DbType.Boolean);
            // MainCouponCodeType and CouponcodeType are both fixed at Normal.
            p.Add("@MainCouponCodeType", (int)MainCouponType.Normal, DbType.Int32);
            p.Add("@CouponcodeType", (int)CouponCodeType.Normal, DbType.Int32);
            p.Add("@CreatedBy", currentUserId, DbType.Int64);

            // The procedure's scalar is returned as is, with null mapped to 0; 0 is also the
            // failure result, so callers cannot tell a failed save from a procedure that reported
            // 0.
            var result = await conn.ExecuteScalarAsync<int?>("SaveCouponDetailswithPaymentGateway", p, commandType: CommandType.StoredProcedure);
            return result ?? 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveCouponDetailswithPaymentGateway failed for Header={Header}", req.CouponHeaderId);
            return 0;
        }
    }

    /// <summary>
    /// Non-positive ids return false without a round trip. The flag true asks the shared
    /// DeleteCouponHeader procedure for the disable path, and success means at least one row was
    /// reported affected.
    /// </summary>
    public async Task<bool> Disable(long couponHeaderId)
    {
        if (couponHeaderId <= 0) return false;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@CouponHeaderId", couponHeaderId, DbType.Int64);
            p.Add("@isOnlyDisable", true, DbType.Boolean);
            int rows = await conn.ExecuteAsync("DeleteCouponHeader", p, commandType: CommandType.StoredProcedure);
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteCouponHeader (disable) failed for Id={Id}", couponHeaderId);
            return false;
        }
    }

    /// <summary>
    /// Same procedure and checks as Disable, with the flag false. For example, id 0 returns false
    /// at once, and id 5 with no affected rows also returns false.
    /// </summary>
    public async Task<bool> Delete(long couponHeaderId)
    {
        if (couponHeaderId <= 0) return false;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@CouponHeaderId", couponHeaderId, DbType.Int64);
            p.Add("@isOnlyDisable", false, DbType.Boolean);
            int rows = await conn.ExecuteAsync("DeleteCouponHeader", p, commandType: CommandType.StoredProcedure);
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteCouponHeader (delete) failed for Id={Id}", couponHeaderId);
            return false;
        }
    }

    /// <summary>
    /// Null, empty or whitespace-only codes short-circuit to false without touching the database.
    /// </summary>
    public async Task<bool> Exists(string code)
    {
        if (string.IsNullOrWhiteSpace(code)) return false;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@code", code, DbType.String);
            var n = await conn.ExecuteScalarAsync<int?>("CheckCouponCodeExists", p, commandType: CommandType.StoredProcedure);
            // Only an exact 1 counts as existing: null from an empty result, 0 and 2 all give
            // false, and so does a failure.
            return n == 1;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "CheckCouponCodeExists failed for Code={Code}", code);
            return false;
        }
    }
}
