-- SQL Server stand-in: 009 PackageAvailabilityCheck procedures. Inventory packages and their dated allotments are
-- rows nothing in the API writes (seed them). The check computes, for each allotment of the package that overlaps the
-- searched dates (and whose sales window holds the sales date, when given), what is left (allotment - sold), the
-- price of the searched guests (adults and children times their per-person rates, per room) and a status.
CREATE TABLE IF NOT EXISTS IPackage (IPackageId INTEGER PRIMARY KEY, IPackageName, IPackageFullName, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS IPackageAllotment (Id INTEGER PRIMARY KEY, IPackageId, FromDate, ToDate, SalesFrom, SalesTo,
  Allotment, Sold DEFAULT 0, AdultPrice DEFAULT 0, ChildPrice DEFAULT 0, Currency);

-- procedure: GetInventoryPackagesLookup
SELECT IPackageId, IPackageName, IPackageFullName FROM IPackage WHERE IFNULL(IsActive, 1) = 1 ORDER BY IPackageId;

-- procedure: GetIPackageAvailability
SELECT a.IPackageId, p.IPackageName, p.IPackageFullName, a.FromDate, a.ToDate, a.Allotment, a.Sold,
  a.Allotment - a.Sold AS Available,
  (IFNULL(@AdultCount, 0) * a.AdultPrice + IFNULL(@ChildCount, 0) * a.ChildPrice) * MAX(IFNULL(@RoomCount, 0), 1) AS Amount,
  a.Currency,
  CASE WHEN a.Allotment - a.Sold >= MAX(IFNULL(@RoomCount, 0), 1) THEN 'Available' ELSE 'Not Available' END AS Status
FROM IPackageAllotment a JOIN IPackage p ON p.IPackageId = a.IPackageId
WHERE a.IPackageId = @IPackageId
  AND date(a.FromDate) <= date(@SearchToDate) AND date(a.ToDate) >= date(@SearchFromDate)
  AND (@SearchSalesDate IS NULL OR ((a.SalesFrom IS NULL OR date(a.SalesFrom) <= date(@SearchSalesDate))
    AND (a.SalesTo IS NULL OR date(a.SalesTo) >= date(@SearchSalesDate))))
ORDER BY a.FromDate;
