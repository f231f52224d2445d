/*
 * Lists passive segment rules filtered by a single transaction type id, which is zero when
 * omitted.
 */
namespace Admin.Models.Requests.PassiveSegmentRule;

public sealed class ListPassiveSegmentRuleRequest
{
    public int TransactionTypeId { get; set; }
}
