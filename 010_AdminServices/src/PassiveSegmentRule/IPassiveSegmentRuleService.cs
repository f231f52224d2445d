/*
 * Contract for passive segment rules. Rules are listed per transaction type, and saves and deletes
 * pass the current user id along.
 */
using Admin.DTO;

namespace Admin.Services.PassiveSegmentRule;

public interface IPassiveSegmentRuleService
{
    /// <summary>List rules for one transaction type.</summary>
    Task<List<PassiveSegmentRuleItemDTO>> List(int transactionTypeId);
    /// <summary>
    /// The result is nullable, so an id with no match has to be handled.
    /// </summary>
    Task<PassiveSegmentRuleItemDTO?> GetById(long id);
    Task<bool> Save(PassiveSegmentRuleSaveRequest req, long currentUserId);
    Task<bool> Delete(long id, long currentUserId);
}
