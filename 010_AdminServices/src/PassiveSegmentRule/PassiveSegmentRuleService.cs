/*
 * Lists, fetches, saves and deletes passive segment rules through the repository. Filtering by
 * transaction type happens in memory after loading every rule. Save checks that the three required
 * ids are positive. It also tidies the two comma-separated fields before writing.
 */
using Admin.DTO;
using Admin.Repository.PassiveSegmentRule;

namespace Admin.Services.PassiveSegmentRule;

public class PassiveSegmentRuleService : IPassiveSegmentRuleService
{
    private readonly IPassiveSegmentRuleRepository _repository;

    public PassiveSegmentRuleService(IPassiveSegmentRuleRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<PassiveSegmentRuleItemDTO>> List(int transactionTypeId)
    {
        // Always asks the repository for everything with 0, then filters here. A transactionTypeId
        // of zero or less returns the full list.
        var all = await _repository.List(0);
        return transactionTypeId > 0
            ? all.Where(r => r.TransactionTypeId == transactionTypeId).ToList()
            : all;
    }

    public async Task<PassiveSegmentRuleItemDTO?> GetById(long id)
        => await _repository.GetById(id);

    public async Task<bool> Save(PassiveSegmentRuleSaveRequest req, long currentUserId)
    {
        if (req is null) return false;
        if (req.TransactionTypeId <= 0) return false;
        if (req.Supplier <= 0) return false;
        if (req.PassiveSegmentGDS <= 0) return false;

        // Both CSV fields are rewritten on the request object itself, so the caller sees the
        // tidied values after Save.
        req.Airlines = NormaliseCsv(req.Airlines);
        req.SalesChanelIDs = NormaliseCsv(req.SalesChanelIDs);

        var affected = await _repository.Save(req);
        return affected > 0;
    }

    public async Task<bool> Delete(long id, long currentUserId)
    {
        if (id <= 0) return false;
        return await _repository.Delete(id);
    }

    /// <summary>
    /// Trims each comma-separated entry and drops empty ones. For example, " BA, ,EK ,," becomes
    /// "BA,EK". Null or whitespace input gives an empty string, never null.
    /// </summary>
    private static string NormaliseCsv(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw)) return string.Empty;
        return string.Join(',',
            raw.Split(',', StringSplitOptions.RemoveEmptyEntries)
               .Select(s => s.Trim())
               .Where(s => s.Length > 0));
    }
}
