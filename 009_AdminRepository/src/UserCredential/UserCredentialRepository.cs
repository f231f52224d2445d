/*
 * Looks up a user's credential record and its linked logins through one stored procedure, and
 * updates a password through another. Each call opens its own connection from the injected factory
 * and disposes it. GetUserCredentials reads two result sets in order: the first row of the first
 * set becomes the credential, and every row of the second set becomes a login on it. The two
 * private mappers copy columns by name from Dapper's dynamic rows. Any DTO property whose column
 * is absent or null keeps its default.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;
using System.Data.Common;
using System.Dynamic;

namespace Admin.Repository.UserCredential;

public class UserCredentialRepository : IUserCredentialRepository
{
    /// <summary>
    /// Every public method calls Create on this factory and disposes the connection when it
    /// returns, so no connection is shared between calls.
    /// </summary>
    private readonly IDbConnectionFactory _connectionFactory;

    public UserCredentialRepository(IDbConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public async Task<UserCredentialDTO?> GetUserCredentials(string userName)
    {
        using DbConnection conn = _connectionFactory.Create();

        var parameters = new DynamicParameters();
        parameters.Add("@Username", userName, DbType.String);

        // Both result sets arrive on one reader. Because multi is declared after conn, it is
        // disposed first, before the connection is released.
        using var multi = await conn.QueryMultipleAsync(
            "SelectUserCredentialssByUserName",
            parameters,
            commandType: CommandType.StoredProcedure);

        UserCredentialDTO? credential = null;

        try
        {
            // Only the first row is used, and any further rows in the first set are ignored. An
            // InvalidOperationException while reading ends the lookup with null, the same result
            // as no matching user.
            var row = (await multi.ReadAsync()).FirstOrDefault();
            if (row != null)
            {
                credential = MapCredential((IDictionary<string, object?>)row);
            }
        }
        catch (InvalidOperationException)
        {
            return null;
        }

        if (credential is null)
        {
            return null;
        }

        // The second set is read only when the procedure returned one. A failure partway through
        // keeps the logins already added and still returns the credential.
        if (!multi.IsConsumed)
        {
            try
            {
                var rows = await multi.ReadAsync();
                foreach (var loginRow in rows)
                {
                    // Dapper's dynamic rows implement IDictionary, which lets the mappers probe
                    // columns by name instead of binding to fixed properties.
                    credential.Logins.Add(MapLogin((IDictionary<string, object?>)loginRow));
                }
            }
            catch
            {
                // Logins are optional in sp results – skip gracefully.
            }
        }

        return credential;
    }

    private static UserCredentialDTO MapCredential(IDictionary<string, object?> row)
    {
        var cred = new UserCredentialDTO();

        // A value that Convert cannot handle throws FormatException or InvalidCastException. The
        // credential path does not catch these, so they leave GetUserCredentials.
        if (row.TryGetValue("UserId", out var userId) && userId != null)
        {
            cred.UserId = Convert.ToInt64(userId);
        }

        if (row.TryGetValue("UserName", out var userName) && userName != null)
        {
            cred.UserName = userName.ToString();
        }

        if (row.TryGetValue("UserType", out var userType) && userType != null)
        {
            cred.UserType = Convert.ToInt32(userType);
        }

        if (row.TryGetValue("IsB2bUser", out var isB2b) && isB2b != null)
        {
            cred.IsB2bUser = Convert.ToBoolean(isB2b);
        }

        if (row.TryGetValue("HashPassword", out var hash) && hash != null)
        {
            cred.HashPassword = hash.ToString();
        }

        if (row.TryGetValue("Email", out var email) && email != null)
        {
            cred.Email = email.ToString() ?? string.Empty;
        }

        if (row.TryGetValue("PhoneNumber", out var phone) && phone != null)
        {
            cred.PhoneNumber = phone.ToString();
        }

        if (row.TryGetValue("IsActive", out var isActive) && isActive != null)
        {
            cred.IsActive = Convert.ToBoolean(isActive);
        }

        return cred;
    }

    private static UserLoginsDTO MapLogin(IDictionary<string, object?> row)
    {
        var login = new UserLoginsDTO();

        if (row.TryGetValue("UserId", out var userId) && userId != null)
        {
            login.UserId = Convert.ToInt64(userId);
        }

        if (row.TryGetValue("UserExtendedId", out var extended) && extended != null)
        {
            login.UserExtendedId = Convert.ToInt64(extended);
        }

        if (row.TryGetValue("LoginType", out var loginType) && loginType != null)
        {
            login.LoginType = Convert.ToInt32(loginType);
        }

        if (row.TryGetValue("Token", out var token) && token != null)
        {
            login.Token = token.ToString() ?? string.Empty;
        }

        return login;
    }

    /// <summary>
    /// The password string goes to the procedure exactly as given. The affected-row count is
    /// discarded, so callers get no signal when no user matches.
    /// </summary>
    public async Task UpdateUserPasswordByUserName(string userName, string password)
    {
        using DbConnection conn = _connectionFactory.Create();

        var parameters = new DynamicParameters();
        parameters.Add("@Username", userName, DbType.String);
        parameters.Add("@Password", password, DbType.String);

        await conn.ExecuteAsync(
            "UpdateUserPasswordByUserName",
            parameters,
            commandType: CommandType.StoredProcedure);
    }
}
