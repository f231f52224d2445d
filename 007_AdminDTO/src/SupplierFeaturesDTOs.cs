/*
 * Which features a flight supplier API supports for a transaction type, one flag per feature; the
 * row read back and the save request.
 */
namespace Admin.DTO;

/// <summary>
/// One feature row as read back, with its SupplierFeatureID, the transaction type and API each
/// given as both id and name, and nine independent feature flags.
/// </summary>
public class SupplierFeaturesItemDTO
{
    public int SupplierFeatureID { get; set; }
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
    public int APIId { get; set; }
    public string? APIName { get; set; }
    public bool SearchTicket { get; set; }
    public bool SupplierSync { get; set; }
    public bool SupplierVoid { get; set; }
    public bool SupplierCancel { get; set; }
    public bool Brandedfare { get; set; }
    public bool Farerule { get; set; }
    public bool PaidBaggage { get; set; }
    public bool PaidMeal { get; set; }
    public bool PaidSeat { get; set; }
}

/// <summary>
/// Unlike the item, this request carries no SupplierFeatureID and no display names, only the
/// transaction type and API ids with the same nine flags.
/// </summary>
public class SupplierFeaturesSaveRequest
{
    public int TransactionTypeId { get; set; }
    public int APIId { get; set; }
    /// <summary>
    /// A flag left out of the posted body stays false, the bool default.
    /// </summary>
    public bool SearchTicket { get; set; }
    public bool SupplierSync { get; set; }
    public bool SupplierVoid { get; set; }
    public bool SupplierCancel { get; set; }
    public bool Brandedfare { get; set; }
    public bool Farerule { get; set; }
    public bool PaidBaggage { get; set; }
    public bool PaidMeal { get; set; }
    public bool PaidSeat { get; set; }
}
