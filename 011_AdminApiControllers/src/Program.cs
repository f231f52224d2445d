using System.Linq;
using AdminApi.Auth;
using AdminApi.Extensions;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Admin.Services;
using Admin.Services.Package;
using Admin.Services.Payment;
using Admin.Services.SupplierCredentials;
using Admin.Services.Traacs;
using Admin.Services.Storage;
using Admin.Services.Wallet;
using Admin.DTO.Configuration;
using Admin.Suppliers.Gateway;
using Admin.Repository;
using Admin.Repository.KeyManagement;
using Admin.Repository.ResourceKeys;
using Admin.Cache;
using Admin.S3Service;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.OpenApi.Models;

/// <summary>
/// Single deployable Admin API process.
/// </summary>
public class Program
{
    private static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);

        builder.Services.AddControllers(o =>
        {
            // Results are enveloped into { success, data, message, errors }.
            // Endpoints that already emit another shape opt out via [SkipApiEnvelope].
            o.Filters.Add<ApiResponseEnvelopeFilter>();
            o.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true;
        })
        .AddJsonOptions(o =>
        {
            o.JsonSerializerOptions.PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase;
        });

        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddSwaggerGen(c =>
        {
            c.SwaggerDoc("v2", new OpenApiInfo { Title = "Admin API", Version = "v2", Description = "Admin console API." });

            // Use the C# full name with '.' for nested types so every schema gets a unique key.
            static string SchemaIdFor(System.Type type) => type.FullName?.Replace("+", ".") ?? type.Name;
            c.CustomSchemaIds(SchemaIdFor);

            // Our session-cookie based login uses the "AdminAuth" cookie. Describe it so the Swagger UI exposes an
            // "Authorize" button, and tell it which operations need it.
            c.AddSecurityDefinition("cookieAuth", new OpenApiSecurityScheme
            {
                Type = SecuritySchemeType.ApiKey,
                In = ParameterLocation.Cookie,
                Name = "AdminAuth",
                Description = "Session cookie set by POST /api/auth/login. Sign in via the admin frontend first; the browser sends this cookie automatically."
            });

            c.AddSecurityRequirement(new OpenApiSecurityRequirement
            {
                {
                    new OpenApiSecurityScheme { Reference = new OpenApiReference { Type = ReferenceType.SecurityScheme, Id = "cookieAuth" } },
                    System.Array.Empty<string>()
                }
            });
        });

        // Shared Admin.Services module.
        builder.Services.AddAdminAppServices(builder.Configuration);
        builder.Services.AddAdminCache();

        // AppSettings section: bind with Microsoft.Extensions.Configuration.Binder so property names match appsettings.json.
        builder.Services.Configure<AppSettingsOptions>(builder.Configuration.GetSection("AppSettings"));
        builder.Services.AddStoragePaths(builder.Environment, builder.Configuration);

        var allowedOrigins = builder.Configuration.GetSection("Cors:AllowedOrigins").Get<string[]>() ?? System.Array.Empty<string>();
        builder.Services.AddCors(o =>
        {
            o.AddPolicy("CorsPolicy", p =>
                p.WithOrigins(allowedOrigins)
                 .AllowAnyHeader()
                 .AllowAnyMethod()
                 .AllowCredentials());
        });

        builder.Services.AddAdminAuth();

        // Payment / wallet / traacs / supplier gateway registrations.
        builder.Services.AddSingleton<IPaymentGateway, StubPaymentGateway>();
        builder.Services.AddSupplierGateway();
        builder.Services.AddSingleton<IWalletService, StubWalletService>();
        builder.Services.AddSingleton<ITraacsService, StubTraacsService>();

        var app = builder.Build();

        // Swagger/OpenAPI UI + raw JSON. Cookie authentication still applies — the browser's AdminAuth cookie flows
        // through Swagger's Try-it-out requests, so protected endpoints need a prior login.
        app.UseSwagger();
        app.UseSwaggerUI(c =>
        {
            c.SwaggerEndpoint("/swagger/v2/swagger.json", "Admin API v2");
            c.DocumentTitle = "Admin API · Swagger";
            // Default ("list") starts every tag collapsed, forcing a click on each group before any endpoint shows.
            // "none" keeps tags expanded and collapses individual operations, so all endpoints are visible at once.
            c.DocExpansion(Swashbuckle.AspNetCore.SwaggerUI.DocExpansion.None);
        });

        // Static files served from wwwroot.
        app.UseDefaultFiles();
        app.UseStaticFiles();

        app.UseRouting();
        app.UseCors("CorsPolicy");
        app.UseAuthentication();
        app.UseAuthorization();

        app.MapControllers();

        app.Run();
    }
}
