/*
 * Loads activation state for one branch and property type, both unvalidated integers.
 */
namespace Admin.Models.Requests.SupplierActivation;

public sealed class LoadSupplierActivationRequest
{
    public int BranchId { get; set; }
    public int PropertyType { get; set; }
}
