/*
 * Holds the package availability check: the request (package, search and sales dates, rooms and
 * guests), one availability row per period (allotment, sold, available, amount, currency, status),
 * and the package lookup item the package picker lists.
 */
using System;

namespace Admin.DTO
{
    public class PackageAvailabilityCheckRequest
    {
        public long PackageId { get; set; }
        public DateTime? SearchFromDate { get; set; }
        public DateTime? SearchToDate { get; set; }
        public DateTime? SearchSalesDate { get; set; }
        public int RoomCount { get; set; }
        public int AdultCount { get; set; }
        public int ChildCount { get; set; }
    }

    public class PackageAvailabilityRowDTO
    {
        public long IPackageId { get; set; }
        public string? IPackageFullName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int Allotment { get; set; }
        public int Sold { get; set; }
        public int Available { get; set; }
        public decimal? Amount { get; set; }
        public string? Currency { get; set; }
        public string? Status { get; set; }
    }

    public class PackageLookupItemDTO
    {
        public long IPackageId { get; set; }
        public string? IPackageFullName { get; set; }
    }
}
