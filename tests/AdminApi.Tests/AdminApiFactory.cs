/*
 * Hosts the real Program with the SQL Server stand-in in place of SQL Server, on a copy of the
 * content root (appsettings.json, Content/, wwwroot/) so that uploads and key files stay out of
 * the checkout. Api signs in as the seeded admin.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Admin.Repository.Connection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using SqlServerStandIn;

namespace AdminApi.Tests;

public class AdminApiFactory : WebApplicationFactory<Program>
{
    public const string AdminUser = "admin";
    public const string AdminPassword = "Admin@123";

    public StandInDatabase Database { get; } = new();
    public string ContentRoot { get; } = Path.Combine(Path.GetTempPath(), "adminapi-tests-" + Guid.NewGuid().ToString("N"));
    protected virtual IDictionary<string, string?> Settings => new Dictionary<string, string?>();

    public AdminApiFactory()
    {
        var source = new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), SourceFolder() }
            .SelectMany(d => Enumerable.Range(0, 8).Select(up => Path.GetFullPath(Path.Combine(d, string.Concat(Enumerable.Repeat("../", up)), "011_AdminApiControllers"))))
            .First(d => File.Exists(Path.Combine(d, "appsettings.json")));
        foreach (var file in new[] { "appsettings.json" }.Concat(
            Directory.GetFiles(Path.Combine(source, "Content")).Select(f => Path.GetRelativePath(source, f))))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(ContentRoot, file))!);
            File.Copy(Path.Combine(source, file), Path.Combine(ContentRoot, file));
        }
        Directory.CreateDirectory(Path.Combine(ContentRoot, "wwwroot"));
    }

    private static string SourceFolder([System.Runtime.CompilerServices.CallerFilePath] string path = "") => Path.GetDirectoryName(path)!;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseContentRoot(ContentRoot);
        foreach (var (key, value) in Settings) builder.UseSetting(key, value);
        builder.ConfigureTestServices(s => s.AddSingleton<IDbConnectionFactory>(new StandInConnectionFactory(Database)));
    }

    /// <summary>A client signed in as the given user (the seeded admin by default).</summary>
    public async Task<HttpClient> SignIn(string user = AdminUser, string password = AdminPassword)
    {
        var client = CreateClient();
        var response = await client.PostAsJsonAsync("/api/auth/login", new { userName = user, password });
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        return client;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        Database.Dispose();
        try { Directory.Delete(ContentRoot, true); } catch (IOException) { }
    }
}

public static class Http
{
    /// <summary>POSTs the body as JSON and returns the envelope's JSON.</summary>
    public static async Task<JsonElement> Post(this HttpClient client, string url, object? body = null)
    {
        var response = await client.PostAsJsonAsync(url, body ?? new { });
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{url}: {(int)response.StatusCode} {text}");
        return JsonDocument.Parse(text).RootElement;
    }
}
