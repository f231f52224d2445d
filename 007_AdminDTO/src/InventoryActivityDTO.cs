/*
 * Holds an activity's main inventory record, the filter used to search such records, the save
 * result, small lookups for activities, vehicles and enum options, and the activity form's
 * bootstrap lookups (InventoryActivityLookupsDTO). The record carries its contract, supplier,
 * scheduling and descriptive fields, many in a plain and an Ar-suffixed pair.
 * Child records such as prices and images are separate types keyed by the same IActivityMasterId.
 */
using System;

namespace Admin.DTO
{
    public class InventoryActivityDTO
    {
        public long IActivityMasterId { get; set; }
        public int IATABranchId { get; set; }
        public string? ActivityContractPrefix { get; set; }
        public string? ActivityContractName { get; set; }
        public string? ActivityName { get; set; }
        public string? ActivityNameAr { get; set; }
        public string? ActivityCurrency { get; set; }
        /// <summary>
        /// ActivityStock is an int, whereas the hotel room stock is a long.
        /// </summary>
        public int ActivityStock { get; set; }
        public long SupplierId { get; set; }
        public string? SupplierName { get; set; }
        public int ServiceTypeId { get; set; }
        /// <summary>
        /// PackageTypeId is a string despite its Id suffix, while ServiceTypeId and TicketType are
        /// ints.
        /// </summary>
        public string? PackageTypeId { get; set; }
        public string? SalesChannel { get; set; }
        public int TicketType { get; set; }
        /// <summary>
        /// TourThemeList, OperationalDays and the Basic List fields below are single strings, and
        /// this class does no splitting of them.
        /// </summary>
        public string? TourThemeList { get; set; }
        public string? OperationalDays { get; set; }
        /// <summary>
        /// Both dates are nullable, so a record can be held with either end of the range unset.
        /// </summary>
        public DateTime? ActivityFromDate { get; set; }
        public DateTime? ActivityToDate { get; set; }
        public string? ActivityRating { get; set; }
        public string? ActivityLocation { get; set; }
        public string? ActivityLocationAr { get; set; }
        public string? ActivityLocationCode { get; set; }
        /// <summary>
        /// IsActivityTime sits beside the int period bounds, TimeType and ActivityTimeCombined, and
        /// the class does not link them, so whoever fills it must keep them consistent.
        /// </summary>
        public bool IsActivityTime { get; set; }
        public int ActivityPeriodFrom { get; set; }
        public int ActivityPeriodTo { get; set; }
        public string? TimeType { get; set; }
        public string? ActivityTimeCombined { get; set; }
        public string? ActivityOverView { get; set; }
        public string? ActivityOverViewAr { get; set; }
        public string? ActivityDescription { get; set; }
        public string? ActivityDescriptionAr { get; set; }
        public string? ActivityWhatsToExpect { get; set; }
        public string? ActivityWhatsToExpectAr { get; set; }
        public string? ActivityMeetingPickup { get; set; }
        public string? ActivityMeetingPickupAr { get; set; }
        public string? BasicCategoryTypeList { get; set; }
        public string? BasicWhatsToIncludeList { get; set; }
        public string? BasicWhatsToExcludeList { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class InventoryActivityFilter
    {
        /// <summary>
        /// Unset, the id and branch read 0 and the names null; this class does not decide how those
        /// defaults narrow a search.
        /// </summary>
        public long IActivityMasterId { get; set; }
        public string? ActivityContractName { get; set; }
        public string? ActivityName { get; set; }
        public int IATABranchId { get; set; }
        public bool OnlyActive { get; set; }
        /// <summary>
        /// Defaults to -1 rather than 0, so a filter built without setting it carries -1; it is the
        /// only field here that starts non-zero.
        /// </summary>
        public int ContractCreatorUserId { get; set; } = -1;
    }

    public class InventoryActivitySaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }

    public class ActivityMasterLookup
    {
        public long Id { get; set; }
        public string? Name { get; set; }
    }

    public class ActivityVehicleLookup
    {
        public long TransferVehicleMasterId { get; set; }
        public string? TransferVehicleName { get; set; }
    }

    public class ActivityEnumOption
    {
        /// <summary>
        /// An int value paired with its text label, a generic shape usable for any enum's options.
        /// </summary>
        public int Value { get; set; }
        public string? Label { get; set; }
    }

    public class InventoryActivityLookupsDTO
    {
        public int CurrentUserIATABranchId { get; set; }
        public List<BranchDTO> Branches { get; set; } = new();
        public List<SupplierOptionDTO> Suppliers { get; set; } = new();
        public List<CurrencyOptionDTO> Currencies { get; set; } = new();
        public List<ActivityMasterLookup> TourThemes { get; set; } = new();
        public List<ActivityMasterLookup> TourTypes { get; set; } = new();
        public List<ActivityMasterLookup> Features { get; set; } = new();
        public List<ActivityEnumOption> PackageTypes { get; set; } = new();
        public List<ActivityEnumOption> SalesChannels { get; set; } = new();
        public List<ActivityEnumOption> TicketTypes { get; set; } = new();
        public List<ActivityEnumOption> ServiceTypes { get; set; } = new();
        public List<ActivityEnumOption> RateTypes { get; set; } = new();
        public List<ActivityEnumOption> WeekDays { get; set; } = new();
        public List<ActivityEnumOption> TimeTypes { get; set; } = new();
    }
}
