/*
 * Registers the admin API's services in two chainable groups. AddStoragePaths derives every upload
 * folder from the content root's wwwroot and pairs each with a public URL prefix. It picks S3 or
 * local-disk image storage from a config flag and points the XML key sources at the Content
 * folder. AddAdminAuth sets up cookie authentication that answers with status codes instead of
 * redirects, plus per-request user, scope and permission helpers.
 */
using Microsoft.AspNetCore.Authentication.Cookies;
using Admin.Repository;
using Admin.Repository.KeyManagement;
using Admin.Repository.ResourceKeys;
using Admin.S3Service;
using Admin.Services.Agency;
using Admin.Services.Branches;
using Admin.Services.Package;
using Admin.Services.PackageCountry;
using Admin.Services.PackageMasters;
using Admin.Services.Payment;
using Admin.Services.Region;
using Admin.Services.SupplierCredentials;
using Admin.Services.Storage;
using Admin.Services.Wallet;
using Admin.Suppliers.Gateway;
using AdminApi.Auth;
using Microsoft.Extensions.Configuration;

namespace AdminApi.Extensions;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers image storage (S3 or local disk under wwwroot/uploads), the per-domain upload storage options,
    /// the supplier keys source, key-management options and the resource project name.
    /// </summary>
    public static IServiceCollection AddStoragePaths(this IServiceCollection services, IWebHostEnvironment env, IConfiguration configuration)
    {
        // Built from ContentRootPath rather than WebRootPath, so a content root of /app puts
        // region uploads in /app/wwwroot/uploads/region.
        var webRoot = Path.Combine(env.ContentRootPath, "wwwroot");

        // Each factory lambda runs once, when its singleton is first resolved; UploadRoot is a
        // physical folder while PublicRouteBase is the URL prefix for files stored there.
        services.AddSingleton<IImageStorageOptions>(_ => new ImageStorageOptions
        {
            UploadRoot = Path.Combine(webRoot, "uploads"),
            PublicRouteBase = "/uploads"
        });

        // GetValue<bool> returns false when the key is missing, so local disk is the default; the
        // flag is read once at registration, so changing it takes effect only on the next start.
        if (configuration.GetValue<bool>("AppSettings:UseAWSForImageUpload"))
        {
            // AddAdminS3Service receives the AppSettings section and is called only on this
            // branch, so the S3 registrations exist only when the flag is true.
            services.AddAdminS3Service(configuration.GetSection("AppSettings"));
            services.AddSingleton<IImageStorage, S3ImageStorage>();
        }
        else
        {
            services.AddSingleton<IImageStorage, LocalDiskImageStorage>();
        }

        // Each domain's folder name matches its route segment, e.g. packagecountry maps to
        // /uploads/packagecountry; renaming one without the other breaks that pairing.
        services.AddSingleton<IPackageCountryStorageOptions>(_ => new PackageCountryStorageOptions
        {
            UploadRoot = Path.Combine(webRoot, "uploads", "packagecountry"),
            PublicRoute = "/uploads/packagecountry"
        });

        services.AddSingleton<IRegionStorageOptions>(_ => new RegionStorageOptions
        {
            UploadRoot = Path.Combine(webRoot, "uploads", "region"),
            PublicRoute = "/uploads/region"
        });

        services.AddSingleton<IPackageMasterStorageOptions>(_ => new PackageMasterStorageOptions
        {
            StyleRoot    = Path.Combine(webRoot, "uploads", "packagestyle"),
            ThemeRoot    = Path.Combine(webRoot, "uploads", "packagetheme"),
            CategoryRoot = Path.Combine(webRoot, "uploads", "packagecategory"),
            CityRoot     = Path.Combine(webRoot, "uploads", "packagecity"),
            StylePublic    = "/uploads/packagestyle",
            CategoryPublic = "/uploads/packagecategory",
            CityPublic     = "/uploads/packagecity"
        });

        services.AddSingleton<IPackageStorageOptions>(_ => new PackageStorageOptions
        {
            UploadRoot = Path.Combine(webRoot, "uploads", "package"),
            PublicRoute = "/uploads/package"
        });

        // Agency and invoice logos share one options object but are kept in separate folders and
        // routes.
        services.AddSingleton<IAgencyStorageOptions>(_ => new AgencyStorageOptions
        {
            AgencyLogoRoot = Path.Combine(webRoot, "uploads", "agency"),
            AgencyLogoPublic = "/uploads/agency",
            InvoiceLogoRoot = Path.Combine(webRoot, "uploads", "invoice"),
            InvoiceLogoPublic = "/uploads/invoice"
        });

        services.AddSingleton<IBranchCertificateStorageOptions>(_ => new BranchCertificateStorageOptions
        {
            UploadRoot = Path.Combine(webRoot, "uploads", "branch-certificates"),
            PublicRoute = "/uploads/branch-certificates"
        });

        // `Keys.xml` source — the supplier-credential source, read from `<contentRoot>/Content/`.
        services.AddSingleton<ISupplierKeysSource>(sp => new SupplierKeysXmlSource(
            xmlPath: Path.Combine(env.ContentRootPath, "Content", "Keys.xml"),
            logger: sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SupplierKeysXmlSource>>()));

        // `Keyvalue.xml` location for the key-management storage options.
        services.AddSingleton<IKeyManagementStorageOptions>(_ => new KeyManagementStorageOptions
        {
            XmlPath = Path.Combine(env.ContentRootPath, "Content", "Keyvalue.xml")
        });

        // `IResourceProjectName` — singleton wrapper around `AppSettings:ProjectName`, falling back to the
        // top-level `ProjectName` setting when it is unset.
        services.AddSingleton<IResourceProjectName>(_ => new ResourceProjectName(
            configuration["AppSettings:ProjectName"] ?? configuration["ProjectName"]));

        // Returning the same collection lets the caller chain further registrations.
        return services;
    }

    /// <summary>
    /// Session-cookie authentication, authorization services and the current-user / permission helpers.
    /// </summary>
    public static IServiceCollection AddAdminAuth(this IServiceCollection services)
    {
        // AddCookie() with no name registers under
        // CookieAuthenticationDefaults.AuthenticationScheme, which is "Cookies", so this default
        // scheme resolves to that handler.
        services.AddAuthentication("Cookies")
            .AddCookie(options =>
            {
                // Program's Swagger security definition names the same AdminAuth cookie, so both
                // must change together.
                options.Cookie.Name = "AdminAuth";
                options.Cookie.HttpOnly = true;
                options.Cookie.SameSite = Microsoft.AspNetCore.Http.SameSiteMode.Lax;
                // The cookie is marked Secure only when the sign-in request arrived over HTTPS, so
                // plain-HTTP development still works.
                options.Cookie.SecurePolicy = Microsoft.AspNetCore.Http.CookieSecurePolicy.SameAsRequest;
                // With sliding expiration, a request made after more than half the lifetime has
                // passed reissues the cookie. For example, a request 5 hours after issue renews it
                // to expire 8 hours from then, while one at 3 hours leaves it unchanged.
                options.ExpireTimeSpan = TimeSpan.FromHours(8);
                options.SlidingExpiration = true;

                // For SPA callers we don't want a 302 to /Login — return 401/403 instead so the client can redirect itself.
                options.Events.OnRedirectToLogin = ctx =>
                {
                    // Setting only the status and returning a completed task replaces the default
                    // redirect, so no Location header is sent.
                    ctx.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return Task.CompletedTask;
                };
                options.Events.OnRedirectToAccessDenied = ctx =>
                {
                    ctx.Response.StatusCode = StatusCodes.Status403Forbidden;
                    return Task.CompletedTask;
                };
            });

        // AddHttpContextAccessor registers IHttpContextAccessor, letting services reach the
        // current request's HttpContext outside controllers.
        services.AddAuthorization();
        services.AddHttpContextAccessor();
        // Scoped lifetime gives one instance per request, so user and permission state never
        // crosses requests.
        services.AddScoped<ICurrentUserAccessor, CurrentUserAccessor>();
        services.AddScoped<ICurrentUserScope, CurrentUserScope>();
        services.AddScoped<IScopeFilterHelper, ScopeFilterHelper>();
        services.AddScoped<IPermissionChecker, PermissionChecker>();

        return services;
    }
}
