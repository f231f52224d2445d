/*
 * Holds a transfer contract's main inventory record, the filter used to search such records, the
 * save result, and the lookups the transfer form needs: branches, suppliers, currencies, transfer
 * cities, vehicles, vehicle/product/service types and fixed enum options. The record carries its
 * contract, supplier, route and descriptive fields, many in a plain and an Ar-suffixed pair.
 */
using System;

namespace Admin.DTO
{
    public class InventoryTransferDTO
    {
        public long ITransferMasterId { get; set; }
        public int IATABranchId { get; set; }
        public string? TransferContractPrefix { get; set; }
        public string? TransferContractName { get; set; }
        public string? TransferName { get; set; }
        public string? TransferCurrency { get; set; }
        public long SupplierId { get; set; }
        public string? SupplierName { get; set; }
        public int ProductTypeId { get; set; }
        public int VehicleTypeId { get; set; }
        public string? PackageTypeId { get; set; }
        public string? OperationalDays { get; set; }
        public string? TransfersFrom { get; set; }
        public string? TransfersTo { get; set; }
        public bool IsTransferInFromTransport { get; set; }
        public int PickupTimeBeforeDeparture { get; set; }
        public string? Description { get; set; }
        public string? DescriptionAr { get; set; }
        public string? PickUpInformation { get; set; }
        public string? PickUpInformationAr { get; set; }
        public string? VoucherRemarks { get; set; }
        public string? VoucherRemarksAr { get; set; }
        public DateTime? SalesFrom { get; set; }
        public DateTime? SalesTo { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class InventoryTransferFilter
    {
        public long ITransferMasterId { get; set; }
        public string? TransferContractName { get; set; }
        public string? TransferName { get; set; }
        public long SupplierId { get; set; }
        public int IATABranchId { get; set; }
        public bool OnlyActive { get; set; }
        /// <summary>
        /// Defaults to -1, as in the activity filter, so a filter built without setting it (the
        /// by-id load) carries no contract creator restriction.
        /// </summary>
        public int ContractCreatorUserId { get; set; } = -1;
    }

    public class InventoryTransferSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }

    public class TransferCityLookup
    {
        public long Id { get; set; }
        public string? CityCode { get; set; }
        public string? CityName { get; set; }
        public string? CountryCode { get; set; }
    }

    public class TransferVehicleLookup
    {
        public long Id { get; set; }
        public string? Name { get; set; }
        public int PaxNumber { get; set; }
    }

    public class TransferLookupOption
    {
        public long Id { get; set; }
        public string? Name { get; set; }
    }

    public class TransferEnumOption
    {
        public int Value { get; set; }
        public string? Label { get; set; }
    }

    public class InventoryTransferLookupsDTO
    {
        public int CurrentUserIATABranchId { get; set; }
        public List<BranchDTO> Branches { get; set; } = new();
        public List<SupplierOptionDTO> Suppliers { get; set; } = new();
        public List<CurrencyOptionDTO> Currencies { get; set; } = new();
        public List<TransferCityLookup> Cities { get; set; } = new();
        public List<TransferVehicleLookup> Vehicles { get; set; } = new();
        public List<TransferLookupOption> VehicleTypes { get; set; } = new();
        public List<TransferLookupOption> ProductTypes { get; set; } = new();
        public List<TransferLookupOption> ServiceTypes { get; set; } = new();
        public List<TransferEnumOption> PackageTypes { get; set; } = new();
        public List<TransferEnumOption> WeekDays { get; set; } = new();
        public List<TransferEnumOption> RateTypes { get; set; } = new();
        public List<TransferEnumOption> TransferTypes { get; set; } = new();
    }
}
