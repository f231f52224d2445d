/*
 * Keeps one cached list of active payment gateways and answers both list and single-gateway reads
 * from it. Once the list is warm, a by-id lookup never reaches storage. A successful flag update
 * drops the list by tag, and the next read rebuilds it.
 */
using Admin.DTO;
using Admin.Repository.PaymentGateway;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedPaymentGatewayRepository : IPaymentGatewayRepository
{
    private readonly IPaymentGatewayRepository _inner;
    private readonly HybridCache _cache;

    public CachedPaymentGatewayRepository(IPaymentGatewayRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    // Both reads share one cached active list; GetById is a projection of the list.
    public async Task<List<PaymentGatewayListItemDTO>> ListActive()
    {
        return await _cache.GetOrCreateAsync(
            "payment-gateway:active:v1",
            async _ => await _inner.ListActive(),
            options: CacheDurations.ActiveLists,
            tags: new[] { "tag:payment-gateway:v1" });
    }

    public async Task<PaymentGatewayListItemDTO?> GetById(int paymentGatewayId)
    {
        var all = await ListActive();
        // This is a linear scan of the cached list. It returns null for any id not in what
        // ListActive returned. If an id appears more than once, the first match wins.
        return all.FirstOrDefault(x => x.PaymentGatewayId == paymentGatewayId);
    }

    public async Task<int> UpdateFlags(int paymentGatewayId, bool isActiveForAgencyTopUp, bool isActiveForDirectPayment)
    {
        var rows = await _inner.UpdateFlags(paymentGatewayId, isActiveForAgencyTopUp, isActiveForDirectPayment);
        // Zero rows, such as an unknown id, leaves the cached list in place.
        if (rows > 0)
            await _cache.RemoveByTagAsync("tag:payment-gateway:v1");
        return rows;
    }
}
