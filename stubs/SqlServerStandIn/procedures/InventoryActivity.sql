-- SQL Server stand-in: 009 InventoryActivity procedures. The read joins the supplier's name and filters as the list
-- screen asks; the save returns the id; the duplicate copies an activity and returns the copy's id.
CREATE TABLE IF NOT EXISTS IActivityBasic (ActivityMasterId INTEGER PRIMARY KEY, ActivityName, ActivityNameAr, ActivityOverView, ActivityOverViewAr, ActivityRating, ActivityLocation, ActivityLocationCode, ActivityLocationAr,
  ActivityDescription, ActivityDescriptionAr, ActivityFromDate, ActivityToDate, ActivityStock, BasicCategoryTypeList, chkIsActivityTime, ActivityPeriodFrom,
  ActivityPeriodTo, ActivityWhatsToExpect, ActivityMeetingPickup, ActivityWhatsToExpectAr, ActivityMeetingPickupAr, BasicWhatsToIncludeList, BasicWhatsToExcludeList, TimeType,
  ActivityContractName, ActivityCurrency, PackageTypeId, SupplierId, ServiceTypeId, ActivityTimeCombined, SalesChannel, TicketType,
  TourThemeList, OperationalDays, ContractCreatedUserId, IATABranchId, ContractCreatedAgencyId, ContractCreatedAgencyName, IsActive DEFAULT 1);

-- procedure: GetIActivityBasic
SELECT a.*, s.SupplierCompanyName FROM IActivityBasic a LEFT JOIN InventorySupplierMaster s ON s.SupplierManagementId = a.SupplierId
WHERE (IFNULL(@ActivityMasterId, 0) = 0 OR a.ActivityMasterId = @ActivityMasterId)
  AND (IFNULL(@ActivityContractName, '') = '' OR a.ActivityContractName LIKE '%' || @ActivityContractName || '%')
  AND (IFNULL(@ActivityName, '') = '' OR a.ActivityName LIKE '%' || @ActivityName || '%')
  AND (IFNULL(@isOnlyActive, 0) = 0 OR a.IsActive = 1)
  AND (IFNULL(@ContractCreatedUserId, -1) <= 0 OR a.ContractCreatedUserId = @ContractCreatedUserId)
  AND (IFNULL(@IATABranchId, 0) = 0 OR a.IATABranchId = @IATABranchId)
  AND (IFNULL(@CreatedAgencyId, 0) = 0 OR a.ContractCreatedAgencyId = @CreatedAgencyId)
ORDER BY a.ActivityMasterId;

-- procedure: SaveIActivityBasic
INSERT INTO IActivityBasic (ActivityMasterId, ActivityName, ActivityNameAr, ActivityOverView, ActivityOverViewAr, ActivityRating, ActivityLocation, ActivityLocationCode, ActivityLocationAr,
  ActivityDescription, ActivityDescriptionAr, ActivityFromDate, ActivityToDate, ActivityStock, BasicCategoryTypeList, chkIsActivityTime, ActivityPeriodFrom,
  ActivityPeriodTo, ActivityWhatsToExpect, ActivityMeetingPickup, ActivityWhatsToExpectAr, ActivityMeetingPickupAr, BasicWhatsToIncludeList, BasicWhatsToExcludeList, TimeType,
  ActivityContractName, ActivityCurrency, PackageTypeId, SupplierId, ServiceTypeId, ActivityTimeCombined, SalesChannel, TicketType,
  TourThemeList, OperationalDays, ContractCreatedUserId, IATABranchId, ContractCreatedAgencyId, ContractCreatedAgencyName)
VALUES (NULLIF(@ActivityMasterId, 0), @ActivityName, @ActivityNameAr, @ActivityOverView, @ActivityOverViewAr, @ActivityRating, @ActivityLocation, @ActivityLocationCode, @ActivityLocationAr,
  @ActivityDescription, @ActivityDescriptionAr, @ActivityFromDate, @ActivityToDate, @ActivityStock, @BasicCategoryTypeList, @chkIsActivityTime, @ActivityPeriodFrom,
  @ActivityPeriodTo, @ActivityWhatsToExpect, @ActivityMeetingPickup, @ActivityWhatsToExpectAr, @ActivityMeetingPickupAr, @BasicWhatsToIncludeList, @BasicWhatsToExcludeList, @TimeType,
  @ActivityContractName, @ActivityCurrency, @PackageTypeId, @SupplierId, @ServiceTypeId, @ActivityTimeCombined, @SalesChannel, @TicketType,
  @TourThemeList, @OperationalDays, @ContractCreatedUserId, @IATABranchId, @ContractCreatedAgencyId, @ContractCreatedAgencyName)
ON CONFLICT (ActivityMasterId) DO UPDATE SET ActivityName = excluded.ActivityName, ActivityNameAr = excluded.ActivityNameAr, ActivityOverView = excluded.ActivityOverView, ActivityOverViewAr = excluded.ActivityOverViewAr,
  ActivityRating = excluded.ActivityRating, ActivityLocation = excluded.ActivityLocation, ActivityLocationCode = excluded.ActivityLocationCode, ActivityLocationAr = excluded.ActivityLocationAr,
  ActivityDescription = excluded.ActivityDescription, ActivityDescriptionAr = excluded.ActivityDescriptionAr, ActivityFromDate = excluded.ActivityFromDate, ActivityToDate = excluded.ActivityToDate,
  ActivityStock = excluded.ActivityStock, BasicCategoryTypeList = excluded.BasicCategoryTypeList, chkIsActivityTime = excluded.chkIsActivityTime, ActivityPeriodFrom = excluded.ActivityPeriodFrom,
  ActivityPeriodTo = excluded.ActivityPeriodTo, ActivityWhatsToExpect = excluded.ActivityWhatsToExpect, ActivityMeetingPickup = excluded.ActivityMeetingPickup, ActivityWhatsToExpectAr = excluded.ActivityWhatsToExpectAr,
  ActivityMeetingPickupAr = excluded.ActivityMeetingPickupAr, BasicWhatsToIncludeList = excluded.BasicWhatsToIncludeList, BasicWhatsToExcludeList = excluded.BasicWhatsToExcludeList, TimeType = excluded.TimeType,
  ActivityContractName = excluded.ActivityContractName, ActivityCurrency = excluded.ActivityCurrency, PackageTypeId = excluded.PackageTypeId, SupplierId = excluded.SupplierId,
  ServiceTypeId = excluded.ServiceTypeId, ActivityTimeCombined = excluded.ActivityTimeCombined, SalesChannel = excluded.SalesChannel, TicketType = excluded.TicketType,
  TourThemeList = excluded.TourThemeList, OperationalDays = excluded.OperationalDays, IATABranchId = excluded.IATABranchId;
SELECT IIF(IFNULL(@ActivityMasterId, 0) > 0, @ActivityMasterId, (SELECT MAX(ActivityMasterId) FROM IActivityBasic)) AS ActivityMasterId;

-- procedure: DeleteIActivityBasic
UPDATE IActivityBasic SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ActivityMasterId = @ActivityMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IActivityBasic WHERE ActivityMasterId = @ActivityMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: DuplicateIActivityBasicSave
INSERT INTO IActivityBasic (ActivityName, ActivityNameAr, ActivityOverView, ActivityOverViewAr, ActivityRating, ActivityLocation, ActivityLocationCode, ActivityLocationAr,
  ActivityDescription, ActivityDescriptionAr, ActivityFromDate, ActivityToDate, ActivityStock, BasicCategoryTypeList, chkIsActivityTime, ActivityPeriodFrom,
  ActivityPeriodTo, ActivityWhatsToExpect, ActivityMeetingPickup, ActivityWhatsToExpectAr, ActivityMeetingPickupAr, BasicWhatsToIncludeList, BasicWhatsToExcludeList, TimeType,
  ActivityContractName, ActivityCurrency, PackageTypeId, SupplierId, ServiceTypeId, ActivityTimeCombined, SalesChannel, TicketType,
  TourThemeList, OperationalDays, ContractCreatedUserId, IATABranchId, ContractCreatedAgencyId, ContractCreatedAgencyName, IsActive)
SELECT ActivityName, ActivityNameAr, ActivityOverView, ActivityOverViewAr, ActivityRating, ActivityLocation, ActivityLocationCode, ActivityLocationAr,
  ActivityDescription, ActivityDescriptionAr, ActivityFromDate, ActivityToDate, ActivityStock, BasicCategoryTypeList, chkIsActivityTime, ActivityPeriodFrom,
  ActivityPeriodTo, ActivityWhatsToExpect, ActivityMeetingPickup, ActivityWhatsToExpectAr, ActivityMeetingPickupAr, BasicWhatsToIncludeList, BasicWhatsToExcludeList, TimeType,
  ActivityContractName, ActivityCurrency, PackageTypeId, SupplierId, ServiceTypeId, ActivityTimeCombined, SalesChannel, TicketType,
  TourThemeList, OperationalDays, ContractCreatedUserId, IATABranchId, ContractCreatedAgencyId, ContractCreatedAgencyName, IsActive
FROM IActivityBasic WHERE ActivityMasterId = @ActivityMasterId;
SELECT CASE WHEN changes() > 0 THEN last_insert_rowid() ELSE 0 END AS ActivityMasterId;
