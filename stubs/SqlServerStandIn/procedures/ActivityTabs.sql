-- SQL Server stand-in: 009 ActivityTabs procedures (the tabs of one inventory activity). Reads filter on the activity
-- and the active flag (the vehicle read joins the transfer vehicle's name); saves return the row id; deletes flip the
-- active flag when @isOnlyDisable, else remove the row.
CREATE TABLE IF NOT EXISTS IActivityAddInfo (IActivityAddInfoId INTEGER PRIMARY KEY, IActivityMasterId, IActivityHeading, IActivityAdditionalInfo, IActivityHeadingAr, IActivityAdditionalInfoAr, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ActivityPrice (ActivityPriceId INTEGER PRIMARY KEY, IActivityMasterId, MinOccupancy, MaxOccupancy, BaseFare, IsPricePerPax, AdultPrice, ChildPrice, InfantPrice,
  ChildMinAge, InfantMinAge, ChildMaxAge, InfantMaxAge, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS IActivityCancellation (ActivityCancellationId INTEGER PRIMARY KEY, IActivityMasterId, Days, Description, DescriptionAr, CancellationRate, RateType, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS IActivityImages (ActivityImagesId INTEGER PRIMARY KEY, IActivityMasterId, Name, NameAr, Image, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS IActivityStopSales (ActivityStopSalesId INTEGER PRIMARY KEY, IActivityMasterId, ActivityStopSalesFrom, ActivityStopSalesTo, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ActivityVehicle (ActivityVehiclePriceId INTEGER PRIMARY KEY, IActivityMasterId, ServiceTypeId, VehicleMasterId, BaseFare, IsPricePerPax, AdultPrice, ChildPrice, InfantPrice,
  VehicleCount, IsActive DEFAULT 1);

-- procedure: GetIActivityAddInfo
SELECT * FROM IActivityAddInfo
WHERE IActivityMasterId = @IActivityMasterId
  AND (IFNULL(@IActivityAddInfoId, 0) = 0 OR IActivityAddInfoId = @IActivityAddInfoId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IActivityAddInfoId;

-- procedure: SaveIActivityAddInfo
INSERT INTO IActivityAddInfo (IActivityAddInfoId, IActivityMasterId, IActivityHeading, IActivityAdditionalInfo, IActivityHeadingAr, IActivityAdditionalInfoAr, IsActive)
VALUES (NULLIF(@IActivityAddInfoId, 0), @IActivityMasterId, @IActivityHeading, @IActivityAdditionalInfo, @IActivityHeadingAr, @IActivityAdditionalInfoAr, @IsActive)
ON CONFLICT (IActivityAddInfoId) DO UPDATE SET IActivityMasterId = excluded.IActivityMasterId, IActivityHeading = excluded.IActivityHeading, IActivityAdditionalInfo = excluded.IActivityAdditionalInfo, IActivityHeadingAr = excluded.IActivityHeadingAr,
  IActivityAdditionalInfoAr = excluded.IActivityAdditionalInfoAr, IsActive = excluded.IsActive;
SELECT IIF(IFNULL(@IActivityAddInfoId, 0) > 0, @IActivityAddInfoId, (SELECT MAX(IActivityAddInfoId) FROM IActivityAddInfo)) AS IActivityAddInfoId;

-- procedure: DeleteIActivityAddInfo
UPDATE IActivityAddInfo SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IActivityAddInfoId = @IActivityAddInfoId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IActivityAddInfo WHERE IActivityAddInfoId = @IActivityAddInfoId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetActivityPrice
SELECT * FROM ActivityPrice
WHERE IActivityMasterId = @IActivityMasterId
  AND (IFNULL(@ActivityPriceId, 0) = 0 OR ActivityPriceId = @ActivityPriceId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ActivityPriceId;

-- procedure: SaveActivityPrice
INSERT INTO ActivityPrice (ActivityPriceId, IActivityMasterId, MinOccupancy, MaxOccupancy, BaseFare, IsPricePerPax, AdultPrice, ChildPrice, InfantPrice,
  ChildMinAge, InfantMinAge, ChildMaxAge, InfantMaxAge)
VALUES (NULLIF(@ActivityPriceId, 0), @IActivityMasterId, @MinOccupancy, @MaxOccupancy, @BaseFare, @IsPricePerPax, @AdultPrice, @ChildPrice, @InfantPrice,
  @ChildMinAge, @InfantMinAge, @ChildMaxAge, @InfantMaxAge)
ON CONFLICT (ActivityPriceId) DO UPDATE SET IActivityMasterId = excluded.IActivityMasterId, MinOccupancy = excluded.MinOccupancy, MaxOccupancy = excluded.MaxOccupancy, BaseFare = excluded.BaseFare,
  IsPricePerPax = excluded.IsPricePerPax, AdultPrice = excluded.AdultPrice, ChildPrice = excluded.ChildPrice, InfantPrice = excluded.InfantPrice,
  ChildMinAge = excluded.ChildMinAge, InfantMinAge = excluded.InfantMinAge, ChildMaxAge = excluded.ChildMaxAge, InfantMaxAge = excluded.InfantMaxAge;
SELECT IIF(IFNULL(@ActivityPriceId, 0) > 0, @ActivityPriceId, (SELECT MAX(ActivityPriceId) FROM ActivityPrice)) AS ActivityPriceId;

-- procedure: DeleteActivityPrice
UPDATE ActivityPrice SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ActivityPriceId = @ActivityPriceId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ActivityPrice WHERE ActivityPriceId = @ActivityPriceId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetInventoryActivityCancellation
SELECT * FROM IActivityCancellation
WHERE IActivityMasterId = @ActivityMasterId
  AND (IFNULL(@ActivityCancellationId, 0) = 0 OR ActivityCancellationId = @ActivityCancellationId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ActivityCancellationId;

-- procedure: SaveIActivityCancellation
INSERT INTO IActivityCancellation (ActivityCancellationId, IActivityMasterId, Days, Description, DescriptionAr, CancellationRate, RateType)
VALUES (NULLIF(@ActivityCancellationId, 0), @ActivityMasterId, @Days, @Description, @DescriptionAr, @CancellationRate, @RateType)
ON CONFLICT (ActivityCancellationId) DO UPDATE SET IActivityMasterId = excluded.IActivityMasterId, Days = excluded.Days, Description = excluded.Description, DescriptionAr = excluded.DescriptionAr,
  CancellationRate = excluded.CancellationRate, RateType = excluded.RateType;
SELECT IIF(IFNULL(@ActivityCancellationId, 0) > 0, @ActivityCancellationId, (SELECT MAX(ActivityCancellationId) FROM IActivityCancellation)) AS ActivityCancellationId;

-- procedure: DeleteInventoryActivityCancellation
UPDATE IActivityCancellation SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ActivityCancellationId = @ActivityCancellationId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IActivityCancellation WHERE ActivityCancellationId = @ActivityCancellationId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetIActivityImages
SELECT * FROM IActivityImages
WHERE IActivityMasterId = @ActivityMasterId
  AND (IFNULL(@ActivityImagesId, 0) = 0 OR ActivityImagesId = @ActivityImagesId)
ORDER BY ActivityImagesId;

-- procedure: SaveIActivityImages
INSERT INTO IActivityImages (IActivityMasterId, Name, NameAr, Image) VALUES (@ActivityMasterId, @Name, @NameAr, @Image);
SELECT last_insert_rowid() AS ActivityImagesId;

-- procedure: DeleteIActivityImage
DELETE FROM IActivityImages WHERE ActivityImagesId = @ActivityImagesId;

-- procedure: GetIActivityStopSales
SELECT * FROM IActivityStopSales
WHERE IActivityMasterId = @ActivityMasterId
  AND (IFNULL(@ActivityStopSalesId, 0) = 0 OR ActivityStopSalesId = @ActivityStopSalesId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ActivityStopSalesId;

-- procedure: SaveIActivityStopSales
INSERT INTO IActivityStopSales (ActivityStopSalesId, IActivityMasterId, ActivityStopSalesFrom, ActivityStopSalesTo)
VALUES (NULLIF(@ActivityStopSalesId, 0), @ActivityMasterId, @ActivityStopSalesFrom, @ActivityStopSalesTo)
ON CONFLICT (ActivityStopSalesId) DO UPDATE SET IActivityMasterId = excluded.IActivityMasterId, ActivityStopSalesFrom = excluded.ActivityStopSalesFrom, ActivityStopSalesTo = excluded.ActivityStopSalesTo;
SELECT IIF(IFNULL(@ActivityStopSalesId, 0) > 0, @ActivityStopSalesId, (SELECT MAX(ActivityStopSalesId) FROM IActivityStopSales)) AS ActivityStopSalesId;

-- procedure: DeleteIActivityStopSales
UPDATE IActivityStopSales SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ActivityStopSalesId = @ActivityStopSalesId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IActivityStopSales WHERE ActivityStopSalesId = @ActivityStopSalesId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetActivityVehicle
SELECT a.*, v.TransferVehicleName FROM ActivityVehicle a LEFT JOIN ITransfersVehicleMaster v ON v.TransferVehicleMasterId = a.VehicleMasterId
WHERE a.IActivityMasterId = @IActivityMasterId
  AND (IFNULL(@ActivityVehiclePriceId, 0) = 0 OR a.ActivityVehiclePriceId = @ActivityVehiclePriceId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR a.IsActive = 1)
ORDER BY a.ActivityVehiclePriceId;

-- procedure: SaveActivityVehicle
INSERT INTO ActivityVehicle (ActivityVehiclePriceId, IActivityMasterId, ServiceTypeId, VehicleMasterId, BaseFare, IsPricePerPax, AdultPrice, ChildPrice, InfantPrice,
  VehicleCount)
VALUES (NULLIF(@ActivityVehiclePriceId, 0), @IActivityMasterId, @ServiceTypeId, @VehicleMasterId, @BaseFare, @IsPricePerPax, @AdultPrice, @ChildPrice, @InfantPrice,
  @VehicleCount)
ON CONFLICT (ActivityVehiclePriceId) DO UPDATE SET IActivityMasterId = excluded.IActivityMasterId, ServiceTypeId = excluded.ServiceTypeId, VehicleMasterId = excluded.VehicleMasterId, BaseFare = excluded.BaseFare,
  IsPricePerPax = excluded.IsPricePerPax, AdultPrice = excluded.AdultPrice, ChildPrice = excluded.ChildPrice, InfantPrice = excluded.InfantPrice,
  VehicleCount = excluded.VehicleCount;
SELECT IIF(IFNULL(@ActivityVehiclePriceId, 0) > 0, @ActivityVehiclePriceId, (SELECT MAX(ActivityVehiclePriceId) FROM ActivityVehicle)) AS ActivityVehiclePriceId;

-- procedure: DeleteActivityVehicle
UPDATE ActivityVehicle SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ActivityVehiclePriceId = @ActivityVehiclePriceId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ActivityVehicle WHERE ActivityVehiclePriceId = @ActivityVehiclePriceId AND IFNULL(@isOnlyDisable, 0) = 0;
