/*
 * Hosts the real Program with the SQL Server stand-in in place of SQL Server, on a copy of the
 * content root (appsettings.json, Content/, wwwroot/) so that uploads and key files stay out of
 * the checkout. Api signs in as the seeded admin.
 */
using System.Net.Http.Headers;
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

    /// <summary>The password hash that the stand-in stores for a user.</summary>
    public string? StoredPassword(string user)
    {
        using var connection = new Microsoft.Data.Sqlite.SqliteConnection(Database.ConnectionString);
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = "SELECT Password FROM UserDetails WHERE UserName = $user";
        command.Parameters.AddWithValue("$user", user);
        return command.ExecuteScalar() as string;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        Database.Dispose();
        try { Directory.Delete(ContentRoot, true); } catch (IOException) { }
    }
}

/// <summary>The calls and envelope readers that the test classes share.</summary>
public static class Http
{
    /// <summary>POSTs the body as JSON and returns the envelope's JSON.</summary>
    public static async Task<JsonElement> Post(this HttpClient client, string url, object? body = null)
        => await Read(url, await client.PostAsJsonAsync(url, body ?? new { }));

    /// <summary>DELETEs and returns the envelope's JSON.</summary>
    public static async Task<JsonElement> Delete(this HttpClient client, string url) => await Read(url, await client.DeleteAsync(url));

    /// <summary>POSTs a multipart form (text fields and an optional file) and returns the envelope's JSON.</summary>
    public static async Task<JsonElement> PostForm(this HttpClient client, string url, Dictionary<string, string> fields,
        string? fileField = null, string fileName = "a.png", byte[]? content = null)
    {
        using var form = new MultipartFormDataContent();
        foreach (var (k, v) in fields) form.Add(new StringContent(v), k);
        if (fileField != null)
        {
            var file = new ByteArrayContent(content ?? Png);
            file.Headers.ContentType = new MediaTypeHeaderValue("image/png");
            form.Add(file, fileField, fileName);
        }
        return await Read(url, await client.PostAsync(url, form));
    }

    /// <summary>Asserts a success status and returns the body's JSON.</summary>
    private static async Task<JsonElement> Read(string url, HttpResponseMessage response)
    {
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{url}: {(int)response.StatusCode} {text}");
        return JsonDocument.Parse(text).RootElement;
    }

    /// <summary>A 1x1 PNG.</summary>
    public static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");

    public static JsonElement Data(this JsonElement json) => json.GetProperty("data");
    public static List<JsonElement> Rows(this JsonElement json) => json.Data().EnumerateArray().ToList();
    public static string? Str(this JsonElement e, string name) => e.GetProperty(name).GetString();
    public static long Id(this JsonElement json) => json.Data().GetProperty("id").GetInt64();
    public static bool Success(this JsonElement json) => json.GetProperty("success").GetBoolean();

    /// <summary>The envelope's own (top-level) message.</summary>
    public static string? Message(this JsonElement json) => json.Str("message");

    /// <summary>The message of the { success, message } result that the envelope carries as its data.</summary>
    public static string? DataMessage(this JsonElement json) => json.Data().Str("message");

    /// <summary>Asserts a successful envelope and returns it.</summary>
    public static JsonElement Succeeded(this JsonElement json)
    {
        Assert.True(json.Success(), json.ToString());
        return json;
    }

    /// <summary>Asserts a failed envelope and gives its message (or another member).</summary>
    public static string? Failure(this JsonElement json, string member = "message")
    {
        Assert.False(json.Success(), json.ToString());
        return json.Str(member);
    }

    /// <summary>Asserts a failed envelope with the given message.</summary>
    public static void Fails(this JsonElement json, string message) => Assert.Equal(message, json.Failure());

    /// <summary>Asserts the { success, message } result that the envelope carries as its data.</summary>
    public static void Result(this JsonElement json, bool success, string message)
    {
        Assert.Equal(success, json.Data().Success());
        Assert.Equal(message, json.DataMessage());
    }
}
