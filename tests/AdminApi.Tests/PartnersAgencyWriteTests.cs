/*
 * Agencies written through the API: create, edit, switch and the logo uploads, whose inline SQL needs
 * the stand-in to run T-SQL's GETDATE() and IF EXISTS ... BEGIN ... END ELSE BEGIN ... END.
 */
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// xUnit builds a new instance of this class for each test but shares one AdminApiFactory across
/// them, so every test here runs against the same database.
/// </summary>
public class PartnersAgencyWriteTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PartnersAgencyWriteTests(AdminApiFactory factory)
    {
        _factory = factory;
        // Since the constructor runs before each test, this seed script runs again on the shared
        // database every time.
        _factory.Database.RunScript(PartnersHttp.Seed);
    }

    [Fact]
    public async Task Agencies_create_edit_toggle_and_upload_logos()
    {
        var admin = await _factory.SignIn();
        // A save body without agencyId creates an agency, and the response carries the new id that
        // the reads below use.
        var created = await admin.Post("/api/agencies/save", new
        {
            agencyName = "Pearl Travel", iataBranchId = 1, customerType = 3, email = "pearl@example.com", addressLine1 = "Gulf Road",
            currencyCode = "KWD", isActiveCreditLimit = true, maxCreditLimit = 1000, availableCreditBalance = 1000
        });
        Assert.Equal("Created successfully", created.GetProperty("message").GetString());
        var id = created.Data().GetProperty("id").GetInt32();
        // Reading the agency back shows what the create stored, not what the request sent.
        var agency = (await admin.Post($"/api/agencies/{id}")).Data();
        Assert.Equal("Gulf Road", agency.GetProperty("addressLine1").GetString());
        Assert.Equal(1000, agency.GetProperty("maxCreditLimit").GetDecimal());
        // The read reports customer type 3 by its name.
        Assert.Equal("B2B", agency.GetProperty("customerTypeName").GetString());

        // Sending agencyId turns the save into an edit; the body leaves out isActiveCreditLimit,
        // credit and address fields.
        var saved = await admin.Post("/api/agencies/save", new { agencyId = id, agencyName = "Pearl Travels", iataBranchId = 1, customerType = 3, isActive = true, deposit = 200 });
        Assert.Equal("Saved successfully", saved.GetProperty("message").GetString());
        agency = (await admin.Post($"/api/agencies/{id}")).Data();
        Assert.Equal("Pearl Travels", agency.GetProperty("agencyName").GetString());
        Assert.Equal(200, agency.GetProperty("deposit").GetDecimal());
        // The credit-limit flag set at creation reads false after an edit that did not send it.
        Assert.False(agency.GetProperty("isActiveCreditLimit").GetBoolean());
        (await admin.Post("/api/agencies/save", new { agencyId = 999, agencyName = "X" })).Fails("Agency 999 not found");

        // The toggle answers with the new state (deactivating reads "Failed to toggle agency"); the list shows it.
        await admin.Post($"/api/agencies/{id}/toggleactive");
        // The edit set isActive true, so one toggle leaves it false; the toggle's own reply is not
        // checked, only the list filtered to this agency.
        Assert.False((await admin.Post("/api/agencies/list", new { agencyId = id })).Rows().Single().GetProperty("isActive").GetBoolean());

        // The same upload runs against both routes, and each route stores its URL in a different
        // agency field.
        foreach (var (route, field) in new[] { ("logo", "agencyLogo"), ("invoicelogo", "invoiceLogo") })
        {
            // The file goes in a form field named "file", with an upper-case extension on the file
            // name.
            using var form = new MultipartFormDataContent { { new ByteArrayContent("GIF89a"u8.ToArray()), "file", "brand.GIF" } };
            // PostAsync bypasses the Post helper, so the JSON reply is read and parsed here.
            var upload = JsonDocument.Parse(await (await admin.PostAsync($"/api/agencies/{id}/{route}", form)).Content.ReadAsStringAsync()).RootElement;
            var url = upload.Data().GetProperty("imageUrl").GetString()!;
            // The URL the upload returns serves back exactly the uploaded bytes.
            Assert.Equal("GIF89a", await admin.GetStringAsync(url));
            // The agency record holds that same URL in the field that belongs to the route.
            Assert.Equal(url, (await admin.Post($"/api/agencies/{id}")).Data().GetProperty(field).GetString());
        }
    }
}
