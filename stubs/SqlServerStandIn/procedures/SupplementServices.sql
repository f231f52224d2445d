-- SQL Server stand-in: the procedures of 009 SupplementServices. Reads join the category, type and
-- supplier names, take 0 as "all" and honour the active-only flag; deletes turn IsActive off when
-- @isOnlyDisable is set, else delete.
CREATE TABLE IF NOT EXISTS SupplementServiceCategoryMaster (
  SupplementServiceCategoryId INTEGER PRIMARY KEY AUTOINCREMENT, ServiceCategoryName, ServiceCategoryCode, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS SupplementServiceTypeMaster (
  SupplementServiceTypeId INTEGER PRIMARY KEY AUTOINCREMENT, SupplementServiceCategoryId, ServiceTypeName, ServicetypeCode,
  ServiceTypeNameAr, ServiceTypeImageUrl, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS SupplementServiceMasterBasic (
  SupplementServiceId INTEGER PRIMARY KEY AUTOINCREMENT, SupplementServiceCategoryId, SupplementServiceTypeId, SupplierManagementId,
  SupplementServiceName, SupplementServiceNameAr, Description, DescriptionAr, Inclusion, InclusionAr, Exclusion,
  ExclusionAr, CancellationConditions, CancellationConditionsAr, TermsAndConditions, TermsAndConditionsAr,
  SalesChanels, Airline, Country, SearchOrigin, IsComplimentary, IsFixedPackage, IsWelrivikPackage, IsPerPax,
  SupplementImageName, SupplementAmount, SupplementCosting, SalesValidityFrom, SalesValidityTo,
  TravelValidityFrom, TravelValidityTo, IsActive DEFAULT 1);

-- procedure: GetSupplementServiceCategoryMaster
SELECT SupplementServiceCategoryId, ServiceCategoryName AS CategoryName, ServiceCategoryCode AS CategoryCode, IsActive
FROM SupplementServiceCategoryMaster
WHERE (IFNULL(@SupplementServiceCategoryId, 0) = 0 OR SupplementServiceCategoryId = @SupplementServiceCategoryId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY SupplementServiceCategoryId;

-- procedure: SaveSupplementServiceCategoryMaster
INSERT INTO SupplementServiceCategoryMaster (ServiceCategoryName, ServiceCategoryCode)
SELECT @ServiceCategoryName, @ServiceCategoryCode WHERE IFNULL(@SupplementServiceCategoryId, 0) = 0;
UPDATE SupplementServiceCategoryMaster SET ServiceCategoryName = @ServiceCategoryName, ServiceCategoryCode = @ServiceCategoryCode
WHERE SupplementServiceCategoryId = @SupplementServiceCategoryId;
SELECT CASE WHEN IFNULL(@SupplementServiceCategoryId, 0) = 0 THEN last_insert_rowid()
  ELSE (SELECT SupplementServiceCategoryId FROM SupplementServiceCategoryMaster WHERE SupplementServiceCategoryId = @SupplementServiceCategoryId) END AS Id;

-- procedure: DeleteSupplementServiceCategoryMaster
UPDATE SupplementServiceCategoryMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE SupplementServiceCategoryId = @SupplementServiceCategoryId AND @isOnlyDisable = 1;
DELETE FROM SupplementServiceCategoryMaster
WHERE SupplementServiceCategoryId = @SupplementServiceCategoryId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetSupplementServiceTypeMaster
SELECT t.SupplementServiceTypeId, t.SupplementServiceCategoryId, c.ServiceCategoryName AS CategoryName, t.ServiceTypeName,
       t.ServiceTypeNameAr, t.ServicetypeCode, t.ServiceTypeImageUrl, t.IsActive
FROM SupplementServiceTypeMaster t LEFT JOIN SupplementServiceCategoryMaster c ON c.SupplementServiceCategoryId = t.SupplementServiceCategoryId
WHERE (IFNULL(@SupplementServiceTypeId, 0) = 0 OR t.SupplementServiceTypeId = @SupplementServiceTypeId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR t.IsActive = 1)
ORDER BY t.SupplementServiceTypeId;

-- procedure: GetSupplementServiceTypeBasedCategory
SELECT t.SupplementServiceTypeId, t.SupplementServiceCategoryId, c.ServiceCategoryName AS CategoryName, t.ServiceTypeName,
       t.ServiceTypeNameAr, t.ServicetypeCode, t.ServiceTypeImageUrl, t.IsActive
FROM SupplementServiceTypeMaster t LEFT JOIN SupplementServiceCategoryMaster c ON c.SupplementServiceCategoryId = t.SupplementServiceCategoryId
WHERE t.SupplementServiceCategoryId = @SupplementServiceCategoryId
  AND (IFNULL(@isOnlyActive, 0) = 0 OR t.IsActive = 1)
ORDER BY t.SupplementServiceTypeId;

-- procedure: SaveSupplementServiceTypeMaster
INSERT INTO SupplementServiceTypeMaster (SupplementServiceCategoryId, ServiceTypeName, ServicetypeCode, ServiceTypeNameAr, ServiceTypeImageUrl)
SELECT @SupplementServiceCategoryId, @ServiceTypeName, @ServicetypeCode, @ServiceTypeNameAr, @ServiceTypeImageUrl
WHERE IFNULL(@SupplementServiceTypeId, 0) = 0;
UPDATE SupplementServiceTypeMaster SET SupplementServiceCategoryId = @SupplementServiceCategoryId, ServiceTypeName = @ServiceTypeName,
  ServicetypeCode = @ServicetypeCode, ServiceTypeNameAr = @ServiceTypeNameAr, ServiceTypeImageUrl = @ServiceTypeImageUrl
WHERE SupplementServiceTypeId = @SupplementServiceTypeId;
SELECT CASE WHEN IFNULL(@SupplementServiceTypeId, 0) = 0 THEN last_insert_rowid()
  ELSE (SELECT SupplementServiceTypeId FROM SupplementServiceTypeMaster WHERE SupplementServiceTypeId = @SupplementServiceTypeId) END AS Id;

-- procedure: DeleteSupplementServiceTypeMaster
UPDATE SupplementServiceTypeMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE SupplementServiceTypeId = @SupplementServiceTypeId AND @isOnlyDisable = 1;
DELETE FROM SupplementServiceTypeMaster
WHERE SupplementServiceTypeId = @SupplementServiceTypeId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetSupplementServiceMasterBasic
SELECT m.*, c.ServiceCategoryName AS CategoryName, t.ServiceTypeName, s.SupplierCompanyName
FROM SupplementServiceMasterBasic m
LEFT JOIN SupplementServiceCategoryMaster c ON c.SupplementServiceCategoryId = m.SupplementServiceCategoryId
LEFT JOIN SupplementServiceTypeMaster t ON t.SupplementServiceTypeId = m.SupplementServiceTypeId
LEFT JOIN InventorySupplierMaster s ON s.SupplierManagementId = m.SupplierManagementId
WHERE IFNULL(@SupplementServiceId, 0) = 0 OR m.SupplementServiceId = @SupplementServiceId
ORDER BY m.SupplementServiceId;

-- procedure: SaveSupplementServiceMasterBasic
-- -2 when another service of the same category and type already has this name.
UPDATE SupplementServiceMasterBasic SET SupplementServiceCategoryId = @SupplementServiceCategory,
  SupplementServiceTypeId = @SupplementServiceType, SupplierManagementId = @SupplierManagementId,
  SupplementServiceName = @SupplementServiceName, SupplementServiceNameAr = @SupplementServiceNameArabic,
  Description = @Description, DescriptionAr = @DescriptionArabic, Inclusion = @Inclusion, InclusionAr = @InclusionAr,
  Exclusion = @Exclusion, ExclusionAr = @ExclusionAr, CancellationConditions = @CancellationConditions,
  CancellationConditionsAr = @CancellationConditionsAr, TermsAndConditions = @TermsAndConditions,
  TermsAndConditionsAr = @TermsAndConditionsAr, SalesChanels = @SalesChanels, Airline = @Airline, Country = @Country,
  SearchOrigin = @SearchOrigin, IsComplimentary = @IsComplimentary, IsFixedPackage = @IsFixedPackage,
  IsWelrivikPackage = @IsWelrivikPackage, IsPerPax = @IsPerPax, SupplementImageName = @SupplementImageName,
  SupplementAmount = @SupplementAmount, SupplementCosting = @SupplementCosting, SalesValidityFrom = @SalesValidityFrom,
  SalesValidityTo = @SalesValidityTo, TravelValidityFrom = @TravelValidityFrom, TravelValidityTo = @TravelValidityTo
WHERE SupplementServiceId = @SupplementServiceId
  AND NOT EXISTS (SELECT 1 FROM SupplementServiceMasterBasic d WHERE d.SupplementServiceCategoryId = @SupplementServiceCategory
    AND d.SupplementServiceTypeId = @SupplementServiceType AND d.SupplementServiceName = @SupplementServiceName
    AND d.SupplementServiceId <> @SupplementServiceId);
INSERT INTO SupplementServiceMasterBasic (SupplementServiceCategoryId, SupplementServiceTypeId, SupplierManagementId,
  SupplementServiceName, SupplementServiceNameAr, Description, DescriptionAr, Inclusion, InclusionAr, Exclusion,
  ExclusionAr, CancellationConditions, CancellationConditionsAr, TermsAndConditions, TermsAndConditionsAr,
  SalesChanels, Airline, Country, SearchOrigin, IsComplimentary, IsFixedPackage, IsWelrivikPackage, IsPerPax,
  SupplementImageName, SupplementAmount, SupplementCosting, SalesValidityFrom, SalesValidityTo, TravelValidityFrom, TravelValidityTo)
SELECT @SupplementServiceCategory, @SupplementServiceType, @SupplierManagementId,
  @SupplementServiceName, @SupplementServiceNameArabic, @Description, @DescriptionArabic, @Inclusion, @InclusionAr, @Exclusion,
  @ExclusionAr, @CancellationConditions, @CancellationConditionsAr, @TermsAndConditions, @TermsAndConditionsAr,
  @SalesChanels, @Airline, @Country, @SearchOrigin, @IsComplimentary, @IsFixedPackage, @IsWelrivikPackage, @IsPerPax,
  @SupplementImageName, @SupplementAmount, @SupplementCosting, @SalesValidityFrom, @SalesValidityTo, @TravelValidityFrom, @TravelValidityTo
WHERE IFNULL(@SupplementServiceId, 0) = 0
  AND NOT EXISTS (SELECT 1 FROM SupplementServiceMasterBasic d WHERE d.SupplementServiceCategoryId = @SupplementServiceCategory
    AND d.SupplementServiceTypeId = @SupplementServiceType AND d.SupplementServiceName = @SupplementServiceName);
SELECT CASE
  WHEN IFNULL(@SupplementServiceId, 0) = 0 THEN CASE WHEN changes() = 1 THEN last_insert_rowid() ELSE -2 END
  WHEN EXISTS (SELECT 1 FROM SupplementServiceMasterBasic d WHERE d.SupplementServiceCategoryId = @SupplementServiceCategory
    AND d.SupplementServiceTypeId = @SupplementServiceType AND d.SupplementServiceName = @SupplementServiceName
    AND d.SupplementServiceId <> @SupplementServiceId) THEN -2
  ELSE (SELECT SupplementServiceId FROM SupplementServiceMasterBasic WHERE SupplementServiceId = @SupplementServiceId) END AS Id;

-- procedure: DeleteSupplementServiceMasterBasic
UPDATE SupplementServiceMasterBasic SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE SupplementServiceId = @SupplementServiceId AND @isOnlyDisable = 1;
DELETE FROM SupplementServiceMasterBasic
WHERE SupplementServiceId = @SupplementServiceId AND IFNULL(@isOnlyDisable, 0) = 0;
