/*
 * Pricing, currency: exchange rates saved, listed (through the cached repository), read, edited and
 * hidden through the API, and the save rules. PricingHttp holds the small reply helpers that the
 * Pricing test classes share.
 */
using System.Text.Json;

namespace AdminApi.Tests;

public class PricingCurrencyTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PricingCurrencyTests(AdminApiFactory factory)
    {
        _factory = factory;
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO CurrencyMaster (CurrencyCode, Currency, CountryCode) VALUES ('USD', 'US Dollar', 'US'), ('EUR', 'Euro', 'EU');
            """);
    }

    [Fact]
    public async Task Currency_rate_save_list_read_edit_and_toggle_display()
    {
        var admin = await _factory.SignIn();
        // A first read fills the cache: the save after it must still be seen.
        Assert.DoesNotContain(PricingHttp.List(await admin.Post("/api/currency/list", new { })),
            c => c.GetProperty("currencyCode").GetString() == "USD");

        Assert.Equal("Saved", PricingHttp.Message(await admin.Post("/api/currency/save", new
        {
            fromCurrencyCode = "USD", toCurrencyCode = "KWD", currencyRatio = 4, decimalPoints = 3, supplierConversionRatio = 5,
            commision = 1.5, isPerCommission = true
        })));
        var usd = PricingHttp.List(await admin.Post("/api/currency/rates", new { search = "usd" })).Single();
        Assert.Equal("US Dollar - USD", usd.GetProperty("currency_Code").GetString());
        Assert.Equal(0.25, usd.GetProperty("convertedRatio").GetDouble());
        Assert.Equal(0.2, usd.GetProperty("supplierConversionRatio").GetDouble());
        Assert.True(usd.GetProperty("isSupplierCurrencyRatio").GetBoolean());
        Assert.Equal("3", usd.GetProperty("decimalPoints").GetString());
        Assert.Equal(1, usd.GetProperty("iataBranchId").GetInt32());
        Assert.Equal("KWD", usd.GetProperty("iataBranchCurrency").GetString());
        Assert.Equal("admin", usd.GetProperty("userName").GetString());
        var id = usd.GetProperty("currency_MainId").GetInt32();

        // A second save of the same code and branch updates that rate.
        Assert.Equal("Updated", PricingHttp.Message(await admin.Post("/api/currency/save", new
        {
            isEdit = 1, fromCurrencyCode = "USD", toCurrencyCode = "KWD", currencyRatio = 2, decimalPoints = 2
        })));
        var read = PricingHttp.Data(await admin.Post($"/api/currency/{id}"));
        Assert.Equal(0.5, read.GetProperty("convertedRatio").GetDouble());
        Assert.False(read.GetProperty("isSupplierCurrencyRatio").GetBoolean());
        Assert.Single(PricingHttp.List(await admin.Post("/api/currency/list", new { })), c => c.GetProperty("currencyCode").GetString() == "USD");

        // Hidden from the displayed rates, shown among the hidden ones.
        await admin.Post($"/api/currency/{id}/toggledisplay");
        Assert.Empty(PricingHttp.List(await admin.Post("/api/currency/rates", new { search = "USD" })));
        Assert.False(PricingHttp.List(await admin.Post("/api/currency/rates", new { search = "USD", isDisplay = 0 })).Single()
            .GetProperty("isDisplay").GetBoolean());
    }

    [Fact]
    public async Task Currency_save_rules_and_unknown_rate()
    {
        var admin = await _factory.SignIn();
        Assert.Equal("From currency is required", PricingHttp.Fails(await admin.Post("/api/currency/save", new { fromCurrencyCode = " ", currencyRatio = 1 })));
        Assert.Equal("Conversion ratio is required", PricingHttp.Fails(await admin.Post("/api/currency/save", new { fromCurrencyCode = "EUR" })));
        // An online rate needs no ratio; its stored ratio is 0.
        await admin.Post("/api/currency/save", new { fromCurrencyCode = "EUR", toCurrencyCode = "KWD", isOnlineRate = true });
        var eur = PricingHttp.List(await admin.Post("/api/currency/rates", new { search = "EUR" })).Single();
        Assert.Equal(1, eur.GetProperty("isOnlineRate").GetInt32());
        Assert.Equal(0, eur.GetProperty("convertedRatio").GetDouble());

        var missing = await admin.Post("/api/currency/9999");
        Assert.Equal("404", PricingHttp.Fails(missing, "code"));
    }
}

/// <summary>Reads the envelope of the Pricing routes' replies.</summary>
internal static class PricingHttp
{
    public static JsonElement Data(JsonElement reply)
    {
        Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
        return reply.GetProperty("data");
    }

    public static List<JsonElement> List(JsonElement reply) => Data(reply).EnumerateArray().ToList();

    public static string? Message(JsonElement reply)
    {
        Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
        return reply.GetProperty("message").GetString();
    }

    /// <summary>Asserts a failed envelope and gives its message (or another member).</summary>
    public static string? Fails(JsonElement reply, string member = "message")
    {
        Assert.False(reply.GetProperty("success").GetBoolean(), reply.ToString());
        return reply.GetProperty(member).GetString();
    }

    public static long Id(JsonElement reply) => Data(reply).GetProperty("id").GetInt64();

    public static async Task<JsonElement> PricingDelete(this HttpClient client, string url)
    {
        var response = await client.DeleteAsync(url);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{url}: {(int)response.StatusCode} {text}");
        return JsonDocument.Parse(text).RootElement;
    }
}
