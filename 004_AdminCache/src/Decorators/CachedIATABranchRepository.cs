/*
 * Caches branch reads by id and by company, and clears them after writes. Branch detail entries
 * and company lists share one tag. Every write that succeeds removes that whole tag group, because
 * a change to one branch can show up both in its detail entry and in its company's list. Contacts,
 * bank details and certificates are read straight from the inner repository and are never cached.
 */
using Admin.DTO;
using Admin.Repository.IATABranch;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedIATABranchRepository : IIATABranchRepository
{
    private readonly IIATABranchRepository _inner;
    private readonly HybridCache _cache;

    public CachedIATABranchRepository(IIATABranchRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<IATABranchDTO> GetIATAbranchesWithID(int iataBranchId) =>
        await _cache.GetOrCreateAsync(
            $"iata-branch:by-id:{iataBranchId}:v1",
            async _ => await _inner.GetIATAbranchesWithID(iataBranchId),
            CacheDurations.Detail,
            tags: ["tag:iata-branch:v1"]);

    public async Task<List<IATABranchDTO>> GetByCompanyId(int companyId) =>
        await _cache.GetOrCreateAsync(
            $"iata-branch:by-company:{companyId}:v1",
            async _ => await _inner.GetByCompanyId(companyId),
            CacheDurations.Lookups,
            tags: ["tag:iata-branch:v1"]);

    public async Task<int> Save(IATABranchDTO dto, int flag)
    {
        var rows = await _inner.Save(dto, flag);
        if (rows > 0) await InvalidateAll(dto);
        return rows;
    }

    public async Task<int> ToggleActive(int iataBranchId)
    {
        var rows = await _inner.ToggleActive(iataBranchId);
        if (rows > 0) await _cache.RemoveByTagAsync("tag:iata-branch:v1").AsTask();
        return rows;
    }

    public async Task<int> UpsertContact(int branchId, BranchContactDTO contact)
    {
        var rows = await _inner.UpsertContact(branchId, contact);
        // Any non-zero result clears the cache here, negative values included, whereas
        // UpsertAgencyAccounts clears only on a positive result.
        if (rows != 0) await InvalidateBranchById(branchId);
        return rows;
    }

    public async Task<int> UpsertBank(int branchId, BranchBankInfoDTO bank)
    {
        var rows = await _inner.UpsertBank(branchId, bank);
        if (rows != 0) await InvalidateBranchById(branchId);
        return rows;
    }

    public async Task<int> UpsertCertificate(int branchId, BranchCertificateDTO certificate)
    {
        var rows = await _inner.UpsertCertificate(branchId, certificate);
        if (rows != 0) await InvalidateBranchById(branchId);
        return rows;
    }

    public async Task<long> UpsertAgencyAccounts(int branchId, IATABranchDTO branch,
        string userName, string ipAddress)
    {
        var rows = await _inner.UpsertAgencyAccounts(branchId, branch, userName, ipAddress);
        if (rows > 0) await InvalidateBranchById(branchId);
        return rows;
    }

    /// <summary>
    /// This method and the two that follow pass straight through without caching, so their results
    /// always come from the inner repository.
    /// </summary>
    public async Task<List<BranchContactDTO>> GetContacts(int branchId)
        => await _inner.GetContacts(branchId);

    public async Task<List<BranchBankInfoDTO>> GetBankInformations(int branchId)
        => await _inner.GetBankInformations(branchId);

    public async Task<List<BranchCertificateDTO>> GetCertificates(int branchId)
        => await _inner.GetCertificates(branchId);

    /// <summary>
    /// The company's lookup branch list is cached by the lookup repository under the lookups tag,
    /// not the branch tag, so removing the branch tag alone would leave it stale. It is therefore
    /// removed by key, and only when the DTO carries a positive CompanyId.
    /// </summary>
    private async Task InvalidateAll(IATABranchDTO dto)
    {
        await _cache.RemoveByTagAsync("tag:iata-branch:v1").AsTask();
        if (dto.CompanyId > 0)
            await _cache.RemoveAsync(CacheKeys.LookupBranches(dto.CompanyId)).AsTask();
    }

    private async Task InvalidateBranchById(int branchId)
    {
        await _cache.RemoveByTagAsync("tag:iata-branch:v1").AsTask();
        await _cache.RemoveAsync($"iata-branch:by-id:{branchId}:v1").AsTask();
    }
}
