-- SQL Server stand-in: the procedures of 009 Advertisement, keyed by AdId (the generic answer would
-- take TransactionTypeId for the key). InsertAdvertisement inserts with @AdId 0, else updates, and
-- selects the ad's id.
CREATE TABLE IF NOT EXISTS Advertisement (
  AdId INTEGER PRIMARY KEY AUTOINCREMENT, AdvertiseTitle, AdvertiseImageUrl, TransactionTypeId, IsitineraryPageImg, IsResultPageImg,
  OfferStartDate, OfferEndDate, MultipleImageSaving);

-- procedure: SelectAdvertisement, SelectAdvertisementById
-- The property type is the ad's transaction type, by name.
SELECT a.*, t.TransactionType AS PropertyType
FROM Advertisement a LEFT JOIN TransactionType t ON t.TransactionTypeId = a.TransactionTypeId
WHERE @ProcedureName = 'SelectAdvertisement' OR a.AdId = @AdId
ORDER BY a.AdId;

-- procedure: InsertAdvertisement
INSERT INTO Advertisement (AdvertiseTitle, AdvertiseImageUrl, TransactionTypeId, IsitineraryPageImg, IsResultPageImg,
  OfferStartDate, OfferEndDate, MultipleImageSaving)
SELECT @AdvertiseTitle, @AdvertiseImageUrl, @TransactionTypeId, @IsitineraryPageImg, @IsResultPageImg, @OfferStartDate,
  @OfferEndDate, @MultipleImageSaving
WHERE IFNULL(@AdId, 0) = 0;
UPDATE Advertisement SET AdvertiseTitle = @AdvertiseTitle, AdvertiseImageUrl = @AdvertiseImageUrl,
  TransactionTypeId = @TransactionTypeId, IsitineraryPageImg = @IsitineraryPageImg, IsResultPageImg = @IsResultPageImg,
  OfferStartDate = @OfferStartDate, OfferEndDate = @OfferEndDate, MultipleImageSaving = @MultipleImageSaving
WHERE AdId = @AdId;
SELECT CASE WHEN IFNULL(@AdId, 0) = 0 THEN last_insert_rowid()
  ELSE (SELECT AdId FROM Advertisement WHERE AdId = @AdId) END AS AdId;

-- procedure: DeleteAdvertisement
DELETE FROM Advertisement WHERE AdId = @AdId;
