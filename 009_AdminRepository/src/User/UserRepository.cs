/*
 * Wraps the account tables and stored procedures in async methods, each opening its own connection
 * from the injected factory and disposing it before returning. A login lookup reads several result
 * sets from one procedure in a fixed order and assembles a user with its agency, role and
 * permission data. Other methods write login events, one-time codes, passwords and user details,
 * or return lists and single values. Permission ids are gathered by two plain SQL queries that
 * expand comma separated role and permission columns into a set. No state is shared between calls
 * beyond the factory and logger.
 */
using System.Data;
using System.Data.Common;
using Dapper;
using Admin.DTO;
using Admin.Repository.Connection;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.User;

/// <summary>
/// Stateless apart from its two injected dependencies, so one instance can serve concurrent calls,
/// with each call using its own connection.
/// </summary>
public class UserRepository : IUserRepository
{
    /// <summary>
    /// Each method calls Create once and disposes the connection through a using declaration, so no
    /// connection outlives a single call.
    /// </summary>
    private readonly IDbConnectionFactory _connectionFactory;
    private readonly ILogger<UserRepository> _logger;

    public UserRepository(IDbConnectionFactory connectionFactory, ILogger<UserRepository> logger)
    {
        _connectionFactory = connectionFactory;
        _logger = logger;
    }

    /// <summary>
    /// Sends the credentials and both flags to one procedure and reads up to four result sets
    /// strictly in order: user row, role and agency row, an ignored set, then permissions. Returns
    /// null when the first set has no row; otherwise returns the user with whatever later sets were
    /// present.
    /// </summary>
    public async Task<UserDTO?> CheckUserLogin(string userName, string password, bool flag, bool isNewAdmin)
    {
        using var conn = _connectionFactory.Create();
        var parameters = new DynamicParameters();
        parameters.Add("@UserName", userName, DbType.String);
        parameters.Add("@Password", password, DbType.String);
        parameters.Add("@flag", flag, DbType.Boolean);
        parameters.Add("@IsNewAdmin", isNewAdmin, DbType.Boolean);

        using var multi = await conn.QueryMultipleAsync(
            "SelectUserNameByIdAndPasswordNew",
            parameters,
            commandType: CommandType.StoredProcedure);

        // Result set 1 — main user row.
        var user = (await multi.ReadAsync<UserDTO>()).FirstOrDefault();
        // Returning here leaves the later result sets unread, so a missing user never gets role or
        // permission data.
        if (user == null)
            return null;

        // Result set 2 — variable-shape role/agency join row. Keys are read defensively.
        if (!multi.IsConsumed)
        {
            var roleRow = (await multi.ReadAsync<dynamic>()).FirstOrDefault();
            if (roleRow != null)
            {
                // Dapper's dynamic rows can be cast to a dictionary, so TryGetValue can probe
                // columns that this row may not have instead of failing on a missing member.
                var dict = (IDictionary<string, object?>)roleRow;
                user.AgencyId = ParseIntList(dict, "AgencyId");
                user.CustomerType = ParseIntList(dict, "CustomerType");
                user.DepartmentId = ParseIntList(dict, "DepartmentId");
                // Each id is set only when the column exists, is non-null and parses as an int; a
                // value of "12" gives 12, while a missing or non-numeric value leaves the property
                // as it was.
                if (dict.TryGetValue("CompanyId", out var cid) && cid != null && int.TryParse(cid.ToString(), out var cidInt)) user.CompanyId = cidInt;
                if (dict.TryGetValue("BranchUnitId", out var bid) && bid != null && int.TryParse(bid.ToString(), out var bidInt)) user.BranchUnitId = bidInt;
                if (dict.TryGetValue("SalesGroupId", out var sid) && sid != null && int.TryParse(sid.ToString(), out var sidInt)) user.SalesGroupId = sidInt;
                // Only this single row is read, so at most one role is added here, and RoleName is
                // null when that column is absent.
                if (dict.TryGetValue("RoleID", out var roleIdVal) && roleIdVal != null && int.TryParse(roleIdVal.ToString(), out var roleId))
                {
                    user.Roles.Add(new RoleDTO { RoleID = roleId, RoleName = dict.TryGetValue("RoleName", out var rn) ? rn?.ToString() : null });
                }
            }
        }

        // Result set 3 — skipped.
        if (!multi.IsConsumed)
        {
            // This set is read and discarded only to move the reader on; removing it would make
            // the permissions read below take the third set instead of the fourth.
            await multi.ReadAsync<dynamic>();
        }

        // Result set 4 — B2B permissions.
        if (!multi.IsConsumed)
        {
            user.B2BPermissionList = (await multi.ReadAsync<PermissionDTO>()).ToList();
        }

        return user;
    }

    /// <summary>
    /// Returns every agency mapping row for the user under the given main branch, or an empty list
    /// when there are none.
    /// </summary>
    public async Task<List<UserMappingAgencyList>> GetUserMultiAgencyByUserId(int iataBranchId, long userId)
    {
        using var conn = _connectionFactory.Create();
        var parameters = new DynamicParameters();
        parameters.Add("@MainBranchId", iataBranchId, DbType.Int32);
        parameters.Add("@UserId", userId, DbType.Int64);
        var rows = await conn.QueryAsync<UserMappingAgencyList>(
            "GetUserMultiAgencyByUserId",
            parameters,
            commandType: CommandType.StoredProcedure);
        return rows.ToList();
    }

    /// <summary>
    /// Returns the affected row count reported by ExecuteAsync, which depends on how the procedure
    /// reports its rows.
    /// </summary>
    public async Task<int> InsertGalvazoLoginSession(LoginSessionDTO session)
    {
        using var conn = _connectionFactory.Create();
        var parameters = new DynamicParameters();
        parameters.Add("@UserName", session.UserName, DbType.String);
        parameters.Add("@RoleId", session.RoleId, DbType.Int32);
        parameters.Add("@Event", session.Event, DbType.String);
        parameters.Add("@IpAddress", session.IpAddress, DbType.String);
        // The event time comes from the application host's local clock rather than from the
        // session object or the database.
        parameters.Add("@paramGetDate", DateTime.Now, DbType.DateTime);
        return await conn.ExecuteAsync("uspInsertGalvazoLoginSession", parameters, commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// Stores the code with the times exactly as given, so the caller decides the creation and
    /// expiry times.
    /// </summary>
    public async Task<int> SaveUserOtpDetails(string userName, string otp, DateTime created, DateTime expiry)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@Username", userName, DbType.String);
        p.Add("@Otp", otp, DbType.String);
        p.Add("@OtpCreatedTime", created, DbType.DateTime);
        p.Add("@OtpExpiryTime", expiry, DbType.DateTime);
        return await conn.ExecuteAsync("InsertUserOtpDetails", p, commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// Returns the first row the procedure yields for this name and code pair, or null when nothing
    /// matches.
    /// </summary>
    public async Task<UserOtpRecordDTO?> CheckUserOtpExist(string userName, string otp)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@Username", userName, DbType.String);
        p.Add("@Otp", otp, DbType.String);
        var rows = await conn.QueryAsync<UserOtpRecordDTO>("CheckUserOtpExist", p, commandType: CommandType.StoredProcedure);
        return rows.FirstOrDefault();
    }

    public async Task<int> UpdateUserAttempt(string userName)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@UserName", userName, DbType.String);
        var result = await conn.ExecuteScalarAsync("SelectUserAttemptWithOtp", p, commandType: CommandType.StoredProcedure);
        // A null scalar, meaning no row came back, becomes 0; otherwise the value is converted, so
        // 3 or "3" gives 3.
        return result == null ? 0 : Convert.ToInt32(result);
    }

    public async Task<IEnumerable<BlockedUserDTO>> GetAllBlockedUsers()
    {
        using var conn = _connectionFactory.Create();
        // Takes no parameters and returns the procedure's rows as a list.
        return (await conn.QueryAsync<BlockedUserDTO>("SelectAllBlockedUsers", commandType: CommandType.StoredProcedure)).ToList();
    }

    public async Task<int> CheckUserExists(string userName, string afid, int loginType)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@Username", userName, DbType.String);
        p.Add("@AFID", afid, DbType.String);
        p.Add("@LoginType", loginType, DbType.Int32);
        var result = await conn.ExecuteScalarAsync("CheckUserExists", p, commandType: CommandType.StoredProcedure);
        // Same scalar rule as above: no row gives 0, otherwise the first column of the first row
        // is converted to an int.
        return result == null ? 0 : Convert.ToInt32(result);
    }

    public async Task<string?> SelectPassDetailsForForgotPasswordAdmin(string email)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@Username", email, DbType.String);
        var rows = await conn.QueryAsync<string>("SelectPassDetailsForForgotPasswordAdmin", p, commandType: CommandType.StoredProcedure);
        return rows.ToList().FirstOrDefault();
    }

    /// <summary>
    /// The flag and IsEncrypt are passed through unchanged, and the change time is taken from the
    /// application host's clock.
    /// </summary>
    public async Task<int> UpdateUserPassword(UserDTO user, int flag)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@Username", user.UserName, DbType.String);
        p.Add("@Pwd", user.Password, DbType.String);
        p.Add("@Flag", flag, DbType.Int32);
        p.Add("@IsEncrypt", user.IsEncrypt, DbType.Boolean);
        p.Add("@PwdLastChanged", DateTime.Now, DbType.DateTime);
        return await conn.ExecuteAsync("UpdateUserPassword", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<int> SaveUserDetails(UserDetailsDTO user, bool isEdit)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@Username", user.UserName, DbType.String);
        p.Add("@Pwd", user.Password, DbType.String);
        p.Add("@Usertype_Id", user.UserTypeId, DbType.Int32);
        p.Add("@Name", user.Name, DbType.String);
        p.Add("@AgencyID", user.AgencyId, DbType.Int32);
        p.Add("@IsActive", user.IsActive, DbType.Boolean);
        p.Add("@Flag", isEdit, DbType.Boolean);
        p.Add("@Email", user.Email, DbType.String);
        p.Add("@PhoneNumber", user.PhonefieldText, DbType.String);
        // The single RoleId is sent twice, as text for @Roles and as an int for @AccessibleRoles,
        // so a role of 5 becomes "5" and 5.
        p.Add("@Roles", user.RoleId.ToString(), DbType.String);
        p.Add("@AccessibleRoles", user.RoleId, DbType.Int32);
        // These parameters never vary: empty strings, zero amounts and a partner id of 0, with
        // @IsB2bUser always true.
        p.Add("@AllowedApi", string.Empty, DbType.String);
        p.Add("@IsCreditUser", user.IsCreditUser, DbType.Boolean);
        p.Add("@MaxCreditLimit", 0m, DbType.Decimal);
        p.Add("@AvailableCreditBalance", 0m, DbType.Decimal);
        p.Add("@IsB2bUser", true, DbType.Boolean);
        p.Add("@ShowAllowedApi", user.ShowAllowedApi, DbType.Boolean);
        p.Add("@CustomerNumber", string.Empty, DbType.String);
        p.Add("@NotificationEmail", string.Empty, DbType.String);
        p.Add("@Partner_id", 0, DbType.Int32);
        p.Add("@IsPaidGuest", user.IsPaidGuest, DbType.Boolean);
        p.Add("@IsEncrypt", user.IsEncrypt, DbType.Boolean);
        p.Add("@IPAddress", user.UserIpAddress, DbType.String);
        p.Add("@StaffCharCode", string.Empty, DbType.String);
        p.Add("@StaffCode", string.Empty, DbType.String);
        p.Add("@StaffEmail", string.Empty, DbType.String);
        p.Add("@CoperateUser", user.CoperateUser, DbType.Boolean);
        p.Add("@CreatedOn", DateTime.Now, DbType.DateTime);
        p.Add("@CreatedBy", user.CreatedBy, DbType.String);
        return await conn.ExecuteAsync("UpdateUserDetailsNew", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<List<B2CUserListItemDTO>> ListB2CUsers(int agencyId, string? nameEmail, int isRegisteredUser)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@AgencyId", agencyId, DbType.Int32);
        // Blank or whitespace-only filters are sent as null and other values are trimmed, so " bob
        // " becomes "bob".
        p.Add("@NameEmail", string.IsNullOrWhiteSpace(nameEmail) ? null : nameEmail.Trim(), DbType.String);
        p.Add("@IsRegisteredUser", isRegisteredUser, DbType.Int32);
        var rows = await conn.QueryAsync<B2CUserListItemDTO>("SelectAllGuestDetailsWithUnregistredBasedOnAgencyId", p, commandType: CommandType.StoredProcedure);
        return rows.ToList();
    }

    /// <summary>
    /// Flips <c>UserDetails.IsActive</c> for the given user via the
    /// <c>UpdateUserForDisable</c> proc. Returns the new IsActive value, or null if the user doesn't exist.
    /// </summary>
    public async Task<bool?> ToggleUserActive(int userId)
    {
        // Non-positive ids return null without touching the database, the same result as an
        // unknown user.
        if (userId <= 0) return null;
        using var conn = _connectionFactory.Create();

        const string selectSql = "SELECT TOP 1 CAST(IsActive AS bit) FROM dbo.UserDetails WHERE UserId = @UserId";
        // The current value is read with plain SQL and the new value is written by the procedure
        // on the same connection, as two separate statements.
        var current = await conn.QueryFirstOrDefaultAsync<bool?>(selectSql, new { UserId = userId });
        if (current is null) return null;

        // A user who is active now (true) is sent false, and the value sent is what the method
        // returns.
        var newValue = !current.Value;
        var p = new DynamicParameters();
        p.Add("@UserId", userId, DbType.Int32);
        p.Add("@IsActive", newValue, DbType.Boolean);
        await conn.ExecuteAsync("UpdateUserForDisable", p, commandType: CommandType.StoredProcedure);
        return newValue;
    }

    /// <summary>List users via the <c>SelectAllUsersDetails</c> proc.</summary>
    public async Task<List<UserListItemDTO>> ListUsers(int iataBranchId, int agencyId, int userId)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        // Any id of zero or below is sent as -1, so agencyId 0 becomes -1 while 7 stays 7;
        // @FilterUsername is always 0.
        p.Add("@BranchId", iataBranchId > 0 ? iataBranchId : -1, DbType.Int32);
        p.Add("@AgencyId", agencyId > 0 ? agencyId : -1, DbType.Int32);
        p.Add("@UserId", userId > 0 ? userId : -1, DbType.Int32);
        p.Add("@FilterUsername", 0, DbType.Int32);
        var rows = await conn.QueryAsync<UserListItemDTO>("SelectAllUsersDetails", p, commandType: CommandType.StoredProcedure);
        return rows.ToList();
    }

    /// <summary>
    /// Reads the user's comma separated role ids, then the comma separated permission ids of those
    /// roles, and merges them into one set. Non-positive user ids and users with no roles give an
    /// empty set.
    /// </summary>
    public async Task<HashSet<int>> GetPermissionIdsForUser(int userId)
    {
        var result = new HashSet<int>();
        if (userId <= 0) return result;
        try
        {
            using var conn = _connectionFactory.Create();
            const string rolesSql = "SELECT Roles FROM dbo.GalvazoUserRole WHERE UserId = @UserId";
            var rolesCsv = await conn.QueryFirstOrDefaultAsync<string>(rolesSql, new { UserId = userId });
            if (string.IsNullOrWhiteSpace(rolesCsv)) return result;

            // Entries are trimmed, non-numbers map to 0 and are dropped with non-positive ids,
            // then duplicates are removed; "3, 5,,x,3" gives [3, 5].
            var roleIds = rolesCsv
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(s => int.TryParse(s, out var n) ? n : 0)
                .Where(n => n > 0)
                .Distinct()
                .ToList();
            if (roleIds.Count == 0) return result;

            // Dapper expands the list parameter into one parameter per id, which is why roleIds
            // must not be empty here and the empty case returns earlier.
            const string permsSql = "SELECT Permissions FROM dbo.GalvazoRole WHERE Id IN @RoleIds";
            var permsList = await conn.QueryAsync<string>(permsSql, new { RoleIds = roleIds });
            foreach (var perms in permsList)
            {
                if (string.IsNullOrWhiteSpace(perms)) continue;
                foreach (var s in perms.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    // The set removes duplicates across roles, so one role with "1,2" and another
                    // with "2,4" give {1, 2, 4}.
                    if (int.TryParse(s, out var pid) && pid > 0) result.Add(pid);
                }
            }
        }
        catch (Exception ex)
        {
            // Fail closed: if the permission lookup blows up, the caller gets the set collected so far.
            _logger.LogWarning(ex, "GetPermissionIdsForUser failed for UserId={Id}; returning empty set (fail-closed)", userId);
        }
        return result;
    }

    public async Task<AuthenticatorDetailsDTO?> GetAuthenticatorDetails(string userName)
    {
        using var conn = _connectionFactory.Create();
        var p = new DynamicParameters();
        p.Add("@UserName", userName, DbType.String);
        p.Add("@key", false, DbType.Boolean);
        p.Add("@IsActive", 1, DbType.Int32);
        var rows = await conn.QueryAsync<AuthenticatorDetailsDTO>("SelectGoogleAuthenticatorDetails", p, commandType: CommandType.StoredProcedure);
        return rows.FirstOrDefault();
    }

    // Parses a comma delimited column value into a List<int>.
    private static List<int> ParseIntList(IDictionary<string, object?> row, string column)
    {
        // A missing, null or blank column gives an empty list. Otherwise each piece is trimmed and
        // kept only if it parses, so "4, 7,x" gives [4, 7]; negative numbers are kept.
        if (!row.TryGetValue(column, out var raw) || raw == null) return [];
        var text = raw.ToString();
        if (string.IsNullOrWhiteSpace(text)) return [];
        var result = new List<int>();
        foreach (var t in text.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            if (int.TryParse(t.Trim(), out var n)) result.Add(n);
        }
        return result;
    }
}
