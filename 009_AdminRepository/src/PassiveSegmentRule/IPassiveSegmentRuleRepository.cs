/*
 * Contract for passive segment rules keyed by a long id: list, fetch one, save from a request, and
 * delete with a bool result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PassiveSegmentRule;

public interface IPassiveSegmentRuleRepository
{
    /// <summary>
    /// List also takes an id, unlike most list calls in these contracts.
    /// </summary>
    Task<List<PassiveSegmentRuleItemDTO>> List(long id);
    Task<PassiveSegmentRuleItemDTO?> GetById(long id);
    Task<int> Save(PassiveSegmentRuleSaveRequest req);
    Task<bool> Delete(long id);
}
