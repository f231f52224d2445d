/*
 * Registers S3Service as the IS3Service singleton and supplies its options either from a
 * configuration section or from a delegate. Both overloads end the same way, so the single client
 * inside S3Service is shared by every consumer for the application's lifetime.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Admin.S3Service;

/// <summary>
/// <c>IServiceCollection</c> helpers for registering the S3 abstraction.
/// Lets each consumer pick the configuration section to bind.
/// </summary>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Binds the supplied S3 options section and registers
    /// <see cref="IS3Service"/> as a singleton so every consumer shares the
    /// same AWS SDK client.
    /// </summary>
    public static IServiceCollection AddAdminS3Service(
        this IServiceCollection services,
        IConfiguration section)
    {
        services.Configure<S3Options>(section);
        // Options are read when the singleton is first resolved, so configuration must be in place
        // before then. Calling both overloads adds two registrations, and resolving IS3Service
        // returns the last one.
        services.AddSingleton<IS3Service, S3Service>();
        return services;
    }

    /// <summary>
    /// Convenience overload: registers the service using a raw options
    /// delegate instead of an <see cref="IConfiguration"/> section.
    /// </summary>
    public static IServiceCollection AddAdminS3Service(
        this IServiceCollection services,
        Action<S3Options> configure)
    {
        services.Configure(configure);
        services.AddSingleton<IS3Service, S3Service>();
        return services;
    }
}
