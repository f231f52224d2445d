-- SQL Server stand-in: the procedures of 009 AndroidOffers. The read takes id 0 as "all" and honours
-- @isOnlyActive; the delete procedure deletes, or with @isOnlyDisable flips isActive.
CREATE TABLE IF NOT EXISTS AndroidOffer (
  idAndroidOffer INTEGER PRIMARY KEY AUTOINCREMENT, offerName, homeImageUrl, isActive, NumberOfDays, PropertyType, Description, Culture,
  CreatedDate, Url);

-- procedure: usp_SelectAndroidOffers
SELECT * FROM AndroidOffer
WHERE (IFNULL(@idAndroidOffer, 0) = 0 OR idAndroidOffer = @idAndroidOffer)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR isActive = 1)
ORDER BY idAndroidOffer;

-- procedure: usp_InsertUpdateAndroidOffer
INSERT INTO AndroidOffer (offerName, homeImageUrl, isActive, NumberOfDays, PropertyType, Description, Culture, CreatedDate, Url)
SELECT @offerName, @homeImageUrl, @isActive, @NumberOfDays, @PropertyType, @Description, @Culture, @CreatedDate, @Url
WHERE IFNULL(@idAndroidOffer, 0) = 0;
UPDATE AndroidOffer SET offerName = @offerName, homeImageUrl = @homeImageUrl, isActive = @isActive,
  NumberOfDays = @NumberOfDays, PropertyType = @PropertyType, Description = @Description, Culture = @Culture, Url = @Url
WHERE idAndroidOffer = @idAndroidOffer;

-- procedure: usp_DeleteAndroidOffer
UPDATE AndroidOffer SET isActive = CASE WHEN isActive = 1 THEN 0 ELSE 1 END WHERE idAndroidOffer = @idAndroidOffer AND @isOnlyDisable = 1;
DELETE FROM AndroidOffer WHERE idAndroidOffer = @idAndroidOffer AND IFNULL(@isOnlyDisable, 0) = 0;
