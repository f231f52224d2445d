/*
 * Offline inventory, visas and tour guides: each saved, read, updated, switched and deleted through
 * the API, and the save rules they rest on.
 */
using System.Text.Json;

namespace AdminApi.Tests;

public class InventoryVisaTests : IClassFixture<AdminApiFactory>
{
    /// <summary>
    /// xUnit creates this fixture once and shares it with every test in the class, so all tests
    /// here work against the same database and may see rows that earlier tests left behind.
    /// </summary>
    private readonly AdminApiFactory _factory;

    public InventoryVisaTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Visa_rule_is_saved_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // The body carries no iVisaMasterId, so the save is an insert, and the id of the new rule
        // is taken from the reply.
        var id = (await client.Post("/api/visamanagement/save", new { visaCountryName = "UAE", visaCountryCode = "AE", eVisa = true, transitStopover = true, visaAmount = 25.5, visaCurrency = "KWD" })).Id();
        // A single rule is read back by putting its id in the path, and the read is sent as a
        // POST.
        var visa = (await client.Post($"/api/visamanagement/{id}")).Data();
        Assert.True(visa.GetProperty("eVisa").GetBoolean());
        Assert.True(visa.GetProperty("transitStopover").GetBoolean());
        // The 25.5 sent as a JSON number comes back as a value that compares equal to the decimal
        // 25.5m.
        Assert.Equal(25.5m, visa.GetProperty("visaAmount").GetDecimal());

        // The same save route becomes an update once iVisaMasterId is in the body, and it answers
        // "Updated" instead of creating a row.
        Assert.Equal("Updated", (await client.Post("/api/visamanagement/save", new { iVisaMasterId = id, visaCountryName = "UAE", visaAmount = 30, visaCurrency = "KWD", isActive = true })).Message());
        // Single() fails unless the list holds exactly one visa rule, which proves the update
        // replaced the row rather than adding one; the amount 25.5 is now 30.
        Assert.Equal(30m, (await client.Post("/api/visamanagement/list")).Rows().Single().GetProperty("visaAmount").GetDecimal());
        // The update set isActive to true, so this toggle switches the rule off.
        await client.Post($"/api/visamanagement/{id}/toggleactive");
        Assert.Empty((await client.Post("/api/visamanagement/list", new { onlyActive = true })).Rows());
        Assert.True((await client.Delete($"/api/visamanagement/{id}")).Success());
        // Reading a deleted id returns the string "404" in the body's code field rather than data.
        Assert.Equal("404", (await client.Post($"/api/visamanagement/{id}")).Str("code"));
        (await client.Post("/api/visamanagement/save", new { visaCountryName = "Oman", visaCurrency = "KWD", visaAmount = -1 })).Fails("Amount must be non-negative.");
        (await client.Post("/api/visamanagement/save", new { visaCountryName = "Oman" })).Fails("Currency is required.");
    }

    [Fact]
    public async Task Tour_guide_is_saved_with_its_contract_prefix_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // One anonymous object serves both the good save and, through `with`, a copy that differs
        // only in having an empty email.
        var guide = new { tourGuideContractPrefix = "TG", tourGuideContractName = "2025", tourGuideName = "Omar", tourGuideDetails = "Licensed",
            tourGuideEmail = "omar@example.com", tourGuidePhoneNo = "5551234", tourGuideLanguagesKnown = "en,ar" };
        var id = (await client.Post("/api/tourguidemanagement/save", guide)).Id();
        var row = (await client.Post($"/api/tourguidemanagement/{id}")).Data();
        // The contract prefix and the contract name are sent as separate fields and are read back
        // unchanged.
        Assert.Equal("TG", row.Str("tourGuideContractPrefix"));
        Assert.Equal("2025", row.Str("tourGuideContractName"));
        Assert.Equal("en,ar", row.Str("tourGuideLanguagesKnown"));

        // A new guide starts active, which is why one toggle is enough to take it out of the
        // active-only list.
        await client.Post($"/api/tourguidemanagement/{id}/toggleactive");
        Assert.Empty((await client.Post("/api/tourguidemanagement/list", new { onlyActive = true })).Rows());
        Assert.True((await client.Delete($"/api/tourguidemanagement/{id}")).Success());
        // The full list is empty after the delete, so no other tour guide may exist in this
        // database.
        Assert.Empty((await client.Post("/api/tourguidemanagement/list")).Rows());
        (await client.Post("/api/tourguidemanagement/save", guide with { tourGuideEmail = "" })).Fails("Email is required.");
    }
}
