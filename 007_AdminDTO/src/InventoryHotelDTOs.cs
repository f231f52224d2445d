/*
 * Holds a hotel's main inventory record (InventoryHotelInformationDTO; the save request adds
 * nothing to it), the filter used to search such records, the save result carrying the
 * IHotelMasterId, and the lookups the hotel form needs: branches, suppliers, hotel chains,
 * countries, currencies and package types. The record carries its contract, supplier, location,
 * contact, validity and descriptive fields, many in a plain and an Ar-suffixed pair.
 */
using System;

namespace Admin.DTO
{
    public class InventoryHotelInformationDTO
    {
        public long IHotelMasterId { get; set; }
        public long SupplierManagementId { get; set; }
        public string? SupplierManagementName { get; set; }
        public bool OnlyHolidayPackage { get; set; }
        public string? IHotelCode { get; set; }
        public string? IHotelName { get; set; }
        public string? IHotelNameAr { get; set; }
        public string? HotelContractPrefix { get; set; }
        public string? HotelContractName { get; set; }
        public string? IHotelRating { get; set; }
        public string? IHotelChain { get; set; }
        public string? IHotelAddress { get; set; }
        public string? IHotelAddressAr { get; set; }
        public string? IHotelLocation { get; set; }
        public string? IHotelLocationAr { get; set; }
        public string? IHotelLocationCode { get; set; }
        public long CaxIHotelId { get; set; }
        public string? CountryCode { get; set; }
        public string? Phone { get; set; }
        public string? Fax { get; set; }
        public string? Email { get; set; }
        public string? PostalCode { get; set; }
        public string? Latitude { get; set; }
        public string? Longitudes { get; set; }
        public string? IHotelDescription { get; set; }
        public string? IHotelDescriptionAr { get; set; }
        public string? IHotelRemarks { get; set; }
        public string? IHotelRemarksAr { get; set; }
        public string? HotelFacilitiesList { get; set; }
        public string? HotelAmenitiesList { get; set; }
        public bool IsHDistanceFrom { get; set; }
        public string? HotelPlace { get; set; }
        public string? HotelCurrency { get; set; }
        public string? PackageTypeId { get; set; }
        public DateTime HotelSalesValidityFrom { get; set; }
        public DateTime HotelSalesValidityTo { get; set; }
        public DateTime HotelTravelValidityFrom { get; set; }
        public DateTime HotelTravelValidityTo { get; set; }
        public long HotelFreeFlowTagsId { get; set; }
        public string? HotelFreeFlowTagsList { get; set; }
        public string? SalesChannel { get; set; }
        public bool HotelOnRequest { get; set; }
        public int FareType { get; set; }
        public int IATABranchId { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class SaveInventoryHotelRequest : InventoryHotelInformationDTO
    {
    }

    public class InventoryHotelFilter
    {
        public long IHotelMasterId { get; set; }
        public string? HotelContractName { get; set; }
        public string? IHotelName { get; set; }
        public long SupplierManagementId { get; set; }
        public string? IHotelChain { get; set; }
        public string? IHotelLocation { get; set; }
        public string? CountryCode { get; set; }
        public int IATABranchId { get; set; }
        public bool OnlyActive { get; set; }
        /// <summary>
        /// Defaults to -1, as in the activity filter, so a filter built without setting it (the
        /// by-id load) carries no contract creator restriction.
        /// </summary>
        public int ContractCreatorUserId { get; set; } = -1;
    }

    public class InventoryHotelSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long IHotelMasterId { get; set; }
    }

    public class HotelChainOption
    {
        public long HotelChainMasterId { get; set; }
        public string? HotelChainName { get; set; }
    }

    public class InventoryHotelLookupsDTO
    {
        public int CurrentUserIATABranchId { get; set; }
        public List<BranchDTO> Branches { get; set; } = new();
        public List<SupplierOptionDTO> Suppliers { get; set; } = new();
        public List<HotelChainOption> HotelChains { get; set; } = new();
        public List<CountryOptionDTO> Countries { get; set; } = new();
        public List<CurrencyOptionDTO> Currencies { get; set; } = new();
        public List<PackageTypeOption> PackageTypes { get; set; } = new();
    }
}
