-- SQL Server stand-in: 009 TransferTabs procedures (the tabs of one inventory transfer). Reads filter on the transfer
-- and the active flag (prices join the transfer vehicle's name); saves return the row id; deletes flip the active
-- flag when @isOnlyDisable, else remove the row.
CREATE TABLE IF NOT EXISTS ITransferRoute (ITransferRouteId INTEGER PRIMARY KEY, ITransferMasterId, RouteName, RouteCode, FromCityId, ToCityId, DistanceKm, Duration, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransferPrice (ITransferPriceId INTEGER PRIMARY KEY, ITransferMasterId, ITransferRouteId, VehicleMasterId, FromDate, ToDate, BaseFare, IsPricePerPax, AdultPrice,
  ChildPrice, InfantPrice, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransferSupplement (ITransferSupplementId INTEGER PRIMARY KEY, ITransferMasterId, SupplementName, SupplementNameAr, Amount, RateType, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransferStopSales (ITransferStopSalesId INTEGER PRIMARY KEY, ITransferMasterId, FromDate, ToDate, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransferCancellation (ITransferCancellationId INTEGER PRIMARY KEY, ITransferMasterId, Days, Description, DescriptionAr, CancellationRate, RateType, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransferImages (ITransferImagesId INTEGER PRIMARY KEY, ITransferMasterId, Name, NameAr, Image, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITransferWaitingCharge (ITransferWaitingChargeId INTEGER PRIMARY KEY, ITransferMasterId, FromMinutes, ToMinutes, Charge, IsActive DEFAULT 1);

-- procedure: GetITransferRoute
SELECT * FROM ITransferRoute
WHERE ITransferMasterId = @ITransferMasterId
  AND (IFNULL(@ITransferRouteId, 0) = 0 OR ITransferRouteId = @ITransferRouteId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ITransferRouteId;

-- procedure: SaveITransferRoute
INSERT INTO ITransferRoute (ITransferRouteId, ITransferMasterId, RouteName, RouteCode, FromCityId, ToCityId, DistanceKm, Duration)
VALUES (NULLIF(@ITransferRouteId, 0), @ITransferMasterId, @RouteName, @RouteCode, @FromCityId, @ToCityId, @DistanceKm, @Duration)
ON CONFLICT (ITransferRouteId) DO UPDATE SET ITransferMasterId = excluded.ITransferMasterId, RouteName = excluded.RouteName, RouteCode = excluded.RouteCode, FromCityId = excluded.FromCityId,
  ToCityId = excluded.ToCityId, DistanceKm = excluded.DistanceKm, Duration = excluded.Duration;
SELECT IIF(IFNULL(@ITransferRouteId, 0) > 0, @ITransferRouteId, (SELECT MAX(ITransferRouteId) FROM ITransferRoute)) AS ITransferRouteId;

-- procedure: DeleteITransferRoute
UPDATE ITransferRoute SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ITransferRouteId = @ITransferRouteId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransferRoute WHERE ITransferRouteId = @ITransferRouteId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransferPrice
SELECT p.*, v.TransferVehicleName FROM ITransferPrice p LEFT JOIN ITransfersVehicleMaster v ON v.TransferVehicleMasterId = p.VehicleMasterId
WHERE p.ITransferMasterId = @ITransferMasterId
  AND (IFNULL(@ITransferPriceId, 0) = 0 OR p.ITransferPriceId = @ITransferPriceId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR p.IsActive = 1)
ORDER BY p.ITransferPriceId;

-- procedure: SaveITransferPrice
INSERT INTO ITransferPrice (ITransferPriceId, ITransferMasterId, ITransferRouteId, VehicleMasterId, FromDate, ToDate, BaseFare, IsPricePerPax, AdultPrice,
  ChildPrice, InfantPrice)
VALUES (NULLIF(@ITransferPriceId, 0), @ITransferMasterId, @ITransferRouteId, @VehicleMasterId, @FromDate, @ToDate, @BaseFare, @IsPricePerPax, @AdultPrice,
  @ChildPrice, @InfantPrice)
ON CONFLICT (ITransferPriceId) DO UPDATE SET ITransferMasterId = excluded.ITransferMasterId, ITransferRouteId = excluded.ITransferRouteId, VehicleMasterId = excluded.VehicleMasterId, FromDate = excluded.FromDate,
  ToDate = excluded.ToDate, BaseFare = excluded.BaseFare, IsPricePerPax = excluded.IsPricePerPax, AdultPrice = excluded.AdultPrice,
  ChildPrice = excluded.ChildPrice, InfantPrice = excluded.InfantPrice;
SELECT IIF(IFNULL(@ITransferPriceId, 0) > 0, @ITransferPriceId, (SELECT MAX(ITransferPriceId) FROM ITransferPrice)) AS ITransferPriceId;

-- procedure: DeleteITransferPrice
UPDATE ITransferPrice SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ITransferPriceId = @ITransferPriceId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransferPrice WHERE ITransferPriceId = @ITransferPriceId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransferSupplement
SELECT * FROM ITransferSupplement
WHERE ITransferMasterId = @ITransferMasterId
  AND (IFNULL(@ITransferSupplementId, 0) = 0 OR ITransferSupplementId = @ITransferSupplementId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ITransferSupplementId;

-- procedure: SaveITransferSupplement
INSERT INTO ITransferSupplement (ITransferSupplementId, ITransferMasterId, SupplementName, SupplementNameAr, Amount, RateType)
VALUES (NULLIF(@ITransferSupplementId, 0), @ITransferMasterId, @SupplementName, @SupplementNameAr, @Amount, @RateType)
ON CONFLICT (ITransferSupplementId) DO UPDATE SET ITransferMasterId = excluded.ITransferMasterId, SupplementName = excluded.SupplementName, SupplementNameAr = excluded.SupplementNameAr, Amount = excluded.Amount,
  RateType = excluded.RateType;
SELECT IIF(IFNULL(@ITransferSupplementId, 0) > 0, @ITransferSupplementId, (SELECT MAX(ITransferSupplementId) FROM ITransferSupplement)) AS ITransferSupplementId;

-- procedure: DeleteITransferSupplement
UPDATE ITransferSupplement SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ITransferSupplementId = @ITransferSupplementId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransferSupplement WHERE ITransferSupplementId = @ITransferSupplementId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransferStopSales
SELECT * FROM ITransferStopSales
WHERE ITransferMasterId = @ITransferMasterId
  AND (IFNULL(@ITransferStopSalesId, 0) = 0 OR ITransferStopSalesId = @ITransferStopSalesId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ITransferStopSalesId;

-- procedure: SaveITransferStopSales
INSERT INTO ITransferStopSales (ITransferStopSalesId, ITransferMasterId, FromDate, ToDate)
VALUES (NULLIF(@ITransferStopSalesId, 0), @ITransferMasterId, @FromDate, @ToDate)
ON CONFLICT (ITransferStopSalesId) DO UPDATE SET ITransferMasterId = excluded.ITransferMasterId, FromDate = excluded.FromDate, ToDate = excluded.ToDate;
SELECT IIF(IFNULL(@ITransferStopSalesId, 0) > 0, @ITransferStopSalesId, (SELECT MAX(ITransferStopSalesId) FROM ITransferStopSales)) AS ITransferStopSalesId;

-- procedure: DeleteITransferStopSales
UPDATE ITransferStopSales SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ITransferStopSalesId = @ITransferStopSalesId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransferStopSales WHERE ITransferStopSalesId = @ITransferStopSalesId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransferCancellation
SELECT * FROM ITransferCancellation
WHERE ITransferMasterId = @ITransferMasterId
  AND (IFNULL(@ITransferCancellationId, 0) = 0 OR ITransferCancellationId = @ITransferCancellationId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ITransferCancellationId;

-- procedure: SaveITransferCancellation
INSERT INTO ITransferCancellation (ITransferCancellationId, ITransferMasterId, Days, Description, DescriptionAr, CancellationRate, RateType)
VALUES (NULLIF(@ITransferCancellationId, 0), @ITransferMasterId, @Days, @Description, @DescriptionAr, @CancellationRate, @RateType)
ON CONFLICT (ITransferCancellationId) DO UPDATE SET ITransferMasterId = excluded.ITransferMasterId, Days = excluded.Days, Description = excluded.Description, DescriptionAr = excluded.DescriptionAr,
  CancellationRate = excluded.CancellationRate, RateType = excluded.RateType;
SELECT IIF(IFNULL(@ITransferCancellationId, 0) > 0, @ITransferCancellationId, (SELECT MAX(ITransferCancellationId) FROM ITransferCancellation)) AS ITransferCancellationId;

-- procedure: DeleteITransferCancellation
UPDATE ITransferCancellation SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ITransferCancellationId = @ITransferCancellationId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransferCancellation WHERE ITransferCancellationId = @ITransferCancellationId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITransferImages
SELECT * FROM ITransferImages
WHERE ITransferMasterId = @ITransferMasterId
  AND (IFNULL(@ITransferImagesId, 0) = 0 OR ITransferImagesId = @ITransferImagesId)
ORDER BY ITransferImagesId;

-- procedure: SaveITransferImages
INSERT INTO ITransferImages (ITransferImagesId, ITransferMasterId, Name, NameAr, Image)
VALUES (NULLIF(@ITransferImagesId, 0), @ITransferMasterId, @Name, @NameAr, @Image)
ON CONFLICT (ITransferImagesId) DO UPDATE SET ITransferMasterId = excluded.ITransferMasterId, Name = excluded.Name, NameAr = excluded.NameAr, Image = excluded.Image;
SELECT IIF(IFNULL(@ITransferImagesId, 0) > 0, @ITransferImagesId, (SELECT MAX(ITransferImagesId) FROM ITransferImages)) AS ITransferImagesId;

-- procedure: DeleteITransferImage
DELETE FROM ITransferImages WHERE ITransferImagesId = @ITransferImagesId;

-- procedure: GetITransferWaitingCharge
SELECT * FROM ITransferWaitingCharge
WHERE ITransferMasterId = @ITransferMasterId
  AND (IFNULL(@ITransferWaitingChargeId, 0) = 0 OR ITransferWaitingChargeId = @ITransferWaitingChargeId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ITransferWaitingChargeId;

-- procedure: SaveITransferWaitingCharge
INSERT INTO ITransferWaitingCharge (ITransferWaitingChargeId, ITransferMasterId, FromMinutes, ToMinutes, Charge)
VALUES (NULLIF(@ITransferWaitingChargeId, 0), @ITransferMasterId, @FromMinutes, @ToMinutes, @Charge)
ON CONFLICT (ITransferWaitingChargeId) DO UPDATE SET ITransferMasterId = excluded.ITransferMasterId, FromMinutes = excluded.FromMinutes, ToMinutes = excluded.ToMinutes, Charge = excluded.Charge;
SELECT IIF(IFNULL(@ITransferWaitingChargeId, 0) > 0, @ITransferWaitingChargeId, (SELECT MAX(ITransferWaitingChargeId) FROM ITransferWaitingCharge)) AS ITransferWaitingChargeId;

-- procedure: DeleteITransferWaitingCharge
UPDATE ITransferWaitingCharge SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ITransferWaitingChargeId = @ITransferWaitingChargeId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITransferWaitingCharge WHERE ITransferWaitingChargeId = @ITransferWaitingChargeId AND IFNULL(@isOnlyDisable, 0) = 0;
