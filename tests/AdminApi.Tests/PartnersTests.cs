/*
 * Partners and users: permissions, roles, users (and signing in as one), agencies, branch units,
 * branches, staff messages, target incentives and corporate users, each saved, read, switched and
 * deleted through the API, and the rules they rest on (validation, duplicates, a role's permissions
 * and the own-branch scope). PartnersHttp holds the seed and the permission look-up that the
 * Partners* and Payments* classes share.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Drives the partner and user administration endpoints end to end over HTTP: permissions, roles,
/// users and guests, agencies, branch units and branches, staff messages, target incentives and
/// corporate users. Seed holds shared reference rows, and each test class runs it from its
/// constructor; since xUnit builds a new class instance for every test, the script runs before each
/// test, and INSERT OR IGNORE turns the repeats into no-ops. PermissionId finds a permission's id
/// by its name in the admin's list, so tests do not hard-code catalog ids. Rows created by one test
/// remain in the fixture's shared database for later tests of the same class.
/// </summary>
public static class PartnersHttp
{
    /// <summary>Companies, two branches of company 1, agencies (10 and 12 in branch 1, 11 in branch 2) and their accounts.</summary>
    public const string Seed = """
        INSERT OR IGNORE INTO Organisation (CompanyId, CompanyName) VALUES (1, 'Galvazo Travel'), (2, 'Other Co');
        INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName, CompanyId, CurrencyCode, DecimalPoints) VALUES
          (1, 'Kuwait City', 1, 'KWD', 3), (2, 'Dubai', 1, 'AED', 2);
        INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName, IATABranchId, CustomerType, Email, DefaultCurrency, Accountnumber) VALUES
          (10, 'Sky Travels', 1, 1, 'sky@example.com', 'KWD', 'ACC10'), (11, 'Desert Tours', 2, 3, 'dt@example.com', 'AED', 'ACC11'),
          (12, 'Walk-in Guests', 1, 2, NULL, NULL, NULL);
        INSERT OR IGNORE INTO AgencyAccounts (AgencyAccountsID, AgencyId, AvailableCreditBalance, AvailableDepositBalance, IsActiveCreditLimit)
          VALUES (1, 10, 100, 50, 1);
        """;

    /// <summary>The id of the catalog permission of that name.</summary>
    public static async Task<int> PermissionId(HttpClient admin, string name)
        => (await admin.Post("/api/permissions/list")).Rows().Single(p => p.GetProperty("name").GetString() == name).GetProperty("id").GetInt32();
}

/// <summary>
/// Covers permissions, roles, users and guest records; each test signs in afresh as admin, and the
/// names it creates stay in the shared database for the class's later tests.
/// </summary>
public class PartnersAccessTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PartnersAccessTests(AdminApiFactory factory)
    {
        _factory = factory;
        // Runs before every test in this class; the OR IGNORE inserts make repeated runs harmless.
        _factory.Database.RunScript(PartnersHttp.Seed);
    }

    [Fact]
    public async Task Permissions_save_list_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        var saved = await admin.Post("/api/permissions/save", new { name = "Export Reports", alias = "Export", description = "May export", isActive = true });
        // A create returns the new id inside data, and that id drives every later call in this
        // test.
        var id = saved.Data().GetProperty("id").GetInt32();
        Assert.Equal("Permission created.", saved.DataMessage());

        var row = (await admin.Post("/api/permissions/list")).Rows().Single(p => p.GetProperty("id").GetInt32() == id);
        Assert.Equal("Export", row.GetProperty("alias").GetString());
        Assert.True(row.GetProperty("isActive").GetBoolean());

        // A save that carries an id updates that permission in place; only the name changes here.
        await admin.Post("/api/permissions/save", new { id, name = "Export All Reports", isActive = true });
        // The toggle returns the new active state; it reads false because the save just set
        // isActive to true.
        Assert.False((await admin.Post($"/api/permissions/{id}/toggle")).Data().GetBoolean());
        row = (await admin.Post("/api/permissions/list")).Rows().Single(p => p.GetProperty("id").GetInt32() == id);
        Assert.Equal("Export All Reports", row.GetProperty("name").GetString());
        Assert.False(row.GetProperty("isActive").GetBoolean());

        (await admin.Delete($"/api/permissions/{id}")).Result(true, "Deleted.");
        // After the delete the row is gone from the list entirely, rather than listed as inactive.
        Assert.DoesNotContain((await admin.Post("/api/permissions/list")).Rows(), p => p.GetProperty("id").GetInt32() == id);
    }

    [Fact]
    public async Task Permission_rules_name_parent_and_children()
    {
        var admin = await _factory.SignIn();
        (await admin.Post("/api/permissions/save", new { name = "" })).Result(false, "Name is required.");
        // A parent is created first so the self-parent and child-count rules below have a real id
        // to refer to.
        var parent = (await admin.Post("/api/permissions/save", new { name = "Parent", isActive = true })).Data().GetProperty("id").GetInt32();
        (await admin.Post("/api/permissions/save", new { id = parent, name = "Parent", parentId = parent })).Result(false, "A permission cannot be its own parent.");
        // Giving the parent exactly one child makes its delete refuse, and the count in the
        // message reads 1; an id of 0 is refused as invalid before any lookup.
        await admin.Post("/api/permissions/save", new { name = "Child", parentId = parent, isActive = true });
        (await admin.Delete($"/api/permissions/{parent}")).Result(false, "This permission has 1 child row(s). Delete or reparent them first.");
        (await admin.Delete("/api/permissions/0")).Result(false, "Invalid id.");
    }

    [Fact]
    public async Task Roles_save_read_edit_assign_and_delete()
    {
        var admin = await _factory.SignIn();
        // Roles are saved with mode Add or Edit, and permissionList is a comma-separated string of
        // permission ids.
        var saved = await admin.Post("/api/roles/save", new { mode = "Add", name = "Auditor", description = "Reads", customerTypeId = 3, permissionList = "32" });
        var id = saved.Data().GetProperty("id").GetInt32();
        Assert.Equal("Role created successfully", saved.GetProperty("message").GetString());

        var role = (await admin.Post($"/api/roles/{id}")).Data();
        Assert.Equal("Auditor", role.GetProperty("name").GetString());
        Assert.Equal("Reads", role.GetProperty("description").GetString());
        Assert.Equal(3, role.GetProperty("customerTypeId").GetInt32());
        // Because the role was saved with customerTypeId 3, it is listed for agency type 3.
        Assert.Contains((await admin.Post("/api/roles/byagencytype/3")).Rows(), r => r.GetProperty("id").GetInt32() == id);

        // The Edit save changes the description; its permission list is replaced by the management
        // save that follows.
        await admin.Post("/api/roles/save", new { mode = "Edit", id, name = "Auditor", description = "Reads all", customerTypeId = 3, permissionList = "32" });
        // The management save takes the ids as an array: 33, 32, 32, 7 is read back as the string
        // 7,32,33, so duplicates are dropped and the ids are sorted ascending before being stored.
        await admin.Post("/api/roles/management/save", new { roleId = id, permissions = new[] { 33, 32, 32, 7 } });
        role = (await admin.Post($"/api/roles/{id}")).Data();
        Assert.Equal("Reads all", role.GetProperty("description").GetString());
        Assert.Equal("7,32,33", role.GetProperty("permissions").GetString());

        Assert.True((await admin.Delete($"/api/roles/{id}")).Success());
        // After the delete, the role is absent from the full role list.
        Assert.DoesNotContain((await admin.Post("/api/roles/list")).Rows(), r => r.GetProperty("id").GetInt32() == id);
    }

    [Fact]
    public async Task Role_rules_name_required_unique_and_held_role_kept()
    {
        // A name of only a space counts as missing.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/roles/save", new { mode = "Add", name = " " })).Fails("Name is required");
        // Creates the role that the next two checks collide with.
        await admin.Post("/api/roles/save", new { mode = "Add", name = "Cashier" });
        (await admin.Post("/api/roles/save", new { mode = "Add", name = "cashier" })).Fails("A role with this name already exists");
        // Uniqueness ignores case: the lower-case save fails, and nameavailable reports the
        // upper-case spelling as taken.
        Assert.False((await admin.Post("/api/roles/nameavailable", new { name = "CASHIER" })).Data().GetProperty("unique").GetBoolean());
        // The seeded admin holds role 1.
        (await admin.Delete("/api/roles/1")).Fails("Role cannot be deleted as it is attached to a user");
    }

    [Fact]
    public async Task Users_create_list_sign_in_with_role_permissions_and_deactivate()
    {
        var admin = await _factory.SignIn();
        // The View Agency id is looked up by name, so the role gets exactly that one permission.
        var viewAgency = await PartnersHttp.PermissionId(admin, "View Agency");
        // The role is saved with customer type 1, the same type the seed gives agency 10, and it
        // is then offered among the roles for agency 10.
        var role = (await admin.Post("/api/roles/save", new { mode = "Add", name = "Agent desk", customerTypeId = 1, permissionList = $"{viewAgency}" })).Data()
            .GetProperty("id").GetInt32();
        Assert.Contains((await admin.Post("/api/users/roles/10")).Rows(), r => r.GetProperty("roleId").GetInt32() == role);

        // The email becomes the user's user name, and neither a branch nor a user name is passed.
        var saved = await admin.Post("/api/users/save", new
        {
            name = "Dana Desk", email = "dana@example.com", phone = "5551234", agencyId = 10, roleId = role, isActive = true,
            password = "Dana@123", rePassword = "Dana@123"
        });
        Assert.Equal("User created", saved.GetProperty("message").GetString());
        // The new user's password is stored in the PBKDF2$ form from the start.
        Assert.StartsWith("PBKDF2$", _factory.StoredPassword("dana@example.com"));
        var user = (await admin.Post("/api/users/list", new { agencyId = 10 })).Rows().Single(u => u.GetProperty("userName").GetString() == "dana@example.com");
        Assert.Equal("Agent desk", user.GetProperty("roleName").GetString());
        Assert.Equal("Sky Travels", user.GetProperty("agencyName").GetString());
        // Branch 1 is not in the request; it comes from agency 10's IATABranchId in the seed.
        Assert.Equal(1, user.GetProperty("iataBranchId").GetInt32());
        var userId = user.GetProperty("userId").GetInt32();

        // Edited without a password: the stored one still signs in.
        await admin.Post("/api/users/save", new { userId, name = "Dana D.", email = "dana@example.com", phone = "5559999", agencyId = 10, roleId = role, isActive = true });
        // The sign-in uses the password given at creation, after an edit that sent none.
        var dana = await _factory.SignIn("dana@example.com", "Dana@123");
        var me = (await dana.Post("/api/auth/me")).Data();
        Assert.Equal("Dana D.", me.GetProperty("user").GetProperty("name").GetString());
        // The me call shows the edited name and exactly the one permission of the role.
        Assert.Equal(new[] { "View Agency" }, me.GetProperty("permissions").EnumerateArray().Select(p => p.GetString()));
        Assert.Equal(HttpStatusCode.OK, (await dana.PostAsJsonAsync("/api/agencies/list", new { })).StatusCode);
        // View Agency opens the agency list, but the user list needs a permission this role lacks,
        // hence 403.
        Assert.Equal(HttpStatusCode.Forbidden, (await dana.PostAsJsonAsync("/api/users/list", new { })).StatusCode);

        // The role's permissions decide: granted, the next sign-in may list users.
        await admin.Post("/api/roles/management/save", new { roleId = role, permissions = new[] { viewAgency, await PartnersHttp.PermissionId(admin, "View All user list") } });
        // A fresh sign-in is taken before the user-list call is tried again.
        dana = await _factory.SignIn("dana@example.com", "Dana@123");
        Assert.Equal(HttpStatusCode.OK, (await dana.PostAsJsonAsync("/api/users/list", new { })).StatusCode);

        // The toggle answers with isEnabled, false here because the user was created active.
        Assert.False((await admin.Post($"/api/users/{userId}/toggleactive")).Data().GetProperty("isEnabled").GetBoolean());
        Assert.False((await admin.Post("/api/users/list", new { userId })).Rows().Single().GetProperty("isActive").GetBoolean());
        // A bare client signs in with the correct password and is still refused with 401; the body
        // carries USER_DEACTIVATED.
        var refused = await _factory.CreateClient().PostAsJsonAsync("/api/auth/login", new { userName = "dana@example.com", password = "Dana@123" });
        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
        Assert.Contains("USER_DEACTIVATED", await refused.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task A_customer_type_0_user_passes_every_permission_gate()
    {
        // A role without permissions: customer type 0 bypasses the gate, type 1 does not.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO GalvazoRole (Id, RoleName, Permissions) VALUES (60, 'Empty', '');
            INSERT OR IGNORE INTO UserDetails (UserId, UserName, Password, Name, IATABranchId, CustomerType) VALUES
              (60, 'root', '09a458b9c2a43317a67c4088703393dc4522abadb055fd651c184cad5186e24a', 'Root', 1, '0'),
              (61, 'plain', '09a458b9c2a43317a67c4088703393dc4522abadb055fd651c184cad5186e24a', 'Plain', 1, '1');
            INSERT OR IGNORE INTO GalvazoUserRole (UserId, Roles) VALUES (60, '60'), (61, '60');
            """);
        // Both users hold the same permission-less role 60, so only the CustomerType column,
        // stored as text '0' or '1', differs between them.
        var root = await _factory.SignIn("root");
        // The me call exposes the bypass as bypassNavFilter.
        Assert.True((await root.Post("/api/auth/me")).Data().GetProperty("bypassNavFilter").GetBoolean());
        Assert.Equal(HttpStatusCode.OK, (await root.PostAsJsonAsync("/api/users/list", new { })).StatusCode);
        var plain = await _factory.SignIn("plain");
        // The type 1 user with the same empty role is refused the user list.
        Assert.Equal(HttpStatusCode.Forbidden, (await plain.PostAsJsonAsync("/api/users/list", new { })).StatusCode);
    }

    [Fact]
    public async Task User_save_rules()
    {
        var admin = await _factory.SignIn();
        // Builds a user body with role 1 in the given agency; null passwords are sent as JSON
        // nulls.
        object User(string email, int agencyId, string? password, string? rePassword) =>
            new { name = "Sam", email, phone = "5551234", agencyId, roleId = 1, password, rePassword };
        (await admin.Post("/api/users/save", User("sam@example.com", 10, "a1", "b2"))).Fails("Passwords do not match");
        (await admin.Post("/api/users/save", User("sam@example.com", 10, null, null))).Fails("Password is required");
        (await admin.Post("/api/users/save", User("sam@example.com", 99, "a1", "a1"))).Fails("Agency not found");
        // This first save succeeds, so the identical save that follows hits the duplicate-user
        // rule.
        await admin.Post("/api/users/save", User("sam@example.com", 10, "a1", "a1"));
        (await admin.Post("/api/users/save", User("sam@example.com", 10, "a1", "a1"))).Fails("User sam@example.com already exists");
        // Agency id 0 is turned away with status 400, read from the raw response, while an unknown
        // non-zero agency (99) only gets the Agency not found message.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync("/api/users/save", User("sam2@example.com", 0, "a1", "a1"))).StatusCode);
        (await admin.Post("/api/users/0/toggleactive")).Fails("User 0 not found");
    }

    [Fact]
    public async Task B2c_users_filter_by_agency_registration_and_name()
    {
        // Seeds two guests in agency 10, guest 1 with a UserId and guest 2 without, and guest 3 in
        // agency 11.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO GuestDetails (PassengerId, AgencyId, FirstName, LastName, EmailID, UserId) VALUES
              (1, 10, 'Reem', 'Ali', 'reem@example.com', 77), (2, 10, 'Omar', 'Saleh', 'omar@example.com', NULL), (3, 11, 'Rana', 'X', 'r@x.com', 5);
            """);
        var admin = await _factory.SignIn();
        // With only the agency filter, just guest 1 comes back, so by default only guests with a
        // UserId are listed.
        Assert.Equal(new[] { 1 }, (await admin.Post("/api/users/b2c", new { agencyId = 10 })).Rows().Select(g => g.GetProperty("passengerId").GetInt32()));
        // isRegisteredUser 0 picks the guest without a UserId, and the space-padded search text
        // still matches, so it is trimmed before matching.
        Assert.Equal(new[] { 2 }, (await admin.Post("/api/users/b2c", new { agencyId = 10, isRegisteredUser = 0, nameEmail = " omar " })).Rows()
            .Select(g => g.GetProperty("passengerId").GetInt32()));
    }
}

/// <summary>
/// Covers agencies and their pickers, branch units and branches, including the own-branch and
/// own-agency scopes a role permission can impose.
/// </summary>
public class PartnersOrganizationTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PartnersOrganizationTests(AdminApiFactory factory)
    {
        _factory = factory;
        // Same per-test seed as the other classes; OR IGNORE keeps repeats harmless.
        _factory.Database.RunScript(PartnersHttp.Seed);
    }

    [Fact]
    public async Task Agencies_list_filter_read_and_pickers()
    {
        // Adds an active gateway and an inactive one, an API credential reaching branch 1 through
        // hap 4, and one currency with rate rows in both branches.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO PaymentGateway (PaymentGatewayId, Name, DisplayName, IsActive) VALUES (2, 'KnetPaymentGateway', 'KNET', 1), (9, 'Old', NULL, 0);
            INSERT OR IGNORE INTO APIMaster (APIId, APIName, TransactionTypeId) VALUES (7, 'Amadeus', 1);
            INSERT OR IGNORE INTO APICredentials (id, HapId, APIId, Key, Value, Active) VALUES (1, 4, 7, 'Credential Name', 'Amadeus KWI', 1);
            INSERT OR IGNORE INTO APIBranchHap (Id, HapId, IATABranchId) VALUES (1, 4, 1);
            INSERT OR IGNORE INTO CurrencyMaster (CurrencyCode, Currency) VALUES ('KWD', 'Kuwaiti Dinar');
            INSERT OR IGNORE INTO CurrencyRateDetail (Currency_MainId, CurrencyCode, IATABranchId) VALUES (1, 'KWD', 1), (2, 'KWD', 2);
            """);
        var admin = await _factory.SignIn();
        // Type 2 (B2C) agencies are hidden; newest first.
        Assert.Equal(new[] { 11, 10 }, (await admin.Post("/api/agencies/list", new { })).Rows().Select(a => a.GetProperty("agencyId").GetInt32()));
        // The padded, upper-case name filter matches only agency 10, so it is trimmed and compared
        // without regard to case.
        var sky = (await admin.Post("/api/agencies/list", new { agencyName = " SKY " })).Rows().Single();
        Assert.Equal("Kuwait City", sky.GetProperty("branchName").GetString());
        // The agency's branch is joined in by name, and customer type 1 is shown as the text
        // TravelAgent.
        Assert.Equal("TravelAgent", sky.GetProperty("customerTypeName").GetString());
        // The branch filter 2 keeps only agency 11, the one seeded in that branch.
        Assert.Equal(new[] { 11 }, (await admin.Post("/api/agencies/list", new { iataBranchId = 2 })).Rows().Select(a => a.GetProperty("agencyId").GetInt32()));

        // Reading one agency joins its company and its branch's currency code, and the deposit
        // balance of 50 comes from the AgencyAccounts row.
        var agency = (await admin.Post("/api/agencies/10")).Data();
        Assert.Equal("Galvazo Travel", agency.GetProperty("companyName").GetString());
        Assert.Equal("KWD", agency.GetProperty("iataCurrencyCode").GetString());
        Assert.Equal(50, agency.GetProperty("availableDepositBalance").GetDecimal());
        (await admin.Post("/api/agencies/99")).Fails("Agency 99 not found");

        // Company 1's branches come back ordered by name.
        Assert.Equal(new[] { "Dubai", "Kuwait City" }, (await admin.Post("/api/agencies/branches/1")).Rows().Select(b => b.GetProperty("branchName").GetString()));
        // A hap lists the Value of the credential row whose Key is Credential Name, with the
        // branch found through APIBranchHap.
        var hap = (await admin.Post("/api/agencies/haps")).Rows().Single();
        Assert.Equal("Amadeus KWI", hap.GetProperty("credentialName").GetString());
        Assert.Equal("Kuwait City", hap.GetProperty("branchName").GetString());
        // Only the active gateway is listed, under its display name; the inactive id 9 is left
        // out.
        Assert.Equal(new[] { "KNET" }, (await admin.Post("/api/agencies/paymentgateways")).Rows().Select(g => g.GetProperty("displayName").GetString()));
        var lookups = (await admin.Post("/api/agencies/lookups")).Data();
        // Both seeded companies are offered.
        Assert.Equal(2, lookups.GetProperty("companies").GetArrayLength());
        // KWD has rate rows in two branches but appears once among the currencies, so the currency
        // list has no duplicates.
        Assert.Equal(new[] { "Kuwaiti Dinar" }, lookups.GetProperty("currencies").EnumerateArray().Select(c => c.GetProperty("currency").GetString()));
    }

    [Fact]
    public async Task Agency_save_and_logo_rules()
    {
        var admin = await _factory.SignIn();
        // A blank agency name is rejected with status 400, and the message appears in the raw
        // body.
        var blank = await admin.PostAsJsonAsync("/api/agencies/save", new { agencyName = "", iataBranchId = 1, customerType = 1 });
        Assert.Equal(HttpStatusCode.BadRequest, blank.StatusCode);
        Assert.Contains("Agency name is required", await blank.Content.ReadAsStringAsync());
        (await admin.Post("/api/agencies/save", new { agencyName = "A", iataBranchId = 1, customerType = 1, isActiveCreditLimit = true })).Fails("Credit limit is required when Credit is active");
        (await admin.Post("/api/agencies/save", new { agencyName = "A", iataBranchId = 0, customerType = 1 })).Fails("Main branch is required");
        (await admin.Post("/api/agencies/save", new { agencyName = "A", iataBranchId = 1, customerType = 0 })).Fails("Agency type is required");

        // A two-byte .bmp file is sent as the multipart field file, and the refusal names only
        // PNG, JPG and GIF.
        using var form = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 1, 2 }), "file", "logo.bmp" } };
        var response = await admin.PostAsync("/api/agencies/10/logo", form);
        JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.Fails("Only PNG / JPG / GIF allowed");
    }

    [Fact]
    public async Task A_branch_scoped_user_sees_only_its_branch_agencies()
    {
        var admin = await _factory.SignIn();
        // The scope comes from a permission created here by this exact name, given to the role
        // alongside View Agency.
        var ownBranch = (await admin.Post("/api/permissions/save", new { name = "View Own Branch", isActive = true })).Data().GetProperty("id").GetInt32();
        var role = (await admin.Post("/api/roles/save", new
        {
            mode = "Add", name = "Branch clerk", customerTypeId = 1, permissionList = $"{await PartnersHttp.PermissionId(admin, "View Agency")},{ownBranch}"
        })).Data().GetProperty("id").GetInt32();
        // The user is placed in agency 10, so its branch is 1.
        await admin.Post("/api/users/save", new { name = "Bea", email = "bea@example.com", phone = "5551234", agencyId = 10, roleId = role, password = "Bea@1234", rePassword = "Bea@1234" });

        var bea = await _factory.SignIn("bea@example.com", "Bea@1234");
        // Branch 1 is forced whatever branch is asked for, and another branch's agency reads as not found.
        Assert.Equal(new[] { 10 }, (await bea.Post("/api/agencies/list", new { iataBranchId = 2 })).Rows().Select(a => a.GetProperty("agencyId").GetInt32()));
        (await bea.Post("/api/agencies/11")).Fails("Agency 11 not found");
        // The user's own-branch agency can still be read.
        Assert.True((await bea.Post("/api/agencies/10")).Success());
        // The admin, without the scope, still sees both agencies, so the restriction belongs to
        // the user's role and not to the data.
        Assert.Equal(new[] { 11, 10 }, (await admin.Post("/api/agencies/list", new { })).Rows().Select(a => a.GetProperty("agencyId").GetInt32()));
    }

    [Fact]
    public async Task An_agency_scoped_user_is_kept_to_its_agencies()
    {
        var admin = await _factory.SignIn();
        // Own-agency scope again comes from a permission created here by name.
        var ownAgency = (await admin.Post("/api/permissions/save", new { name = "View Own Agency", isActive = true })).Data().GetProperty("id").GetInt32();
        var role = (await admin.Post("/api/roles/save", new
        {
            mode = "Add", name = "Agency clerk", customerTypeId = 1, permissionList = $"{await PartnersHttp.PermissionId(admin, "View Agency")},{ownAgency}"
        })).Data().GetProperty("id").GetInt32();
        await admin.Post("/api/users/save", new { name = "Cy", email = "cy@example.com", phone = "5551234", agencyId = 10, roleId = role, password = "Cy@12345", rePassword = "Cy@12345" });

        // The user's agency is 10, so asking for agency 11 is refused outright rather than
        // returning an empty list.
        var cy = await _factory.SignIn("cy@example.com", "Cy@12345");
        (await cy.Post("/api/agencies/list", new { agencyId = 11 })).Fails("You are not allowed to view this agency.");
        // With no filter, the list narrows to the user's own agency.
        Assert.Equal(new[] { 10 }, (await cy.Post("/api/agencies/list", new { })).Rows().Select(a => a.GetProperty("agencyId").GetInt32()));
    }

    [Fact]
    public async Task Branch_units_save_list_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // The unit id is read as a 64-bit integer, here and below.
        var id = (await admin.Post("/api/branchunits/save", new { companyId = 1, branchUnit = "North", branchUnitType = 2, subDomainUrl = "n.example.com" })).Data()
            .GetProperty("id").GetInt64();
        var unit = (await admin.Post("/api/branchunits/list", new { branchUnitType = 2 })).Rows().Single(u => u.GetProperty("branchUnitId").GetInt64() == id);
        // Type 2 is shown as Corporate, and the company name is joined in from Organisation.
        Assert.Equal("Corporate", unit.GetProperty("branchUnitTypeText").GetString());
        Assert.Equal("Galvazo Travel", unit.GetProperty("companyName").GetString());

        // An unknown type is saved as 1 (Main).
        var updated = await admin.Post("/api/branchunits/save", new { branchUnitId = id, companyId = 1, branchUnit = "North Unit", branchUnitType = 7 });
        // Saving with a branchUnitId updates that unit, as the Updated successfully message shows.
        Assert.Equal("Updated successfully", updated.GetProperty("message").GetString());
        unit = (await admin.Post($"/api/branchunits/{id}")).Data();
        Assert.Equal("North Unit", unit.GetProperty("branchUnit").GetString());
        Assert.Equal(1, unit.GetProperty("branchUnitType").GetInt32());

        // After the toggle the unit reads inactive, and after the delete it is absent from the
        // unfiltered list.
        await admin.Post($"/api/branchunits/{id}/toggleactive");
        Assert.False((await admin.Post($"/api/branchunits/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.True((await admin.Delete($"/api/branchunits/{id}")).Success());
        Assert.DoesNotContain((await admin.Post("/api/branchunits/list", new { })).Rows(), u => u.GetProperty("branchUnitId").GetInt64() == id);
    }

    [Fact]
    public async Task Branch_unit_rules()
    {
        var admin = await _factory.SignIn();
        (await admin.Post("/api/branchunits/save", new { companyId = 0, branchUnit = "X" })).Fails("Company is required");
        (await admin.Post("/api/branchunits/save", new { companyId = 1, branchUnit = "" })).Fails("Branch unit name is required");
        // The same name under the same company is refused on the second save.
        await admin.Post("/api/branchunits/save", new { companyId = 2, branchUnit = "South" });
        (await admin.Post("/api/branchunits/save", new { companyId = 2, branchUnit = "South" })).Fails("Branch unit already exists");
        (await admin.Post("/api/branchunits/0/toggleactive")).Fails("Failed to toggle branch unit");
    }

    [Fact]
    public async Task Branches_save_with_children_read_edit_toggle_and_certificate()
    {
        var admin = await _factory.SignIn();
        // A unit of type 2 in company 2 is made first, so the branch's unit name can be checked by
        // reading the branch back.
        var unit = (await admin.Post("/api/branchunits/save", new { companyId = 2, branchUnit = "Corporate desk", branchUnitType = 2 })).Data().GetProperty("id").GetInt64();
        // One save creates the branch with a contact, a bank row, a certificate and a credit
        // block, and returns the new branch id.
        var id = (await admin.Post("/api/branches/save", new
        {
            companyId = 2, branchUnitId = unit, branchName = "Salmiya", addressLine1 = "Block 1", cityCode = "KWI", currencyCode = "KWD", decimalPoints = 3,
            contacts = new[] { new { branchContactName = "Ali", branchContactPhone = "123", branchFlag = 1 } },
            bankInformations = new[] { new { bankName = "NBK", accountNumber = "999", ifC_Swift_Code = "NBOKKWKW", isActive = true } },
            certificationDocuments = new[] { new { certificateDocumentName = "IATA", certificateDocumentURL = "iata.pdf", expiryDate = "2027-01-31" } },
            credit = new { chbLimit = 1, maxCreditLimit = 5000, creditBalance = 5000 }
        })).Data().GetProperty("id").GetInt32();

        var branch = (await admin.Post($"/api/branches/{id}")).Data();
        Assert.Equal("Corporate desk", branch.GetProperty("branchUnit").GetString());
        Assert.Equal("Ali", branch.GetProperty("contacts")[0].GetProperty("branchContactName").GetString());
        Assert.Equal("NBOKKWKW", branch.GetProperty("bankInformations")[0].GetProperty("ifC_Swift_Code").GetString());
        // enableBank reads true with one bank row saved.
        Assert.True(branch.GetProperty("enableBank").GetBoolean());
        // The stored certificate name comes back with the upload folder prefix added.
        Assert.Equal("/uploads/branch-certificates/iata.pdf", branch.GetProperty("certificationDocuments")[0].GetProperty("certificateDocumentURL").GetString());

        // The edit sends no child lists and changes the currency; the list then shows the new name
        // and USD.
        var updated = await admin.Post("/api/branches/save", new { iataBranchId = id, companyId = 2, branchUnitId = unit, branchName = "Salmiya Main", addressLine1 = "Block 2", cityCode = "KWI", currencyCode = "USD" });
        Assert.Equal("Updated successfully", updated.GetProperty("message").GetString());
        // Single holds because no other test in this class saves a branch under company 2.
        var listed = (await admin.Post("/api/branches/list", new { companyId = 2 })).Rows().Single();
        Assert.Equal("Salmiya Main", listed.GetProperty("branchName").GetString());
        Assert.Equal("USD", listed.GetProperty("currencyCode").GetString());

        // The toggle reports success, and the branch then reads inactive.
        Assert.True((await admin.Post($"/api/branches/{id}/toggleactive")).Success());
        Assert.False((await admin.Post($"/api/branches/{id}")).Data().GetProperty("isActive").GetBoolean());

        // A PDF with an upper-case extension is accepted.
        using var form = new MultipartFormDataContent { { new ByteArrayContent("%PDF-1.4 cert"u8.ToArray()), "file", "cert.PDF" } };
        var upload = JsonDocument.Parse(await (await admin.PostAsync($"/api/branches/{id}/uploadcertificate", form)).Content.ReadAsStringAsync()).RootElement;
        var url = upload.Data().GetProperty("url").GetString()!;
        Assert.StartsWith("/uploads/branch-certificates/branch_cert_", url);
        // The returned URL is fetched back and yields the same bytes, so the upload is stored
        // under a branch_cert_ name and served from that path.
        Assert.Equal("%PDF-1.4 cert", await admin.GetStringAsync(url));
    }

    [Fact]
    public async Task Branch_rules()
    {
        var admin = await _factory.SignIn();
        // Builds a minimal branch body with unit 1 and KWD.
        object Branch(int companyId, string name, string city) => new { companyId, branchUnitId = 1, branchName = name, addressLine1 = "a", cityCode = city, currencyCode = "KWD" };
        (await admin.Post("/api/branches/save", Branch(0, "B", "KWI"))).Fails("Company is required");
        (await admin.Post("/api/branches/save", Branch(1, "B", ""))).Fails("City code is required");
        (await admin.Post("/api/branches/save", Branch(1, "Kuwait City", "KWI"))).Fails("Branch name already exists or save failed");
        (await admin.Post("/api/branches/99/toggleactive")).Fails("Failed to toggle branch");
        // A contact that fails to save is reported, not shown as success.
        _factory.Database.RunScript("ALTER TABLE BranchContacts RENAME TO BranchContactsOff;");
        // With the contacts table renamed, the contact insert fails, while the branch row itself
        // is still saved.
        var contactFailed = await admin.Post("/api/branches/save", new { companyId = 9, branchUnitId = 1, branchName = "Farwaniya", addressLine1 = "a", cityCode = "KWI", currencyCode = "KWD", contacts = new[] { new { branchContactName = "Ali" } } });
        // The table is restored before any assertion, so a failing check cannot leave it renamed
        // for later tests.
        _factory.Database.RunScript("ALTER TABLE BranchContactsOff RENAME TO BranchContacts;");
        // The partial failure is reported as a failure rather than as success.
        contactFailed.Fails("Branch saved, but some of its contacts, bank entries, certificates or credit accounts failed");
        // An .exe upload is refused by its extension.
        using var form = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 1 }), "file", "run.exe" } };
        var upload = JsonDocument.Parse(await (await admin.PostAsync("/api/branches/1/uploadcertificate", form)).Content.ReadAsStringAsync()).RootElement;
        upload.Fails("Only PDF / image / Word documents are allowed");
    }
}

/// <summary>
/// Covers staff messages, target incentives and corporate users, with users made and signed in
/// through NewUser.
/// </summary>
public class PartnersStaffTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PartnersStaffTests(AdminApiFactory factory)
    {
        _factory = factory;
        _factory.Database.RunScript(PartnersHttp.Seed);
    }

    /// <summary>
    /// Creates a user in agency 10 with role 1 and the given email as user name, optionally with
    /// the corporate flag, then returns a client signed in as that user.
    /// </summary>
    private async Task<HttpClient> NewUser(HttpClient admin, string email, bool corporate = false)
    {
        await admin.Post("/api/users/save", new { name = email, email, phone = "5551234", agencyId = 10, roleId = 1, coperateUser = corporate, password = "Pw@12345", rePassword = "Pw@12345" });
        return await _factory.SignIn(email, "Pw@12345");
    }

    [Fact]
    public async Task Staff_messages_send_inbox_conversation_read_and_delete()
    {
        var admin = await _factory.SignIn();
        // The admin sends to the new user and the new user replies, so each side has one received
        // and one sent message.
        var mia = await NewUser(admin, "mia@example.com");
        (await admin.Post("/api/admin/staffmessages", new { toUserName = "mia@example.com", message = "Hello Mia" })).Result(true, "Message sent.");
        await mia.Post("/api/admin/staffmessages", new { toUserName = "admin", message = "Hi admin" });

        // The default list is the inbox: only the received message, unread.
        var inbox = (await mia.Post("/api/admin/staffmessages/list", new { })).Rows().Single();
        Assert.Equal("admin", inbox.GetProperty("fromAddress").GetString());
        Assert.Equal("Hello Mia", inbox.GetProperty("message").GetString());
        Assert.False(inbox.GetProperty("readStatus").GetBoolean());
        // type Sent lists what this user sent instead.
        Assert.Equal(new[] { "Hi admin" }, (await mia.Post("/api/admin/staffmessages/list", new { type = "Sent" })).Rows().Select(m => m.GetProperty("message").GetString()));
        // Naming the other user returns the whole conversation in both directions: 2 messages.
        Assert.Equal(2, (await admin.Post("/api/admin/staffmessages/list", new { otherUserName = "mia@example.com" })).Rows().Count);

        // Both read and delete are keyed by the message id.
        var id = inbox.GetProperty("messageId").GetInt32();
        // Only its sender or recipient may delete a message, and only its recipient mark it read.
        var leo = await NewUser(admin, "leo@example.com");
        (await leo.Post($"/api/admin/staffmessages/{id}/read")).Result(false, "Nothing updated.");
        (await leo.Delete($"/api/admin/staffmessages/{id}")).Result(false, "Nothing deleted.");
        (await mia.Post($"/api/admin/staffmessages/{id}/read")).Result(true, "Marked read.");
        // Marking the message read is visible in the recipient's inbox.
        Assert.True((await mia.Post("/api/admin/staffmessages/list", new { })).Rows().Single().GetProperty("readStatus").GetBoolean());
        (await mia.Delete($"/api/admin/staffmessages/{id}")).Result(true, "Deleted.");
        // The deleted message leaves the recipient's inbox empty.
        Assert.Empty((await mia.Post("/api/admin/staffmessages/list", new { })).Rows());
    }

    [Fact]
    public async Task Staff_message_rules()
    {
        // Each call here fails on its own rule; an unknown id 999 reports that nothing was
        // deleted.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/admin/staffmessages", new { toUserName = "", message = "x" })).Result(false, "Recipient is required.");
        (await admin.Post("/api/admin/staffmessages", new { toUserName = "mia", message = " " })).Result(false, "Message body is required.");
        (await admin.Post("/api/admin/staffmessages/0/read")).Result(false, "Invalid id.");
        (await admin.Delete("/api/admin/staffmessages/999")).Result(false, "Nothing deleted.");
    }

    [Fact]
    public async Task Target_incentives_save_list_by_agency_and_user_edit_and_update()
    {
        // Target and incentive values travel as strings; one save carries two month rows for a
        // single user and agency.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/admin/targetincentives/save", new
        {
            subBranchId = 10, userId = "tom@example.com",
            rows = new[] { new { year = "2026", month = "11", target = "1000", incentives = "50" }, new { year = "2026", month = "12", target = "1200", incentives = "60" } }
        })).Result(true, "Saved.");

        // The list for agency 10 returns both rows in month order, with the agency name joined in.
        var rows = (await admin.Post("/api/admin/targetincentives/list", new { agencyId = 10 })).Rows();
        Assert.Equal(new[] { "1000", "1200" }, rows.Select(r => r.GetProperty("target").GetString()));
        Assert.Equal("Sky Travels", rows[0].GetProperty("agency").GetString());
        // byuser with a month filter returns only the December row.
        var december = (await admin.Post("/api/admin/targetincentives/byuser", new { userName = "tom@example.com", month = "12" })).Rows().Single();
        Assert.Equal("60", december.GetProperty("incentives").GetString());

        // The first row's id is the key for the edit read and for the update.
        var key = rows[0].GetProperty("id").GetInt32();
        Assert.Equal("11", (await admin.Post($"/api/admin/targetincentives/edit/{key}")).Rows().Single().GetProperty("month").GetString());
        // A row with keyId updates that row in place.
        await admin.Post("/api/admin/targetincentives/save", new { subBranchId = 10, userId = "tom@example.com", rows = new[] { new { keyId = key, year = "2026", month = "11", target = "1500", incentives = "75" } } });
        Assert.Equal("1500", (await admin.Post($"/api/admin/targetincentives/edit/{key}")).Rows().Single().GetProperty("target").GetString());
        // Without a month filter, the user still has exactly 2 rows, so the update added none.
        Assert.Equal(2, (await admin.Post("/api/admin/targetincentives/byuser", new { userName = "tom@example.com" })).Rows().Count);
    }

    [Fact]
    public async Task Target_incentive_rules()
    {
        // An agency of 0 fails first, and an empty rows array is refused.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/admin/targetincentives/save", new { subBranchId = 0, userId = "u", rows = new[] { new { year = "2026", month = "1" } } })).Result(false, "Agency is required.");
        (await admin.Post("/api/admin/targetincentives/save", new { subBranchId = 10, userId = "u", rows = Array.Empty<object>() })).Result(false, "At least one row is required.");
        (await admin.Post("/api/admin/targetincentives/save", new { subBranchId = 10, userId = "u", rows = new[] { new { year = "", month = "1" } } })).Result(false, "Year and Month are required for each row.");
        // A row without a month refuses the whole save, rows before it included.
        (await admin.Post("/api/admin/targetincentives/save", new { subBranchId = 10, userId = "v", rows = new[] { new { year = "2026", month = "1" }, new { year = "2026", month = "" } } }))
            .Result(false, "Year and Month are required for each row.");
        // No rows exist for this user after the refused save.
        Assert.Empty((await admin.Post("/api/admin/targetincentives/byuser", new { userName = "v" })).Rows());
        // An edit read with key 0 gives an empty list rather than a failure.
        Assert.Empty((await admin.Post("/api/admin/targetincentives/edit/0")).Rows());
    }

    [Fact]
    public async Task Corporate_users_corporates_list_and_toggle()
    {
        // The padded name is stored trimmed, so the second save finds it and reports already
        // exists, still with success true.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/admin/corporateusers/corporates/save", new { corporateId = " ACME " })).Result(true, "Corporate created.");
        (await admin.Post("/api/admin/corporateusers/corporates/save", new { corporateId = "ACME" })).Result(true, "Corporate already exists.");
        Assert.Contains("ACME", (await admin.Post("/api/admin/corporateusers/corporates")).Rows().Select(c => c.GetProperty("corporate").GetString()));

        // Only users saved with the corporate flag are listed, so the single row is the one just
        // created.
        await NewUser(admin, "corp@example.com", corporate: true);
        var user = (await admin.Post("/api/admin/corporateusers/list", new { })).Rows().Single();
        Assert.Equal("corp@example.com", user.GetProperty("userName").GetString());
        Assert.True(user.GetProperty("isActive").GetBoolean());
        // The listed user id is the one the toggle and the filtered list use.
        var id = user.GetProperty("userId").GetInt32();

        (await admin.Post($"/api/admin/corporateusers/{id}/toggle")).Result(true, "Status toggled.");
        // After the toggle, the user filtered by id reads inactive.
        Assert.False((await admin.Post("/api/admin/corporateusers/list", new { userId = id })).Rows().Single().GetProperty("isActive").GetBoolean());
    }

    [Fact]
    public async Task Corporate_rules()
    {
        // An empty name and an id of 0 fail their checks; user 1 exists but is not corporate, so
        // it reads as not found.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/admin/corporateusers/corporates/save", new { corporateId = "" })).Result(false, "Corporate name is required.");
        (await admin.Post("/api/admin/corporateusers/0/toggle")).Result(false, "Invalid id.");
        // The seeded admin is not a corporate user.
        (await admin.Post("/api/admin/corporateusers/1/toggle")).Result(false, "User not found.");

        // Saving a corporate and toggling a user take the user permissions.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO GalvazoRole (Id, RoleName, Permissions) VALUES (60, 'Empty', '');
            INSERT OR IGNORE INTO UserDetails (UserId, UserName, Password, Name, IATABranchId, CustomerType) VALUES
              (61, 'plain', '09a458b9c2a43317a67c4088703393dc4522abadb055fd651c184cad5186e24a', 'Plain', 1, '1');
            INSERT OR IGNORE INTO GalvazoUserRole (UserId, Roles) VALUES (61, '60');
            """);
        // This user's role has no permissions and its customer type is 1, so no gate is bypassed.
        var plain = await _factory.SignIn("plain");
        Assert.Equal(HttpStatusCode.Forbidden, (await plain.PostAsJsonAsync("/api/admin/corporateusers/corporates/save", new { corporateId = "X" })).StatusCode);
        // The toggle is refused with 403 like the save, since both need the user permissions.
        Assert.Equal(HttpStatusCode.Forbidden, (await plain.PostAsJsonAsync("/api/admin/corporateusers/1/toggle", new { })).StatusCode);
    }
}
