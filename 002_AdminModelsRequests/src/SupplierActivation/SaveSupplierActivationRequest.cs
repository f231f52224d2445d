/*
 * Validated request that sets channel activation for each supplier row within one branch and
 * property. Branch and property ids must be at least 1, and Rows must hold at least one entry. A
 * row's channel list may be empty and has no validation of its own.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.Models.Requests.SupplierActivation;

public sealed class SaveSupplierActivationRequest
{
    [Range(1, int.MaxValue, ErrorMessage = "Branch is required")]
    public int BranchId { get; set; }

    [Range(1, int.MaxValue, ErrorMessage = "Property is required")]
    public int PropertyType { get; set; }

    [MinLength(1, ErrorMessage = "At least one supplier row is required")]
    public List<SupplierActivationRow> Rows { get; set; } = [];
}

public sealed class SupplierActivationRow
{
    public int HapId { get; set; }

    public List<SupplierActivationChannel> Chanels { get; set; } = [];
}

public sealed class SupplierActivationChannel
{
    public int ChanelID { get; set; }

    public bool IsActive { get; set; }
}
