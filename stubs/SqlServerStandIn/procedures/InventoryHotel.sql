-- SQL Server stand-in: 009 InventoryHotel procedures. The read joins the supplier's name and filters as the list
-- screen asks (text that matches a part, the creator scope, the branch, the active flag); the save returns the id and
-- records as creator the user named by @CreatedbyUser when @CreatedUserId is 0.
CREATE TABLE IF NOT EXISTS IHotelinformation (IHotelMasterId INTEGER PRIMARY KEY, SupplierManagementId, OnlyHolidayPackage, IHotelCode, IHotelName, IHotelNameAr, IHotelRating, IHotelChain, IHotelAddress,
  IHotelAddressAr, IHotelLocation, IHotelLocationAr, IHotelLocationCode, CaxIHotelId, CountryCode, Phone, Fax,
  Email, PostalCode, Latitude, Longitudes, IHotelDescription, IHotelDescriptionAr, IHotelRemarks, IHotelRemarksAr,
  IsHDistanceFrom, HotelPlace, HotelFacilitiesList, CreatedbyUser, HotelContractName, HotelCurrency, PackageTypeId, HotelAmenitiesList,
  HotelSalesValidityFrom, HotelSalesValidityTo, IATABranchId, HotelFreeFlowTagsList, SalesChannel, HotelOnRequest, FareType, HotelTravelValidityFrom,
  HotelTravelValidityTo, CreatedUserId, ContractCreatedAgencyId, ContractCreatedAgencyName, IsActive DEFAULT 1);

-- procedure: GetIHotelinformation
SELECT h.*, s.SupplierCompanyName FROM IHotelinformation h
LEFT JOIN InventorySupplierMaster s ON s.SupplierManagementId = h.SupplierManagementId
WHERE (IFNULL(@IHotelMasterId, 0) = 0 OR h.IHotelMasterId = @IHotelMasterId)
  AND (IFNULL(@HotelContractName, '') = '' OR h.HotelContractName LIKE '%' || @HotelContractName || '%')
  AND (IFNULL(@IHotelName, '') = '' OR h.IHotelName LIKE '%' || @IHotelName || '%')
  AND (IFNULL(@SupplierManagementId, 0) = 0 OR h.SupplierManagementId = @SupplierManagementId)
  AND (IFNULL(@IHotelChain, '') = '' OR h.IHotelChain = @IHotelChain)
  AND (IFNULL(@IHotelLocation, '') = '' OR h.IHotelLocation LIKE '%' || @IHotelLocation || '%')
  AND (IFNULL(@HotelFreeFlowTagsId, 0) = 0 OR ',' || h.HotelFreeFlowTagsList || ',' LIKE '%,' || @HotelFreeFlowTagsId || ',%')
  AND (IFNULL(@CountryCode, '') = '' OR h.CountryCode = @CountryCode)
  AND (IFNULL(@CreatedUserId, -1) <= 0 OR h.CreatedUserId = @CreatedUserId)
  AND (IFNULL(@IATABranchId, 0) = 0 OR h.IATABranchId = @IATABranchId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR h.IsActive = 1)
  AND (IFNULL(@CreatedAgencyId, 0) = 0 OR h.ContractCreatedAgencyId = @CreatedAgencyId)
ORDER BY h.IHotelMasterId;

-- procedure: SaveIHotelinformation
INSERT INTO IHotelinformation (IHotelMasterId, SupplierManagementId, OnlyHolidayPackage, IHotelCode, IHotelName, IHotelNameAr, IHotelRating, IHotelChain, IHotelAddress,
  IHotelAddressAr, IHotelLocation, IHotelLocationAr, IHotelLocationCode, CaxIHotelId, CountryCode, Phone, Fax,
  Email, PostalCode, Latitude, Longitudes, IHotelDescription, IHotelDescriptionAr, IHotelRemarks, IHotelRemarksAr,
  IsHDistanceFrom, HotelPlace, HotelFacilitiesList, CreatedbyUser, HotelContractName, HotelCurrency, PackageTypeId, HotelAmenitiesList,
  HotelSalesValidityFrom, HotelSalesValidityTo, IATABranchId, HotelFreeFlowTagsList, SalesChannel, HotelOnRequest, FareType, HotelTravelValidityFrom,
  HotelTravelValidityTo, CreatedUserId, ContractCreatedAgencyId, ContractCreatedAgencyName)
VALUES (NULLIF(@IHotelMasterId, 0), @SupplierManagementId, @OnlyHolidayPackage, @IHotelCode, @IHotelName, @IHotelNameAr, @IHotelRating, @IHotelChain, @IHotelAddress,
  @IHotelAddressAr, @IHotelLocation, @IHotelLocationAr, @IHotelLocationCode, @CaxIHotelId, @CountryCode, @Phone, @Fax,
  @Email, @PostalCode, @Latitude, @Longitudes, @IHotelDescription, @IHotelDescriptionAr, @IHotelRemarks, @IHotelRemarksAr,
  @IsHDistanceFrom, @HotelPlace, @HotelFacilitiesList, @CreatedbyUser, @HotelContractName, @HotelCurrency, @PackageTypeId, @HotelAmenitiesList,
  @HotelSalesValidityFrom, @HotelSalesValidityTo, @IATABranchId, @HotelFreeFlowTagsList, @SalesChannel, @HotelOnRequest, @FareType, @HotelTravelValidityFrom,
  @HotelTravelValidityTo,
  COALESCE(NULLIF(@CreatedUserId, 0), (SELECT UserId FROM UserDetails WHERE UserName = @CreatedbyUser), 0), @ContractCreatedAgencyId, @ContractCreatedAgencyName)
ON CONFLICT (IHotelMasterId) DO UPDATE SET SupplierManagementId = excluded.SupplierManagementId, OnlyHolidayPackage = excluded.OnlyHolidayPackage, IHotelCode = excluded.IHotelCode, IHotelName = excluded.IHotelName,
  IHotelNameAr = excluded.IHotelNameAr, IHotelRating = excluded.IHotelRating, IHotelChain = excluded.IHotelChain, IHotelAddress = excluded.IHotelAddress,
  IHotelAddressAr = excluded.IHotelAddressAr, IHotelLocation = excluded.IHotelLocation, IHotelLocationAr = excluded.IHotelLocationAr, IHotelLocationCode = excluded.IHotelLocationCode,
  CaxIHotelId = excluded.CaxIHotelId, CountryCode = excluded.CountryCode, Phone = excluded.Phone, Fax = excluded.Fax,
  Email = excluded.Email, PostalCode = excluded.PostalCode, Latitude = excluded.Latitude, Longitudes = excluded.Longitudes,
  IHotelDescription = excluded.IHotelDescription, IHotelDescriptionAr = excluded.IHotelDescriptionAr, IHotelRemarks = excluded.IHotelRemarks, IHotelRemarksAr = excluded.IHotelRemarksAr,
  IsHDistanceFrom = excluded.IsHDistanceFrom, HotelPlace = excluded.HotelPlace, HotelFacilitiesList = excluded.HotelFacilitiesList, HotelContractName = excluded.HotelContractName,
  HotelCurrency = excluded.HotelCurrency, PackageTypeId = excluded.PackageTypeId, HotelAmenitiesList = excluded.HotelAmenitiesList, HotelSalesValidityFrom = excluded.HotelSalesValidityFrom,
  HotelSalesValidityTo = excluded.HotelSalesValidityTo, IATABranchId = excluded.IATABranchId, HotelFreeFlowTagsList = excluded.HotelFreeFlowTagsList, SalesChannel = excluded.SalesChannel,
  HotelOnRequest = excluded.HotelOnRequest, FareType = excluded.FareType, HotelTravelValidityFrom = excluded.HotelTravelValidityFrom, HotelTravelValidityTo = excluded.HotelTravelValidityTo;
SELECT IIF(IFNULL(@IHotelMasterId, 0) > 0, @IHotelMasterId, last_insert_rowid()) AS IHotelMasterId;

-- procedure: DeleteIHotelinformation
UPDATE IHotelinformation SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IHotelMasterId = @IHotelMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IHotelinformation WHERE IHotelMasterId = @IHotelMasterId AND IFNULL(@isOnlyDisable, 0) = 0;
