/*
 * Pricing, currency: exchange rates saved, listed (through the cached repository), read, edited and
 * hidden through the API, and the save rules.
 */

namespace AdminApi.Tests;

/// <summary>
/// The tests share one database, and the rules test saves a EUR rate, while the first test expects
/// no USD rate until it saves one.
/// </summary>
public class PricingCurrencyTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PricingCurrencyTests(AdminApiFactory factory)
    {
        _factory = factory;
        // This seed runs before every test, so INSERT OR IGNORE keeps the currency and branch rows
        // from clashing on reruns.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO CurrencyMaster (CurrencyCode, Currency, CountryCode) VALUES ('USD', 'US Dollar', 'US'), ('EUR', 'Euro', 'EU');
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (1, 'Kuwait HQ');
            """);
    }

    [Fact]
    public async Task Currency_rate_save_list_read_edit_and_toggle_display()
    {
        var admin = await _factory.SignIn();
        // A first read fills the cache: the save after it must still be seen.
        Assert.DoesNotContain((await admin.Post("/api/currency/list", new { })).Succeeded().Rows(),
            c => c.GetProperty("currencyCode").GetString() == "USD");

        // The body saves a rate from USD to KWD with a ratio of 4 and a supplier ratio of 5.
        Assert.Equal("Saved", (await admin.Post("/api/currency/save", new
        {
            fromCurrencyCode = "USD", toCurrencyCode = "KWD", currencyRatio = 4, decimalPoints = 3, supplierConversionRatio = 5,
            commision = 1.5, isPerCommission = true
        })).Succeeded().Message());
        // A lower-case search of usd still finds the USD rate.
        var usd = (await admin.Post("/api/currency/rates", new { search = "usd" })).Succeeded().Rows().Single();
        Assert.Equal("US Dollar - USD", usd.GetProperty("currency_Code").GetString());
        // The rate read back is the inverse of the saved ratio, 1/4 = 0.25, and the supplier ratio
        // likewise gives 1/5 = 0.2.
        Assert.Equal(0.25, usd.GetProperty("convertedRatio").GetDouble());
        Assert.Equal(0.2, usd.GetProperty("supplierConversionRatio").GetDouble());
        // The supplier-ratio flag is true because a supplier ratio was sent.
        Assert.True(usd.GetProperty("isSupplierCurrencyRatio").GetBoolean());
        // decimalPoints is returned as the string "3".
        Assert.Equal("3", usd.GetProperty("decimalPoints").GetString());
        Assert.Equal(1, usd.GetProperty("iataBranchId").GetInt32());
        Assert.Equal("Kuwait HQ", usd.Str("iataBranchName"));
        // The branch and user fields show the seeded branch 1, its currency and the signed-in
        // admin.
        Assert.Equal("KWD", usd.GetProperty("iataBranchCurrency").GetString());
        Assert.Equal("admin", usd.GetProperty("userName").GetString());
        var id = usd.GetProperty("currency_MainId").GetInt32();

        // A second save of the same code and branch updates that rate.
        Assert.Equal("Updated", (await admin.Post("/api/currency/save", new
        {
            isEdit = 1, fromCurrencyCode = "USD", toCurrencyCode = "KWD", currencyRatio = 2, decimalPoints = 2
        })).Succeeded().Message());
        // The update sent a ratio of 2, so the read gives 1/2 = 0.5.
        var read = (await admin.Post($"/api/currency/{id}")).Succeeded().Data();
        Assert.Equal(0.5, read.GetProperty("convertedRatio").GetDouble());
        // The update sent no supplier ratio, and the flag reads false.
        Assert.False(read.GetProperty("isSupplierCurrencyRatio").GetBoolean());
        // The list still holds one USD rate, so the second save updated the row instead of adding
        // one.
        Assert.Single((await admin.Post("/api/currency/list", new { })).Succeeded().Rows(), c => c.GetProperty("currencyCode").GetString() == "USD");

        // Hidden from the displayed rates, shown among the hidden ones.
        await admin.Post($"/api/currency/{id}/toggledisplay");
        // A hidden rate drops out of the default search and is found only with isDisplay 0.
        Assert.Empty((await admin.Post("/api/currency/rates", new { search = "USD" })).Succeeded().Rows());
        Assert.False((await admin.Post("/api/currency/rates", new { search = "USD", isDisplay = 0 })).Succeeded().Rows().Single()
            .GetProperty("isDisplay").GetBoolean());
    }

    [Fact]
    public async Task Currency_save_rules_and_unknown_rate()
    {
        var admin = await _factory.SignIn();
        // A code that is only a space fails, and a code without a ratio fails with its own
        // message.
        Assert.Equal("From currency is required", (await admin.Post("/api/currency/save", new { fromCurrencyCode = " ", currencyRatio = 1 })).Failure());
        Assert.Equal("Conversion ratio is required", (await admin.Post("/api/currency/save", new { fromCurrencyCode = "EUR" })).Failure());
        // An online rate needs no ratio; its stored ratio is 0.
        await admin.Post("/api/currency/save", new { fromCurrencyCode = "EUR", toCurrencyCode = "KWD", isOnlineRate = true });
        // An online rate needs no ratio, and it reads back with a flag of 1 and a ratio of 0.
        var eur = (await admin.Post("/api/currency/rates", new { search = "EUR" })).Succeeded().Rows().Single();
        Assert.Equal(1, eur.GetProperty("isOnlineRate").GetInt32());
        Assert.Equal(0, eur.GetProperty("convertedRatio").GetDouble());

        var missing = await admin.Post("/api/currency/9999");
        // An unknown id fails with the code "404".
        Assert.Equal("404", missing.Failure("code"));
    }
}

