-- SQL Server stand-in: 009 TransferMasters procedures (transfer cities, vehicles, vehicle types, service types and
-- product types). Reads filter on the active flag (cities also on country, code and name, and join the country's
-- name); saves return the id; deletes flip the active flag when @isOnlyDisable, else remove the row.
-- Country is the lookup table of Lookup.sql (same definition here, in case that file is not there).
CREATE TABLE IF NOT EXISTS Country (Id INTEGER PRIMARY KEY, CountryCode, CountryName);
CREATE TABLE IF NOT EXISTS TransfersCityMaster (ID INTEGER PRIMARY KEY, CountryCode, CityCode, CityName, Ranking, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransfersVehicleMaster (TransferVehicleMasterId INTEGER PRIMARY KEY, TransferVehicleName, TransferVehicleNameAr, Make, PaxNumber, ProductType, VehicleType, SmallBag, LargeBag,
  IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransfersVehicleType (VehicleTypeId INTEGER PRIMARY KEY, VehicleTypeName, VehicleTypeNameAr, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransfersServiceType (ServiceTypeId INTEGER PRIMARY KEY, ServiceTypeName, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransfersProductType (ProductTypeId INTEGER PRIMARY KEY, ProductTypeName, IsActive DEFAULT 1);

-- procedure: GetTransfersCityMaster
SELECT c.*, n.CountryName FROM TransfersCityMaster c LEFT JOIN Country n ON n.CountryCode = c.CountryCode
WHERE (IFNULL(@ID, 0) = 0 OR c.ID = @ID)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR c.IsActive = 1)
  AND (IFNULL(@CountryCode, '') = '' OR c.CountryCode = @CountryCode)
  AND (IFNULL(@CityCode, '') = '' OR c.CityCode = @CityCode)
  AND (IFNULL(@CityName, '') = '' OR c.CityName LIKE '%' || @CityName || '%')
ORDER BY c.Ranking, c.ID;

-- procedure: SaveTransfersCityMaster
INSERT INTO TransfersCityMaster (ID, CountryCode, CityCode, CityName, Ranking, IsActive)
VALUES (NULLIF(@ID, 0), @CountryCode, @CityCode, @CityName, @Ranking, @IsActive)
ON CONFLICT (ID) DO UPDATE SET CountryCode = excluded.CountryCode, CityCode = excluded.CityCode, CityName = excluded.CityName, Ranking = excluded.Ranking,
  IsActive = excluded.IsActive;
SELECT IIF(IFNULL(@ID, 0) > 0, @ID, (SELECT MAX(ID) FROM TransfersCityMaster)) AS ID;

-- procedure: DeleteTransfersCityMaster
UPDATE TransfersCityMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ID = @ID AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM TransfersCityMaster WHERE ID = @ID AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransfersVehicleMaster
SELECT * FROM ITransfersVehicleMaster
WHERE (IFNULL(@TransferVehicleMasterId, 0) = 0 OR TransferVehicleMasterId = @TransferVehicleMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY TransferVehicleMasterId;

-- procedure: SaveITransfersVehicleMaster
INSERT INTO ITransfersVehicleMaster (TransferVehicleMasterId, TransferVehicleName, TransferVehicleNameAr, Make, PaxNumber, ProductType, VehicleType, SmallBag, LargeBag)
VALUES (NULLIF(@TransferVehicleMasterId, 0), @TransferVehicleName, @TransferVehicleNameAr, @Make, @PaxNumber, @ProductType, @VehicleType, @SmallBag, @LargeBag)
ON CONFLICT (TransferVehicleMasterId) DO UPDATE SET TransferVehicleName = excluded.TransferVehicleName, TransferVehicleNameAr = excluded.TransferVehicleNameAr, Make = excluded.Make, PaxNumber = excluded.PaxNumber,
  ProductType = excluded.ProductType, VehicleType = excluded.VehicleType, SmallBag = excluded.SmallBag, LargeBag = excluded.LargeBag;
SELECT IIF(IFNULL(@TransferVehicleMasterId, 0) > 0, @TransferVehicleMasterId, (SELECT MAX(TransferVehicleMasterId) FROM ITransfersVehicleMaster)) AS TransferVehicleMasterId;

-- procedure: DeleteITransfersVehicleMaster
UPDATE ITransfersVehicleMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TransferVehicleMasterId = @TransferVehicleMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransfersVehicleMaster WHERE TransferVehicleMasterId = @TransferVehicleMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransfersVehicleType
SELECT * FROM ITransfersVehicleType
WHERE (IFNULL(@VehicleTypeId, 0) = 0 OR VehicleTypeId = @VehicleTypeId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY VehicleTypeId;

-- procedure: SaveITransfersVehicleType
INSERT INTO ITransfersVehicleType (VehicleTypeId, VehicleTypeName, VehicleTypeNameAr)
VALUES (NULLIF(@VehicleTypeId, 0), @VehicleTypeName, @VehicleTypeNameAr)
ON CONFLICT (VehicleTypeId) DO UPDATE SET VehicleTypeName = excluded.VehicleTypeName, VehicleTypeNameAr = excluded.VehicleTypeNameAr;
SELECT IIF(IFNULL(@VehicleTypeId, 0) > 0, @VehicleTypeId, (SELECT MAX(VehicleTypeId) FROM ITransfersVehicleType)) AS VehicleTypeId;

-- procedure: DeleteITransfersVehicleType
UPDATE ITransfersVehicleType SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE VehicleTypeId = @VehicleTypeId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransfersVehicleType WHERE VehicleTypeId = @VehicleTypeId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransfersServiceType
SELECT * FROM ITransfersServiceType
WHERE (IFNULL(@ServiceTypeId, 0) = 0 OR ServiceTypeId = @ServiceTypeId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ServiceTypeId;

-- procedure: SaveITransfersServiceType
INSERT INTO ITransfersServiceType (ServiceTypeId, ServiceTypeName)
VALUES (NULLIF(@ServiceTypeId, 0), @ServiceTypeName)
ON CONFLICT (ServiceTypeId) DO UPDATE SET ServiceTypeName = excluded.ServiceTypeName;
SELECT IIF(IFNULL(@ServiceTypeId, 0) > 0, @ServiceTypeId, (SELECT MAX(ServiceTypeId) FROM ITransfersServiceType)) AS ServiceTypeId;

-- procedure: DeleteITransfersServiceType
UPDATE ITransfersServiceType SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ServiceTypeId = @ServiceTypeId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransfersServiceType WHERE ServiceTypeId = @ServiceTypeId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransfersProductType
SELECT * FROM ITransfersProductType
WHERE (IFNULL(@ProductTypeId, 0) = 0 OR ProductTypeId = @ProductTypeId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ProductTypeId;

-- procedure: SaveITransfersProductType
INSERT INTO ITransfersProductType (ProductTypeId, ProductTypeName)
VALUES (NULLIF(@ProductTypeId, 0), @ProductTypeName)
ON CONFLICT (ProductTypeId) DO UPDATE SET ProductTypeName = excluded.ProductTypeName;
SELECT IIF(IFNULL(@ProductTypeId, 0) > 0, @ProductTypeId, (SELECT MAX(ProductTypeId) FROM ITransfersProductType)) AS ProductTypeId;

-- procedure: DeleteITransfersProductType
UPDATE ITransfersProductType SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ProductTypeId = @ProductTypeId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransfersProductType WHERE ProductTypeId = @ProductTypeId AND IFNULL(@isOnlyDisable, 0) = 0;
