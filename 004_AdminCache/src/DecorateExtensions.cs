/*
 * Replaces a service registration with a factory that builds a decorator around the original
 * implementation. It finds the registration and turns its factory, instance or type into a
 * function that rebuilds the inner service. It then removes the old descriptor and adds a new one
 * for TService with the same lifetime. The new factory passes the inner service to TDecorator's
 * constructor through ActivatorUtilities, and the remaining constructor parameters come from the
 * container.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Admin.Cache;

/// <summary>
/// Infrastructure helper that mimics the open-source 'Scrutor' Decorate() pattern.
/// </summary>
public static class DecorateExtensions
{
    /// <summary>
    /// Wraps the existing registration of <typeparamref name="TService"/> with
    /// <typeparamref name="TDecorator"/>. The decorator takes the original repository
    /// as a constructor argument (added by this method automatically).
    /// </summary>
    /// <remarks>
    /// Must be called AFTER the underlying registration. The decorator is registered
    /// with the same lifetime as the original.
    /// </remarks>
    public static IServiceCollection Decorate<TService, TDecorator>(this IServiceCollection services)
        where TService : class
        where TDecorator : class, TService
    {
        // The last descriptor is the one a single TService resolves to, so that one is wrapped,
        // and earlier descriptors stay registered. If no descriptor exists, the repositories were
        // not added yet, and the call fails at startup.
        var original = services.LastOrDefault(d => d.ServiceType == typeof(TService))
            ?? throw new InvalidOperationException(
                $"Cannot decorate {typeof(TService).Name}: no registration found. " +
                $"Ensure AddAdminAppRepositories() runs before AddAdminCache().");

        // The original may be registered as TService → TInner, as an instance, or as TService → factory.
        // We capture the original constructor-or-factory strategy and replay it inside
        // the decorator factory, so the inner repository still resolves with its own deps.
        Func<IServiceProvider, TService> innerFactory = original.ImplementationFactory is not null
            ? sp => (TService)original.ImplementationFactory(sp)
            : original.ImplementationInstance is not null
                ? _ => (TService)original.ImplementationInstance!
                : original.ImplementationType is not null
                    ? sp => (TService)ActivatorUtilities.CreateInstance(sp, original.ImplementationType!)
                    : throw new InvalidOperationException(
                        $"Cannot decorate {typeof(TService).Name}: registration has no implementation.");

        // Remove the original registration — we add our own with the same lifetime.
        services.Remove(original);

        // Register the decorator with a factory that wires the original via DI.
        services.Add(new ServiceDescriptor(
            typeof(TService),
            sp => ActivatorUtilities.CreateInstance<TDecorator>(sp, innerFactory(sp)),
            original.Lifetime));

        // The new descriptor is appended last, so decorating the same service again wraps this
        // decorator in turn.
        return services;
    }
}
