/*
 * Holds an inventory supplier record as listed, loaded and saved (InventorySupplierDTO; the save
 * request adds nothing to it), the list filter, the reply after a save carrying the
 * SupplierManagementId, and the supplier form's lookups: countries and the transport types a
 * supplier can offer as products.
 */
namespace Admin.DTO
{
    /// <summary>
    /// This one shape serves listing, loading and saving, so a field added here shows up in every
    /// one of them.
    /// </summary>
    public class InventorySupplierDTO
    {
        public long SupplierManagementId { get; set; }
        public string? SupplierCode { get; set; }
        public string? SupplierAlternativeCode { get; set; }
        public string? SupplierCompanyName { get; set; }
        public string? SupplierUserId { get; set; }
        public string? SupplierAddress { get; set; }
        public string? SupplierCity { get; set; }
        public string? SupplierState { get; set; }
        public string? SupplierCountryCode { get; set; }
        public string? SupplierTelephone1 { get; set; }
        public string? SupplierTelephone2 { get; set; }
        public string? SupplierMobile { get; set; }
        public string? SupplierFax { get; set; }
        public string? ContactNameTitle { get; set; }
        public string? ContactName { get; set; }
        public string? ContactDesignation { get; set; }
        public string? ContactMobileNo { get; set; }
        public string? ContactPhoneNo { get; set; }
        public string? ContactEmailId { get; set; }
        public string? SupplierRemarks { get; set; }
        /// <summary>
        /// Holds the chosen products as a single string, while the lookup offers
        /// TransportTypeOption entries with int ids, so the two must be converted when loading and
        /// saving.
        /// </summary>
        public string? ProductsList { get; set; }
        /// <summary>
        /// It has no initializer, so a new supplier starts inactive, unlike the hotel and transfer
        /// records, which default to true.
        /// </summary>
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// It inherits every field unchanged, so a save request can stand wherever an
    /// InventorySupplierDTO is expected.
    /// </summary>
    public class SaveInventorySupplierRequest : InventorySupplierDTO
    {
    }

    /// <summary>
    /// Filter names differ from the record's (CompanyName for SupplierCompanyName, City for
    /// SupplierCity, OfficePhone, MobileNo), so mapping is by meaning, not by name.
    /// </summary>
    public class InventorySupplierFilter
    {
        /// <summary>
        /// It defaults to 0 when not set.
        /// </summary>
        public long SupplierManagementId { get; set; }
        public string? CompanyName { get; set; }
        public string? UserId { get; set; }
        public string? SupplierCode { get; set; }
        public string? City { get; set; }
        public string? OfficePhone { get; set; }
        public string? MobileNo { get; set; }
        public string? ProductsList { get; set; }
        /// <summary>
        /// It defaults to false when not set.
        /// </summary>
        public bool OnlyActive { get; set; }
    }

    public class InventorySupplierSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        /// <summary>
        /// This is the key of the supplier just saved, for a follow-up load by id.
        /// </summary>
        public long SupplierManagementId { get; set; }
    }

    public class TransportTypeOption
    {
        public int TransportTypeId { get; set; }
        public string? TransportTypeName { get; set; }
    }

    public class InventorySupplierLookupsDTO
    {
        public List<CountryOptionDTO> Countries { get; set; } = new();
        /// <summary>
        /// The list is named Products but holds TransportTypeOption entries, the values a
        /// supplier's ProductsList is chosen from.
        /// </summary>
        public List<TransportTypeOption> Products { get; set; } = new();
    }
}
