/*
 * Offline inventory, the own-contract scope: a user whose role holds "View Own Branch" and
 * "ViewOwnContract" lists only the hotel, activity and transfer contracts they created, while the
 * admin lists every one. The permissions are seeded before the first sign-in, as the permission
 * catalog is read once.
 */
using System.Text.Json;

namespace AdminApi.Tests;

public class InventoryScopeTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public InventoryScopeTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task A_view_own_contract_user_lists_only_the_contracts_they_created()
    {
        // Role 94 lists both permission ids in its comma-separated Permissions column. User 94 is
        // linked to that role through GalvazoUserRole and has branch 1.
        _factory.Database.RunScript("""
            INSERT INTO GalvazoPermissionnew (Id, Name, Alias, Description, IsActive) VALUES
              (941, 'View Own Branch', 'View Own Branch', '', 1), (942, 'ViewOwnContract', 'ViewOwnContract', '', 1);
            INSERT INTO GalvazoRole (Id, RoleName, Permissions) VALUES (94, 'Contractor', '941,942');
            INSERT INTO UserDetails (UserId, UserName, Password, Name, IATABranchId)
              VALUES (94, 'contractor', '09a458b9c2a43317a67c4088703393dc4522abadb055fd651c184cad5186e24a', 'Contractor', 1);
            INSERT INTO GalvazoUserRole (UserId, Roles) VALUES (94, '94');
            """);
        var admin = await _factory.SignIn();
        var contractor = await _factory.SignIn("contractor");
        var supplier = await admin.NewSupplier("Scope Supplier");
        // Each builder puts the given name into the record's name field and derives the contract
        // name from it. All records use the same supplier, so only the creating user differs
        // between the admin's and the contractor's records.
        object Hotel(string name) => new { iHotelName = name, iHotelCode = "H", hotelContractName = "K" + name, iataBranchId = 1, supplierManagementId = supplier, iHotelDescription = "d" };
        object Activity(string name) => new { activityName = name, activityNameAr = "ن", activityContractName = "A" + name, activityCurrency = "AED", supplierId = supplier, serviceTypeId = 1, activityStock = 5, activityFromDate = "2025-01-01", activityToDate = "2025-12-31" };
        object Transfer(string name) => new { transferName = name, transferContractName = "T" + name, transferCurrency = "AED", supplierId = supplier, productTypeId = 1, vehicleTypeId = 1 };

        // The casts give the three tuples one element type so the array can be built. Each tuple
        // pairs a route with its body builder and the field that holds the record name in that
        // route's list.
        foreach (var (route, body, name) in new[] { ("inventoryhotels", (Func<string, object>)Hotel, "iHotelName"), ("inventoryactivities", (Func<string, object>)Activity, "activityName"), ("inventorytransfers", (Func<string, object>)Transfer, "transferName") })
        {
            Assert.True((await admin.Post($"/api/{route}/save", body("Admins"))).Success(), route);
            Assert.True((await contractor.Post($"/api/{route}/save", body("Owned"))).Success(), route);
            // Both list checks need exact equality. The contractor sees only the record they
            // saved, and the admin sees both, in the order shown. This is the only test in the
            // class, so no other contracts share these lists.
            Assert.Equal(new[] { "Owned" }, (await contractor.Post($"/api/{route}/list")).Rows().Select(r => r.Str(name)));
            Assert.Equal(new[] { "Admins", "Owned" }, (await admin.Post($"/api/{route}/list")).Rows().Select(r => r.Str(name)));
        }
    }
}
