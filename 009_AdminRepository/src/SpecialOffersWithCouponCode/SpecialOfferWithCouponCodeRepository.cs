/*
 * Reads, saves, disables and deletes coupon-code special offers through stored procedures. Each
 * call takes a fresh connection from the injected factory, and the using declaration disposes it
 * when the method ends. GetAll and GetById share one private query whose rows all pass through
 * Map. Toggle and Delete share DeleteOrDisable and differ only in one flag. Every caught exception
 * is logged as a warning and turned into an empty list, null, 0 or -1.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SpecialOffersWithCouponCode;

/// <summary>
/// Repository for the coupon-code special-offer workflow. Calls are wrapped
/// in exception handling so a failing procedure is logged instead of
/// propagating to the caller.
/// </summary>
public class SpecialOfferWithCouponCodeRepository : ISpecialOfferWithCouponCodeRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SpecialOfferWithCouponCodeRepository> _logger;

    public SpecialOfferWithCouponCodeRepository(IDbConnectionFactory cf, ILogger<SpecialOfferWithCouponCodeRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<SpecialOfferWithCouponCodeDTO>> GetAll()
    {
        // Passes 0 as the offer id, a value GetById never forwards, so the list and single-offer
        // paths never send the same argument.
        return await Query(0);
    }

    public async Task<SpecialOfferWithCouponCodeDTO?> GetById(long offerId)
    {
        // Zero and negative ids return null without a database call.
        if (offerId <= 0) return null;
        var rows = await Query(offerId);
        // A failed query also yields an empty list, so null means either no matching offer or a
        // logged error.
        return rows.FirstOrDefault();
    }

    /// <summary>
    /// Calls <c>SelectCouponcodeSpecialOffer</c>. Logged as a warning on
    /// failure so the list still loads with the empty fallback.
    /// </summary>
    private async Task<List<SpecialOfferWithCouponCodeDTO>> Query(long offerId)
    {
        try
        {
            using var conn = _cf.Create();
            var dynParam = new DynamicParameters();
            dynParam.Add("@SpecialOfferId", offerId, DbType.Int64);
            // False is sent as the active-only flag. The dates span ten years either side of local
            // DateTime.Now, which gives a 20-year window centred on the call, and @IsValid is
            // always 0.
            dynParam.Add("@isOnlyActive", false, DbType.Boolean);
            dynParam.Add("@validFrom", DateTime.Now.AddYears(-10), DbType.DateTime);
            dynParam.Add("@validTo", DateTime.Now.AddYears(10), DbType.DateTime);
            dynParam.Add("@IsValid", 0, DbType.Int32);

            var rows = await conn.QueryAsync(
                "SelectCouponcodeSpecialOffer", dynParam, commandType: CommandType.StoredProcedure);

            // Dapper's untyped QueryAsync returns rows that implement IDictionary<string, object>,
            // and Map reads columns by name through that interface; a mapping exception is caught
            // below like a database error.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectCouponcodeSpecialOffer failed for offerId={Id}", offerId);
            return new List<SpecialOfferWithCouponCodeDTO>();
        }
    }

    public async Task<int> Save(SpecialOfferWithCouponCodeSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            var dynParam = new DynamicParameters();
            // Text values default to empty rather than NULL.
            dynParam.Add("@OfferName", req.OfferName ?? string.Empty, DbType.String);
            dynParam.Add("@OfferNameArabic", req.OfferNameArabic ?? string.Empty, DbType.String);
            dynParam.Add("@Description", req.OfferDescription ?? string.Empty, DbType.String);
            dynParam.Add("@DescriptionArabic", req.OfferDescriptionArabic ?? string.Empty, DbType.String);
            dynParam.Add("@HomeImageUrl", req.HomeImageUrl ?? string.Empty, DbType.AnsiString);
            // A missing start becomes the current local time and a missing end one year later, so
            // a request with neither date is valid from now until the same time next year.
            dynParam.Add("@ValidFrom", req.ValidFrom ?? DateTime.Now, DbType.DateTime);
            dynParam.Add("@ValidTo", req.ValidTo ?? DateTime.Now.AddYears(1), DbType.DateTime);
            dynParam.Add("@IsActive", req.IsActive, DbType.Boolean);
            // A blank culture becomes "en", and any other value is trimmed with its case kept, so
            // " AR " is sent as "AR" and Map reads it back as "ar".
            dynParam.Add("@Culture", string.IsNullOrWhiteSpace(req.Culture) ? "en" : req.Culture.Trim(), DbType.AnsiString);
            dynParam.Add("@NoOfDays", 0, DbType.Int32);
            // @PropertyType is sent as an integer.
            dynParam.Add("@PropertyType", req.PropertyId, DbType.Int32);
            dynParam.Add("@CouponCode", req.CouponCode ?? string.Empty, DbType.AnsiString);
            // CouponCodeId and OfferId are sent as given, with no check for zero or negative
            // values.
            dynParam.Add("@CouponCodeId", req.CouponCodeId, DbType.Int64);
            dynParam.Add("@TermsNConditionsJsonString", req.TermsNconditionsJsonString ?? string.Empty, DbType.String);
            dynParam.Add("@TermsNConditionsJsonStringArabic", req.TermsNconditionsJsonStringArabic ?? string.Empty, DbType.String);
            dynParam.Add("@SpecialOfferId", req.OfferId, DbType.Int64);
            // Image URLs are not captured here; send empty values.
            dynParam.Add("@imageThumbUrl", string.Empty, DbType.AnsiString);
            dynParam.Add("@imageUrl", string.Empty, DbType.AnsiString);
            dynParam.Add("@Origin", req.Origin ?? string.Empty, DbType.AnsiString);
            dynParam.Add("@Destination", req.Destination ?? string.Empty, DbType.AnsiString);
            dynParam.Add("@AdvertisementTitle", req.AdvertisementTitle ?? string.Empty, DbType.String);
            dynParam.Add("@AdvertisementDescription", req.AdvertisementDescription ?? string.Empty, DbType.String);
            dynParam.Add("@AdvertisementImageUrl", req.AdvertisementImageUrl ?? string.Empty, DbType.AnsiString);
            dynParam.Add("@SimilarOfferJsonString", req.SimilarOfferJsonString ?? string.Empty, DbType.String);
            dynParam.Add("@Offersubtitle", req.Offersubtitle ?? string.Empty, DbType.String);

            return await conn.ExecuteAsync("UpdateCouponCodeSpecialOffer", dynParam, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateCouponCodeSpecialOffer failed for offerId={Id}", req.OfferId);
            // -1 marks a caught exception here, whereas DeleteOrDisable reports failure as 0.
            return -1;
        }
    }

    /// <summary>
    /// Both wrappers call the same procedure with the same id; only isOnlyDisable differs, true
    /// here and false for Delete.
    /// </summary>
    public async Task<int> Toggle(long offerId)   => await DeleteOrDisable(offerId, isOnlyDisable: true);
    public async Task<int> Delete(long offerId)   => await DeleteOrDisable(offerId, isOnlyDisable: false);

    private async Task<int> DeleteOrDisable(long offerId, bool isOnlyDisable)
    {
        // Non-positive ids return 0 without a database call, and a caught exception also returns
        // 0, so 0 cannot tell a rejected id from a failure.
        if (offerId <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            var dynParam = new DynamicParameters();
            // Proc param is @idSpecialOffer.
            dynParam.Add("@idSpecialOffer", offerId, DbType.Int64);
            dynParam.Add("@isOnlyDisable", isOnlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("usp_DeleteSpecialOfferWithCouponCode", dynParam, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_DeleteSpecialOfferWithCouponCode failed for offerId={Id}", offerId);
            return 0;
        }
    }

    private static SpecialOfferWithCouponCodeDTO Map(IDictionary<string, object> d)
    {
        // Non-blank values are trimmed, and "en" or "ar" in any case is lowered, so " EN " becomes
        // "en" while " Fr " becomes "Fr"; null or blank values pass through unchanged.
        var culture = RowAccess.GetString(d, "Culture") ?? RowAccess.GetString(d, "culture");
        if (!string.IsNullOrWhiteSpace(culture))
        {
            var n = culture.Trim();
            culture = n.Equals("en", StringComparison.OrdinalIgnoreCase) ? "en"
                     : n.Equals("ar", StringComparison.OrdinalIgnoreCase) ? "ar"
                     : n;
        }

        // PropertyId is read from the PropertyType column and PropertyType from TransactionType,
        // matching Save, which sends PropertyId as @PropertyType. Where two column names are
        // tried, the first non-null wins, so the termsNCondition columns take priority. Missing
        // dates become DateTime.Now, and IsActive is read with true as its fallback argument.
        return new SpecialOfferWithCouponCodeDTO
        {
            // Falls back to idSpecialOffer when SpecialOfferId is absent.
            OfferId = RowAccess.GetLong(d, "SpecialOfferId") != 0 ? RowAccess.GetLong(d, "SpecialOfferId") : RowAccess.GetLong(d, "idSpecialOffer"),
            PropertyId = RowAccess.GetInt(d, "PropertyType"),
            PropertyType = RowAccess.GetString(d, "TransactionType"),
            CouponCode = RowAccess.GetString(d, "CouponCode"),
            Culture = culture,
            OfferName        = RowAccess.GetString(d, "offerName"),
            OfferNameArabic  = RowAccess.GetString(d, "offerNameArabic"),
            Offersubtitle    = RowAccess.GetString(d, "Offersubtitle"),
            OfferDescription       = RowAccess.GetString(d, "offerDescription"),
            OfferDescriptionArabic = RowAccess.GetString(d, "offerDescriptionArabic"),
            HomeImageUrl           = RowAccess.GetString(d, "HomeImageUrl") ?? RowAccess.GetString(d, "homeImageUrl"),
            ValidFrom  = RowAccess.GetDateTime(d, "ValidFrom") ?? DateTime.Now,
            ValidTo    = RowAccess.GetDateTime(d, "ValidTo") ?? DateTime.Now,
            IsActive   = RowAccess.GetBoolOr(d, "IsActive", true),
            TermsNconditionsJsonString        = RowAccess.GetString(d, "termsNCondition") ?? RowAccess.GetString(d, "TermsNConditionsJsonString"),
            TermsNconditionsJsonStringArabic  = RowAccess.GetString(d, "termsNConditionArabic") ?? RowAccess.GetString(d, "TermsNConditionsJsonStringArabic"),
            Origin      = RowAccess.GetString(d, "Origin"),
            Destination = RowAccess.GetString(d, "Destination"),
            AdvertisementTitle       = RowAccess.GetString(d, "AdvertisementTitle"),
            AdvertisementDescription = RowAccess.GetString(d, "AdvertisementDescription"),
            AdvertisementImageUrl    = RowAccess.GetString(d, "AdvertisementImageUrl"),
            SimilarOfferJsonString   = RowAccess.GetString(d, "SimilarOfferJsonString"),
        };
    }
}
