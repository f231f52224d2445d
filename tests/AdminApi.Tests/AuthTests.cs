/*
 * Sign in, current user and sign out through the stand-in, and the permission gate.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Exercises sign-in, the current-user call, sign-out, password storage and the permission gate of
/// the admin API over HTTP. Every test takes its clients from one shared AdminApiFactory. xUnit
/// hands the same instance to all tests in the class, so users, roles and agencies inserted through
/// its database by one test stay visible to the tests that run after it. SignIn returns a client
/// that already carries a session, while CreateClient gives a bare client whose raw status codes
/// and bodies can be read.
/// </summary>
public class AuthTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public AuthTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Sign_in_me_and_sign_out()
    {
        // With no arguments SignIn signs in as the seeded admin, whose user name the me call then
        // returns.
        var client = await _factory.SignIn();
        var me = await client.Post("/api/auth/me");
        Assert.Equal("admin", me.GetProperty("data").GetProperty("user").GetProperty("userName").GetString());
        // Permissions come back as names rather than ids, and the admin's set is expected to
        // include View Agency.
        var permissions = me.GetProperty("data").GetProperty("permissions").EnumerateArray().Select(p => p.GetString()).ToList();
        Assert.Contains("View Agency", permissions);

        await client.Post("/api/auth/logout");
        // The raw PostAsync is used so the status code can be read: the same client, after logout,
        // gets 401, so sign-out ends the session that client held.
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.PostAsync("/api/auth/me", null)).StatusCode);
    }

    [Fact]
    public async Task A_legacy_hash_is_stored_salted_at_sign_in_and_still_signs_in()
    {
        // The first sign-in stores the admin's password in the PBKDF2$ form.
        await _factory.SignIn();
        var stored = _factory.StoredPassword("admin");
        Assert.StartsWith("PBKDF2$", stored);
        // A second sign-in has to verify against that stored form and must leave it byte-for-byte
        // unchanged, so the hash is not rewritten on every login.
        await _factory.SignIn();
        Assert.Equal(stored, _factory.StoredPassword("admin"));
    }

    [Theory]
    [InlineData("admin", "wrong", "INCORRECT_PASSWORD")]
    [InlineData("nobody", "wrong", "INVALID_CREDENTIALS")]
    public async Task Wrong_credentials_answer_401_with_their_code(string user, string password, string code)
    {
        // The two rows separate a known user with a wrong password from an unknown user name; both
        // get 401, and only the code field tells them apart.
        var response = await _factory.CreateClient().PostAsJsonAsync("/api/auth/login", new { userName = user, password });
        Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
        Assert.Equal(code, JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("code").GetString());
    }

    [Fact]
    public async Task Empty_password_is_refused()
    {
        // An empty password gets 400 rather than the 401 a wrong password gets, and the body still
        // carries success false.
        var response = await _factory.CreateClient().PostAsJsonAsync("/api/auth/login", new { userName = "admin", password = "" });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.False(JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("success").GetBoolean());
    }

    [Fact]
    public async Task A_role_without_the_permission_gets_403()
    {
        // Seeds a role with an empty permission list, an agency and a user holding that role;
        // SignIn with only the user name succeeds, so this stored hash matches the fixture's
        // default password.
        _factory.Database.RunScript("""
            INSERT INTO GalvazoRole (Id, RoleName, Permissions) VALUES (50, 'Clerk', '');
            INSERT INTO AgencyDetails (AgencyId, AgencyName, IATABranchId) VALUES (51, 'Clerk Travel', 1);
            INSERT INTO UserDetails (UserId, UserName, Password, Name, IATABranchId, AgencyId)
              VALUES (50, 'clerk', '09a458b9c2a43317a67c4088703393dc4522abadb055fd651c184cad5186e24a', 'Clerk', 1, '51');
            INSERT INTO GalvazoUserRole (UserId, Roles) VALUES (50, '50');
            """);
        var clerk = await _factory.SignIn("clerk");
        // The signed-in user carries its agency's name.
        Assert.Equal("Clerk Travel", (await clerk.Post("/api/auth/me")).Data().GetProperty("user").GetProperty("agencyName").GetString());
        // With no permissions in its role, the clerk is refused the currency list with 403, while
        // the admin is allowed the same request, so the gate checks a permission and not merely a
        // session.
        Assert.Equal(HttpStatusCode.Forbidden, (await clerk.PostAsJsonAsync("/api/currency/list", new { })).StatusCode);
        var admin = await _factory.SignIn();
        Assert.Equal(HttpStatusCode.OK, (await admin.PostAsJsonAsync("/api/currency/list", new { })).StatusCode);
    }
}
