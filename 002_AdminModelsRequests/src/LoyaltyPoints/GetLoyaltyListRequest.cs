/*
 * Loyalty list filters. ShowCurrent defaults to true and ShowPrevious to false, so by default only
 * ShowCurrent is set, alongside zeroed id and type filters.
 */
namespace Admin.Models.Requests.LoyaltyPoints;

public sealed class GetLoyaltyListRequest
{
    public int IataBranchId { get; set; }
    public int AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public bool ShowCurrent { get; set; } = true;
    public bool ShowPrevious { get; set; }
    public int LoyaltyType { get; set; }
}
