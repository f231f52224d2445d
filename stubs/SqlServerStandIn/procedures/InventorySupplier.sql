-- SQL Server stand-in: 009 InventorySupplier procedures whose generic answer would be wrong (text filters that
-- match a part, a product list, the creator scope, the active flag).
CREATE TABLE IF NOT EXISTS InventorySupplierMaster (Id INTEGER PRIMARY KEY, SupplierManagementId INTEGER, SupplierCode,
  SupplierAlternativeCode, SupplierCompanyName, SupplierUserId, SupplierAddress, SupplierCity, SupplierState,
  SupplierCountryCode, SupplierTelephone1, SupplierTelephone2, SupplierMobile, SupplierFax, ContactNameTitle, ContactName,
  ContactDesignation, Products, ContactMobileNo, ContactPhoneNo, ContactEmailId, SupplierRemarks, IsActive DEFAULT 1, CreatedBy);
-- The transport types (products) a supplier offers: a lookup nothing in the API writes.
CREATE TABLE IF NOT EXISTS InventoryTransportType (TransportTypeId INTEGER PRIMARY KEY, TransportTypeName);

-- procedure: GetInventorySupplierMaster
SELECT * FROM InventorySupplierMaster
WHERE (IFNULL(@SupplierManagementId, 0) = 0 OR SupplierManagementId = @SupplierManagementId)
  AND (IFNULL(@SupplierCompanyName, '') = '' OR SupplierCompanyName LIKE '%' || @SupplierCompanyName || '%')
  AND (IFNULL(@SupplierUserId, '') = '' OR SupplierUserId LIKE '%' || @SupplierUserId || '%')
  AND (IFNULL(@SupplierCode, '') = '' OR SupplierCode LIKE '%' || @SupplierCode || '%')
  AND (IFNULL(@SupplierCity, '') = '' OR SupplierCity LIKE '%' || @SupplierCity || '%')
  AND (IFNULL(@SupplierTelephone1, '') = '' OR SupplierTelephone1 LIKE '%' || @SupplierTelephone1 || '%')
  AND (IFNULL(@ContactMobileNo, '') = '' OR ContactMobileNo LIKE '%' || @ContactMobileNo || '%')
  AND (IFNULL(@Products, '') = '' OR ',' || REPLACE(Products, ' ', '') || ',' LIKE '%,' || @Products || ',%')
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
  AND (IFNULL(@CreatedBy, -1) <= 0 OR CreatedBy = @CreatedBy)
ORDER BY Id;

-- procedure: GetInventoryTransportType
SELECT TransportTypeId, TransportTypeName FROM InventoryTransportType ORDER BY TransportTypeId;
