/*
 * Wires the gateway in as the one IGdsAdapter and registers the stub adapter by its concrete type,
 * so the gateway's constructor can receive it directly.
 */
using Admin.Suppliers.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Admin.Suppliers.Gateway;

/// <summary>
/// DI helpers for the supplier-gateway layer. <see cref="IGdsAdapter"/> resolves
/// to <see cref="GdsAdapterGateway"/> over every registered
/// <see cref="IGdsSupplierAdapter"/>. With no adapters registered, every call
/// falls through to <see cref="NullGdsAdapter"/>.
///
/// To plug in a real adapter, register it as an <see cref="IGdsSupplierAdapter"/>:
/// </summary>
/// <example>
/// services.AddSingleton&lt;IGdsSupplierAdapter, MySupplierAdapter&gt;();
/// services.AddSupplierGateway();   // picks up the registered adapter
/// </example>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Supplier adapters can be registered before or after this call, since the gateway only
    /// collects them when it is first resolved. Their order among themselves decides which adapter
    /// wins on an ApiId they both claim.
    /// </summary>
    public static IServiceCollection AddSupplierGateway(this IServiceCollection services)
    {
        services.AddSingleton<NullGdsAdapter>();
        services.AddSingleton<IGdsAdapter, GdsAdapterGateway>();
        return services;
    }
}
