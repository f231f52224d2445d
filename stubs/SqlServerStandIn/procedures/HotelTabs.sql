-- SQL Server stand-in: 009 HotelTabs procedures (the tabs of one inventory hotel). Reads filter on the hotel and
-- the active flag and name columns as the repository reads them (room names joined in); saves return the row id,
-- and a parent's update replaces its child rows, which the caller saves again; deletes flip the active flag when
-- @isOnlyDisable, else remove the row.
CREATE TABLE IF NOT EXISTS IHotelRooms (IHotelRoomsId INTEGER PRIMARY KEY, IHotelMasterId, IHotelRoomName, IHotelRoomNameAr,
  IHotelRoomSize, IHotelRoomStock, RoomsAllowed, IsActive DEFAULT 1, RoomAmenitiesList, HotelRoomDescription,
  HotelRoomDescriptionAr, HotelRoomSalesValidityFrom, HotelRoomSalesValidityTo);
CREATE TABLE IF NOT EXISTS IHotelImages (HotelImagesId INTEGER PRIMARY KEY, IHotelMasterId, IHotelRoomsImg, Name, NameAr,
  Image, IsDirectImageUrl, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS IHotelSeason (IHotelSeasonId INTEGER PRIMARY KEY, IHotelMasterId, HotelSeasonName,
  HotelSeasonNameAr, SeasonOperationalDays, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS HSeasonDateDetails (HotelSeasonDateId INTEGER PRIMARY KEY, IHotelSeasonId, HSeasonFromDate,
  HSeasonToDate);
CREATE TABLE IF NOT EXISTS HotelCancellation (IHotelCancellationId INTEGER PRIMARY KEY, IHotelMasterId, IHotelSeasonId,
  IHotelDays, IHotelRoomsCancel, IHotelCancelDescription, IHotelCancelDescriptionAr, IHotelCancelRateType, IHotelCancelRate,
  IHotelCancellationFromDate, IHotelCancellationToDate, IsActive DEFAULT 1, CancelTime, IHotelSeasonDateId);
CREATE TABLE IF NOT EXISTS IHotelMealPlans (IHotelMealPlansId INTEGER PRIMARY KEY, IHotelMasterId, MealPlanTypeMasterId,
  MealPlansName, MealPlansNameAr, AdultMealPrice, ChildMealPrice, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS HotelMealPlanDetails (HotelMealPlanDetailsId INTEGER PRIMARY KEY, IHotelMealPlansId,
  IDHotelContractPaxAgeLimit, Price);
CREATE TABLE IF NOT EXISTS HotelStopSales (HotelStopSalesId INTEGER PRIMARY KEY, IHotelMasterId, IHotelRooms,
  HotelStopSalesFrom, HotelStopSalesTo, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS IHotelContractPaxAgeLimit (IDHotelContractPaxAgeLimit INTEGER PRIMARY KEY, IHotelMasterId,
  PassengerType, MinAge, MaxAge, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS IHotelOffer (IHotelOfferId INTEGER PRIMARY KEY, IHotelMasterId, OfferName, OfferNameAr,
  ApplicationDay, HotelSeasonId, IHotelSeasonDateId, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS HotelRateDetails (HotelRateDetailsId INTEGER PRIMARY KEY, IHotelOfferId, RoomName, Price, MinPax,
  MaxPax, AdultExtraBedRate, ChildExtraBedRate, HotelMealPlanIds);

-- procedure: GetIHotelRooms
SELECT * FROM IHotelRooms
WHERE IHotelMasterId = @IHotelMasterId AND (IFNULL(@IHotelRoomsId, 0) = 0 OR IHotelRoomsId = @IHotelRoomsId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IHotelRoomsId;

-- procedure: SaveHotelRooms
INSERT INTO IHotelRooms (IHotelRoomsId, IHotelMasterId, IHotelRoomName, IHotelRoomNameAr, IHotelRoomSize, IHotelRoomStock,
  RoomsAllowed, IsActive, RoomAmenitiesList, HotelRoomDescription, HotelRoomDescriptionAr, HotelRoomSalesValidityFrom,
  HotelRoomSalesValidityTo)
VALUES (NULLIF(@IHotelRoomsId, 0), @IHotelMasterId, @IHotelRoomName, @IHotelRoomNameAr, @IHotelRoomSize, @IHotelRoomStock,
  @RoomsAllowed, @IsActive, @RoomAmenitiesList, @HotelRoomDescription, @HotelRoomDescriptionAr, @HotelRoomSalesValidityFrom,
  @HotelRoomSalesValidityTo)
ON CONFLICT (IHotelRoomsId) DO UPDATE SET IHotelMasterId = excluded.IHotelMasterId, IHotelRoomName = excluded.IHotelRoomName,
  IHotelRoomNameAr = excluded.IHotelRoomNameAr, IHotelRoomSize = excluded.IHotelRoomSize,
  IHotelRoomStock = excluded.IHotelRoomStock, RoomsAllowed = excluded.RoomsAllowed, IsActive = excluded.IsActive,
  RoomAmenitiesList = excluded.RoomAmenitiesList, HotelRoomDescription = excluded.HotelRoomDescription,
  HotelRoomDescriptionAr = excluded.HotelRoomDescriptionAr, HotelRoomSalesValidityFrom = excluded.HotelRoomSalesValidityFrom,
  HotelRoomSalesValidityTo = excluded.HotelRoomSalesValidityTo;
SELECT IIF(IFNULL(@IHotelRoomsId, 0) > 0, @IHotelRoomsId, last_insert_rowid()) AS IHotelRoomsId;

-- procedure: DeleteIHotelRoom
UPDATE IHotelRooms SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IHotelRoomsId = @IHotelRoomsId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IHotelRooms WHERE IHotelRoomsId = @IHotelRoomsId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetHotelImagesByHotelId
SELECT * FROM IHotelImages WHERE IHotelMasterId = @IHotelMasterId ORDER BY HotelImagesId;

-- procedure: SaveIHotelImages
INSERT INTO IHotelImages (HotelImagesId, IHotelMasterId, IHotelRoomsImg, Name, NameAr, Image, IsDirectImageUrl)
VALUES (NULLIF(@HotelImagesId, 0), @IHotelMasterId, @IHotelRoomsImg, @Name, @NameAr, @Image, @IsDirectImageUrl)
ON CONFLICT (HotelImagesId) DO UPDATE SET IHotelMasterId = excluded.IHotelMasterId, IHotelRoomsImg = excluded.IHotelRoomsImg,
  Name = excluded.Name, NameAr = excluded.NameAr, Image = excluded.Image, IsDirectImageUrl = excluded.IsDirectImageUrl;
SELECT IIF(IFNULL(@HotelImagesId, 0) > 0, @HotelImagesId, last_insert_rowid()) AS HotelImagesId;

-- procedure: DeleteIHotelImage
UPDATE IHotelImages SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE HotelImagesId = @HotelImagesId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IHotelImages WHERE HotelImagesId = @HotelImagesId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetHotelSeason
SELECT * FROM IHotelSeason
WHERE IHotelMasterId = @IHotelMasterId AND (IFNULL(@IHotelSeasonId, 0) = 0 OR IHotelSeasonId = @IHotelSeasonId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IHotelSeasonId;

-- procedure: GetHSeasonDateDetails
SELECT * FROM HSeasonDateDetails WHERE IHotelSeasonId = @HotelSeasonId ORDER BY HotelSeasonDateId;

-- procedure: SaveHotelSeason
INSERT INTO IHotelSeason (IHotelSeasonId, IHotelMasterId, HotelSeasonName, HotelSeasonNameAr, SeasonOperationalDays)
VALUES (NULLIF(@IHotelSeasonId, 0), @IHotelMasterId, @HotelSeasonName, @HotelSeasonNameAr, @SeasonOperationalDays)
ON CONFLICT (IHotelSeasonId) DO UPDATE SET IHotelMasterId = excluded.IHotelMasterId, HotelSeasonName = excluded.HotelSeasonName,
  HotelSeasonNameAr = excluded.HotelSeasonNameAr, SeasonOperationalDays = excluded.SeasonOperationalDays;
DELETE FROM HSeasonDateDetails WHERE IHotelSeasonId = @IHotelSeasonId;
SELECT IIF(IFNULL(@IHotelSeasonId, 0) > 0, @IHotelSeasonId, (SELECT MAX(IHotelSeasonId) FROM IHotelSeason)) AS IHotelSeasonId;

-- procedure: SaveHSeasonDateDetails
INSERT INTO HSeasonDateDetails (IHotelSeasonId, HSeasonFromDate, HSeasonToDate) VALUES (@HotelSeasonId, @HSeasonFromDate, @HSeasonToDate);

-- procedure: DeleteIHotelSeason
UPDATE IHotelSeason SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IHotelSeasonId = @IHotelSeasonId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM HSeasonDateDetails WHERE IHotelSeasonId = @IHotelSeasonId AND IFNULL(@isOnlyDisable, 0) = 0;
DELETE FROM IHotelSeason WHERE IHotelSeasonId = @IHotelSeasonId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetHotelCancellationByMasterId
SELECT * FROM HotelCancellation
WHERE IHotelMasterId = @IHotelMasterId AND (IFNULL(@IHotelCancellationId, 0) = 0 OR IHotelCancellationId = @IHotelCancellationId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IHotelCancellationId;

-- procedure: SaveHotelCancellation
INSERT INTO HotelCancellation (IHotelCancellationId, IHotelMasterId, IHotelSeasonId, IHotelDays, IHotelRoomsCancel,
  IHotelCancelDescription, IHotelCancelDescriptionAr, IHotelCancelRateType, IHotelCancelRate, IHotelCancellationFromDate,
  IHotelCancellationToDate, IsActive, CancelTime, IHotelSeasonDateId)
VALUES (NULLIF(@IHotelCancellationId, 0), @IHotelMasterId, @IHotelSeasonId, @IHotelDays, @IHotelRoomsCancel,
  @IHotelCancelDescription, @IHotelCancelDescriptionAr, @IHotelCancelRateType, @IHotelCancelRate, @IHotelCancellationFromDate,
  @IHotelCancellationToDate, @IsActive, @CancelTime, @IHotelSeasonDateId)
ON CONFLICT (IHotelCancellationId) DO UPDATE SET IHotelMasterId = excluded.IHotelMasterId,
  IHotelSeasonId = excluded.IHotelSeasonId, IHotelDays = excluded.IHotelDays, IHotelRoomsCancel = excluded.IHotelRoomsCancel,
  IHotelCancelDescription = excluded.IHotelCancelDescription, IHotelCancelDescriptionAr = excluded.IHotelCancelDescriptionAr,
  IHotelCancelRateType = excluded.IHotelCancelRateType, IHotelCancelRate = excluded.IHotelCancelRate,
  IHotelCancellationFromDate = excluded.IHotelCancellationFromDate, IHotelCancellationToDate = excluded.IHotelCancellationToDate,
  IsActive = excluded.IsActive, CancelTime = excluded.CancelTime, IHotelSeasonDateId = excluded.IHotelSeasonDateId;
SELECT IIF(IFNULL(@IHotelCancellationId, 0) > 0, @IHotelCancellationId, last_insert_rowid()) AS IHotelCancellationId;

-- procedure: DeleteHotelCancellation
UPDATE HotelCancellation SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IHotelCancellationId = @IHotelCancellationId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM HotelCancellation WHERE IHotelCancellationId = @IHotelCancellationId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetIHotelMealPlans
SELECT * FROM IHotelMealPlans
WHERE IHotelMasterId = @IHotelMasterId AND (IFNULL(@IHotelMealPlansId, 0) = 0 OR IHotelMealPlansId = @IHotelMealPlansId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IHotelMealPlansId;

-- procedure: GetHotelMealPlanDetails
SELECT * FROM HotelMealPlanDetails WHERE IHotelMealPlansId = @IHotelMealPlansId ORDER BY HotelMealPlanDetailsId;

-- procedure: SaveIHotelMealPlans
INSERT INTO IHotelMealPlans (IHotelMealPlansId, IHotelMasterId, MealPlanTypeMasterId, MealPlansName, MealPlansNameAr,
  AdultMealPrice, ChildMealPrice)
VALUES (NULLIF(@IHotelMealPlansId, 0), @IHotelMasterId, @MealPlanTypeMasterId, @MealPlansName, @MealPlansNameAr,
  @AdultMealPrice, @ChildMealPrice)
ON CONFLICT (IHotelMealPlansId) DO UPDATE SET IHotelMasterId = excluded.IHotelMasterId,
  MealPlanTypeMasterId = excluded.MealPlanTypeMasterId, MealPlansName = excluded.MealPlansName,
  MealPlansNameAr = excluded.MealPlansNameAr, AdultMealPrice = excluded.AdultMealPrice, ChildMealPrice = excluded.ChildMealPrice;
DELETE FROM HotelMealPlanDetails WHERE IHotelMealPlansId = @IHotelMealPlansId;
SELECT IIF(IFNULL(@IHotelMealPlansId, 0) > 0, @IHotelMealPlansId, (SELECT MAX(IHotelMealPlansId) FROM IHotelMealPlans)) AS IHotelMealPlansId;

-- procedure: SaveHotelMealPlanDetails
INSERT INTO HotelMealPlanDetails (IHotelMealPlansId, IDHotelContractPaxAgeLimit, Price)
VALUES (@IHotelMealPlansId, @IDHotelContractPaxAgeLimit, @Price);

-- procedure: DeleteIHotelMealPlans
UPDATE IHotelMealPlans SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IHotelMealPlansId = @IHotelMealPlansId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM HotelMealPlanDetails WHERE IHotelMealPlansId = @IHotelMealPlansId AND IFNULL(@isOnlyDisable, 0) = 0;
DELETE FROM IHotelMealPlans WHERE IHotelMealPlansId = @IHotelMealPlansId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetHotelStopSales
SELECT s.*, r.IHotelRoomName FROM HotelStopSales s LEFT JOIN IHotelRooms r ON r.IHotelRoomsId = s.IHotelRooms
WHERE s.IHotelMasterId = @IHotelMasterId AND (IFNULL(@HotelStopSalesId, 0) = 0 OR s.HotelStopSalesId = @HotelStopSalesId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR s.IsActive = 1)
ORDER BY s.HotelStopSalesId;

-- procedure: SaveHotelStopSales
INSERT INTO HotelStopSales (HotelStopSalesId, IHotelMasterId, IHotelRooms, HotelStopSalesFrom, HotelStopSalesTo)
VALUES (NULLIF(@HotelStopSalesId, 0), @IHotelMasterId, @IHotelRooms, @HotelStopSalesFrom, @HotelStopSalesTo)
ON CONFLICT (HotelStopSalesId) DO UPDATE SET IHotelMasterId = excluded.IHotelMasterId, IHotelRooms = excluded.IHotelRooms,
  HotelStopSalesFrom = excluded.HotelStopSalesFrom, HotelStopSalesTo = excluded.HotelStopSalesTo;
SELECT IIF(IFNULL(@HotelStopSalesId, 0) > 0, @HotelStopSalesId, last_insert_rowid()) AS HotelStopSalesId;

-- procedure: DeleteHotelStopSales
UPDATE HotelStopSales SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE HotelStopSalesId = @HotelStopSalesId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM HotelStopSales WHERE HotelStopSalesId = @HotelStopSalesId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetIHotelContractPaxAgeLimit
SELECT * FROM IHotelContractPaxAgeLimit
WHERE IHotelMasterId = @IHotelMasterId
  AND (IFNULL(@IDHotelContractPaxAgeLimit, 0) = 0 OR IDHotelContractPaxAgeLimit = @IDHotelContractPaxAgeLimit)
  AND (IFNULL(@PassengerType, 0) = 0 OR PassengerType = @PassengerType)
ORDER BY IDHotelContractPaxAgeLimit;

-- procedure: SaveIHotelContractPaxAgeLimit
INSERT INTO IHotelContractPaxAgeLimit (IDHotelContractPaxAgeLimit, IHotelMasterId, PassengerType, MinAge, MaxAge)
VALUES (NULLIF(@IDHotelContractPaxAgeLimit, 0), @IHotelMasterId, @PassengerType, @MinAge, @MaxAge)
ON CONFLICT (IDHotelContractPaxAgeLimit) DO UPDATE SET IHotelMasterId = excluded.IHotelMasterId,
  PassengerType = excluded.PassengerType, MinAge = excluded.MinAge, MaxAge = excluded.MaxAge;
SELECT IIF(IFNULL(@IDHotelContractPaxAgeLimit, 0) > 0, @IDHotelContractPaxAgeLimit, last_insert_rowid()) AS IDHotelContractPaxAgeLimit;

-- procedure: DeleteINV_HotelContractPaxAgeLimit
UPDATE IHotelContractPaxAgeLimit SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IDHotelContractPaxAgeLimit = @IDHotelContractPaxAgeLimit AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM IHotelContractPaxAgeLimit WHERE IDHotelContractPaxAgeLimit = @IDHotelContractPaxAgeLimit AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetIHotelOffer
SELECT * FROM IHotelOffer
WHERE IHotelMasterId = @IHotelMasterId AND (IFNULL(@IHotelOfferId, 0) = 0 OR IHotelOfferId = @IHotelOfferId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IHotelOfferId;

-- procedure: GetIHotelOffersRateDeatails
SELECT d.*, r.IHotelRoomName FROM HotelRateDetails d LEFT JOIN IHotelRooms r ON r.IHotelRoomsId = d.RoomName
WHERE d.IHotelOfferId = @IHotelOfferId ORDER BY d.HotelRateDetailsId;

-- procedure: SaveIHotelOffer
INSERT INTO IHotelOffer (IHotelOfferId, IHotelMasterId, OfferName, OfferNameAr, ApplicationDay, HotelSeasonId, IHotelSeasonDateId)
VALUES (NULLIF(@IHotelOfferId, 0), @IHotelMasterId, @OfferName, @OfferNameAr, @ApplicationDay, @HotelSeasonId, @IHotelSeasonDateId)
ON CONFLICT (IHotelOfferId) DO UPDATE SET IHotelMasterId = excluded.IHotelMasterId, OfferName = excluded.OfferName,
  OfferNameAr = excluded.OfferNameAr, ApplicationDay = excluded.ApplicationDay, HotelSeasonId = excluded.HotelSeasonId,
  IHotelSeasonDateId = excluded.IHotelSeasonDateId;
DELETE FROM HotelRateDetails WHERE IHotelOfferId = @IHotelOfferId;
SELECT IIF(IFNULL(@IHotelOfferId, 0) > 0, @IHotelOfferId, (SELECT MAX(IHotelOfferId) FROM IHotelOffer)) AS IHotelOfferId;

-- procedure: SaveHotelRateDetails
INSERT INTO HotelRateDetails (IHotelOfferId, RoomName, Price, MinPax, MaxPax, AdultExtraBedRate, ChildExtraBedRate, HotelMealPlanIds)
VALUES (@IHotelOfferId, @RoomName, @Price, @MinPax, @MaxPax, @AdultExtraBedRate, @ChildExtraBedRate, @HotelMealPlanIds);

-- procedure: DeleteIHotelOffer
UPDATE IHotelOffer SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IHotelOfferId = @IHotelOfferId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM HotelRateDetails WHERE IHotelOfferId = @IHotelOfferId AND IFNULL(@isOnlyDisable, 0) = 0;
DELETE FROM IHotelOffer WHERE IHotelOfferId = @IHotelOfferId AND IFNULL(@isOnlyDisable, 0) = 0;
