/*
 * Booking administration through the stand-in: queue-to-client rules (QCC), manual ticket rules,
 * booking status names, blank bookings, the group booking report, and the booking kinds that are
 * not ported yet. One test a job, then the rules those jobs check.
 */
using System.Net.Http.Json;
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// xUnit builds one AdminApiFactory for this whole class, so every test here shares one server and
/// one database. Each test either removes the rows its checks count (the QCC and manual ticket
/// rules are deleted again) or writes to tables that no other test in the class reads, so the tests
/// pass in any order.
/// </summary>
public class BookingAdminTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    /// <summary>
    /// The factory comes from the class fixture. Tests get signed-in clients from it with SignIn
    /// and seed rows straight into its database with RunScript.
    /// </summary>
    public BookingAdminTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task QCC_rule_save_list_update_toggle_and_delete()
    {
        var client = await _factory.SignIn();
        // The list joins apiId 3 to this APIMaster row to get the apiName "Sabre". OR IGNORE keeps
        // the script from failing if the row is already there.
        _factory.Database.RunScript("INSERT OR IGNORE INTO APIMaster (APIId, APIName) VALUES (3, 'Sabre')");
        // Origins arrive as one comma-separated string with spaces and an empty entry, and both
        // oneway and multiCity are ticked, so the list below shows how both are normalised.
        var saved = await client.Post("/api/qccmanagement/save", new
        {
            lstOriginCity = " DXB, ,JED ", destinationAll = true, supplierAll = true, validFrom = "2026-01-01",
            validTo = "2026-12-31", pcc = "P1", queueidentifier = "Q9", oneway = true, multiCity = true,
            iataBranchId = 1, agencyId = 2, apiId = 3, hapId = 4
        });
        Assert.True(saved.GetProperty("success").GetBoolean());

        // Single also proves that the save created exactly one rule. The refusing test expects
        // this same list to be empty, so this test has to delete its rule before it ends.
        var row = (await client.Post("/api/qccmanagement/list")).Data().EnumerateArray().Single();
        var id = row.GetProperty("qctId").GetInt32();
        // " DXB, ,JED " comes back as "DXB,JED": each code is trimmed, and the blank entry between
        // the commas is dropped.
        Assert.Equal("DXB,JED", row.GetProperty("lstOriginCity").GetString());
        Assert.True(row.GetProperty("destinationAll").GetBoolean());
        // The ticked trip types are named and joined with commas, OneWay before MultiCity.
        Assert.Equal("OneWay,MultiCity", row.GetProperty("type").GetString());
        Assert.Equal("Sabre", row.GetProperty("apiName").GetString());
        // A new rule is stored active, and the toggle below flips it.
        Assert.True(row.GetProperty("active").GetBoolean());

        // Sending qctId makes this save update the same rule instead of adding one. pcc changes to
        // P2, and all = true takes the place of the two trip-type flags.
        await client.Post("/api/qccmanagement/save", new
        {
            qctId = id, lstOriginCity = "KWI", destinationAll = true, supplierAll = true, validFrom = "2026-01-01",
            validTo = "2026-12-31", pcc = "P2", queueidentifier = "Q9", all = true, iataBranchId = 1, agencyId = 2
        });
        // Reading a single rule is also a POST, to the route that carries its id.
        var updated = (await client.Post($"/api/qccmanagement/{id}")).Data();
        Assert.Equal("P2", updated.GetProperty("pcc").GetString());
        // With all set, the type reads "All" instead of a list of ticked trip types.
        Assert.Equal("All", updated.GetProperty("type").GetString());

        Assert.True((await client.Post($"/api/qccmanagement/{id}/toggle")).GetProperty("success").GetBoolean());
        // After one toggle, the active rule reads as inactive.
        Assert.False((await client.Post($"/api/qccmanagement/{id}")).Data().GetProperty("active").GetBoolean());

        Assert.True((await client.Post($"/api/qccmanagement/{id}/delete")).GetProperty("success").GetBoolean());
        Assert.Empty((await client.Post("/api/qccmanagement/list")).Data().EnumerateArray());
        // A second delete of the same id finds nothing, and the envelope's message is "Delete
        // failed".
        Assert.Equal("Delete failed", (await client.Post($"/api/qccmanagement/{id}/delete")).GetProperty("message").GetString());
    }

    [Fact]
    public async Task QCC_save_refuses_a_rule_missing_a_part_and_ids_of_0()
    {
        var client = await _factory.SignIn();
        // This is a complete rule that saves. Each case below copies it and breaks one part.
        var rule = new Dictionary<string, object?>
        {
            ["originAll"] = true, ["destinationAll"] = true, ["supplierAll"] = true, ["validFrom"] = "2026-01-01",
            ["validTo"] = "2026-12-31", ["pcc"] = "P", ["queueidentifier"] = "Q", ["all"] = true,
            ["iataBranchId"] = 1, ["agencyId"] = 2
        };
        // No trip type ticked, no origin while "all airports" is off, no agency.
        foreach (var (key, value) in new (string, object?)[] { ("all", false), ("originAll", false), ("agencyId", 0) })
        {
            // The copy constructor leaves rule untouched, so each case differs from a valid rule
            // by exactly one key.
            var broken = new Dictionary<string, object?>(rule) { [key] = value };
            Assert.Equal("Save failed", (await client.Post("/api/qccmanagement/save", broken)).GetProperty("message").GetString());
        }
        // None of the three refused saves may leave a row behind.
        Assert.Empty((await client.Post("/api/qccmanagement/list")).Data().EnumerateArray());
        // Id 0 gets a success status with data set to JSON null, because Post would fail the test
        // on an error status.
        Assert.Equal(JsonValueKind.Null, (await client.Post("/api/qccmanagement/0")).Data().ValueKind);
        // Toggling id 0 fails with a message of its own.
        Assert.Equal("Toggle failed", (await client.Post("/api/qccmanagement/0/toggle")).GetProperty("message").GetString());
    }

    [Fact]
    public async Task Manual_ticket_rule_save_list_update_toggle_and_delete()
    {
        var client = await _factory.SignIn();
        const string root = "/api/admin/manualticketconfiguration";
        // cabinCode and isIncludeDestination are left out so that the list below shows their
        // defaults.
        var created = (await client.Post($"{root}/save", new
        {
            airlineCode = "EK", sourceCode = "DXB", destinationCode = "KWI", apiId = 5, isActive = true, isIncludeSource = true
        })).Data();
        // The outcome here is a { success, message } result carried inside data, not the
        // envelope's own message.
        Assert.Equal("Created.", created.GetProperty("message").GetString());

        var row = (await client.Post($"{root}/list")).Data().EnumerateArray().Single();
        var id = row.GetProperty("manualTicketId").GetInt64();
        Assert.Equal("EK", row.GetProperty("airlineCode").GetString());
        // A rule saved without cabinCode gets "-1".
        Assert.Equal("-1", row.GetProperty("cabinCode").GetString());
        Assert.Equal(5, row.GetProperty("apiId").GetInt32());
        Assert.True(row.GetProperty("isIncludeSource").GetBoolean());
        // An omitted include flag reads false.
        Assert.False(row.GetProperty("isIncludeDestination").GetBoolean());

        // manualTicketId picks the row to update, and the message changes from "Created." to
        // "Updated.".
        var updated = (await client.Post($"{root}/save", new
        {
            manualTicketId = id, airlineCode = "QR", sourceCode = "DOH", destinationCode = "KWI", cabinCode = "Y", apiId = 5, isActive = true
        })).Data();
        Assert.Equal("Updated.", updated.GetProperty("message").GetString());
        // The list still holds a single row, so the update changed the rule in place.
        row = (await client.Post($"{root}/list")).Data().EnumerateArray().Single();
        Assert.Equal("QR", row.GetProperty("airlineCode").GetString());
        Assert.Equal("Y", row.GetProperty("cabinCode").GetString());

        Assert.Equal("Status toggled.", (await client.Post($"{root}/{id}/toggle")).DataMessage());
        Assert.False((await client.Post($"{root}/list")).Data().EnumerateArray().Single().GetProperty("isActive").GetBoolean());

        // This DELETE route is read with DeleteFromJsonAsync, which deserializes the body directly
        // instead of going through Http.Read.
        var deleted = await client.DeleteFromJsonAsync<JsonElement>($"{root}/{id}");
        Assert.Equal("Deleted.", deleted.DataMessage());
        Assert.Empty((await client.Post($"{root}/list")).Data().EnumerateArray());
    }

    [Fact]
    public async Task Manual_ticket_rules_check_required_fields_and_ids()
    {
        var client = await _factory.SignIn();
        const string root = "/api/admin/manualticketconfiguration";
        // The first request lacks only apiId and the second lacks only sourceCode, so each message
        // names the one missing field.
        Assert.Equal("API is required.", (await client.Post($"{root}/save", new { airlineCode = "EK", sourceCode = "DXB", destinationCode = "KWI" })).DataMessage());
        Assert.Equal("At least one source code is required.", (await client.Post($"{root}/save", new { airlineCode = "EK", destinationCode = "KWI", apiId = 1 })).DataMessage());
        // 404 is an id that no row has, and it gives "Row not found.". Id 0 gets a different
        // message, "Invalid id.".
        Assert.Equal("Row not found.", (await client.Post($"{root}/404/toggle")).DataMessage());
        Assert.Equal("Invalid id.", (await client.Post($"{root}/0/toggle")).DataMessage());
        // Deleting an absent id still succeeds at the HTTP level and reports "Nothing deleted." in
        // data.
        Assert.Equal("Nothing deleted.", (await client.DeleteFromJsonAsync<JsonElement>($"{root}/404")).DataMessage());
    }

    [Fact]
    public async Task Booking_status_names_save_list_edit_and_rename()
    {
        var client = await _factory.SignIn();
        const string root = "/api/bookingstatusmanagement";
        // The same transactionStatus 8 is named once for property 1 and once for property 3.
        await client.Post($"{root}/save", new { propertyId = 1, transactionStatus = 8, transactionStatusNewName = "Cancelled by admin" });
        await client.Post($"{root}/save", new { propertyId = 3, transactionStatus = 8, transactionStatusNewName = "Hotel cancelled" });

        // The list is filtered by propertyId, so only the name for property 1 appears.
        var list = (await client.Post($"{root}/list", new { propertyId = 1 })).Data().EnumerateArray().ToList();
        Assert.Equal("Cancelled by admin", Assert.Single(list).GetProperty("transactionStatusNewName").GetString());

        // Edit looks up one name by its status and property pair.
        var edit = (await client.Post($"{root}/edit", new { transactionStatus = 8, propertyId = 3 })).Data();
        Assert.Equal("Hotel cancelled", edit.GetProperty("transactionStatusNewName").GetString());

        // Saving the same pair again replaces the name: the list still holds one row, which now
        // reads "Voided".
        await client.Post($"{root}/save", new { propertyId = 1, transactionStatus = 8, transactionStatusNewName = "Voided" });
        list = (await client.Post($"{root}/list", new { propertyId = 1 })).Data().EnumerateArray().ToList();
        Assert.Equal("Voided", Assert.Single(list).GetProperty("transactionStatusNewName").GetString());

        // propertyId 0 is refused at the envelope level, with success false and "Save failed".
        var refused = await client.Post($"{root}/save", new { propertyId = 0, transactionStatus = 8, transactionStatusNewName = "x" });
        Assert.False(refused.GetProperty("success").GetBoolean());
        Assert.Equal("Save failed", refused.GetProperty("message").GetString());
    }

    [Fact]
    public async Task Blank_booking_lists_properties_and_creates_transactions()
    {
        var client = await _factory.SignIn();
        // A plain INSERT is enough because no other test in this class writes TransactionType.
        _factory.Database.RunScript("INSERT INTO TransactionType (TransactionTypeId, TransactionType) VALUES (1, 'Flight'), (3, 'Hotel')");
        var properties = (await client.Post("/api/cms/blankbooking/properties")).Data().EnumerateArray().ToList();
        // The property names come back in the seeded order, Flight (1) then Hotel (3).
        Assert.Equal(new[] { "Flight", "Hotel" }, properties.Select(p => p.GetProperty("transactionType").GetString()));

        var first = (await client.Post("/api/cms/blankbooking", new { propertyType = 3 })).Data();
        var second = (await client.Post("/api/cms/blankbooking", new { propertyType = 3 })).Data();
        var id = first.GetProperty("transactionId").GetInt64();
        Assert.True(id > 0);
        Assert.Equal($"Created transaction #{id}.", first.GetProperty("message").GetString());
        // The second id is the first plus one, so two creates in a row get consecutive transaction
        // ids.
        Assert.Equal(id + 1, second.GetProperty("transactionId").GetInt64());

        // propertyType 0 is refused inside data rather than at the envelope level.
        var refused = (await client.Post("/api/cms/blankbooking", new { propertyType = 0 })).Data();
        Assert.False(refused.GetProperty("success").GetBoolean());
        Assert.Equal("Property is required.", refused.GetProperty("message").GetString());
    }

    [Fact]
    public async Task Group_booking_report_lists_requests_within_the_booked_dates()
    {
        var client = await _factory.SignIn();
        // Sara's request was booked on 1 March, and Omar's on 1 May at 23:30.
        _factory.Database.RunScript("""
            INSERT INTO GroupBookingDetails (RequestType, BookedDate, fromDate, ToDate, FromCity, ToCity, FirstName, LastName, EmailId)
            VALUES (1, '2026-03-01 10:00:00', '2026-04-01', '2026-04-10', 'KWI', 'DXB', 'Sara', 'Ali', 's@x.com'),
                   (2, '2026-05-01 23:30:00', '2026-06-01', '2026-06-05', 'KWI', 'CAI', 'Omar', 'Haddad', 'o@x.com');
            """);
        var all = (await client.Post("/api/bookinghandler/groupbooking/list", new { })).Data().EnumerateArray().ToList();
        // Without filters, the later-booked request comes first: CAI (booked in May) before DXB
        // (booked in March).
        Assert.Equal(new[] { "CAI", "DXB" }, all.Select(r => r.GetProperty("toCity").GetString()));
        // A fromDate stored as a bare date comes back as a date-time at midnight.
        Assert.Equal("2026-04-01T00:00:00", all[1].GetProperty("fromDate").GetString());

        // The bounds compare whole days: a request booked late on the last day is in.
        var window = (await client.Post("/api/bookinghandler/groupbooking/list", new { bookedFromDate = "2026-04-01", bookedToDate = "2026-05-01" })).Data()
            .EnumerateArray().ToList();
        // Sara's booking on 1 March falls before the 1 April lower bound, so only Omar's request
        // is left.
        Assert.Equal("Omar", Assert.Single(window).GetProperty("firstName").GetString());
    }

    [Fact]
    public async Task Booking_kinds_not_ported_answer_NOT_PORTED()
    {
        var client = await _factory.SignIn();
        // Each of these list routes has to answer with a failed envelope carrying the code
        // NOT_PORTED.
        foreach (var kind in new[] { "busbookings", "carbookings", "cartbookings", "moneyexchangebookings", "motorentalbookings", "sportsbookings" })
        {
            var answer = await client.Post($"/api/{kind}/list");
            Assert.False(answer.GetProperty("success").GetBoolean());
            Assert.Equal("NOT_PORTED", answer.GetProperty("code").GetString());
        }
    }
}
