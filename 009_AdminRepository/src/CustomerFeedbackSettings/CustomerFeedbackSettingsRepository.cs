/*
 * Lists, adds and deletes customer-feedback reward settings through stored procedures, each call
 * on its own connection. List turns every row's numeric property, reward and offer codes into both
 * the number and a display text. The display texts come from the three private switch maps at the
 * end. Insert and Delete pass the affected-row count through, and every failure is logged and
 * becomes an empty list or 0.
 */
using System.Data;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.CustomerFeedbackSettings;

public class CustomerFeedbackSettingsRepository : ICustomerFeedbackSettingsRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<CustomerFeedbackSettingsRepository> _logger;

    public CustomerFeedbackSettingsRepository(IDbConnectionFactory cf, ILogger<CustomerFeedbackSettingsRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<CustomerFeedbackSettingsItemDTO>> List(bool onlyActive)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // onlyActive is sent unchanged as @IsActive.
            p.Add("@IsActive", onlyActive, DbType.Boolean);
            var rows = await conn.QueryAsync("SelectCustomerFeedbackSettings", p, commandType: CommandType.StoredProcedure);
            // Each code column is read twice, once for the number and once to feed its text map,
            // so both fields always agree.
            return rows.Cast<IDictionary<string, object?>>()
                .Select(d => new CustomerFeedbackSettingsItemDTO
                {
                    SettingsId = RowAccess.GetLong(d, "SettingsID"),
                    PropertyType = RowAccess.GetInt(d, "PropertyType"),
                    PropertyTypeText = ResolvePropertyText(RowAccess.GetInt(d, "PropertyType")),
                    RewardType = RowAccess.GetInt(d, "RewardType"),
                    RewardTypeText = ResolveRewardText(RowAccess.GetInt(d, "RewardType")),
                    CouponType = RowAccess.GetInt(d, "OfferType"),
                    CouponTypeText = ResolveCouponText(RowAccess.GetInt(d, "OfferType")),
                })
                .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectCustomerFeedbackSettings failed");
            return new List<CustomerFeedbackSettingsItemDTO>();
        }
    }

    public async Task<int> Insert(int propertyType, int rewardType, int couponType)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PropertyType", propertyType, DbType.Int32);
            p.Add("@RewardType", rewardType, DbType.Int32);
            p.Add("@CouponType", couponType, DbType.Int32);
            // Returns the affected-row count reported by the procedure, or 0 when the call throws.
            return await conn.ExecuteAsync("InsertCustomerFeedbackSettings", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertCustomerFeedbackSettings failed");
            return 0;
        }
    }

    public async Task<int> Delete(long settingsId)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SettingsID", settingsId, DbType.Int64);
            // Returns the affected-row count and 0 on any exception, so a failed call looks like a
            // delete that touched no rows.
            return await conn.ExecuteAsync("DeleteCustomerFeedbackSettingsByID", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteCustomerFeedbackSettingsByID failed for Id={Id}", settingsId);
            return 0;
        }
    }

    /// <summary>
    /// Codes outside the listed ones fall back to their number as text, e.g. 15 gives "15"; some
    /// codes share a text, such as 2 and 3 both giving Hotel.
    /// </summary>
    private static string ResolvePropertyText(int v) => v switch
    {
        1 => "Flight",
        2 => "Hotel",
        3 => "Hotel",
        4 => "Insurance",
        5 => "StaticPackage",
        6 => "Activity",
        7 => "Transfers",
        8 => "Train",
        9 => "Bus",
        10 => "Package",
        11 => "Visa",
        12 => "Car",
        13 => "Cruise",
        14 => "Transfers",
        _ => v.ToString(),
    };

    /// <summary>
    /// RewardType 2 shows as Coupon Code, while an unlisted code such as 7 shows as "7".
    /// </summary>
    private static string ResolveRewardText(int v) => v switch
    {
        0 => "No Reward",
        1 => "Loyalty Point",
        2 => "Coupon Code",
        _ => v.ToString(),
    };

    /// <summary>
    /// Only codes 2, 3, 5 and 6 have names, so an OfferType of 1 shows as "1".
    /// </summary>
    private static string ResolveCouponText(int v) => v switch
    {
        (int)MainCouponType.UserReview => "User Review",
        (int)MainCouponType.UserExperience => "User Experience",
        (int)MainCouponType.UserBlog => "User Blog",
        (int)MainCouponType.AppDownload => "App Download",
        _ => v.ToString(),
    };
}
